/*
 * Shows a costume that a mission gives as its reward, and lets the player claim that reward from
 * the popup. OpenDialog stores the mission id and the claim callback and sets up the claim button
 * from the mission status. It then passes the master mission's Id to SetUp, which looks it up as a
 * costume id and fills the labels, card texture and skill section, and finally opens the base
 * dialog. A tap on the claim button hands a one-element id list and success and failure
 * continuations to the callback. isDataUpdate_ blocks further taps until either continuation runs,
 * and success re-reads the mission to refresh the button.
 */
using UnityEngine;
using Valdezo.Dialog;
using Valdezo.Common;
using Valdezo.Utility;

namespace Valdezo.Scene.Mission
{
	// 絆ミッション報酬項目コスチューム説明ポップアップ
	public class MissionCostumeDetailPopup : BaseDialog
	{
		public static readonly string PREFAB_PATH = "Prefab/MissionScene/Popup/MissionRewardDetailPopup_Costume";

		[SerializeField]
		private Scene.Avatar.Parts.ElementIcon attributeSprite_; //属性スプライト
		[SerializeField]
		private UILabel subtitleLabel_; //シリーズ名ラベル
		[SerializeField]
		private UILabel nameLabel_; //名前及びレアリティラベル
		[SerializeField]
		private UITextureCacher costumeCardTexture_; //コスチュームカード画像アセット
		[SerializeField]
		private UILabel performanceLabel_; // 性能ラベル
		[SerializeField]
		private UILabel stageLpLabel_; // SLPレベルラベル

		// 【アピールスキル項目】
		[SerializeField]
		private GameObject appealObject_; //アピール情報オブジェクト
		[SerializeField]
		private UILabel appealNameLabel_; //スキル名ラベル(※レベル情報も含む)
		[SerializeField]
		private UILabel appealEffectLabel_; //スキル効果ラベル
		[SerializeField]
		private UILabel appealConditionLabel_; //スキル発動条件ラベル

		// 【特殊スキル項目】
		[SerializeField]
		private GameObject powerMistObject_; //パワーミスト情報オブジェクト
		[SerializeField]
		private GameObject appealPowerMistObject_; //アピールパワーミスト情報オブジェクト
		[SerializeField]
		private GameObject spEffectGo_; //特殊スキル情報オブジェクト
		[SerializeField]
		private UILabel spEffectLabel_; //特殊スキル効果ラベル

		[SerializeField]
		private UIButton getItemButton_; //受け取る ボタン

		public static readonly string KEY_CACHE_COSTUME_CARD = "CostumeDetailCard";
		/// <summary>
		/// Static, so the last loaded card key is shared by every instance of this popup.
		/// </summary>
		private static string costumeCardTextureKey_;
		private int playerMissionId_;
		private System.Action<System.Collections.Generic.List<int>, System.Action, System.Action> receiptButtonExecApiAction_;

		private bool isDataUpdate_ = false;
		private bool isReceipt_ = false;

		//表示するコスチュームの情報
		public PlayerCostumeInfo PlayerCostumeInfo_
		{
			set;
			get;
		}

		//本ダイアログで表示する衣装IDを指定して引数に PlayerMissionInfo を渡す
		public void OpenDialog(PlayerMissionInfo data, System.Action<System.Collections.Generic.List<int>, System.Action, System.Action> receiptButtonExecApiAction, System.Action complete = null, System.Action beforeAnimation = null, bool isPlayOpenSe = false)
		{
			playerMissionId_ = data.MissionInfo.MissionId;
			receiptButtonExecApiAction_ = receiptButtonExecApiAction;

			switch(data.MissionInfo.Status)
			{
			// A status of 3 passes null, so the button is hidden here, although
			// UpdateGetItemButton would show it disabled for 3.
			case 3:
				UpdateGetItemButton(null);
				break;

			default:
				UpdateGetItemButton(data);
				break;
			}
			
			SetUp(data.MasterMission.Id);

			base.OpenDialog(complete, beforeAnimation, isPlayOpenSe);
		}

		//受け取るボタンの状態を更新
		private void UpdateGetItemButton(PlayerMissionInfo data)
		{
			// Status 2 shows an enabled button; 1 and 3 show it disabled and set isReceipt_ so
			// taps are ignored; any other status, or null data, hides it. Hiding leaves isReceipt_
			// unchanged.
			if(data != null)
				switch(data.MissionInfo.Status)
				{
				case 2:
					getItemButton_.gameObject.SetActive(true);
					isReceipt_ = false;
					getItemButton_.isEnabled = true;
					break;

				case 1:
				case 3:
					getItemButton_.gameObject.SetActive(true);
					isReceipt_ = true;
					getItemButton_.isEnabled = false;
					break;

				default:
					getItemButton_.gameObject.SetActive(false);
					break;
				}
			else
				getItemButton_.gameObject.SetActive(false);

			// EventDelegate.Set replaces the onClick list, so calling this again after a claim
			// does not stack duplicate handlers.
			EventDelegate.Set(getItemButton_.onClick, new EventDelegate.Callback(OnTapGetButton));
		}

