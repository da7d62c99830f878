/*
 * Lets the player pick a girl card for a unit formation from a shared drag panel. Activation hooks
 * callbacks into the panel, lists the player's cards, shows an owned/limit count and starts a
 * marquee. The panel calls UpdateCellAction per cell to show the select sprite on blocked cards. A
 * normal tap on an unblocked card stores it as the target and slides back to the top display. A
 * long tap opens a detail popup, and deactivation clears every mark.
 */
using UnityEngine;
using System.Collections;
using Valdezo.ScrollView;
using Valdezo.Utility;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Scene.FormUnit
{
	public class FormUnitSelectGirlDisplay : FormUnitDisplayBase
	{
		[SerializeField]
		private UILabel ownGirlNumLabel_;
		[SerializeField]
		private UILabel noGirl_;
		private AllGirlIconDragPanel dragPanel_;
		/// <summary>
		/// Set by a long press so the tap that ends it does not also select a card; cleared when
		/// the detail popup closes.
		/// </summary>
		private bool isTapCancel_ = false;

		public FormUnitSelectGirlDisplay() : base()
		{
		}

		protected override void Start()
		{
			dragPanel_ = displayManager_.ScrollView_.AllGirlIconDragPanel_;	
		}

		protected override GameManager.Displays Displays_
		{
			get { return GameManager.Displays.FormUnitSelectGirl; }
		}

		public override IEnumerator OnDeactivateStart()
		{			
			yield break;
		}

		public override IEnumerator OnDeactivateComplete()
		{
			dragPanel_.PanelDeactivate();
			HideAllSelectIcon();
			yield break;
		}

		public override IEnumerator OnActivateStart()
		{
			// Registers the per-cell marking and post-sort count callbacks before the panel is
			// filled.
			dragPanel_.SetActions(UpdateCellAction, OnChangeSort);
			dragPanel_.PanelActivate(130.0f,DataManager.PlayerData.CardList,NormalTapAction, LongTapAction, SortDisplay.FormUnitSelectGirl,
				ScrollViewConst.ScrollBarShowGirlIconMinNormal, false, false);
			UpdateOwnGirlLabel(dragPanel_.GirlSortList_.Count);

			var marqueeStrings = new string[] { Localization.Get ("FormUnit_GirlSelect_Marquee") };

			Marquee_.setMarqueeText (marqueeStrings, new Vector4 (0f, 969.0f, 1920.0f, 112.0f),
				new Vector3 (0.75f, 0.2f, 0.8f), 340f, 1266f, Marquee.textType.Text, Marquee.textAline.Center, Marquee.actionType.Non, 1, 0, 34);

			Marquee_.setActivate (true);

			yield break;
		}

		public override IEnumerator OnActivateComplete()
		{
			dragPanel_.SetDragIfFits();
			yield break;
		}

		private void UpdateOwnGirlLabel(int listCount)
		{
			// For example, 12 listed cards with a limit of 50 gives "12/50".
			ownGirlNumLabel_.text = string.Format("{0}/{1}", listCount,
				DataManager.PlayerData.PlayerInfo.CardLimit);

			// The "no girl" label is visible only when the list is empty.
			if (listCount == 0) {
				noGirl_.alpha = 100f;
			} else {
				noGirl_.alpha = 0f;
			}
		}

		private void NormalTapAction(AllGirlIconCell cell)
		{
			if (isTapCancel_) {
				return;
			}

			// An active select sprite means DistinctionOfHideCell blocked this card, so it cannot
			// be chosen.
			if (cell.SelectSprite_.cachedGameObject.activeSelf == false) {
                MainSoundManager.Instance_.PlaySE(SeConst.Ok);
				
				FormUnitScene.tempDeckData.SetTargetGirlId(cell.PlayerCardInfo_.CardInfo.PlayerCardId);
				GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.FormUnitTop);
			}
		}

		private void LongTapAction(AllGirlIconCell cell)
		{
			// On close, taps are re-enabled and the panel is refreshed.
			CommonUIManager.Instance_.DetailPopUp_.OpenGirlDetailPopup (cell.PlayerCardInfo_, ()=>{
				isTapCancel_ = false;
				dragPanel_.UpdatePanel();
			});

			isTapCancel_ = true;
			// Releases the panel's press state so the long press does not continue as a drag or
			// tap.
			dragPanel_.OnPress (false);
		}

		private void OnBackButton()
		{
		}

		private void UpdateCellAction(AllGirlIconCell cell)
		{
			if (DistinctionOfHideCell(cell)) {
				ShowSelectIcon(cell);
			} else {
				HideSelectIcon(cell);
			}
		}

		//ドラックパネルからコール
		private void OnChangeSort(int listCount)
		{
			UpdateOwnGirlLabel(listCount);
		}

		/// <summary>
		/// 表示中のセルをアップデート
		/// </summary>
		public void UpdateAllCell()
		{
			foreach (var group in dragPanel_.CellGroupList_)
			{
				foreach (var cell in group) 
				{
					if (cell.PlayerCardInfo_ == null){ continue; }

					UpdateCellAction(cell);
				}
			}
		}

		/// <summary>
		/// True means blocked. A card is blocked if it is not the target and shares a nonzero group
		/// id with another card in the target deck. It is also blocked whenever Deck_permit is 0.
		/// Empty slots and the target card are left out of the group list. For example, if the
		/// other slot holds group 3 and the target holds group 5, a group 5 candidate may replace
		/// the target, but a group 3 candidate is blocked.
		/// </summary>
		private bool DistinctionOfHideCell(AllGirlIconCell cell)
		{
			//対象の女の子でないとき
			if (cell.PlayerCardInfo_.CardInfo.PlayerCardId != FormUnitScene.tempDeckData.GetTargetGirlId())
			{
				var tempDeckData = FormUnitScene.tempDeckData.GetTargetDeckData();

				if(tempDeckData != null)
				{
					var myGroupIdList = new List<int>();

					foreach (var playerCardId in tempDeckData.DeckInfo.PlayerCardIdList)
					{
						if (string.IsNullOrEmpty(playerCardId) || playerCardId == FormUnitScene.tempDeckData.GetTargetGirlId()){ continue; }

						var playerCardInfo = FindData.GetPlayerCardInfo(playerCardId);

						if (playerCardInfo == null || playerCardInfo.MasterCard.Group_id == 0){ continue; }

						myGroupIdList.Add(playerCardInfo.MasterCard.Group_id);
					}

					foreach(var myGroupId in myGroupIdList)
					{
						if (myGroupId == cell.PlayerCardInfo_.MasterCard.Group_id)
						{
							return true;
						}
					}
				}
			}

			// Applies even to the current target card.
			if (cell.PlayerCardInfo_.MasterCard.Deck_permit == 0) {
				return true;
			}

			return false;
		}

		private void ShowSelectIcon(AllGirlIconCell cell)
		{
			cell.SelectSprite_.gameObject.SetActive(true);
		}

		private void HideSelectIcon(AllGirlIconCell cell)
		{
			cell.SelectSprite_.gameObject.SetActive(false);
		}

		private void HideAllSelectIcon()
		{
			foreach (var group in dragPanel_.CellGroupList_)
			{
				foreach (var cell in group) 
				{
					// Cells with no card data are placeholders and are skipped.
					if (cell.PlayerCardInfo_ == null){ continue; }

					if (cell.SelectSprite_.gameObject.activeSelf)
					{
						HideSelectIcon(cell);
					}
				}
			}
		}
	}
}
