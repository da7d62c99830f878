/*
 * Builds the event's how-to-play pages from the play-guide master and keeps the arrow buttons in
 * step with the page shown. SetUp creates one HowToPlaySlideData per guide page, picks the opening
 * page and passes the list to SetData. SetUpRow fills a board with its page's texture, calling
 * SetUp first when no containers exist yet. Sliding and the arrow handlers move between pages and
 * refresh the arrows, and tween cancelling happens only through OnCancel.
 */
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Scene.Common.UI.SlidePanel;
using Valdezo.Utility;
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Scene.EventScene
{
	/// <summary>
	/// イベント画面のHowToPlayスライド専用クラス
	/// 特別な挙動を実装する
	/// </summary>
	public class HowToPlaySlidePanel : SlidePanelDataLayout<HowToPlaySlideBoard, HowToPlaySlidePanel.HowToPlaySlideData>
	{
		[SerializeField] private UIButton leftArrowButton_;
		[SerializeField] private UIButton rightArrowButton_;

		protected override void Start()
		{
			base.Start();
		}

		public void SetUp()
		{
			// イベントタイプ + 代替idで対象の遊び方を探す
			var playGuideMasterId = DataManager.PlayerData.EventInfo.AlterEventId;
			var playGuideMaster = FindData.GetMasterEventPlayGuide(playGuideMasterId);
			if (playGuideMaster != null)
			{
				dataList.Clear();

				// One entry per page: with Index_max 3, pages 1, 2 and 3 sit at x positions 0, 1
				// and 2.
				for (var pageNo = 0; pageNo < playGuideMaster.Index_max; pageNo++)
				{
					dataList.Add(new HowToPlaySlideData( DataManager.PlayerData.EventInfo.AlterEventId, pageNo + 1, pageNo, 0));
				}

				// 表示するページの決め方
				// 最初に遊び方を開いた場合、新規のページ確認
				// 遊び方ページの指定が無ければ このページ数は存在しないという値だった場合 最初のページから
				int openIndex = 0;	//最初に開いた時の遊び方ページ
				if (playGuideMaster.First_view_index != 0
				    && BrowseUtility.IsNew(DataManager.PlayerData.EventInfo.EventId, Browse.EventHowToPlayNew)
				    && playGuideMaster.First_view_index <= playGuideMaster.Index_max)
				{
					// The stored first-view page is used only while it is unread and lies within
					// 1..Index_max; for example, First_view_index 2 opens at x 1. Otherwise the
					// first page opens.
					openIndex = playGuideMaster.First_view_index - 1;
					
					// 新規表示ページを既読状態にする
					BrowseUtility.AddHistory(DataManager.PlayerData.EventInfo.EventId, Browse.EventHowToPlayNew);
				}

				// The opening position is (openIndex, 0), and the arrows are set to match because
				// no slide has happened yet.
				SetData(dataList, new Point(openIndex, 0));
				
				UpdateArrowButton(openIndex);
			}
		}

		public void CheckAndUpdate()
		{
			// Rebuilds only when containers already exist.
			if (containerList.Count != 0)
			{
				// 表示中のデータを再取得
				SetUp();
			}
		}

		private void CleanUpRow(HowToPlaySlideBoard board, HowToPlaySlideData data)
		{
			//表示対象へアイテムが無いため非表示
			board.HowToPlayTexture_.gameObject.SetActive(false);
		}

		// 状態が遷移するときに呼ばれる
		protected override void SetUpRow(HowToPlaySlideBoard board, HowToPlaySlideData data)
		{
			// 遷移先がない場合は抜ける
			if (board == null)
			{
				return;
			}

			// イベントデータを再取得
			if (containerList.Count == 0)
			{
				// With no containers yet, the pages are built first.
				SetUp();
			}

			if (data == null)
			{
				CleanUpRow(board, data);
				return;
			}

			//表示対象へアイテムがあるので展開する
			board.HowToPlayTexture_.gameObject.SetActive(true);
			
			// The texture is keyed by the event ID and the 1-based page number, both as strings.
			board.HowToPlayTexture_.LoadTexture(data.eventId.ToString(), data.pageNo.ToString());
		}

		private void UpdateArrowButton(int currentIndex)
		{
			if (dataList.Count <= 0)
			{
				return;
			}
			
			// With a single page, index 0 is also the last, so both arrows are hidden.
			var finalMaxIndex = dataList.Count - 1;
			
			// 一番左の場合、左ボタンはオフ
			if (currentIndex == 0)
			{
				leftArrowButton_.gameObject.SetActive(false);
			}
			else
			{
				leftArrowButton_.gameObject.SetActive(true);
			}
			
			// 一番右の場合、右ボタンはオフ
			if (currentIndex == finalMaxIndex)
			{
				rightArrowButton_.gameObject.SetActive(false);
			}
			else
			{
				rightArrowButton_.gameObject.SetActive(true);
			}
		}
		
	//--------------ここから特殊条件--------------

		/// <summary>
		/// スライド押下時に呼ばれるコールバック
		/// </summary>
		/// <param name="type"></param>
		/// <param name="movePoint"></param>
		/// <returns></returns>
		protected override Point OnSlide(SlideType type, Point movePoint)
		{
			// The base result is ignored; movePoint is what sets the arrows and what is returned.
			base.OnSlide(type, movePoint);

			// スライド音を鳴らす
			if (type == SlideType.LEFT)
			{
				MainSoundManager.Instance_.PlaySE(SeConst.Slide);
			}
			else if (type == SlideType.RIGHT)
			{
				MainSoundManager.Instance_.PlaySE(SeConst.Slide);
			}
			
			UpdateArrowButton(movePoint.x);
			
			return movePoint;
		}

	//--------------ここまで特殊条件--------------

		public void OnLeftArrowButton()
		{
			IfPossibleSlide(SlideType.RIGHT);	//スライド方向は矢印と逆
		}
		
		public void OnRightArrowButton()
		{
			IfPossibleSlide(SlideType.LEFT);	//スライド方向は矢印と逆
		}
		
		public class HowToPlaySlideData : SlidePanelData
		{
			public int eventId;
			public int pageNo;
			
			public HowToPlaySlideData(int eventId, int pageNo, int x, int y)
			{
				this.eventId = eventId;
				this.pageNo = pageNo;
				point.x = x;
				point.y = y;
			}
		}

		/// <summary>
		/// Empty override, so the base cancellation runs only through OnCancel.
		/// </summary>
		protected override void TweenCancel()
		{
		}
		
		/// <summary>
		/// スライドアニメーションを中断する
		/// </summary>
		public void OnCancel()
		{
			base.TweenCancel();
		}
	}
}
