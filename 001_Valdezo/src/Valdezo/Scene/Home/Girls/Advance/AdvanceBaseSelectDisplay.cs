/*
 * Shows the player's cards that can be evolution bases, in a drag panel that is shared with the
 * rest of GirlsScene. Activation resets the shared advance data, filters the card list, and hands
 * the panel the tap callbacks and the cell and panel update callbacks. A short tap stores the
 * chosen card as the base and slides to material selection. A long tap opens a detail popup and
 * blocks short taps until the popup closes. On the first visit, a one-time popup is shown, which
 * may first reload the card list and then rebuilds the base list.
 */
using Valdezo.Data;
using Valdezo.ScrollView;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.Home.Girls.Advance
{
    /// <summary>
    /// 進化ベース選択ディスプレイ
    /// </summary>
    public class AdvanceBaseSelectDisplay : DisplayBase
	{
		//──────────────────────────────────────
		#region Field

		/// <summary>
		/// ディスプレイ管理クラス
		/// </summary>
		private GirlsScene displayManager_;

		/// <summary>
		/// スクロールパネル
		/// </summary>
		private AllGirlIconDragPanel dragPanel_;

		/// <summary>
		/// ゲームオブジェクトのキャッシュ
		/// </summary>
		private GameObject CachedGameObject_;

		//UI-------------------
		[SerializeField]
		private UILabel emptyMessage_;

		/// <summary>
		/// タップをキャンセルするかどうか
		/// </summary>
		private bool isTapCancel_;

		#endregion Field
		//──────────────────────────────────────
		#region Property

		/// <summary>
		/// このディスプレイ
		/// </summary>
		protected override GameManager.Displays Displays_ { get { return GameManager.Displays.GirlsAdvanceBaseSelect; } }

		#endregion Property
		//──────────────────────────────────────
		#region Function

		/// <summary>
		/// 初回のみ呼び出される初期化処理
		/// </summary>
		protected override void OnAwake()
		{
			// The scene and the drag panel are looked up once here; the other methods use
			// dragPanel_ and displayManager_ without a null check.
			CachedGameObject_ = base.gameObject;
			displayManager_ = NGUITools.FindInParents<GirlsScene>(CachedGameObject_);
			if (displayManager_ != null)
			{
				dragPanel_ = displayManager_.ScrollView_.AllGirlIconDragPanel_;
			}
		}

		/// <summary>
		/// 素早くタッチした場合のタップ判定
		/// </summary>
		/// <param name="cell">押したセル</param>
		private void NormalTapAction(AllGirlIconCell cell)
		{
			// Inactive cells are ignored, and taps are ignored while a long-tap detail popup is
			// open.
			if (!cell.gameObject.activeSelf || isTapCancel_)
			{
				return;
			}

			MainSoundManager.Instance_.PlaySE(SeConst.Ok);

			var utility = new GirlsUtility();
			// The value returned by GirlsUtility.Clone is stored as the base, rather than the
			// cell's own PlayerCardInfo_ reference.
			GirlsScene.girlsData.GirlAdvanceData_.BaseGirl_ = utility.Clone(cell.PlayerCardInfo_);

			GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsAdvanceMaterialSelect, null);
		}

		/// <summary>
		/// 長押しタッチした場合のタップ判定
		/// </summary>
		/// <param name="cell">押したセル</param>
		private void LongTapAction(AllGirlIconCell cell)
		{
			if (cell.PlayerCardInfo_ != null && cell.gameObject.activeSelf)
			{
				// The popup's close callback re-enables taps and refreshes the panel.
				CommonUIManager.Instance_.DetailPopUp_.OpenGirlDetailPopup(cell.PlayerCardInfo_, () =>
				{
					isTapCancel_ = false;
					dragPanel_.UpdatePanel(null);
				});
			// The flag is raised right after the popup opens, and the press is released so the
			// panel does not continue the long press as a drag or tap.
			isTapCancel_ = true;
				dragPanel_.OnPress(false);
			}
		}

		/// <summary>
		/// ディスプレイ破棄開始
		/// </summary>
		public override IEnumerator OnDeactivateStart()
		{
			yield break;
		}

		/// <summary>
		/// ディスプレイ破棄完了
		/// </summary>
		public override IEnumerator OnDeactivateComplete()
		{
			// Hides the player info header and the panel, and clears the gray-out overlays on the
			// panel's cells.
			displayManager_.GirlsPlayerInfo_.Deactivate();
			dragPanel_.PanelDeactivate();

			HideAllSelectIcon();

			yield break;
		}

		/// <summary>
		/// ディスプレイ起動開始
		/// </summary>
		public override IEnumerator OnActivateStart()
		{
			// Clears any base or material left from an earlier evolution before the candidate list
			// is built.
			GirlsScene.girlsData.GirlAdvanceData_.ResetAllData();

			// ベース候補のカード
			var baseCardList = new List<PlayerCardInfo>(GetBaseCardList());
			displayManager_.GirlsPlayerInfo_.Activate(false, true, false, true);
			displayManager_.GirlsPlayerInfo_.UpdateGirlsPlayerInfo(baseCardList.Count);
			// UpdateCell runs per cell to set its gray-out; UpdatePanel receives the icon count to
			// refresh the header and the empty message.
			dragPanel_.SetActions(UpdateCell, UpdatePanel);
			// The panel can rebuild the list itself through UpdateBaseList via resetPanelAction.
			dragPanel_.PanelActivate(130, baseCardList, NormalTapAction, LongTapAction, SortDisplay.GirlsAdvanceBaseSelect,
				scrollbarShowItemMin: ScrollViewConst.ScrollBarShowGirlIconMinNormal, isAdvanceBaseSelect: true, resetPanelAction: UpdateBaseList);
			var messageArr = new string[] { Localization.Get("GirlsAdvanceBaseSelect_Message") };
			Marquee_.setMarqueeText(messageArr, new Vector4(0, 969f, 1920f, 112f), new Vector3(0.75f, 0.2f, 0.8f), 0f, 1920f, Marquee.textType.Text, Marquee.textAline.Center, Marquee.actionType.Non, 1, 0, 34);
			Marquee_.setActivate(true);

			yield break;
		}

		/// <summary>
		/// ディスプレイ起動完了
		/// </summary>
		public override IEnumerator OnActivateComplete()
		{
			// 初回ポップアップ
			if (BrowseUtility.IsNew(12, Browse.FirstPopup))
			{
				// The beginner-popup notice is sent to the server first, and
				// RequestGirlCardComplete continues from there.
				Singleton<ApiManager>.Instance.NoticeBeginnerpopup(RequestGirlCardComplete);
			}

			// The empty message follows the panel's current sorted list, which may differ from the
			// raw candidate count.
			EmptyMessageActivate(dragPanel_.GirlSortList_.Count);
			dragPanel_.SetDragIfFits();
			yield break;
		}

		/// <summary>
		/// 全てのセルを更新する
		/// </summary>
		public void UpdateAllCell()
		{
			foreach (var cellGroup in dragPanel_.CellGroupList_)
			{
				foreach (var cell in cellGroup)
				{
					if (cell.PlayerCardInfo_ == null)
					{
						continue;
					}
					UpdateCell(cell);
				}
			}
		}

		/// <summary>
		/// ベースのカードリストを取得する
		/// </summary>
		/// <returns>ベースのカードリスト</returns>
		private List<PlayerCardInfo> GetBaseCardList()
		{
			var baseCardList = new List<PlayerCardInfo>();
			var list = DataManager.PlayerData.CardList;

			// A card is kept only if CheckEvolve passes. When the IsSortUseEvolveItemAdvanceBase
			// preference is off, it must also have a material card; for example, an evolvable card
			// with no material card is dropped.
			for (int i = 0; i < list.Count; i++)
			{
				if (!GirlsScene.girlsData.GirlAdvanceData_.CheckEvolve(list[i]))
				{
					continue;
				}

				if (!DataManager.UserPreference.IsSortUseEvolveItemAdvanceBase && !GirlsScene.girlsData.GirlAdvanceData_.SearchMaterialCard(list[i]))
				{
					continue;
				}

				baseCardList.Add(list[i]);
			}

			return baseCardList;
		}

		/// <summary>
		/// セルを更新する
		/// </summary>
		/// <param name="cell">更新するセル</param>
		private void UpdateCell(AllGirlIconCell cell)
		{
			// Gray-out is set or cleared on every update, because cells are reused for different
			// cards.
			if (DistinctionOfHideCell(cell))
			{
				ShowIconGrayedOut(cell);
			}
			else
			{
				HideIconGrayedOut(cell);
			}
		}

		/// <summary>
		/// ヘッダーを更新する
		/// </summary>
		/// <param name="iconCount">子供の数</param>
		private void UpdatePanel(int iconCount)
		{
			// The header and the empty message are kept in step with the panel's icon count.
			displayManager_.GirlsPlayerInfo_.UpdateGirlsPlayerInfo(iconCount);
			EmptyMessageActivate(iconCount);
		}

		/// <summary>
		/// 表示される女の子の数が0なら空メッセージを表示する
		/// </summary>
		/// <param name="girlCount">カードの数</param>
		private void EmptyMessageActivate(int girlCount)
		{
			// The message text is set only when it is shown.
			if (girlCount == 0)
			{
				emptyMessage_.text = Localization.Get("GirlsEmptyMessage_AdvanceBase");
				emptyMessage_.transform.parent.gameObject.SetActive(true);
			}
			else
			{
				emptyMessage_.transform.parent.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// セルをグレーアウトするかどうかを判定する
		/// </summary>
		/// <param name="cell">セル</param>
		/// <returns>グレーアウトする:true しない:false</returns>
		private bool DistinctionOfHideCell(AllGirlIconCell cell)
		{
			// 進化アイテムも素材カードも使えない場合は選択不可にする
			var masterEvolveData = FindData.GetMasterCardEvolveItemTerms(cell.PlayerCardInfo_.CardInfo.CardId);
			// The cell is grayed only if neither an evolve item nor a material card can be used.
			// This can happen to cards listed under the evolve-item preference that lack the item.
			if (!GirlsScene.girlsData.GirlAdvanceData_.CheckUseEvolveItem(masterEvolveData) &&
				!GirlsScene.girlsData.GirlAdvanceData_.SearchMaterialCard(cell.PlayerCardInfo_))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// セルのアイコンをグレーアウトする
		/// </summary>
		/// <param name="cell">セル</param>
		private void ShowIconGrayedOut(AllGirlIconCell cell)
		{
			// SelectSprite_ acts as the gray-out overlay on this screen.
			cell.SelectSprite_.gameObject.SetActive(true);
		}

		/// <summary>
		/// セルのアイコンのグレーアウトを解除する
		/// </summary>
		/// <param name="cell">セル</param>
		private void HideIconGrayedOut(AllGirlIconCell cell)
		{
			cell.SelectSprite_.gameObject.SetActive(false);
		}

		/// <summary>
		/// 全てのセルのアイコンのグレーアウトを解除する
		/// </summary>
		private void HideAllSelectIcon()
		{
			foreach (var cellGroup in dragPanel_.CellGroupList_)
			{
				foreach (var cell in cellGroup)
				{
					if (cell.PlayerCardInfo_ == null)
					{
						continue;
					}

					// Only overlays that are currently shown are hidden.
					if (cell.SelectSprite_.gameObject.activeSelf)
					{
						HideIconGrayedOut(cell);
					}
				}
			}
		}

		/// <summary>
		/// 進化初回ポップアップの通知後に行われる
		/// </summary>
		private void RequestGirlCardComplete()
		{
			// When the result code is not 1500, the popup opens at once; with 1500, the card list
			// is fetched first and the popup opens afterwards.
			if (DataManager.Info.Code != 1500)
			{
				ShowFirstPopUp();
				return;
			}
			Singleton<ApiManager>.Instance.CardList(ShowFirstPopUp); //最新カード情報を取ってくる
		}

		/// <summary>
		/// 進化初回ポップアップを表示する
		/// </summary>
		private void ShowFirstPopUp()
		{
			// Recording the history makes BrowseUtility.IsNew return false next time, so the popup
			// does not appear again.
			BrowseUtility.AddHistory(12, Browse.FirstPopup);
			displayManager_.GirlsPopup_.OpenGirlsEvolveFirstPopup();

			// The candidates are rebuilt because the card data may have just been reloaded.
			UpdateBaseList();
		}

		/// <summary>
		/// ベースのリストを更新する
		/// </summary>
		private void UpdateBaseList()
		{
			// This filters again with GetBaseCardList and pushes the result to the header and the
			// panel.
			var baseCardList = new List<PlayerCardInfo>(GetBaseCardList());

			if (baseCardList.Count == 0)
			{
				// Only visibility is set here; the message text comes from EmptyMessageActivate.
				emptyMessage_.transform.parent.gameObject.SetActive(true);
			}
			else
			{
				emptyMessage_.transform.parent.gameObject.SetActive(false);
			}
			displayManager_.GirlsPlayerInfo_.UpdateGirlsPlayerInfo(baseCardList.Count);
			dragPanel_.UpdatePanel(baseCardList);
		}

		/// <summary>
		/// 戻るボタン
		/// </summary>
		public void OnBackButton()
		{
			// Goes back to the girls top display without saving a selection.
			GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsTop, null);
		}
		#endregion Function
		//──────────────────────────────────────
	}
}
