using System.Collections.Generic;
using UnityEngine;

using Valdezo.Common;
using Valdezo.Data;
using Valdezo.NGUIExtendTools;
using Valdezo.Scene.Common.UI.ScrollView;

namespace Valdezo.Scene.Gacha.InvitationCenter {
	/// <summary>
	/// ScrollViewCentergirl
	/// </summary>
	public class ScrollViewCenterGirl : ScrollViewWrapper<ScrollRowCenterGirl, ScrollViewCenterGirl.CenterGirlData> {

		/// <summary>
		/// 固定
		/// </summary>
		public static readonly string KEY_OF_CACHE = "Girlimage";

		/// <summary>
		/// 固定
		/// </summary>
		[System.Serializable]
		public class CenterGirlData {
			[SerializeField]
			internal MasterCharacter masterCharacter;

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="masterCharacter">Master character.</param>
			internal CenterGirlData(MasterCharacter masterCharacter) {
				this.masterCharacter = masterCharacter;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Valdezo.Scene.Gacha.InvitationCenter.ScrollViewCenterGirl"/> is started.
		/// </summary>
		/// <value><c>true</c> if is started; otherwise, <c>false</c>.</value>
		public bool IsStarted {
			get;
			private set;
		}

		/// <summary>
		/// 固定
		/// </summary>
		/// <param name="dataSortList">Data sort list.</param>
		protected override List<CenterGirlData> SortData(List<CenterGirlData> dataOriginalCopyList) {
			// Rows keep the order of AvatarCharacters; no sorting is applied.
			return dataOriginalCopyList;
		}

		/// <summary>
		/// 固定
		/// </summary>
		/// <param name="cell">Cell.</param>
		/// <param name="index">Index.</param>
		/// <param name="data">Data.</param>
		protected override void SetTheContents(ScrollRowCenterGirl cell, int index, CenterGirlData data) {

			// Every cell shares the one callback passed to SetUp, so it must be assigned before
			// PanelActivate builds the cells.
			cell.centerGirlImageObject.Callback = callback;
			cell.centerGirlImageObject.DisplayGirlObject(data.masterCharacter.Character_id);

		}

		/// <summary>
		/// 固定
		/// </summary>
		protected override void OnAwake() {

			// Layers are changed before the base Awake so that objects created by the base start
			// out on the Background layer.
			NguiMisc.SetLayerRecursively(CachedGameObject_, LayerMask.NameToLayer("Background"), true);

			base.OnAwake();

		}

		/// <summary>
		/// 固定
		/// </summary>
		protected override void OnStart() {
			base.OnStart();
			IsStarted = true;
		}

		/// <summary>
		/// タップ設定
		/// </summary>
		private void TapSetUp() {
			foreach (List<ScrollRowCenterGirl> cellGroup in CellGroupList_) {
				foreach (ScrollRowCenterGirl cell in cellGroup) {
					cell.TapSetUp();
				}
			}
		}

		/// <summary>
		/// Stored by SetUp and handed to each cell's image object.
		/// </summary>
		private System.Action callback;

		/// <summary>
		/// 設定
		/// </summary>
		public void SetUp(System.Action callback) {
			this.callback = callback;

			List<CenterGirlData> dataOriginalCopyList = new List<CenterGirlData>();

			foreach (MasterCharacter masterCharacter in Singleton<GachaParameter>.Instance.AvatarCharacters) {
				dataOriginalCopyList.Add(new CenterGirlData(masterCharacter));
			}

			// Panels are built from index 0; TapSetUp must run after this so it reaches the cells
			// just created.
			PanelActivate(dataOriginalCopyList, 0, false);
			TapSetUp();
		}

		/// <summary>
		/// 招待可能かを返送する
		/// </summary>
		/// <returns><c>true</c>, if is invitation available was ised, <c>false</c> otherwise.</returns>
		public bool IsInvitationAvaiable() {
			// Returns true as soon as one character passes the judgement while the invite count
			// has reached the limit; an empty list gives false.
			foreach (CenterGirlData data in DataSortList_) {
				if (Singleton<GachaParameter>.Instance.IsInvitationJudgement(data.masterCharacter.Character_id) &&
					DataManager.PlayerData.PlayerInfo.AvatarInviteCount >= DataManager.PlayerData.PlayerInfo.AvatarInviteLimit) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// OnDestroy
		/// </summary>
		private void OnDestroy() {
			// Clears the shared image cache so textures under KEY_OF_CACHE do not outlive this
			// view.
			Flush();
		}

		/// <summary>
		/// フラッシュ削除
		/// </summary>
		public void Flush() {
			TextureCacher.ClearByKey(KEY_OF_CACHE);
		}

		/// <summary>
		/// イベント情報を渡す
		/// </summary>
		/// <param name="methodname">Methodname.</param>
		/// <param name="value">Value.</param>
		private void TouchCheck(string methodname, object value = null) {
			// Only the first cell that accepts the event receives it; the rest are not asked.
			foreach(List<ScrollRowCenterGirl> cellGroup in CellGroupList_) {
				foreach (ScrollRowCenterGirl cell in cellGroup) {
					if (cell.TouchCheck(methodname, value)) {
						//送信したらこれ以上送る必要がないのでreturn
						return;
					}
				}
			}
		}

		/// <summary>
		/// 固定
		/// </summary>
		private void ButtonStateChangeNormal() {
			foreach(List<ScrollRowCenterGirl> cellGroup in CellGroupList_) {
				foreach (ScrollRowCenterGirl cell in cellGroup) {
					cell.SetButtonStateNormal();
				}
			}
		}

		/// <summary>
		/// 押す
		/// </summary>
		/// <param name="isPressed">If set to <c>true</c> is pressed.</param>
		public override void OnPress(bool isPressed) {
			base.OnPress(isPressed);
			TouchCheck("OnPress", isPressed);
			// On release every button is forced back to normal so no cell stays shown as pressed.
			if (!isPressed) {
				ButtonStateChangeNormal();
			}
		}

		/// <summary>
		/// 固定
		/// </summary>
		protected void OnDragOver() {
			TouchCheck("OnDragOver");
		}

		/// <summary>
		/// 固定
		/// </summary>
		protected void OnDragOut() {
			TouchCheck("OnDragOut");
			ButtonStateChangeNormal();
		}

		/// <summary>
		/// 固定
		/// </summary>
		protected virtual void OnClick() {
			TouchCheck("OnClick");
			ButtonStateChangeNormal();
		}

	}
}
