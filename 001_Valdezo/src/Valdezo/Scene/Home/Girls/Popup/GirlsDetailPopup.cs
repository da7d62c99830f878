/*
 * Fills a girl-card detail dialog from one PlayerCardInfo. It sets level, experience, affection
 * and stat labels, shows or hides skill sections depending on the card's master Type, sets the CV
 * name, and plays the card's voice line with its subtitle in a marquee. For owned cards it also
 * offers a protect toggle and a support-girl setting. Both send requests through ApiManager, and
 * isApiCall_ keeps one request in flight at a time: the flag is cleared in the completion
 * callbacks ProtectComplete and CompleteSupportSetting. Closing stops the voice and passes
 * backAction_ to CloseDialog.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using Valdezo.Common;
using Valdezo.Card;
using Valdezo.Data;
using Valdezo.Scene.Common.UI.ProgressBar;
using Valdezo.Dialog;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;

namespace Valdezo.Scene.Home.Girls.Popup
{
	public class GirlsDetailPopup : BaseDialog
	{
		/// <summary>
		/// アニメーションの発動ﾃﾞｨﾚｲ
		/// </summary>
		private const float AnimeDelay = 0f;

		/// <summary>
		/// アニメーションの所要時間
		/// </summary>
		private const float AnimeTime = 0.30f;

		/// <summary>
		/// サポートガール説明ポップアップの閲覧履歴ID
		/// </summary>
		private const int SupportGirlBrowseId = 16;

		//詳細PopPath
		public const string DetailPopUpPath = "Prefab/HomeScene/Popup/GirlsDetailPopup";

		/// <summary>
		/// ガール名称
		/// </summary>
		[SerializeField]
		private GirlsCharacterName girlCharacterName_;

		/// <summary>
		/// ガールカード
		/// </summary>
		[SerializeField]
		private MaterialGirlCard materialGirlCard_;

		/// <summary>
		/// レベルラベル
		/// </summary>
		[SerializeField]
		private UILabel currentLevelLabel_;

		/// <summary>
		/// レベル最大数ラベル
		/// </summary>
		[SerializeField]
		private UILabel maxLevelLabel_;

		/// <summary>
		/// プログレスバー
		/// </summary>
		[SerializeField]
		private PowerUpProgressBar powerUpProgressBar_;

		[SerializeField]
		private GirlsFavoriteHeart girlsFavoriteHeart_;

		/// <summary>
		/// PP ラベル
		/// </summary>
		[SerializeField]
		private UILabel favoriteLabel_;

		/// <summary>
		/// PP 最大数ラベル
		/// </summary>
		[SerializeField]
		private UILabel maxFavoriteLabel_;

		/// <summary>
		/// スピードラベル
		/// </summary>
		[SerializeField]
		private UILabel performanceLabel_;

		/// <summary>
		/// ヒットポイントラベル
		/// </summary>
		[SerializeField]
		private UILabel hpLabel_;

		/// <summary>
		/// スキルラベル
		/// </summary>
		[SerializeField]
		private UILabel skillNameLabel_;

		/// <summary>
		/// スキルレベルラベル
		/// </summary>
		[SerializeField]
		private UILabel skillLevelLabel_;

		/// <summary>
		/// スキルレベル最大数ラベル
		/// </summary>
		[SerializeField]
		private UILabel maxSkillLevelLabel_;

		/// <summary>
		/// スキル効果ラベル
		/// </summary>
		[SerializeField]
		private UILabel skillAbilityLabel_;

		/// <summary>
		/// 発動条件ラベル
		/// </summary>
		[SerializeField]
		private UILabel skillConditionLabel_;

		/// <summary>
		/// ガールスキルラベル
		/// </summary>
		[SerializeField]
		private UILabel leaderSkillNameLabel_;

		/// <summary>
		/// ガールスキルラベル
		/// </summary>
		[SerializeField]
		private UILabel leaderSkillLabel_;

		/// <summary>
		/// 能力表示ラベル
		/// </summary>
		[SerializeField]
		private UILabel lessonTextLabel_;

		/// <summary>
		/// 再生ボタン
		/// </summary>
		[SerializeField]
		private UIButton voiceButton_;

		/// <summary>
		/// CVラベル
		/// </summary>
		[SerializeField]
		private UILabel cvNameLabel_;

		/// <summary>
		/// 未開放ラベル
		/// </summary>
		[SerializeField]
		private UILabel unreadyMessage_;

		/// <summary>
		/// マーキー
		/// </summary>
		[SerializeField]
		private Marquee marquee_;

		[SerializeField]
		private UISprite leaderSkillIcon_;

		[SerializeField]
		private UISprite supportSkillIcon_;

		/// <summary>
		/// カードマキシマイザー
		/// </summary>
		[SerializeField]
		private CardMaximiser cardMaximiser_;

		[SerializeField]
		private UIButton supportButton_;

		[SerializeField]
		private Valdezo.Scene.Common.UI.ProtectionSwitch protectionSwitch_;

		[SerializeField]
		private GameObject additionalBaseSpriteObj_;

		/// <summary>
		/// ガールのステータス情報
		/// </summary>
		private PlayerCardInfo playerCardInfo_;

		/// <summary>
		/// 戻る時のアクション
		/// </summary>
		private Action backAction_;

		private string voiceName_;

		private string girlWord_;

		/// <summary>
		/// True when the card's PlayerCardId is non-empty. It gates the support button, the extra
		/// base sprite, the protect switch and saving to the voice library.
		/// </summary>
		private bool isOwn_;

		/// <summary>
		/// API通信中かどうかの判定
		/// </summary>
		private bool isApiCall_;

		/// <summary>
		/// 詳細ポップアップを表示
		/// </summary>
		/// <param name="card">ï¾Œï½°ï¾„ï¾žï¾šï½¯ï¾„ï¾žï¾˜ï½°ï¾€.</param>
		/// <param name="backAction">ä¸€ã¤æˆ»ã‚‹ã¨ãã®ã‚¢ã‚¯ã‚·ãƒ§ãƒ³.</param>
		public void ShowDetailPopup(PlayerCardInfo card, Action backAction = null, bool isSupportGirl = false, int needHideButtons = 0)
		{
			// Clears the in-flight guard before the status is rebuilt, so the protect and support
			// actions start unblocked.
			isApiCall_ = false;
			this.backAction_ = backAction;
			this.SetDetailStatus(card, isSupportGirl, needHideButtons);
		}

		/// <summary>
		/// Passed to protectionSwitch_ as its callback. It asks for the opposite of the current
		/// flag: 1 becomes 0, and any other value becomes 1. The visible switch flips only in
		/// ProtectComplete, and until then repeated taps are ignored.
		/// </summary>
		private void ChangeProtect()
		{
			if (isApiCall_) { return; }
			isApiCall_ = true;

			var send = new RequestCardProtect();
			send.PlayerCardId = playerCardInfo_.CardInfo.PlayerCardId.ToString();
			send.ProtectFlg = (playerCardInfo_.CardInfo.ProtectFlg == 1) ? 0 : 1;

			Singleton<ApiManager>.Instance.CardProtect(send, this.ProtectComplete);
		}

		private void ProtectComplete()
		{
			protectionSwitch_.Switch();
			isApiCall_ = false;
		}

		public void OnSupportButton()
		{
			// Ignored while a protect or support request is pending.
			if (isApiCall_) { return; }

			MainSoundManager.Instance_.PlaySE(SeConst.Ok);

			var supportGirlInfoList = new System.Collections.Generic.List<PlayerCardInfo>();
			// The current lead card goes first in the list and this card second. List.Find returns
			// null when no card matches LeadPlayerCardId.
			var supportCardInfo = DataManager.PlayerData.CardList.Find(x => x.CardInfo.PlayerCardId == DataManager.PlayerData.PlayerInfo.LeadPlayerCardId);
			supportGirlInfoList.Add(supportCardInfo);
			supportGirlInfoList.Add(playerCardInfo_);

			var girlsUtility = new GirlsUtility();
			var name = string.Empty;
			// An empty name leaves name empty, so "%d1" is removed. For example, "Rin" becomes
			// "[Rin]" in the message.
			if (!string.IsNullOrEmpty(playerCardInfo_.MasterCard.Name))
			{
				var builder = new System.Text.StringBuilder("[").Append(playerCardInfo_.MasterCard.Name).Append("]");
				name = builder.ToString();
			}
			var character = girlsUtility.GetCharacterName(playerCardInfo_);

			var message = Localization.Get("GirlsSupportSettingPopup");
			message = message.Replace("%d1", name);
			message = message.Replace("%d2", character);
			// The history entry is added as soon as the explanation popup opens, so from then on
			// this branch is skipped. The settings popup opens from the explanation's decide
			// callback.
			if (BrowseUtility.IsNew(SupportGirlBrowseId, Browse.FirstPopup))
			{
				CommonUIManager.Instance_.DetailPopUp_.OpenSupportGirlExplanationPopup(() =>
				{
					CommonUIManager.Instance_.DetailPopUp_.OpenSupportSettingPopup(supportGirlInfoList, message, this.StartSupportSetting);
				});
				BrowseUtility.AddHistory(SupportGirlBrowseId, Browse.FirstPopup);
			}
			else
			{
				CommonUIManager.Instance_.DetailPopUp_.OpenSupportSettingPopup(supportGirlInfoList, message, this.StartSupportSetting);
			}
		}

		private void StartSupportSetting()
		{
			// The guard is set before the check and released if the check fails. The check is
			// repeated here because the lead card may have changed since the button was enabled.
			isApiCall_ = true;
			if (!CanSetSupport(playerCardInfo_))
			{
				isApiCall_ = false;
				return;
			}

			var send = new RequestHomeSetleadcard();
			send.PlayerCardId = playerCardInfo_.CardInfo.PlayerCardId;
			Singleton<ApiManager>.Instance.HomeSetleadcard(send, this.CompleteSupportSetting);
		}

		private void CompleteSupportSetting()
		{
			// Disabling the button stops this card being sent again, even though the guard is
			// released just below.
			supportButton_.isEnabled = false;
			CommonUIManager.Instance_.CommonNotification_.SendNotification(Localization.Get("Common_Notification_SupportGirl"), Valdezo.Scene.CommonUI.Notifier.NotifyIconType.Info, GameManager.Displays.None);
			isApiCall_ = false;
		}

		/// <summary>
		/// False when the card is already the lead card or its master Support_permit is 0.
		/// SetDetailStatus uses the same test to set the button's enabled state.
		/// </summary>
		private bool CanSetSupport(PlayerCardInfo info)
		{
			if (info.CardInfo.PlayerCardId == DataManager.PlayerData.PlayerInfo.LeadPlayerCardId) { return false; }
			if (info.MasterCard.Support_permit == 0) { return false; }

			return true;
		}

		/// <summary>
		/// ステータスの状態を設定
		/// </summary>
		private void SetDetailStatus(PlayerCardInfo card, bool isSupportGirl, int needHideButtons)
		{			
			// A null card only logs. Fields and labels keep whatever the previous call left in
			// them.
			if(card == null)
			{
				Debug.Log.Error("PlayerCardInfo was not found.");
				return;
			}
			this.playerCardInfo_ = card;
			var girlsUtility = new GirlsUtility();
			var cardStatus = card.CardInfo;
			var masterCard = card.MasterCard;
			var masterskill = card.MasterCardSkill;
			isOwn_ = !string.IsNullOrEmpty(cardStatus.PlayerCardId);

			this.girlCharacterName_.SetGirlName(card);
			this.materialGirlCard_.SetCard(card, true, false, OnGirlCardTap);
			this.currentLevelLabel_.text = cardStatus.Level.ToString();
			// Maximum values are prefixed with a slash. For example, Level 20 with Level_end 50
			// shows "20" and "/50".
			this.maxLevelLabel_.text = "/" + masterCard.Level_end.ToString();
			this.favoriteLabel_.text = cardStatus.Friendly.ToString();
			this.maxFavoriteLabel_.text = "/" + masterCard.Friendly_max.ToString();
			//ハート補正後のperformanceを表示
			this.performanceLabel_.text = card.GetHeartAdjustedPerformance().ToString();
			this.hpLabel_.text = cardStatus.StageLp.ToString();

			int prevExp = 0;
			bool mustBeZero = false;
			// At the level cap the bar gets the previous level's max experience and mustBeZero set
			// to true. Below the cap both stay 0 and false.
			if (cardStatus.Level == masterCard.Level_end)
			{
				prevExp = powerUpProgressBar_.GetBeforeLevelMaxExp(masterCard.Level_end, false);
				mustBeZero = true;
			}
			this.powerUpProgressBar_.Initialize(cardStatus.Exp, card.MasterCardLevel.Exp_max, prevExp, mustBeZero);
			
			var exist_level_normal = girlsUtility.GetMasterNormalSkill(card);
			
			// The normal-skill block needs three things: a non-zero skill id, master Type 1, and a
			// master entry found by GetMasterNormalSkill. If any is missing, the parent object is
			// hidden.
			if (masterskill.Normal_skill_id != 0 
			    && masterCard.Type == 1
			    && exist_level_normal != null) 
			{
				this.skillNameLabel_.text = masterskill.Normal_name;
				this.skillLevelLabel_.text = Localization.Get("Caption_Level") + cardStatus.NormalSkillLevel.ToString();
				this.maxSkillLevelLabel_.text = "/" + masterskill.Normal_level_max.ToString();
				this.skillAbilityLabel_.text = Localization.Get("Caption_Skill_Effect") + exist_level_normal.GetNormalSkillEffectText(false);
				this.skillConditionLabel_.text = Localization.Get("Caption_Skill_Term") + exist_level_normal.GetNormalSkillTermsText(false);
				this.skillNameLabel_.transform.parent.gameObject.SetActive(true);
			}
			else
			{
				this.skillNameLabel_.transform.parent.gameObject.SetActive(false);
			}

			// The leader-skill block uses the same Type 1 rule but needs no extra lookup.
			if (masterskill.Leader_skill_id != 0
			    && masterCard.Type == 1)
			{
				this.leaderSkillNameLabel_.text = masterskill.Leader_name;
				this.leaderSkillLabel_.text = Localization.Get("Caption_Skill_Effect") + masterskill.Leader_detail;
				this.leaderSkillNameLabel_.transform.parent.gameObject.SetActive(true);
			}
			else
			{
				this.leaderSkillNameLabel_.transform.parent.gameObject.SetActive(false);
			}
			//：レッスンガールの場合
			if (masterCard.Type == 2)
			{
				this.lessonTextLabel_.text = Localization.Get("LessonExclusiveUse_exp");
				this.lessonTextLabel_.transform.parent.gameObject.SetActive(true);
				this.girlsFavoriteHeart_.transform.parent.gameObject.SetActive(false);
			} 
			else if (masterCard.Type == 3)
			{
				this.lessonTextLabel_.text = Localization.Get("LessonExclusiveUse_skill");
				this.lessonTextLabel_.transform.parent.gameObject.SetActive(true);
				this.girlsFavoriteHeart_.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				this.lessonTextLabel_.transform.parent.gameObject.SetActive(false);
				this.girlsFavoriteHeart_.transform.parent.gameObject.SetActive(true);
			}

			this.SetCVName(card);
			this.SetGirlMessage(card);

			// Exactly one of the two icons is shown, chosen by isSupportGirl.
			supportSkillIcon_.gameObject.SetActive(isSupportGirl);
			leaderSkillIcon_.gameObject.SetActive(!isSupportGirl);

			// needHideButtons 0 shows the support button and base sprite for owned cards. Value 1
			// also hides them and passes true to the switch, as not owning the card does. Any
			// other value, such as 2, hides them but leaves the switch's third argument false.
			supportButton_.isEnabled = CanSetSupport(playerCardInfo_);
			supportButton_.gameObject.SetActive(isOwn_ && needHideButtons == 0);
			protectionSwitch_.SetUp(cardStatus.ProtectFlg, ChangeProtect, (!isOwn_) || needHideButtons == 1);

			additionalBaseSpriteObj_.SetActive(isOwn_ && needHideButtons == 0);

			girlsFavoriteHeart_.SetFavoriteParameter(playerCardInfo_.CardInfo.Friendly, playerCardInfo_.MasterCard.Friendly_max,
				playerCardInfo_.MasterCard.Evolve_level, 0, false);

			// This runs after SetFavoriteParameter, so the label is placed from the heart as just
			// configured, 10 units past its right end.
			favoriteLabel_.transform.parent.localPosition = girlsFavoriteHeart_.GetRightEndPosition(10f);
		}

		/// <summary>
		/// ガールCV名を設定
		/// </summary>
		private void SetCVName(PlayerCardInfo card)
		{
			var girlsUtility = new GirlsUtility();
			MasterCharacterCv masterCharacterCv = null;
			// If either the character or the CV master lookup returns null, the label is set to an
			// empty string.
			var masterCharacter = girlsUtility.GetMasterCharacter(card.MasterCard.Character_id);
			if (masterCharacter != null)
			{
				masterCharacterCv = girlsUtility.GetMasterCharacterCv(masterCharacter.Character_cv_id);
			}

			if (masterCharacterCv != null)
			{
				this.cvNameLabel_.text = Localization.Get("Caption_CharacterVoice") + masterCharacterCv.Character_cv;
			}
			else
			{
				this.cvNameLabel_.text = string.Empty;
			}
		}

		/// <summary>
		/// ガールメッセージを再生
		/// </summary>
		private void SetGirlMessage(PlayerCardInfo card)
		{
			var girlsUtility = new GirlsUtility();

			// 進化段階からメッセージの種類を取得
			int messageType = 4;
			if (card.MasterCard.Evolve_level == (int)EvolveLevel.First)
			{
				messageType = 5;
			}
			else if (card.MasterCard.Evolve_level == (int)EvolveLevel.Second)
			{
				messageType = 6;
			}
			// 音声情報を取得
			var girlVoiceInfo = girlsUtility.GetSpeechSound(card.MasterCard.Group_id, messageType);

			// 解放状態の場合のみ音声再生
			if (girlVoiceInfo.OpenDate <= Singleton<DataManager>.Instance.GetGameTime()) {
				voiceName_ = girlVoiceInfo.CueName;
				StartVoice();
			}

			//所持しているガールの場合はライブラリに保存
			if(isOwn_) {
				Singleton<CardVoiceLibraryManager>.Instance.ApiSendServer(card, girlVoiceInfo);
			}

			// メッセージを取得
			var linesCard = girlsUtility.GetMasterLinesCard(girlVoiceInfo);
			girlWord_ = string.Empty;
			// Without a lines entry, girlWord_ stays empty and neither the voice button nor the
			// marquee is set up.
			if (linesCard != null)
			{
				girlWord_ = linesCard.Subtitle;
				SwitchVoiceButton(card, linesCard);
				string[] messageArr = { girlWord_ };
				SetMarquee(messageArr);
			}
			else
			{
				Debug.Log.Error("MasterLinesCard is empty.");
			}
		}

		/// <summary>
		/// 取得したメッセージをマーキーに流し込む
		/// </summary>
		private void SetMarquee(string[] messageArr)
		{
			//マーキーの設定
			marquee_.setMarqueeText(
				messageArr,
				new Vector4(638.0f, 837.0f, 1208.0f, 106.0f),
				new Vector3(0.75f, 0.0f, 0.6f),
				83,
				822,
				Marquee.textType.Marquee,
				Marquee.textAline.Left,
				Marquee.actionType.Non,
				CachedMyPanel_.depth + 1,
				0,
				34
			);

			marquee_.setAnchorParams(materialGirlCard_.GirlTexture_.transform,
				new float[] { 0f, 0f, 1f, 1f },
				new int[] { 150, 0, 0, 1208 },
				-1
			);

			marquee_.setActivate(true);
		}

		/// <summary>
		/// ガールボイスを再生
		/// </summary>
		private void StartVoice()
		{
			// The current voice is stopped first, so repeated taps never overlap two voices.
			MainSoundManager.Instance_.StopVoice(true);
			MainSoundManager.Instance_.PlayVoice(voiceName_);
		}

		private void SwitchVoiceButton(PlayerCardInfo card, MasterLinesCard masterLinesCard)
		{
			var gameTime = Singleton<DataManager>.Instance.GetGameTime();

			// Has_voice 0 hides the button. Otherwise the button is enabled only when Open_date is
			// strictly before the game time; if not, it is disabled and the unready message is
			// shown. This test is strict, unlike the inclusive OpenDate check used for playback.
			if (masterLinesCard.Has_voice != 0)
			{
				voiceButton_.gameObject.SetActive(true);

				if (masterLinesCard.Open_date < gameTime)
				{
					voiceButton_.isEnabled = true;
					unreadyMessage_.gameObject.SetActive(false);
				}
				else
				{
					voiceButton_.isEnabled = false;
					unreadyMessage_.gameObject.SetActive(true);
				}
			}
			else
			{
				voiceButton_.gameObject.SetActive(false);
			}
		}

		public override void TouchBackButtonOnHard()
		{
			// When a card maximiser exists and CheckBackButton returns true, the dialog stays
			// open. When there is no maximiser, back always closes.
			if(cardMaximiser_ != null)
			{
				if(!cardMaximiser_.CheckBackButton())
				{
					MainSoundManager.Instance_.StopVoice(true);
					this.CloseDialog(null, this.backAction_, false);
				}
			}
			else
			{
				MainSoundManager.Instance_.StopVoice(true);
				this.CloseDialog(null, this.backAction_, false);
			}
		}

		private void OnGirlCardTap(MaterialGirlCard card)
		{
			// A null card is ignored. Without a maximiser, a tap does nothing at all, not even a
			// sound.
			if (card == null) { return; }

			if (cardMaximiser_ != null)
			{
			    MainSoundManager.Instance_.PlaySE(SeConst.Ok);
				cardMaximiser_.SetUp(card.PlayerCardInfo_);
			}
		}

		#region Button
		/// <summary>
		/// ボタン ChangeButton_ClickDelegateの処理
		/// ガールボイスを再生
		/// </summary>
		public void OnGirlVoiceButton()
		{
			// Replays voiceName_ and restarts the marquee with the stored subtitle.
			StartVoice();
			string[] messageArr = { girlWord_ };
			SetMarquee(messageArr);
		}

		/// <summary>
		/// ボタン BackButton_ClickDelegateの処理
		/// 戻る
		/// </summary>
		public void OnBackButton()
		{
			MainSoundManager.Instance_.StopVoice(true);
			// Same as hardware back, except the third CloseDialog argument is true and the
			// maximiser is not consulted.
			this.CloseDialog(null, this.backAction_, true);
		}
		#endregion
	}
}
