/*
 * Lets the player pick up to ten girl cards from the shared icon panel to sell, and sends that
 * sale to the server. The running selection and its gal total live in
 * GirlsScene.girlsData.GirlGraduationData_. Each tap adds or removes a card and is followed by the
 * same refresh order: select numbers, remaining-slot label, button states, then the gal total.
 * Every refresh reads the shared list directly rather than a local copy. isApiCall_ is set when
 * the sell request starts and blocks further decisions and display transitions until the result
 * popup closes or the response turns out to be missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.ScrollView;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;

namespace Valdezo.Scene.Home.Girls.Graduation
{
	public class GraduationSelectDisplay : DisplayBase
	{
		//-----------------------------------------------------------------
		[SerializeField]
		private UILabel countLabel_;
		[SerializeField]
		private UIButton decitionButton_;
		[SerializeField]
		private UILabel decitionLabel1_;
		[SerializeField]
		private UILabel decitionLabel2_;
		[SerializeField]
		private UILabel decitionLabel3_;

		[SerializeField]
		private UIButton clearButton_;
		[SerializeField]
		private UILabel clearLabel_;

		[SerializeField]
		private UILabel emptyMessage_;
		//-----------------------------------------------------------------

		private const int MaxGirlNumber_ = 10;
		private GirlsScene displayManager_ = null;
		private AllGirlIconDragPanel dragPanel_ = null;
		private GameObject CachedGameObject_;
		/// <summary>
		/// Set while the long-tap detail popup is open, so normal taps do not toggle a selection in
		/// the meantime; the popup's close callback clears it.
		/// </summary>
		private bool isTapCancel_ = false;
		/// <summary>
		/// True from the moment the sell request is sent until the result popup is closed or the
		/// response is found empty.
		/// </summary>
		private bool isApiCall_ = false;

		/// <summary>
		/// Player gal captured just before the sell request, so the result popup can show the
		/// amounts before and after.
		/// </summary>
		private int beforeGal_ = 0;

		#region Display's Property

		protected override  GameManager.Displays Displays_ {
			get {
				return GameManager.Displays.GirlsGraduationSelect ;
			}
		}

		#endregion

		protected override void OnAwake()
		{
			CachedGameObject_ = gameObject;
			// Both references stay null if no GirlsScene parent exists, and later methods use them
			// without checks, so this display must sit under a GirlsScene.
			displayManager_ = NGUITools.FindInParents<GirlsScene>(CachedGameObject_);
			if(displayManager_ != null){
				dragPanel_ = displayManager_.ScrollView_.AllGirlIconDragPanel_;
			}
		}

		/// <summary>
		/// Toggles a card in the sell list: a card already present, matched by PlayerCardId, is
		/// removed; otherwise the card is appended while fewer than ten are selected. Unsellable,
		/// inactive or long-tap-cancelled cells are ignored before any sound plays.
		/// </summary>
		private void NormalTapAction(AllGirlIconCell cell)
		{
			if(DistinctionOfHideCell(cell)) return;
			if(!cell.gameObject.activeSelf) return;
			if(isTapCancel_) return;
			MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
			PlayerCardInfo card= cell.PlayerCardInfo_;
			List<PlayerCardInfo> sellGirlList = GirlsScene.girlsData.GirlGraduationData_.sellGirlList_;
			for(int i = 0; i < sellGirlList.Count; i++){
				if(card.CardInfo.PlayerCardId == sellGirlList[i].CardInfo.PlayerCardId){
					// Removing shifts later entries down by one, so UpdateSelectNumber renumbers
					// the selected cells, and the gal total is recomputed from the shortened list.
					sellGirlList.RemoveAt(i);
					HideSelectIcon(cell);
					UpdateSelectNumber();
					UpdateCountLabel();
					UpdateButtons();
					UpdateAcquisitionGal(GetAcquisitionGal());
					return;
				}
			}

			// The total is computed before the add so that it already includes the new card; for
			// example, picks worth 100 and 200 plus a tapped card worth 50 give 350. With ten
			// already selected, the tap only plays the sound.
			int reserveGal = GetAcquisitionGal() + card.MasterCard.Sell_price;
			if(sellGirlList.Count < MaxGirlNumber_){
				sellGirlList.Add(card);
				ShowSelectIcon(cell);
				UpdateSelectNumber();
				UpdateCountLabel();
				UpdateButtons();
				UpdateAcquisitionGal(reserveGal);
			}
		}
		/// <summary>
		/// Opens the detail popup and marks the tap as cancelled, and OnPress(false) releases the
		/// panel's press; the close callback clears the flag and refreshes the panel.
		/// </summary>
		private void LongTapAction(AllGirlIconCell cell)
		{
			if(cell.PlayerCardInfo_ == null) return;
			if(!cell.gameObject.activeSelf) return;
			CommonUIManager.Instance_.DetailPopUp_.OpenGirlDetailPopup(cell.PlayerCardInfo_,()=>{
				isTapCancel_ = false;
				dragPanel_.UpdatePanel();
			});
			isTapCancel_ = true;
			dragPanel_.OnPress(false);
		}

		//-----------------------------------------------------------------
		#region Activate
		public override IEnumerator OnDeactivateStart()
		{
			yield break;
		}
		public override IEnumerator OnDeactivateComplete()
		{
			// The drag panel is shared with other Girls displays, so this display's selection
			// marks are hidden when it leaves.
			displayManager_.GirlsPlayerInfo_.Deactivate();
			dragPanel_.PanelDeactivate();
			HideAllSelectIcon();
			yield break;
		}

		public override IEnumerator OnActivateStart()
		{
			// Cleared on every entry, so the sell button and transitions start unblocked.
			isApiCall_ = false;
			// ResetSellData runs first, emptying the list and possibly seeding it with
			// chosenGirl_, so that the count, buttons and gal total drawn next match the fresh
			// selection.
			ResetSellData();
			UpdateCountLabel();
			UpdateButtons();
			UpdateAcquisitionGal(GetAcquisitionGal());
			displayManager_.GirlsPlayerInfo_.Activate(true, true, true, true);
			displayManager_.GirlsPlayerInfo_.UpdateGirlsPlayerInfo(DataManager.PlayerData.CardList.Count);
			dragPanel_.SetActions(UpdateCell, UpdatePanel);
			dragPanel_.PanelActivate(130.0f, DataManager.PlayerData.CardList, NormalTapAction, LongTapAction, 
				SortDisplay.GirlsGraduationSelect, ScrollViewConst.ScrollBarShowGirlIconMinNormal,true);
			yield break;
		}
		public override IEnumerator OnActivateComplete()
		{
			// Uses the count of the panel's sorted list, so the filter empty message appears when
			// that list has no entries.
			EmptyMessageActivate(dragPanel_.GirlSortList_.Count);
			dragPanel_.SetDragIfFits();
			yield break;
		}
		#endregion

		//-----------------------------------------------------------------
		#region functions

		/// <summary>
		/// Get gal acquired by selling the selected cards.
		/// </summary>
		/// <returns>The acquisition gal.</returns>
		private int GetAcquisitionGal()
		{
			// Sums MasterCard.Sell_price over the current sell list; an empty list gives 0.
			int gal = 0;
			List<PlayerCardInfo> sellGirlList = GirlsScene.girlsData.GirlGraduationData_.sellGirlList_;
			for(int i = 0; i < sellGirlList.Count; i++){
				gal += sellGirlList[i].MasterCard.Sell_price;
			}
			return gal;
		}

		private void UpdateAcquisitionGal(int requireGal)
		{
			// The stored total is what OnDecisionSellButton later formats for the confirmation
			// popup, and it is also shown in the player info bar.
			GirlsScene.girlsData.GirlGraduationData_.acquisitionGal_ = requireGal;
			displayManager_.GirlsPlayerInfo_.SetGeneralGal(requireGal);
		}

		private void UpdateButtons()
		{
			// The decision and clear buttons and all their labels are disabled and greyed together
			// when nothing is selected, and enabled in white otherwise.
			if(GirlsScene.girlsData.GirlGraduationData_.sellGirlList_.Count == 0){
				decitionButton_.isEnabled = false;
				countLabel_.color = Color.gray;
				decitionLabel1_.color = Color.gray;
				decitionLabel2_.color = Color.gray;
				decitionLabel3_.color = Color.gray;
				clearButton_.isEnabled = false;
				clearLabel_.color = Color.gray;
			}else{
				decitionButton_.isEnabled = true;
				countLabel_.color = Color.white;
				decitionLabel1_.color = Color.white;
				decitionLabel2_.color = Color.white;
				decitionLabel3_.color = Color.white;
				clearButton_.isEnabled = true;
				clearLabel_.color = Color.white;
			}
		}
		/// <summary>
		/// Per-cell refresh callback given to the drag panel. Unsellable cells keep SelectSprite_
		/// shown without a number, selected cells show the mark and their 0-based list position,
		/// and all other cells are cleared.
		/// </summary>
		private void UpdateCell(AllGirlIconCell cell)
		{
			if(DistinctionOfHideCell(cell)){
				cell.SelectNumberSprite_.gameObject.SetActive(false);
				cell.SelectSprite_.gameObject.SetActive(true);
				return;
			}
			List<PlayerCardInfo> sellGirlList = GirlsScene.girlsData.GirlGraduationData_.sellGirlList_;
			for(int i = 0; i < sellGirlList.Count; i++){
				if(sellGirlList[i].CardInfo.PlayerCardId == cell.PlayerCardInfo_.CardInfo.PlayerCardId){
					ShowSelectIcon(cell);
					SetSelectNumber(cell, i);
					return;
				}
			}
			HideSelectIcon(cell);
		}

		/// <summary>
		/// Checks cards are still selectable.
		/// </summary>
		private void CheckStillSelectable()
		{
			// Drops every selected card that is now the lead card or has ProtectFlg 1, and
			// refreshes the display only if something was removed.
			List<PlayerCardInfo> sellGirlList = GirlsScene.girlsData.GirlGraduationData_.sellGirlList_;
			bool isChanged = false;
			for(int i = 0; i < sellGirlList.Count; i++){
				if(sellGirlList[i].CardInfo.PlayerCardId == DataManager.PlayerData.PlayerInfo.LeadPlayerCardId ||
				   sellGirlList[i].CardInfo.ProtectFlg == 1){
					sellGirlList.RemoveAt(i);
					// Stepping i back keeps the loop on the element that slid into the removed
					// slot; without it, a second invalid card right after the first would be
					// skipped.
					i--;
					isChanged = true;
				}
			}
			if(isChanged){
				// All marks are hidden, and UpdateSelectNumber skips cells without an active
				// SelectSprite_, so it changes no sprites here; marks return only through
				// UpdateCell.
				HideAllSelectIcon();
				UpdateSelectNumber();
				UpdateCountLabel();
				UpdateButtons();
				UpdateAcquisitionGal(GetAcquisitionGal());
			}
		}

		/// <summary>
		/// Panel callback that receives the visible icon count: it updates the player info, prunes
		/// the selection, then toggles the empty message.
		/// </summary>
		private void UpdatePanel(int iconCount)
		{
			displayManager_.GirlsPlayerInfo_.UpdateGirlsPlayerInfo(iconCount);
			CheckStillSelectable();
			EmptyMessageActivate(iconCount);
		}

		private void EmptyMessageActivate(int girlCount)
		{
			if(girlCount == 0){
				emptyMessage_.text = Localization.Get("GirlsEmptyMessage_Filter");
				emptyMessage_.transform.parent.gameObject.SetActive(true);
			}else{
				emptyMessage_.transform.parent.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Update displayed selection number.
		/// </summary>
		private void UpdateSelectNumber()
		{
			List<PlayerCardInfo> sellGirlList = GirlsScene.girlsData.GirlGraduationData_.sellGirlList_;
			// Only cells whose select mark is visible are renumbered, each with the index of its
			// card in the sell list. After a removal the numbers close up; for example, removing
			// the first of three makes the old second show index 0.
			foreach(List<AllGirlIconCell> cellList in dragPanel_.CellGroupList_){
				foreach(AllGirlIconCell cell in cellList){
					if(!cell.SelectSprite_.gameObject.activeSelf) continue;
					for(int j = 0; j < sellGirlList.Count; j++){
						if(cell.PlayerCardInfo_.CardInfo.PlayerCardId == sellGirlList[j].CardInfo.PlayerCardId){
							SetSelectNumber(cell, j);
						}
					}
				}
			}
		}

		/// <summary>
		/// Update displayed number of remaining selection slots.
		/// </summary>
		private void UpdateCountLabel()
		{
			if(GirlsScene.girlsData.GirlGraduationData_.sellGirlList_ == null){
				Log.Debug("SellGirlList was not found.");
				return;
			}
			// Slots left: with 3 selected, 10 - 3 = 7 is shown.
			int reserve = MaxGirlNumber_ - GirlsScene.girlsData.GirlGraduationData_.sellGirlList_.Count;
			countLabel_.text = reserve.ToString();
		}

		/// <summary>
		/// Determines whether the cell's card cannot be sold.
		/// </summary>
		/// <returns><c>true</c>, if the card cannot be sold, <c>false</c> otherwise.</returns>
		/// <param name="cell">Cell.</param>
		private bool DistinctionOfHideCell(AllGirlIconCell cell)
		{
			// A card is unsellable when it is protected, used in a deck, or the player's lead
			// card.
			if(cell.PlayerCardInfo_.CardInfo.ProtectFlg == 1 ||
			   cell.PlayerCardInfo_.UseDeck ||
			   cell.PlayerCardInfo_.CardInfo.PlayerCardId == DataManager.PlayerData.PlayerInfo.LeadPlayerCardId){
				return true;
			}
			return false;
		}
		private void SetSelectNumber(AllGirlIconCell cell, int index)
		{
			// The sprite name is built from the 0-based list index, so the first selected card
			// uses CountIconPink_0.
			cell.SelectNumberSprite_.spriteName = "CountIconPink_" + index.ToString();
			cell.SelectNumberSprite_.MakePixelPerfect();
		}

		private void ShowSelectIcon(AllGirlIconCell cell)
		{
			cell.SelectSprite_.gameObject.SetActive(true);
			cell.SelectNumberSprite_.gameObject.SetActive(true);
		}
		private void HideSelectIcon(AllGirlIconCell cell)
		{
			cell.SelectSprite_.gameObject.SetActive(false);
			cell.SelectNumberSprite_.gameObject.SetActive(false);
		}

		/// <summary>
		/// Disable all select icons.
		/// </summary>
		private void HideAllSelectIcon()
		{
			foreach(List<AllGirlIconCell> cellList in dragPanel_.CellGroupList_){
				foreach(AllGirlIconCell cell in cellList){
					// Cells without a SelectSprite_ are skipped before its GameObject is read.
					if(cell.SelectSprite_ == null) continue;
					if(!cell.SelectSprite_.gameObject.activeSelf)continue;
					HideSelectIcon(cell);
				}
			}
		}

		/// <summary>
		/// Hide select icons of all sellable cells.
		/// </summary>
		private void ResetGrayOut()
		{
			// Unlike HideAllSelectIcon, this visits every cell that has a card and skips
			// unsellable ones, so their marks set by UpdateCell stay visible.
			foreach(List<AllGirlIconCell> cellList in dragPanel_.CellGroupList_){
				foreach(AllGirlIconCell cell in cellList){
					if(cell.PlayerCardInfo_ == null) continue;
					if(DistinctionOfHideCell(cell)) continue;
					HideSelectIcon(cell);
				}
			}
		}

		/// <summary>
		/// Reset sell data.
		/// </summary>
		private void ResetSellData()
		{
			GirlGraduationData sellData = GirlsScene.girlsData.GirlGraduationData_;
			// The list is cleared in place, so GirlGraduationData_ keeps the same list object.
			sellData.sellGirlList_.Clear();
			sellData.acquisitionGal_ = 0;
			displayManager_.GirlsPlayerInfo_.SetGeneralGal(sellData.acquisitionGal_);
			// If chosenGirl_ holds a card, it becomes the only entry of the fresh list and is then
			// cleared, so it is added on just one reset.
			if(sellData.chosenGirl_ != null){
				sellData.sellGirlList_.Add(sellData.chosenGirl_);
				sellData.chosenGirl_ = null;
			}
		}

		#endregion

		//-----------------------------------------------------------------
		#region Apis

		public override bool CheckBeforeTransition(GameManager.Displays Display)
		{
			// Refuses to leave this display while a sell request is outstanding.
			if(isApiCall_) return false;
			return base.CheckBeforeTransition(Display);
		}

		/// <summary>
		/// Start graduation event api calls.
		/// </summary>
		private void StartGraduationEvent()
		{
			isApiCall_ = true;
			beforeGal_ = DataManager.PlayerData.PlayerInfo.GalCount;
			// Grows the id array by one slot per card, copying the earlier ids in, then copies the
			// result into the request body; three selected cards give three string ids in list
			// order.
			string[] playerCardIdList = new string[0];
			List<PlayerCardInfo> sellGirlList = GirlsScene.girlsData.GirlGraduationData_.sellGirlList_;
			for(int i = 0; i < sellGirlList.Count; i++){
				playerCardIdList.CopyTo(playerCardIdList = new string[playerCardIdList.Length + 1], 0);
				playerCardIdList[playerCardIdList.Length -1] = sellGirlList[i].CardInfo.PlayerCardId.ToString();
			}

			RequestCardSell requestBody = new RequestCardSell();
			playerCardIdList.CopyTo(requestBody.SellPlayerCardList = new string[playerCardIdList.Length], 0);
			// The stored response is cleared before the call, so CompleteGraduationEvent sees null
			// unless this request filled it.
			DataManager.ResponseCardSell = null;
			Singleton<ApiManager>.Instance.CardSell(requestBody, CompleteGraduationEvent);
		}

		/// <summary>
		/// Completes the graduation event.
		/// </summary>
		private void CompleteGraduationEvent()
		{
			// With no response or no PlayerInfo, the flag is dropped and the selection stays as it
			// was, so the player can try again.
			if ( DataManager.ResponseCardSell == null || DataManager.ResponseCardSell.PlayerInfo == null ) {
				isApiCall_ = false;
				return;
			}
			ResetGrayOut();
			ResetSellData();
			UpdateCountLabel();
			UpdateButtons();
			displayManager_.GirlsPlayerInfo_.UpdateGirlsPlayerInfo(DataManager.PlayerData.CardList.Count);
			// RoseGalCount is shown as the amount gained, next to beforeGal_ and the current
			// GalCount, each formatted with commas.
			string gotText = displayManager_.GirlsUtility_.AddCommaToMessage( DataManager.ResponseCardSell.RoseGalCount.ToString() );
			string bgalText = displayManager_.GirlsUtility_.AddCommaToMessage(beforeGal_.ToString());
			string agalText = displayManager_.GirlsUtility_.AddCommaToMessage(DataManager.PlayerData.PlayerInfo.GalCount.ToString());
			// isApiCall_ stays set until this popup closes, so the sell button and transitions
			// remain blocked while the result is shown.
			displayManager_.GirlsPopup_.OpenSellEndPopup(gotText, bgalText, agalText, null, ()=>{
				isApiCall_ = false;
			});
			dragPanel_.UpdatePanel();
		}

		#endregion

		//-----------------------------------------------------------------
		#region Events
		public void OnDecisionSellButton()
		{
			// Checks the selection with GirlsUtility.CheckOfCardListMinimums, then opens one of
			// two confirmation popups; each one calls StartGraduationEvent on confirmation.
			if(isApiCall_) return;
			MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
			GirlsUtility util = new GirlsUtility();
			if(!util.CheckOfCardListMinimums(GirlsScene.girlsData.GirlGraduationData_.sellGirlList_)){
				displayManager_.GirlsPopup_.OpenInsufficientPopup(Localization.Get("GirlsCardListMinimums_Graduation"));
				return;
			}
			string acquisitionGalText =  displayManager_.GirlsUtility_.AddCommaToMessage(GirlsScene.girlsData.GirlGraduationData_.acquisitionGal_.ToString());
			List<PlayerCardInfo> sellGirlList = GirlsScene.girlsData.GirlGraduationData_.sellGirlList_;
			List<PlayerCardInfo> checkList = new List<PlayerCardInfo>();
			for(int i = 0; i < sellGirlList.Count; i++){
				// Cards whose rarity is non-zero and neither N nor NPlus are collected for the
				// rarity popup; selling one N card and one card of another rarity lists only the
				// latter.
				Rarity rarity = (Rarity)sellGirlList[i].MasterCard.Rarity;
				if((int)rarity != 0 && rarity != Rarity.N && rarity != Rarity.NPlus){
					checkList.Add(sellGirlList[i]);
				}
			}
			if(checkList.Count != 0){
				displayManager_.GirlsPopup_.OpenRaritySellConfirmationPopup(checkList,
				                                                            GirlsScene.girlsData.GirlGraduationData_.sellGirlList_.Count,
				                                                            acquisitionGalText,
				                                                            StartGraduationEvent);
			}else{
				displayManager_.GirlsPopup_.OpenSellConfirmationPopup(GirlsScene.girlsData.GirlGraduationData_.sellGirlList_.Count,
				                                                      acquisitionGalText,
				                                                      StartGraduationEvent);
			}
		}
		public void OnResetButton()
		{
			// The gal display needs no separate update here, because ResetSellData already sets it
			// to 0.
			MainSoundManager.Instance_.PlaySE(SeConst.Cancel, null);
			ResetGrayOut();
			ResetSellData();
			UpdateCountLabel();
			UpdateButtons();
		}

		public void OnBackButton()
		{
			GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsTop);
		}
		#endregion
		//-----------------------------------------------------------------
	}
}
