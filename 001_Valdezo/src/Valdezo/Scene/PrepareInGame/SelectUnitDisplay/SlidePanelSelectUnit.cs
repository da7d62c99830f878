/*
 * Shows a row of sliding deck pages and keeps the arrow buttons and a slide-complete callback in
 * step with the current page. CreateData builds one slide entry per deck, picks the start page
 * from the deck saved for the current music, and passes both to the base layout's SetData. If
 * CreateData runs before Start, it only stores its arguments, and Start replays the call. After
 * each slide, arrow sprites are shown or hidden and the caller gets the container at currentPoint.
 * MoveParentPosition tweens the whole panel along X, and SetInitParentPosition snaps it back to
 * the X captured in Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Valdezo.Data;

namespace Valdezo.Scene.PrepareInGame.SelectUnitDisplay
{
	public class SlidePanelSelectUnit : Scene.Common.UI.SlidePanel.SlidePanelDataLayout<SlidePanelContainerSelectUnit, SlidePanelSelectUnit.SelectUnitSlideData>
	{
		#region 内部クラス

		/// <summary>
		/// Slide data for one deck page, where point is the page's grid position used by the base
		/// layout.
		/// </summary>
		public class SelectUnitSlideData : Scene.Common.UI.SlidePanel.SlidePanelData
		{

			#region プロパティ

			/// <summary>
			/// DeckInfo.
			/// </summary>
			public DeckInfo DeckInfo_;

			#endregion



			#region 初期化

			/// <summary>
			/// CreateData passes the deck's list index as x and 0 as y, so the decks form a single
			/// row: three decks become (0,0), (1,0) and (2,0).
			/// </summary>
			public SelectUnitSlideData(DeckInfo deckInfo, int x, int y)
			{
				this.DeckInfo_ = deckInfo;
				this.point.x = x;
				this.point.y = y;
			}

			#endregion

		}

		/// <summary>
		/// Pairs an arrow button with the slide direction it triggers; SlideMoveButtonDelegate
		/// matches the pressed button against these, and ResetMoveSlideButton hides each sprite
		/// whose direction cannot slide.
		/// </summary>
		[Serializable]
		public struct SlideTypeButtonObject
		{
			public Valdezo.Utility.ButtonObject ButtonObject_;
			
			public Scene.Common.UI.SlidePanel.SlideType SlideType_;
		}

		#endregion



		#region プロパティ

		private UIPanel cachedPanel_;
		/// <summary>
		/// Fetches the UIPanel on the first access and reuses it afterwards.
		/// </summary>
		public UIPanel CachedPanel_
		{
			get
			{
				if (this.cachedPanel_ == null)
				{
					this.cachedPanel_ = GetComponent<UIPanel>();
				}
				return this.cachedPanel_;
			}
		}


		/// <summary>
		/// Local X of the panel as recorded in Start; CreateData and SetInitParentPosition move the
		/// panel back to this value.
		/// </summary>
		public float InitPositionX_
		{
			get;
			private set;
		}

		/// <summary>
		/// Holds the running move tween so that the next MoveParentPosition call can kill it first.
		/// </summary>
		private Tweener tweenIstance_;

		static class Numbers
		{
			/// <summary>Seconds the panel takes to slide in or out.</summary>
			public const float MOVE_AMOUNT_TIME = 0.3f;
		}

		/// <summary>
		/// アピール選択ポップアップ.
		/// </summary>
		public Valdezo.Dialog.SelectUnit.AppealSelectPopup AppealSelectPopup_;

		#endregion

		#region 定数・定義

		[SerializeField]
		private SlideTypeButtonObject[] slideButtonArray_;

		#endregion

		#region 変数

		/// <summary>
		/// Deck list stored when CreateData runs before Start; Start calls CreateData again with
		/// it.
		/// </summary>
		private List<DeckInfo> tmpCacheDeckList_;

		/// <summary>
		/// Set in Start once the buttons are wired; until then CreateData only stores its inputs.
		/// </summary>
		private bool isStartComplete;

		private Action<PlayerCardInfo> cardTapAction_;

		private Action<SlidePanelContainerSelectUnit> slideCompleteAction_;

		#endregion


		#region 初期化

		/// <summary>
		/// The callbacks are saved before the Start check so the replay from Start and later Slide
		/// calls can use them. Example: if the saved deck for the current music is the second of
		/// three, the panel opens at (1,0), and slideComplete receives that page's container.
		/// </summary>
		public void CreateData(List<DeckInfo> deckList, Action<SlidePanelContainerSelectUnit> slideComplete, Action<PlayerCardInfo> cardTap)
		{
			this.cardTapAction_ = cardTap;
			this.slideCompleteAction_ = slideComplete;
			if (!isStartComplete)
			{
				this.tmpCacheDeckList_ = deckList;
				return;
			}

			// デッキ情報セット前に座標のリセットを行う.
			this.CachedPanel_.cachedTransform.localPosition = new Vector3(this.InitPositionX_, this.CachedPanel_.cachedTransform.localPosition.y, this.CachedPanel_.cachedTransform.localPosition.z);
			
			var slideDataList = new List<SelectUnitSlideData>();
			for (int i = 0; i < deckList.Count; i++)
			{
				slideDataList.Add(new SelectUnitSlideData(deckList[i], i, 0));
			}

			// Chooses the opening page before SetData, because SetData takes it as the starting
			// point.
			var selectUnitPoint = this.GetNowMusicSelectedDeckPoint(DataManager.InGamePrepareData.MusicId_, slideDataList);
			this.SetData(slideDataList, selectUnitPoint);

			// Refreshes the arrows for the page SetData opened on, then reports that page's
			// container.
			this.ResetMoveSlideButton();
			Utility.Utility.ExecuteAction(slideComplete,
			                              this.GetSelectUnitPanelContainerByPoint(this.currentPoint));
		}

		/// <summary>
		/// Returns the point of the slide whose PlayerDeckId equals the deck saved in user
		/// preferences for the music. Entries that are null, have no deck or have an empty id are
		/// skipped. A null list, no saved entry or no match all give Point.zero, which is the first
		/// deck.
		/// </summary>
		private Valdezo.Common.Point GetNowMusicSelectedDeckPoint(int musiciId, List<SelectUnitSlideData> slideDataList)
		{
			if (slideDataList != null)
			{
				var deckInfoDic = DataManager.UserPreference.MusicSelectedDeckDic_;
				var hasDeckInfo = deckInfoDic.ContainsKey(musiciId);
				if (hasDeckInfo)
				{
					foreach (var data in slideDataList)
					{
						if (data == null)
							continue;

						if(data.DeckInfo_ == null ||string.IsNullOrEmpty(data.DeckInfo_.PlayerDeckId))
							continue;

						if (data.DeckInfo_.PlayerDeckId == deckInfoDic[DataManager.InGamePrepareData.MusicId_])
						{
							return data.point;
						}
					}
				}
			}

			return Valdezo.Common.Point.zero;
		}

		protected override void Start()
		{
			base.Start();

			if (this.slideButtonArray_ != null)
			{
				foreach (var item in this.slideButtonArray_)
				{
					// Adds the handler only when onClick is empty, so a button that already has a
					// handler does not get a second one.
					if (item.ButtonObject_.Button_.onClick != null && item.ButtonObject_.Button_.onClick.Count <= 0)
					{
						item.ButtonObject_.Button_.onClick.Add(new EventDelegate(this, "SlideMoveButtonDelegate"));
					}
				}
			}

			// Set before the replay below, so that CreateData takes the full path instead of
			// storing the list again.
			this.isStartComplete = true;
			
			// 初期位置を保存しておく.
			this.InitPositionX_ = this.CachedPanel_.cachedTransform.localPosition.x;

			// InitPositionX_ is read by CreateData, so it must be captured above, before this
			// replay.
			if (this.tmpCacheDeckList_ != null)
			{
				CreateData(this.tmpCacheDeckList_, this.slideCompleteAction_, this.cardTapAction_);
			}
		}

		/// <summary>
		/// Called by the base for each page; it passes the tap callback so card taps on any page
		/// reach the caller of CreateData.
		/// </summary>
		protected override void SetUpRow(SlidePanelContainerSelectUnit row, SelectUnitSlideData data)
		{
			row.SetUpData(data.DeckInfo_, this, this.cardTapAction_);
		}

		#endregion


		#region スライド実装

		/// <summary>
		/// スライドするかどうかを判定する処理.
		/// </summary>
		/// <returns>The slide.</returns>
		/// <param name="type">Type.</param>
		/// <param name="movePoint">Move point.</param>
		protected override Valdezo.Common.Point OnSlide(Scene.Common.UI.SlidePanel.SlideType type, Valdezo.Common.Point movePoint)
		{
			// Plays the slide sound and then leaves the move decision to the base.
			MainSoundManager.Instance_.PlaySE(SeConst.Slide, null);
			return base.OnSlide(type, movePoint);
		}

		protected override void Slide(Scene.Common.UI.SlidePanel.SlideType type, Valdezo.Common.Point movePoint)
		{
			// After the base has moved, the arrows and the caller are updated for the new
			// currentPoint.
			base.Slide(type, movePoint);

			this.ResetMoveSlideButton();
			Utility.Utility.ExecuteAction(this.slideCompleteAction_,
			                              this.GetSelectUnitPanelContainerByPoint(this.currentPoint));
		}

		/// <summary>
		/// スライドボタンのデリゲート
		/// </summary>
		private void SlideMoveButtonDelegate()
		{
			// Under NGUI, UIButton.current is the button whose onClick is running, so one handler
			// serves every arrow.
			var button = UIButton.current;
			// STAY is kept if the pressed button is not in the array.
			var slideType = Scene.Common.UI.SlidePanel.SlideType.STAY;

			if (this.slideButtonArray_ == null || button == null)
			{
				return;
			}

			foreach (var item in this.slideButtonArray_)
			{
				if (item.ButtonObject_.Button_ == button)
				{
					slideType = item.SlideType_;
					break;
				}
			}

			this.MoveSlide(slideType);
		}

		private void MoveSlide(Scene.Common.UI.SlidePanel.SlideType type)
		{
			this.IfPossibleSlide(type);
			// The arrows are refreshed whether or not a slide happened.
			this.ResetMoveSlideButton();
		}

		private void ResetMoveSlideButton()
		{
			if (this.slideButtonArray_ == null)
			{
				return;
			}


			foreach (var item in this.slideButtonArray_)
			{
				// A button without a sprite is left unchanged.
				if (item.ButtonObject_.Sprite_ == null)
				{
					continue;
				}

				if (this.IsSlideEnable(item.SlideType_))
				{
					// 移動可能.
					Utility.Utility.ActiveObject(item.ButtonObject_.Sprite_.cachedGameObject);
				}
				else
				{
					// 移動不可.
					Utility.Utility.DeactiveObject(item.ButtonObject_.Sprite_.cachedGameObject);
				}
			}
		}

		/// <summary>
		/// 現在のポイント位置にあるSelectUnitPanelContainerを取得する.
		/// </summary>
		/// <returns>The select unit panel container by point.</returns>
		/// <param name="point">Point.</param>
		public SlidePanelContainerSelectUnit GetSelectUnitPanelContainerByPoint(Valdezo.Common.Point point)
		{
			return this.GetPanelContainerByPoint(point);
		}

		/// <summary>
		/// このパネルを移動
		/// </summary>
		/// <returns>The parent position.</returns>
		/// <param name="moveX">Move x.</param>
		/// <param name="complete">Complete.</param>
		public Tweener MoveParentPosition(float moveX, Action complete = null)
		{
			// Kills any earlier tween so that two tweens never drive localPosition at once.
			if(this.tweenIstance_ != null)
			{
				if(this.tweenIstance_.IsPlaying())
				{
					this.tweenIstance_.Kill();
				}
				this.tweenIstance_ = null;
			}

			Vector3 moveVec = new Vector3(moveX, this.CachedPanel_.cachedTransform.localPosition.y, this.CachedPanel_.cachedTransform.localPosition.z);

			// Tweens only X over MOVE_AMOUNT_TIME (0.3 s) with InOutCubic easing and runs complete
			// at the end; the tween is returned so the caller can wait on or chain it.
			this.tweenIstance_ = this.CachedPanel_.cachedTransform.DOLocalMove(moveVec, Numbers.MOVE_AMOUNT_TIME)
				                     .SetEase(Ease.InOutCubic)
					                 .OnComplete(() => Utility.Utility.ExecuteAction(complete));
			return this.tweenIstance_;
		}

		/// <summary>
		/// 初期位置にパネルを戻しておきます.
		/// </summary>
		public void SetInitParentPosition()
		{
			// Moves the panel at once, without a tween.
			this.CachedPanel_.cachedTransform.localPosition = new Vector3(this.InitPositionX_, this.CachedPanel_.cachedTransform.localPosition.y, this.CachedPanel_.cachedTransform.localPosition.z);
		}

		#endregion
	}
}
