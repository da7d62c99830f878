/*
 * Shows the player's upgradeable cards in the shared girl icon panel and lets the player pick the
 * lesson base card. Activation filters DataManager.PlayerData.CardList through
 * GirlLessonData.CheckUpgrade, clears earlier lesson data, configures the player info bar and the
 * panel, and starts a marquee message. A normal tap stores the card as BaseGirl_, saves its id in
 * the user preferences and slides to the lesson info display. A long tap opens the detail popup
 * instead.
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

namespace Valdezo.Scene.Home.Girls.Lesson
{
	public class LessonBaseSelectDisplay : DisplayBase
	{
		//-----------------------------------------------------------------
		[SerializeField]
		private UILabel emptyMessage_;
		//-----------------------------------------------------------------
		private GirlsScene displayManager_ = null;
		private AllGirlIconDragPanel dragPanel_ = null;
		private GameObject CachedGameObject_;
		/// <summary>
		/// Set while a long-tap detail popup is open, so normal taps are ignored until its close
		/// callback clears it.
		/// </summary>
		private bool isTapCancel_ = false;

		#region Display's Property

		protected override  GameManager.Displays Displays_ {
			get {
				return GameManager.Displays.GirlsLessonBaseSelect ;
			}
		}
		
		#endregion

		protected override void OnAwake()
		{
			CachedGameObject_ = gameObject;
			displayManager_ = NGUITools.FindInParents<GirlsScene>(CachedGameObject_);
			if(displayManager_ != null){
				dragPanel_ = displayManager_.ScrollView_.AllGirlIconDragPanel_;
			}
		}

		private void NormalTapAction(AllGirlIconCell cell)
		{
			if(!cell.gameObject.activeSelf) return;
			if(isTapCancel_) return;
			MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
			GirlsScene.girlsData.GirlLessonData_.BaseGirl_ = cell.PlayerCardInfo_;
			DataManager.UserPreference.PastLessonBaseGirlId = cell.PlayerCardInfo_.CardInfo.PlayerCardId;
			GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsLessonInfo);
		}
		private void LongTapAction(AllGirlIconCell cell)
		{
			if(cell.PlayerCardInfo_ == null) return;
			if(!cell.gameObject.activeSelf)return;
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
			displayManager_.GirlsPlayerInfo_.Deactivate();
			dragPanel_.PanelDeactivate();
			yield break;
		}

		public override IEnumerator OnActivateStart()
		{
			// The filtered list is copied and used for the count and the panel, while ResetAllData
			// drops any earlier base card, materials and gal cost.
			List<PlayerCardInfo> baseCardList = new List<PlayerCardInfo>(GetBaseCardList());
			GirlsScene.girlsData.GirlLessonData_.ResetAllData();
			displayManager_.GirlsPlayerInfo_.UpdateGirlsPlayerInfo(baseCardList.Count);
			displayManager_.GirlsPlayerInfo_.SetGeneralGal(0);
			displayManager_.GirlsPlayerInfo_.Activate(false, true, false, true);
			// No per-cell callback is given, since this display marks no cells; UpdatePanel only
			// refreshes the count and the empty message.
			dragPanel_.SetActions(null, UpdatePanel);
			dragPanel_.PanelActivate(130.0f, baseCardList, NormalTapAction, LongTapAction, SortDisplay.GirlsLessonBaseSelect, ScrollViewConst.ScrollBarShowGirlIconMinNormal);
			string[] messageArr = new string[]{Localization.Get("GirlsLessonBaseSelect_Message")};
			Marquee_.setMarqueeText(messageArr, new Vector4(0, 969f, 1920f, 112f), new Vector3(0.75f, 0.2f, 0.8f), 0f, 1920f, Marquee.textType.Text, Marquee.textAline.Center, Marquee.actionType.Non, 1, 0, 34);
			Marquee_.setActivate(true);
			yield break;
		}
		public override IEnumerator OnActivateComplete()
		{
			// The first-time popup is shown while BrowseUtility reports it as new, and its history
			// entry is added in the popup's close callback rather than when it opens.
			if(BrowseUtility.IsNew(4, Browse.FirstPopup)){
				ShowFirestPopUp();
			}
			EmptyMessageActivate(dragPanel_.GirlSortList_.Count);
			dragPanel_.SetDragIfFits();
			yield break;
		}
		#endregion

		#region functions
		private List<PlayerCardInfo> GetBaseCardList()
		{
			List<PlayerCardInfo> baseCardList = new List<PlayerCardInfo>();
			List<PlayerCardInfo> allGirlList = DataManager.PlayerData.CardList;
			for(int i = 0; i < allGirlList.Count; i++){
				// Cards that fail CheckUpgrade, because upgrades are forbidden or the card is
				// fully levelled, are left out of the panel.
				if(!GirlsScene.girlsData.GirlLessonData_.CheckUpgrade(allGirlList[i])) continue;
				baseCardList.Add(allGirlList[i]);
			}
			return baseCardList;
		}

		private void UpdatePanel(int iconCount)
		{
			displayManager_.GirlsPlayerInfo_.UpdateGirlsPlayerInfo(iconCount);
			EmptyMessageActivate(iconCount);
		}

		private void EmptyMessageActivate(int girlCount)
		{
			// Shows the filter empty message's parent container when no icons are listed, and
			// hides that container otherwise.
			if(girlCount == 0){
				emptyMessage_.text = Localization.Get("GirlsEmptyMessage_Filter");
				emptyMessage_.transform.parent.gameObject.SetActive(true);
			}else{
				emptyMessage_.transform.parent.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Shows the first pop up.
		/// </summary>
		private void ShowFirestPopUp()
		{
			displayManager_.GirlsPopup_.OpenGirlsLessonFirstPopup(()=>{
				BrowseUtility.AddHistory(4, Browse.FirstPopup);
			});
		}
		#endregion
	}
}
