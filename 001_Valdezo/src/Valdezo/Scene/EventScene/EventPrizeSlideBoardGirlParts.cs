/*
 * Shows one prize girl card on an event prize board and lets the player step through its evolve
 * stages. InitDataWithSetUp keeps the card list and takes the entry at index 0 as the base card.
 * SetUpAllParts then fills the image, voice data, name, stats, skills and how-to-get button from
 * whichever card is current. Stats and skills that differ from the base card get a colour tag, so
 * every setter relies on baseFirstCardInfo_ being set first. Tapping the evolve button or the girl
 * image advances cardListCounter_ with wrap-around, ResetEvolve returns to the base, and the voice
 * button plays the stored cue and runs its subtitle through the shared marquee.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Utility;
using DG.Tweening;
using Valdezo.Network;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Common.UI;
using Valdezo.Dialog.EventScene;
using Valdezo.Scene.Avatar.Parts;

namespace Valdezo.Scene.EventScene
{
	public class EventPrizeSlideBoardGirlParts : MonoBehaviour
	{
		[SerializeField]
		private UITextureCacher girlCard_;
		[SerializeField]
		private UIButton soundButton_;
		[SerializeField]
		private ElementIcon elementIcon_;
		[SerializeField]
		private UILabel girlNameLabel_;
		[SerializeField]
		private UILabel eventNameLabel_;
		[SerializeField]
		private UILabel maxPerformanceLabel_;
		[SerializeField]
		private UILabel maxStageLpLabel_;
		[SerializeField]
		private UILabel normalSkillNameLabel_;
		[SerializeField]
		private UILabel normalSkillEffLabel_;
		[SerializeField]
		private UILabel normalSkillTimingLabel_;
		[SerializeField]
		private UILabel leedSkillNameLabel_;
		[SerializeField]
		private UILabel leedSkillEffLabel_;
		[SerializeField]
		private UILabel goalEventScoreLabel_;
		[SerializeField]
		private GameObject noVoiceObject_;
		[SerializeField]
		private UILabel skillLevelLabel_;
		[SerializeField]
		private UIButton changeEvolveButton_;
		[SerializeField]
		private UILabel changeEvolveButtonLabel_;
		[SerializeField]
		private UIWidget changeEvolveButtonParent_;
		[SerializeField]
		private UIEventTrigger girlImageEvent_;
		[SerializeField]
		private UILabel autoEventLabel_;
        [SerializeField]
		private UIButton howToGetButton;
		[SerializeField]
		EventHowToGetPopup howToGetPopup_;

		/// <summary>
		/// Cue name and subtitle are filled by SetGirlMessage for the current card and are read
		/// only when the voice button is pressed.
		/// </summary>
		private string voiceName_ = string.Empty;
		private string girlWord_ = string.Empty;

		private UIWidget cachedWidget_;
		/// <summary>
		/// Lazily fetches the UIWidget on this object; SetGirlImage fades it through alpha, so
		/// Awake logs when it is missing.
		/// </summary>
		public UIWidget CachedWidget_
		{
			get {
				if (cachedWidget_ == null) {
					cachedWidget_ = GetComponent<UIWidget> ();
				}
				return cachedWidget_;
			}
		}

		/// <summary>
		/// Assigned by the owning board; only OnPressHowToGetPopup reads it, so it must be set
		/// before that button is pressed.
		/// </summary>
		public EventPrizeSlideBoard ParentBorad_
		{
            private get;
			set;
		}

		private List<PlayerCardInfo> cardInfoList_;
		/// <summary>
		/// Index into cardInfoList_ of the card on display; FindCardEvolveListByCount wraps it back
		/// to 0 past the end of the list.
		/// </summary>
		private int cardListCounter_;

		/// <summary>
		/// The card shown first is the reference for every difference highlight, while
		/// currentCardInfo_ tracks the card on display so ResetEvolve can skip redundant work.
		/// </summary>
		private PlayerCardInfo baseFirstCardInfo_;
		private PlayerCardInfo currentCardInfo_;

		private void Awake ()
		{
			if (CachedWidget_ == null) {
				Debug.Log.WithStack ("CachedWidget_ is null", true);
			}

			// Hooks both the evolve button and the girl image to ChangeNextCardEvolve, so tapping
			// either one advances the stage.
			InitChangeCardEvolveButton ();
		}

		public void InitDataWithSetUp (List<PlayerCardInfo> cardInfoList)
		{
			// A null list or one with no entry at order 0 aborts before any state is set, which
			// also guarantees that the base card sits at index 0.
			if (cardInfoList == null ||
				cardInfoList.FindByOrder (0) == null) {
				Debug.Log.WithStack ("cardInfoList is null or Empty.", false);
				return;
			}

			// The auto-event label is hidden unless AlterDisplay is 1 or the event has no top
			// costume; nothing in this class turns it back on.
			if (DataManager.PlayerData.EventInfo.AlterDisplay != 1 && !DataManager.PlayerData.EventInfo.IsNotExistEventTopCostume) {
				autoEventLabel_.gameObject.SetActive (false);
			}

			cardInfoList_ = cardInfoList;

			cardListCounter_ = FindCardEvolveListByCount (0);
			// baseFirstCardInfo_ must be assigned before SetUpAllParts, because the label setters
			// compare against it.
			baseFirstCardInfo_ = cardInfoList_ [cardListCounter_];

			SetUpAllParts (baseFirstCardInfo_);
		}

		private void ChangeNextCardEvolve ()
		{
			// With a single card there is nothing to switch to, so no sound plays and nothing
			// changes.
			if (cardInfoList_ == null ||
				cardInfoList_.Count <= 1) {
				Debug.Log.WithStack ("null cardList or not Evolve.", false);
				return;
			}
			MainSoundManager.Instance_.PlaySE (SeConst.Ok);

			// Example with three cards: counter 2 becomes 3, nothing is found at order 3, so the
			// index returns to 0 and the first card shows again.
			cardListCounter_ = FindCardEvolveListByCount (cardListCounter_ + 1);
			SetUpAllParts (cardInfoList_ [cardListCounter_]);

			// Switching cards stops any playing voice and hides the marquee, since the stored
			// subtitle now belongs to the new card.
			OffVoiceAndMarquee ();
		}

		public void ResetEvolve ()
		{
			// Nothing to do before setup or when the base card is already on display.
			if (baseFirstCardInfo_ == null ||
				baseFirstCardInfo_ == currentCardInfo_) {
				return;
			}
			// Setting 0 directly matches the base card's index, which InitDataWithSetUp guarantees
			// is 0.
			cardListCounter_ = 0;
			SetUpAllParts (baseFirstCardInfo_);
		}

		private void InitChangeCardEvolveButton ()
		{
			EventDelegate.Set (changeEvolveButton_.onClick, ChangeNextCardEvolve);
			EventDelegate.Set (girlImageEvent_.onClick, ChangeNextCardEvolve);
		}

		private void SetUpAllParts (PlayerCardInfo cardInfo)
		{
			// Recorded first so ResetEvolve can compare it with the base card.
			currentCardInfo_ = cardInfo;

			SetGirlImage (cardInfo.CardInfo.CardId);
			SetVoice (cardInfo);
			SetTopNameLabel (cardInfo);
			SetPerformanceWithLpLabel (cardInfo);
			SetNormalSkillLevelLabel (cardInfo);
			SetNormalSkillDetailLabel (cardInfo);
			SetLeedSkillLabel (cardInfo);
			SetHowToGetButton ();

			// The button label describes the card the next tap would show, using the same
			// wrap-around; on the last of three cards, for example, it describes the first.
			int nextCardEvolveListCount = FindCardEvolveListByCount (cardListCounter_ + 1);
			SetChangeCardEvolveButton (cardInfoList_ [nextCardEvolveListCount]);
		}

		private void SetGirlImage (int cardId)
		{
			// The widget stays invisible until the texture callback fires, so the previous card's
			// image is not seen while the new one loads.
			CachedWidget_.alpha = 0f;

			girlCard_.LoadTexture (cardId.ToString (), delegate (string id) {
				CachedWidget_.alpha = 1f;
			}, null, null);
		}

		private void SetVoice (PlayerCardInfo info)
		{
			// Only refreshes the cue and subtitle; playback waits for OnGirlVoiceButton.
			SetGirlMessage (info);
		}

		private void SetTopNameLabel (PlayerCardInfo cardInfo)
		{
			var girlsUtility = new Scene.Home.Girls.GirlsUtility ();

			elementIcon_.Attribute = cardInfo.MasterCard.Category.ConvertValdezoAttributeFromInt ();
			// The name line is the character name and the rarity name joined by a vertical bar.
			girlNameLabel_.text = girlsUtility.GetCharacterName (cardInfo) + " | " + girlsUtility.GetMasterCardRarity (cardInfo.MasterCard.Rarity).Name;

			eventNameLabel_.text = cardInfo.MasterCard.Name;
		}

		private void SetPerformanceWithLpLabel (PlayerCardInfo cardInfo)
		{
			string performanceColor = string.Empty;
			string stageLpColor = string.Empty;

			// The highlight is decided from the raw CardInfo.Attack, while the number shown is the
			// heart-adjusted performance.
			if (cardInfo.CardInfo.Attack != baseFirstCardInfo_.CardInfo.Attack) {
				performanceColor = "[ffff00]";
			}

			if (cardInfo.CardInfo.StageLp != baseFirstCardInfo_.CardInfo.StageLp) {
				stageLpColor = "[ffff00]";
			}

			int performance = cardInfo.GetHeartAdjustedPerformance ();
			performanceColor += performance.ToString ();
			stageLpColor += cardInfo.CardInfo.StageLp.ToString ();

			maxPerformanceLabel_.text = performanceColor;
			maxStageLpLabel_.text = stageLpColor;
		}

		private void SetNormalSkillDetailLabel (PlayerCardInfo cardInfo)
		{
			// If either skill record is missing, all three normal skill lines show placeholders.
			if (cardInfo.MasterCardSkill == null ||
				cardInfo.MasterNormalSkill == null) {
				normalSkillNameLabel_.text = "---";
				normalSkillEffLabel_.text = "---";
				normalSkillTimingLabel_.text = "---";
				return;
			}
			var currentMasterNormalSkill = cardInfo.MasterNormalSkill;
			var baseMasterNormalSkill = baseFirstCardInfo_.MasterNormalSkill;

			// These flags tell the text builders which values differ from the base card's normal
			// skill.
			bool typeValueDifference = currentMasterNormalSkill.Type_value != baseMasterNormalSkill.Type_value;
			bool termValueDiffrence = currentMasterNormalSkill.Term_value != baseMasterNormalSkill.Term_value;
			bool typeRateDiffrence = currentMasterNormalSkill.Rate != baseMasterNormalSkill.Rate;

			normalSkillNameLabel_.text = cardInfo.MasterCardSkill.Normal_name;
			normalSkillEffLabel_.text = cardInfo.MasterNormalSkill.GetNormalSkillEffectText (typeValueDifference);
			normalSkillTimingLabel_.text = cardInfo.MasterNormalSkill.GetNormalSkillTermsText (termValueDiffrence, typeRateDiffrence);
		}

		private void SetNormalSkillLevelLabel (PlayerCardInfo cardInfo)
		{
			string currentSkillLevelAndColorText;

			// A level that differs from the base is wrapped in a colour tag closed by [-]; for
			// example, level 5 against base level 1 becomes the tag, then 5, then [-].
			if (cardInfo.CardInfo.NormalSkillLevel != baseFirstCardInfo_.CardInfo.NormalSkillLevel) {
				currentSkillLevelAndColorText = "[ffff00]" + cardInfo.CardInfo.NormalSkillLevel + "[-]";
			} else {
				currentSkillLevelAndColorText = cardInfo.CardInfo.NormalSkillLevel.ToString ();
			}

			// MasterCardSkill is checked as in SetLeedSkillLabel; without it the label shows a
			// placeholder.
			if (cardInfo.MasterCardSkill == null) {
				skillLevelLabel_.text = "---";
				return;
			}
			// The localized format takes the current level, possibly tagged, and the skill's
			// maximum level.
			skillLevelLabel_.text = string.Format (Localization.Get ("Event_Prize_SkillLevel"), currentSkillLevelAndColorText, cardInfo.MasterCardSkill.Normal_level_max);
		}

		private void SetLeedSkillLabel (PlayerCardInfo cardInfo)
		{
			if (cardInfo.MasterCardSkill == null) {
				leedSkillNameLabel_.text = "---";
				leedSkillEffLabel_.text = "---";
				return;
			}

			var leadSkill = FindData.GetMasterLeaderSkill (cardInfo.MasterCardSkill.Leader_skill_id);
			// When the leader skill id has no master entry, the labels show a placeholder.
			if (leadSkill != null) {
				// Name and description come from MasterCardSkill; the leader skill lookup only
				// decides whether they are shown.
				leedSkillNameLabel_.text = cardInfo.MasterCardSkill.Leader_name;
				leedSkillEffLabel_.text = cardInfo.MasterCardSkill.Leader_detail;
			} else {
				leedSkillNameLabel_.text = "---";
				leedSkillEffLabel_.text = "---";
			}
		}

		private void SetChangeCardEvolveButton (PlayerCardInfo cardInfo)
		{
			// With one card, the evolve button's parent is hidden entirely.
			if (cardInfoList_.Count <= 1) {
				changeEvolveButtonParent_.cachedGameObject.SetActive (false);
				return;
			}

			string buttonStr = string.Empty;
			// Evolve levels other than First and Third leave the label empty.
			switch ((EvolveLevel)cardInfo.MasterCard.Evolve_level) {
			case EvolveLevel.First:
				buttonStr = Localization.Get ("Event_Prize_Card_ChangeEvolve_First");
				break;
			case EvolveLevel.Third:
				buttonStr = Localization.Get ("Event_Prize_Card_ChangeEvolve_Third");
				break;
			}
			changeEvolveButtonLabel_.text = buttonStr;

			changeEvolveButtonParent_.cachedGameObject.SetActive (true);
		}

		/// <summary>
		/// Public so the slide panel can silence the voice and subtitle when pages change.
		/// </summary>
		public void OffVoiceAndMarquee ()
		{
			CommonUIManager.Instance_.Marquee_.setActivate (false);
			MainSoundManager.Instance_.StopVoice (true);
		}

		private void StartVoice ()
		{
			// Stops any voice in progress before playing voiceName_, so a repeated tap restarts
			// the cue.
			MainSoundManager.Instance_.StopVoice (true);
			MainSoundManager.Instance_.PlayVoice (voiceName_, null);
		}

		// ガールズ ボード のコメント
		private void SetGirlMessage (PlayerCardInfo card)
		{
			var girlsUtility = new Scene.Home.Girls.GirlsUtility ();

			// The speech type follows the card's evolve level: level 2 gives 5, level 3 gives 6,
			// and any other level keeps 4.
			int speechType = 4;
			if (card.MasterCard.Evolve_level == 2) {
				speechType = 5;
			} else if (card.MasterCard.Evolve_level == 3) {
				speechType = 6;
			}

			MainSoundManager.SpeechSound speechSound = girlsUtility.GetSpeechSound (card.MasterCard.Group_id, speechType);
			voiceName_ = speechSound.CueName;

			MasterLinesCard masterLinesCard = girlsUtility.GetMasterLinesCard (speechSound);
			girlWord_ = string.Empty;
			// Without a lines entry, the subtitle stays empty and the voice button is hidden.
			if (masterLinesCard != null) {
				girlWord_ = masterLinesCard.Subtitle;

				SwitchVoiceButton (card, masterLinesCard);
			} else {
				soundButton_.gameObject.SetActive (false);
				Debug.Log.Error ("MasterLinesCard is empty.");
			}
		}

		// ボイスのコメント流す
		private void SetMarquee (string[] messageArr)
		{
			CommonUIManager.Instance_.Marquee_.setMarqueeText (
				messageArr,					// テキスト内容(配列)
				new Vector4 (675f, 875f, 790f, 70f),
				new Vector3 (0.75f, 0.25f, 0.75f),	// スケール値
				80f, 							// フォントサイズ
				660f,							// 横サイズ
				Marquee.textType.Marquee,		// 文字の動作タイプ
				Marquee.textAline.Left,			// テキストの配置
				Marquee.actionType.Non, 		// テキスト流した後のアクション
				1,								// テキスト流した_回
				0,								// 1秒に流す文字数
				34								// 流すテキスト間隔
				);
			
			// SetMarqueeでセットするときはsetActivateを使う前にいちどSetMarqueeを呼ぶ
			CommonUIManager.Instance_.Marquee_.setActivate (true);
		}

		private void SwitchVoiceButton (PlayerCardInfo card, MasterLinesCard masterLinesCard)
		{
            DateTime now = DataManager.Instance.GetGameTime ();

			// This is the same condition that hides the how-to-get button; in that layout the
			// sound button is moved to a fixed position.
			if(DataManager.PlayerData.EventInfo.AlterDisplay == 1 || DataManager.PlayerData.EventInfo.IsNotExistEventTopCostume){
				soundButton_.gameObject.transform.localPosition = new Vector3 (800f, -310f, 0f);
			}

			// There are three outcomes: a voice whose Open_date is strictly before game time shows
			// the button, a voice not yet open shows the no-voice marker instead, and no voice
			// hides both.
			if (masterLinesCard.Has_voice != 0) { 
                soundButton_.gameObject.SetActive(true);
				// 過去または今日の場合
				if (masterLinesCard.Open_date < now) {             
                    soundButton_.gameObject.SetActive(true);
					noVoiceObject_.SetActive(false);
				}
				// 未来の場合
				else { 
                    soundButton_.gameObject.SetActive(false);
					noVoiceObject_.SetActive(true);
				}
			} else {
                soundButton_.gameObject.SetActive(false);
				noVoiceObject_.SetActive(false);
			}
		}

		public void OnPressHowToGetPopup ()
		{
			if (baseFirstCardInfo_ == null) {
				Debug.Log.WithStack ("baseFirstCardInfo_ is null.", true);
				return;
			}
			// Always asks about the base card, not the evolve stage currently shown.
			ParentBorad_.OpenHowToGetPopup ((int)GiftItemType.Card, baseFirstCardInfo_.CardInfo.CardId, string.Empty);
		}
		public void SetHowToGetButton ()
		{
			if (DataManager.PlayerData.EventInfo.AlterDisplay == 1 || DataManager.PlayerData.EventInfo.IsNotExistEventTopCostume) {
				howToGetButton.gameObject.SetActive (false);
			} else {
				howToGetButton.gameObject.SetActive (true);
			}
		}

		public void OnGirlVoiceButton ()
		{
			StartVoice ();
			// The subtitle passed on is the one SetGirlMessage stored for the current card.
			string[] girlWord = { girlWord_ };
			SetMarquee (girlWord);
		}

		private int FindCardEvolveListByCount (int searchCount)
		{
			// A null from FindByOrder resets the index to 0; any other index is returned
			// unchanged.
			PlayerCardInfo findData = cardInfoList_.FindByOrder (searchCount);
			if (findData == null) {
				searchCount = 0;
			}
			return searchCount;
		}
	}
}
