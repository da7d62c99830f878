/*
 * Shows ten placeholder rows in a scroll view and relays each NGUI input event it receives to an
 * optional parent handler. OnPress and OnDrag run the base scroll handling before relaying, while
 * the other events are only forwarded and are dropped when no parent is set. A normal tap on any
 * row invokes onClickUnitRow with no arguments, so listeners cannot tell which row was tapped;
 * long taps do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using Valdezo.ScrollView;

namespace Valdezo.Scene.Common.UI.ScrollView {
	public class ScrollViewAvatarProfileUnitList : ScrollViewWrapper<ScrollRowBase, ScrollViewAvatarProfileUnitList.ScrollData>, Valdezo.Common.NguiUIEventTriggerImpl {

		public delegate void OnClickUnitRow();

		/// <summary>
		/// Set through ParentUiEventtriggerImpl; while null, events get only the base handling,
		/// where there is any.
		/// </summary>
		private Valdezo.Common.NguiUIEventTriggerImpl parentUieventtriggerImpl;

		//選択イベント
		public OnClickUnitRow onClickUnitRow;


		public Valdezo.Common.NguiUIEventTriggerImpl ParentUiEventtriggerImpl {
			get{ return parentUieventtriggerImpl; }
			set{ parentUieventtriggerImpl = value; }
		}



		void Start() {
			Initialize();
		}

		public void Initialize() {
			NormalTapAction_ = OnNormalTap;
			LongTapAction_ = OnLongTap;

			// API経由でアイテム情報をセット出来たことにして、ダミーで10要素分登録します。
			List<ScrollData> dummyList = new List<ScrollData>();
			// Rows carry numbers 0 to 9.
			for (int i = 0; i < 10; ++i) {
				dummyList.Add(new ScrollData(i));
			}
			PanelActivate(dummyList, 0, false);

		}

		public void OnHover(bool isOver){
			if (parentUieventtriggerImpl != null) {
				parentUieventtriggerImpl.OnHover (isOver);
			}
		}

		public override void OnPress(bool isTouched){
			// Base handling runs first, so the scroll view reacts before the parent sees the
			// press.
			base.OnPress (isTouched);

			if (parentUieventtriggerImpl != null) {
				parentUieventtriggerImpl.OnPress (isTouched);
			}

		}

		public void OnSelect(bool selected){
			if (parentUieventtriggerImpl != null) {
				parentUieventtriggerImpl.OnSelect (selected);
			}
		}

		public void OnClick(){
			if (parentUieventtriggerImpl != null) {
				parentUieventtriggerImpl.OnClick ();
			}
		}

		public void OnDoubleClick(){
			if (parentUieventtriggerImpl != null) {
				parentUieventtriggerImpl.OnDoubleClick ();
			}
		}
			
		public void OnDragOver(GameObject go){
			if (parentUieventtriggerImpl != null) {
				parentUieventtriggerImpl.OnDragOver (go);
			}
		}

		public void OnDragOut(GameObject go){
			if (parentUieventtriggerImpl != null) {
				parentUieventtriggerImpl.OnDragOut (go);
			}
		}

		public void OnDragStart(){
			if (parentUieventtriggerImpl != null) {
				parentUieventtriggerImpl.OnDragStart ();
			}
		}

		public override void OnDrag(Vector2 delta){
			// Base handling runs first so the list still scrolls, then the delta is passed on
			// unchanged.
			base.OnDrag(delta);

			if (parentUieventtriggerImpl != null) {
				parentUieventtriggerImpl.OnDrag (delta);
			}
		}

		public void OnDragEnd(){
			if (parentUieventtriggerImpl != null) {
				parentUieventtriggerImpl.OnDragEnd ();
			}
		}

		/// <summary>
		/// Data is not read; each drawn cell gets its touch position cleared and is reactivated.
		/// </summary>
		protected override void SetTheContents(ScrollRowBase cell, int index, ScrollData data) {
			// 描画されるたびに毎回インタフェースからのタッチ位置情報が更新されるため、0へと更新。
			cell.TouchPosOnCell_ = Vector3.zero;
			// 画面外に移動した際に、表示されなくなるため、アクティブを替える。
			cell.CachedGameObject_.SetActive(true);
		}

		protected override	List<ScrollData> SortData(List<ScrollData> dataOriginalList) {
			return dataOriginalList;
		}

		#region Interface
		public void OnNormalTap(Valdezo.ScrollView.AbstractValdezoCell cell) {

			// Fires only when a listener is attached; nothing is passed about the tapped cell.
			if (onClickUnitRow != null) {
				onClickUnitRow ();
			}
		}

		public void OnLongTap(Valdezo.ScrollView.AbstractValdezoCell cell) {

		}
		#endregion

		/// <summary>
		/// Holds only the row number assigned in Initialize.
		/// </summary>
		public class ScrollData {
			public int number;

			public ScrollData(int no) {
				number = no;
			}
		}
	}
}