		//受け取る
		private void OnTapGetButton()
		{
			if(isDataUpdate_ || isReceipt_)
			{
				return;
			}

			MainSoundManager.Instance_.PlaySE(SeConst.Ok);

			if(receiptButtonExecApiAction_ == null)
			{
				return;
			}

			// Set before the request so a second tap while it is in flight returns early; both
			// continuations clear it.
			isDataUpdate_ = true;

			receiptButtonExecApiAction_(
				new System.Collections.Generic.List<int>() { playerMissionId_},
				() => {
					isDataUpdate_ = false;
					// If the mission can no longer be found, null is passed and the button is
					// hidden.
					UpdateGetItemButton(FindData.GetPlayerMissionInfo(playerMissionId_));
				},
				() => {
					isDataUpdate_ = false;
				});
		}

		//本ダイアログを閉じるボタンタップ時
		public void OnClickClose()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
			// Clears textures cached under the key declared on CostumeDetailDialog, not under this
			// class's KEY_CACHE_COSTUME_CARD.
			TextureCacher.ClearByKey(Valdezo.Dialog.Costume.CostumeDetailDialog.KEY_CACHE_COSTUME_CARD);
			CloseDialog();
		}

		//衣装カードテクスチャをセット
		private void ChangeCardTexture()
		{
			if(PlayerCostumeInfo_ == null)
			{
				Valdezo.Debug.Log.Error("CostumeDetailDialog: ChangeCardTexture No ChangeCardTexture was found");
				return;
			}

			// The key is the costume id as text, e.g. 1203 becomes "1203".
			costumeCardTextureKey_ = string.Empty + PlayerCostumeInfo_.MasterCostume.Costume_id;
			costumeCardTexture_.LoadTexture(costumeCardTextureKey_, null, null, null);
		}

		public void SetUp(int costumeId)
		{
			PlayerCostumeInfo player = FindData.CreatePlayerCostumeInfoByCostumeId(costumeId, true);
			// When no costume is found the method returns before touching any label, so the popup
			// keeps its previous content.
			if(player == null) 
			{
				return;
			}
			PlayerCostumeInfo_ = player;

			MasterCostume			master_costume	= PlayerCostumeInfo_.MasterCostume;
			MasterCostumeSkill		costume_skil	= FindData.GetMasterCostumeSkill(PlayerCostumeInfo_.CostumeInfo.CostumeId);
			// blow_skill stays null when the costume has no skill row, which sends the display to
			// the costume Type branches below.
			MasterBlowSkill			blow_skill		= null;
			if (costume_skil != null) {
				blow_skill	= FindData.GetMasterBlowSkill(costume_skil.Blow_skill_id, PlayerCostumeInfo_.CostumeInfo.BlowSkillLevel);
			}
			
			ChangeCardTexture();

			attributeSprite_.Attribute	= (ValdezoAttribute)player.MasterCostume.Category;
			subtitleLabel_.text			= master_costume.Series_name;
			// Name and rarity string are joined with a full-width bar, e.g. "Name｜" followed by
			// the converted rarity.
			nameLabel_.text				= master_costume.Name + "｜" + RarityConverter.ConvertRarityToString(master_costume.Rarity);

			//性能
			performanceLabel_.text = PlayerCostumeInfo_.CostumeInfo.Attack.ToString();

			//スキルレベル
			stageLpLabel_.text = PlayerCostumeInfo_.CostumeInfo.StageLp.ToString();
			//:アピールスキル
			if(blow_skill != null) {
				// Only one skill section is visible at a time: appeal when a blow skill exists,
				// otherwise power mist for Type 2, appeal power mist for Type 3, none for any
				// other Type.
				appealObject_.SetActive(true);
				powerMistObject_.SetActive(false);
				appealPowerMistObject_.SetActive(false);
				// The "Lv:" prefix is followed by the costume's appeal skill level.
				appealNameLabel_.text		= costume_skil.Blow_name + "Lv:" + PlayerCostumeInfo_.CostumeInfo.BlowSkillLevel;
				appealEffectLabel_.text		= Localization.Get("Caption_Appeal_Effect")  + blow_skill.GetEffectText(false, false);
				appealConditionLabel_.text	= Localization.Get("Caption_Appeal_Term")  + blow_skill.GetTermText(false);
			} else if(master_costume.Type == 2) {
				appealObject_.SetActive(false);
				powerMistObject_.SetActive(true);
				appealPowerMistObject_.SetActive(false);
			} else if(master_costume.Type == 3) {
				appealObject_.SetActive(false);
				powerMistObject_.SetActive(false);
				appealPowerMistObject_.SetActive(true);
			} else {
				appealObject_.SetActive(false);
				powerMistObject_.SetActive(false);
				appealPowerMistObject_.SetActive(false);
			}
		}
	}	// class MissionCostumeDetailPopup

}	// namespace Valdezo.Scene.Mission
//EOF
