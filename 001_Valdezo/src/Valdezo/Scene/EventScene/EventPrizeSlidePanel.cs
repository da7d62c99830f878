/*
 * Runs the paged prize viewer of the event screen, one page per card or costume reward. SetUp
 * turns the reward list into EventPrizeSlideData pages, sets up the page dots and hands the pages
 * to the SlidePanelDataLayout base, which calls SetUpRow to fill each EventPrizeSlideBoard. On
 * each slide the panel moves the dot, selects the incoming board and unselects the outgoing one,
 * then resets that outgoing board when the slide ends. OnSlide plays a sound, stops the board
 * voice and refreshes the arrow buttons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;
using Valdezo.Dialog.EventScene;
using Valdezo.Network;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Common.UI;
using Valdezo.Scene.Common.UI.SlidePanel;
using Valdezo.Common;
using Valdezo.Utility;
using Valdezo.Scene.Common.UI.ProgressBar;

namespace Valdezo.Scene.EventScene
{
	public class EventPrizeSlidePanel : SlidePanelDataLayout<EventPrizeSlideBoard, EventPrizeSlidePanel.EventPrizeSlideData>
	{
		[SerializeField]
		private UIButton leftArrowButton_;
		[SerializeField]
		private UIButton rightArrowButton_;
		[SerializeField]
		private PageDotView pageDot_;

		/// <summary>
		/// True from OnSlideStart until OnSlideEnd or the overridden TweenCancel runs.
		/// </summary>
		public bool IsSlideAnimation_
		{
			get;
			private set;
		}

		private GameObject CachedGameObject_;
		private Action<bool> setUpRowAction_;

		/// <summary>
		/// The last board passed to SetUpRow; OffVoiceAndMarquee acts on this board.
		/// </summary>
		private EventPrizeSlideBoard board_;
		/// <summary>
		/// The outgoing board of the current slide, kept until its data is reset at slide end or at
		/// the start of the next slide.
		/// </summary>
		private EventPrizeSlideBoard beforeSelectBoard_;

		#region ドットのカラー情報
		private readonly Color CurrentDotColor = new Color (43f / 255f, 140f / 255f, 221f / 255f);
		private readonly Color OtherDotColor = new Color (255f / 255f, 255f / 255f, 255f / 255f);
		#endregion

		private void Awake ()
		{
			CachedGameObject_ = gameObject;
		}

		protected override void Start ()
		{
			base.Start ();
		}

		public void SetUp (List<ValdezoEventRewardSort> rewardList)
		{
			var eventUtility = new EventUtility ();

			CachedGameObject_.SetActive (true);

			// Iterates a copy, so the caller's list is not read during the loop.
			List<ValdezoEventRewardSort> setData = new List<ValdezoEventRewardSort> (rewardList);
			dataList.Clear ();

			List<PlayerCardInfo> cardData = new List<PlayerCardInfo> ();
			List<PlayerCostumeInfo> costumeData = new List<PlayerCostumeInfo> ();
			int counter = 0;
			// Each page carries either card data or costume data, with the other set to null.
			foreach (var item in setData) {
				switch ((GiftItemType)item.RewardType) {
				case GiftItemType.Card:
					cardData = eventUtility.CreatePrizePanelCardDataById (item.RewardId);
					costumeData = null;
					break;
				case GiftItemType.Costume:
					cardData = null;
					costumeData = eventUtility.CreatePrizePanelCostumeDataById (item.RewardId);
					break;
				default:
					// Other reward types are skipped without advancing counter, so page x values
					// stay contiguous; for example, Card, Item, Costume gives pages 0 and 1.
					continue;
				}
				dataList.Add (new EventPrizeSlideData (cardData, costumeData, counter, 0));
				counter++;
			}

			pageDot_.SetCurrentDotColor (CurrentDotColor);
			pageDot_.SetOtherDotColor (OtherDotColor);
			pageDot_.Initialize (1, dataList.Count, 50);

			SetData (dataList, new Point (0, 0));

			// The arrow state follows the starting page, which is at x 0.
			UpdateArrowButton (currentPoint.x);
		}

		public void Deactivate ()
		{
			// Calls the base TweenCancel directly, so the override that clears IsSlideAnimation_
			// does not run here.
			base.TweenCancel ();
			CachedGameObject_.SetActive (false);
		}

		#region Callback
		protected override Point OnSetPoint (Point movePoint, Transform moveTargetTransForm)
		{
			Point movedPoint = base.OnSetPoint (movePoint, moveTargetTransForm);

			var board = GetPanelContainerByPoint (movedPoint);
			// The board at the point the base settles on is marked as selected.
			ChangeSelectBoard (board, true);

			return movedPoint;
		}

		protected override void SetUpRow (EventPrizeSlideBoard board, EventPrizeSlideData data)
		{
			if (board == null) {
				return;
			}

			board_ = board;

			board.SetUp (data.cardListData_, data.costumeListData_);
		}

		protected override Point OnSlide (SlideType type, Point movePoint)
		{
			base.OnSlide (type, movePoint);

			// Both directions play the same sound.
			if (type == SlideType.LEFT) {
				MainSoundManager.Instance_.PlaySE (SeConst.SimpleSlide);
			} else if (type == SlideType.RIGHT) {
				MainSoundManager.Instance_.PlaySE (SeConst.SimpleSlide);
			}

			OffVoiceAndMarquee ();
			UpdateArrowButton (movePoint.x);

			return movePoint;
		}

		protected override void Slide (SlideType type, Point movePoint)
		{
			// The dot direction comes from comparing the target x with currentPoint.x; an equal x
			// moves no dot.
			if (currentPoint.x > movePoint.x) {
				pageDot_.MoveLeftCurrentDot ();
			} else if (currentPoint.x < movePoint.x) {
				pageDot_.MoveRightCurrentDot ();
			}

			// A board left over from an earlier slide that did not reach OnSlideEnd is reset
			// before beforeSelectBoard_ is reassigned.
			ResetBeforeSelectBoardData ();

			var board = GetPanelContainerByPoint (movePoint);
			beforeSelectBoard_ = GetPanelContainerByPoint (currentPoint);
			ChangeSelectBoard (board, true);
			ChangeSelectBoard (beforeSelectBoard_, false);

			// The lookups above read currentPoint before base.Slide runs.
			base.Slide (type, movePoint);
		}

		protected override void TweenCancel ()
		{
			base.TweenCancel ();
			IsSlideAnimation_ = false;
		}

		protected override void OnSlideStart ()
		{
			IsSlideAnimation_ = true;
		}

		protected override void OnSlideEnd ()
		{
			IsSlideAnimation_ = false;
			
			// Returns false when no outgoing board is pending, and that case is logged with the
			// current point.
			if (!ResetBeforeSelectBoardData())
				Debug.Log.WithStack("Null GetPanelContainerByPoint return value.(x:" + currentPoint.x + " y:" + currentPoint.y + ")", true);
		}
		#endregion

		private void ChangeSelectBoard (EventPrizeSlideBoard targetBoard, bool isSelect)
		{
			if (targetBoard == null) {
				Debug.Log.WithStack ("Not found sel ect board", true);
				return;
			}

			if (isSelect) {
				targetBoard.SelectionBoard ();
			} else {
				targetBoard.UnselectedBoard ();
			}
		}

		private bool ResetBeforeSelectBoardData ()
		{
			if (beforeSelectBoard_ == null) {
				return false;
			}

			beforeSelectBoard_.ResetData ();
			beforeSelectBoard_ = null;

			return true;
		}

		private void UpdateArrowButton (int currentIndex)
		{
			if (dataList.Count <= 0) { //初期化前なので無視
				return;
			}

			// Index of the last page; with three pages, x 0 hides the left arrow and x 2 hides the
			// right, and with one page both arrows are hidden.
			int nextDataIndex = dataList.Count - 1;

			if (currentIndex == 0) { //左端
				leftArrowButton_.gameObject.SetActive (false);
			} else {
				leftArrowButton_.gameObject.SetActive (true);
			}

			if (currentIndex == nextDataIndex) { //右端
				rightArrowButton_.gameObject.SetActive (false);
			} else {
				rightArrowButton_.gameObject.SetActive (true);
			}
		}

		public void OffVoiceAndMarquee ()
		{
			board_.OffVoiceAndMarquee ();
		}

		public void OnLeftButton ()
		{
			// The left button asks for SlideType.RIGHT and the right button for SlideType.LEFT;
			// IfPossibleSlide decides whether a move happens.
			IfPossibleSlide (SlideType.RIGHT);
		}

		public void OnRightButton ()
		{
			IfPossibleSlide (SlideType.LEFT);
		}

		public class EventPrizeSlideData : SlidePanelData
		{
			public List<PlayerCardInfo> cardListData_;
			public List<PlayerCostumeInfo> costumeListData_;

			public EventPrizeSlideData (List<PlayerCardInfo> cardListData, List<PlayerCostumeInfo> costumeListData, int x, int y)
			{
				cardListData_ = cardListData;
				costumeListData_ = costumeListData;

				// The page position is x from the reward counter; SetUp always passes y 0.
				point.x = x;
				point.y = y;
			}
		}
	}
}
