/*
 * Popup that shows one mission's reward card together with a button for claiming that mission's
 * reward. OpenDialog records the mission id and the caller's claim action, sets up the claim
 * button from the mission status, fills the card panel, and then opens the dialog through the base
 * class. A tap on the claim button sends the mission id to the stored action. When the claim
 * succeeds, the mission is fetched again and the button is rebuilt from its new status.
 * isDataUpdate_ and isReceipt_ together stop a second claim while one is running or after the
 * reward is taken.
 */
using System;
using System.Collections.Generic;
using Valdezo.Dialog;
using Valdezo.Scene.Home.Girls;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.Mission {
	public class MissionCardDetailPopup : BaseDialog {

		public const string DetailPopUpPath = "Prefab/MissionScene/Popup/MissionRewardDetailPopup_Girl";



		#region == Field ==



		[SerializeField] private GirlsCharacterName		girlCharacterName_			= null;
		[SerializeField] private MaterialGirlCard		materialGirlCard_			= null;
		[SerializeField] private UILabel				performanceLabel_			= null;
		[SerializeField] private UILabel				hpLabel_					= null;
		[SerializeField] private UILabel				skillNameLabel_				= null;
		[SerializeField] private UILabel				skillAbilityLabel_			= null;
		[SerializeField] private UILabel				skillConditionLabel_		= null;
		[SerializeField] private UILabel				leaderSkillNameLabel_		= null;
		[SerializeField] private UILabel				leaderSkillLabel_			= null;
		[SerializeField] private UILabel				lessonTextLabel_			= null;
		[SerializeField] private CardMaximiser 			cardMaximiser_				= null;
		[SerializeField] private UIButton				getItemButton_				= null;



		private int playerMissionId_;
		/// <summary>
		/// Receives the list of mission ids, a success callback and a failure callback; the popup
		/// passes one of each and clears isDataUpdate_ in both.
		/// </summary>
		private Action<List<int>, Action, Action> receiptButtonExecApiAction_;
		/// <summary>
		/// True from the moment a claim is sent until one of its callbacks runs.
		/// </summary>
		private bool isDataUpdate_;
		/// <summary>
		/// True when the button shows a claim that cannot be made, so taps are ignored.
		/// </summary>
		private bool isReceipt_;



		#endregion == Field ==



		#region == Public Method ==



		public void OpenDialog(PlayerMissionInfo data, Action<List<int>, Action, Action> receiptButtonExecApiAction, 
							Action complete = null, Action beforeAnimation = null, bool isPlayOpenSe = false){
			playerMissionId_				= data.MissionInfo.MissionId;
			receiptButtonExecApiAction_		= receiptButtonExecApiAction;

			var status						= (MissionStatusType)data.MissionInfo.Status;

			// A mission that is already collected goes through the no-data path, so its button is
			// hidden rather than shown disabled.
			switch(status){
				case MissionStatusType.GetCompleted:{
					UpdateGetItemButton();
					break;
				}
				default:{
					UpdateGetItemButton(data);
					break;
				}
			}

			SetDetailStatus(data.MasterMission.Id);
			
			base.OpenDialog(complete, beforeAnimation, isPlayOpenSe);
		}

		// 受け取りボタン
		private void UpdateGetItemButton(PlayerMissionInfo data = null){
			if(data != null){
				switch((MissionStatusType)data.MissionInfo.Status){
					case MissionStatusType.Clear:{
						getItemButton_.gameObject.SetActive(true);
						isReceipt_ = false;
						getItemButton_.isEnabled =  true;
						break;
					}
					case MissionStatusType.Activate:
					case MissionStatusType.GetCompleted:{
						getItemButton_.gameObject.SetActive(true);
						isReceipt_ = true;
						getItemButton_.isEnabled = false;
						break;
					}
					default:{
						getItemButton_.gameObject.SetActive(false);
						break;
					}
				}
			} else{
				getItemButton_.gameObject.SetActive(false);
			}
			
			EventDelegate.Set(getItemButton_.onClick, OnTapGetButton);
		}

		// 受け取りボタンを押下した時
		private void OnTapGetButton() {
			// Ignored taps play no sound. A tap that gets past this check plays the OK sound even
			// when no claim action was supplied.
			if(isDataUpdate_ || isReceipt_) return;
			
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);

			if(receiptButtonExecApiAction_ == null){
				return;
			}
			
			isDataUpdate_ = true;
			// On success the mission is fetched again by id so the button reflects the status the
			// server returned.
			receiptButtonExecApiAction_(new List<int>{playerMissionId_}, () => {
				isDataUpdate_ = false;

				var data = FindData.GetPlayerMissionInfo(playerMissionId_);
				UpdateGetItemButton(data);
			
			}, () => {
				isDataUpdate_ = false;
			});
		}
		
		
		/// <summary>
		/// Card type 1 shows the normal and leader skill blocks, type 2 and type 3 show different
		/// lesson texts, and each block the type does not use is hidden. A card that cannot be
		/// found leaves every label as it was.
		/// </summary>
		private void SetDetailStatus(int cardId){
			var playerCardInfo			= FindData.CreatePlayerCardInfoByCardId(cardId, true);
			if(playerCardInfo == null){
				Debug.Log.Error("PlayerCardInfo was not found.");
				return;
			}

			var girlsUtility			= new GirlsUtility();
			CardInfo data				= playerCardInfo.CardInfo;
			MasterCard cardData			= playerCardInfo.MasterCard;
			MasterCardSkill skillData	= playerCardInfo.MasterCardSkill;

			girlCharacterName_.SetGirlName(playerCardInfo);
			materialGirlCard_.SetCard(playerCardInfo, true, false, OnGirlCardTap, null, null, true);

			performanceLabel_.text		= "" + playerCardInfo.GetHeartAdjustedPerformance();
			hpLabel_.text				= "" + data.StageLp;

			var normalSkillData			= girlsUtility.GetMasterNormalSkill(playerCardInfo);
			// The normal skill block needs a nonzero normal skill id, a type 1 card and resolved
			// normal skill data; missing any of them hides the block through its parent object.
			if(skillData.Normal_skill_id != 0 && cardData.Type == 1 && normalSkillData != null){
				skillNameLabel_.text		= skillData.Normal_name;
				skillAbilityLabel_.text		= Localization.Get("Caption_Skill_Effect")	+ normalSkillData.GetNormalSkillEffectText();
				skillConditionLabel_.text	= Localization.Get("Caption_Skill_Term")	+ normalSkillData.GetNormalSkillTermsText();
				
				skillNameLabel_.transform.parent.gameObject.SetActive(true);
			} else {
				skillNameLabel_.transform.parent.gameObject.SetActive(false);
			}

			if(skillData.Leader_skill_id != 0 && cardData.Type == 1){
				leaderSkillNameLabel_.text		= skillData.Leader_name;
				leaderSkillLabel_.text			= Localization.Get("Caption_Skill_Effect")	+ skillData.Leader_detail;

				leaderSkillNameLabel_.transform.parent.gameObject.SetActive(true);
			} else {
				leaderSkillNameLabel_.transform.parent.gameObject.SetActive(false);
			}

			if(cardData.Type == 2){
				lessonTextLabel_.text			= Localization.Get("LessonExclusiveUse_exp");

				lessonTextLabel_.transform.parent.gameObject.SetActive(true);
			} else if(cardData.Type == 3){
				lessonTextLabel_.text			= Localization.Get("LessonExclusiveUse_skill");

				lessonTextLabel_.transform.parent.gameObject.SetActive(true);
			} else {
				lessonTextLabel_.transform.parent.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// The tap does nothing, not even the sound, when no card maximiser is assigned.
		/// </summary>
		private void OnGirlCardTap(MaterialGirlCard card){
			if(card == null) return ;

			if(cardMaximiser_ != null) {
				MainSoundManager.Instance_.PlaySE(SeConst.Ok);
				
				cardMaximiser_.SetUp(card.PlayerCardInfo_);
			}
		}

		/// <summary> ×ボタン押下
		/// 
		/// </summary>
		public void OnBackButton(){
			CloseDialog();
		}
		
		
		#endregion == Public Method ==
		
	}
}
