/*
 * Shows the result of a lesson upgrade for the base girl card, taking the before-values and the
 * upgrade deltas from GirlsScene.girlsData.GirlLessonData_ rather than recomputing them.
 * OnActivateStart fills every label and primes the experience bar through SetCardInformation.
 * OnActivateComplete then sets the skill panels, the continue button and the heart, and starts
 * StartResultAnimation. That coroutine, after fixed waits, plays the success jingle, starts the
 * bar and plays the girl's voice. The bar calls back UpdateProgressBar to roll the level label and
 * EndProgressBar to slide in the stat increases, while counterLevel_ lets SkipLevelUpAnimation
 * jump straight to the final level.
 */
using System;
using System.Collections;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.Common.UI.ProgressBar;
using Valdezo.Utility;
using Valdezo.Scene.CommonUI;
using Valdezo.NGUIExtendTools;
using UnityEngine;

namespace Valdezo.Scene.Home.Girls.Lesson
{
    /// <summary>
    /// LessonResultDisplay
    /// </summary>
    public class LessonResultDisplay : DisplayBase
    {
        /// <summary>スペースサイズ</summary>
        private const int ResultSpaceSize = 15;

        /// <summary> Manager of display </summary>
        private GirlsScene displayManager_ = null;

        /// <summary> Girl Name </summary>
        [SerializeField]
        private GirlsCharacterName girlCharacterName_ = null;

        /// <summary> Material Girl Card </summary>
        [SerializeField]
        private MaterialGirlCard materialGirlCard_ = null;

        /// <summary> LevelUpAnimation </summary>
        [SerializeField]
        private RollingLabelAnimation levelUpAnimation_ = null;

        /// <summary> Maximum level of magical girl</summary>
        [SerializeField]
        private UILabel maxLevelLabel_;

        /// <summary> PowerUpProgressBar</summary>
        [SerializeField]
        private PowerUpProgressBar powerUpProgressBar_ = null;

        /// <summary> FavoriteHert</summary>
        [SerializeField]
        private GirlsFavoriteHeart girlsFavoriteHeart_ = null;

        /// <summary> Favorite Label</summary>
        [SerializeField]
        private UILabel favoriteLabel_ = null;

        /// <summary>親密度の最大値ラベル </summary>
        [SerializeField]
        private UILabel maxFavoriteLabel_ = null;

        /// <summary> Performance Label</summary>
        [SerializeField]
        private UILabel performanceLabel_ = null;

        /// <summary>攻撃力増加量のスプライト</summary>
        [SerializeField]
        private UISprite resultPerformanceAllow_ = null;

        /// <summary>攻撃力増加量のラベル</summary>
        [SerializeField]
        private UILabel resultPerformanceLabel_ = null;

        /// <summary>HPのラベル</summary>
        [SerializeField]
        private UILabel hpLabel_ = null;
        
        /// <summary>HP増加分のスプライト</summary>
        [SerializeField]
        private UISprite resultHpAllow_ = null;

        /// <summary>HPの増加量のラベル</summary>
        [SerializeField]
        private UILabel resultHpLabel_ = null;

        /// <summary>スキル名のラベル</summary>
        [SerializeField]
        private UILabel skillNameLabel_ = null;

        /// <summary>ノマスキルのレベルを表示するラベル</summary>
        [SerializeField]
        private UILabel skillLevelLabel_ = null;

        /// <summary> skillLevelのsprite</summary>
        [SerializeField]
        private UISprite resultSkillAllow_ = null;

        /// <summary>リザルト画面のスキルレベルを表示するラベル</summary>
        [SerializeField]
        private UILabel resultSkillLevelLabel_ = null;

        /// <summary>リザルト画面のスキルの最大レベルを表示するラベル</summary>
        [SerializeField]
        private UILabel resultSkillMaxLevelLabel_ = null;

        /// <summary>ノマルスキルのテキスト</summary>
        [SerializeField]
        private UILabel skillAbilityLabel_ = null;

        /// <summary>ノマルスキルの条件を含めたテキスト</summary>
        [SerializeField]
        private UILabel skillConditionLabel_ = null;

        /// <summary>リーダースキル名</summary>
        [SerializeField]
        private UILabel leaderSkillNameLabel_ = null;

        /// <summary>リーダースキルのテキスト</summary>
        [SerializeField]
        private UILabel leaderSkillLabel_ = null;

        /// <summary>レッスンの継続ボタン</summary>
        [SerializeField]
        private NguiTweenButtonEx continueButton_ = null;

        /// <summary>合成成功のアニメーション</summary>
        [SerializeField]
        private Animator successAnim_ = null;

        /// <summary>ボイスボタン</summary>
        [SerializeField]
        private UIButton voiceButton_ = null;

        /// <summary>声優名のテキスト</summary>
        [SerializeField]
        private UILabel cvNameLabel_ = null;

        /// <summary>セリフのマーキー</summary>
        [SerializeField]
        private Marquee marquee_ = null;

        /// <summary>カードマキシマイザー</summary>
        [SerializeField]
        private CardMaximiser cardMaximiser_ = null;

        /// <summary>現在表示中のレベル</summary>
        private int counterLevel_ = 0;

        /// <summary>アニメーション用レベル</summary>
        private int levelCounter_ = 0;
        
        /// <summary>女の子のボイス名</summary>
        private string voiceName_ = null;

        /// <summary>女の子のセリフ</summary>
        private string girlWord_ = null;
        
        //---------------
        // Cache
        //---------------

        /// <summary>SEをストップするかどうかのフラグ</summary>
        private bool gaugeSeStopFlag_ = false;

        /// <summary>resultAnimationのコルーチン用変数</summary>
        private Coroutine resultAnimationCoroutine_;

        /// <summary>
        /// 表示の種類
        /// </summary>
        protected override GameManager.Displays Displays_
        {
            get
            {
                // Tells GameManager which display this is; the navigation buttons below move to
                // other values of the same enum.
                return GameManager.Displays.GirlsLessonResult;
            }
        }

        /// <summary>
        /// OnAwake
        /// </summary>
        protected override void OnAwake()
        {
            // Found once at awake by walking up the parents; the player-info calls below use it
            // without a null check, so this display has to sit under a GirlsScene.
            this.displayManager_ = NGUITools.FindInParents<GirlsScene>(this.gameObject);
        }

        /// <summary>
        /// OnDeactivateStart
        /// </summary>
        /// <returns>null</returns>
        public override IEnumerator OnDeactivateStart()
        {
            // The false argument undoes the PauseBGM(true) made in SuccessAnimation, so leaving
            // during the jingle does not leave the music paused.
            MainSoundManager.Instance_.PauseBGM(false);
            MainSoundManager.Instance_.StopVoice(true);

            // Stopping the coroutine keeps the later gauge and voice steps from firing after the
            // screen is gone; the handle is null if OnActivateComplete never ran.
            if (this.resultAnimationCoroutine_ != null)
            {
                StopCoroutine(this.resultAnimationCoroutine_);
            }

            yield break;
        }

        /// <summary>
        /// OnDeactivateComplete
        /// </summary>
        /// <returns>null</returns>
        public override IEnumerator OnDeactivateComplete()
        {
            // The looping gauge SE is normally stopped in EndProgressBar; stopping it here also
            // covers leaving before the bar has finished.
            MainSoundManager.Instance_.StopSE(SeConst.RiseGauge);
            this.displayManager_.GirlsPlayerInfo_.Deactivate();
            if (this.cardMaximiser_ != null)
            {
                this.cardMaximiser_.OnDisplayDeactiveComplete();
            }

            yield break;
        }

        /// <summary>
        /// OnActivateStart
        /// </summary>
        /// <returns>null</returns>
        public override IEnumerator OnActivateStart()
        {
            // The labels and the bar are filled in the start phase because the animations begun in
            // OnActivateComplete depend on what SetCardInformation stores (levelCounter_,
            // voiceName_, the bar's stock).
            this.displayManager_.GirlsPlayerInfo_.Deactivate();
            this.SetCardInformation();
            yield break;
        }

        /// <summary>
        /// OnActivateComplete
        /// </summary>
        /// <returns>null</returns>
        public override IEnumerator OnActivateComplete()
        {
            // Runs after SetCardInformation has filled the skill labels, and uses the same
            // non-zero id tests to decide which skill blocks are visible.
            this.ChangeSkillView();

            SwitchOfButtons(GirlsScene.girlsData.GirlLessonData_.BaseGirl_);

            if (this.cardMaximiser_ != null)
            {
                // Kept hidden until a tap on the card opens it through OnGirlCardTap.
                this.cardMaximiser_.gameObject.SetActive(false);
            }

            this.SetHeart();

            // The handle is stored so that OnDeactivateStart can stop the sequence part-way
            // through.
            this.resultAnimationCoroutine_ = StartCoroutine(this.StartResultAnimation());

            yield break;
        }

        /// <summary>
        /// バックボタン（ハード）タップ
        /// </summary>
        /// <param name="Display">表示</param>
        public override void TouchBackButtonOnHard(GameManager.Displays Display)
        {
            // When a maximiser exists it gets the hardware back press first, and the base handling
            // runs only if CheckBackButton returns false.
            if (this.cardMaximiser_ != null)
            {
                if (this.cardMaximiser_.CheckBackButton() == false)
                {
                    base.TouchBackButtonOnHard(Display);
                }
            }
            else
            {
                base.TouchBackButtonOnHard(Display);
            }
        }

        /// <summary>
        /// Set Card Information
        /// アップグレード前のゲットデータとアップグレード情報の差分、card-upgradeのレスポンスを使用
        /// なので、フロントで計算してまで再取得しないように！
        /// </summary>
        private void SetCardInformation()
        {
            PlayerCardInfo baseGirl = GirlsScene.girlsData.GirlLessonData_.BaseGirl_;
            GirlLessonData lessonData = GirlsScene.girlsData.GirlLessonData_;

            // Both the card and the upgrade deltas are needed. If either is missing the method
            // logs and returns, so the labels keep whatever they showed before.
            if (baseGirl == null || lessonData.UpgradeInfo_ == null)
            {
                Log.Error("PlayerCardInfo or UpgradeInfo was not found.");
                return;
            }

            CardInfo cardInfo = baseGirl.CardInfo;
            MasterCard masterCard = baseGirl.MasterCard;
            MasterCardSkill masterCardSkill = baseGirl.MasterCardSkill;

            GirlsUtility girlsUtility = new GirlsUtility();

            // Pre-lesson level is the current level minus the levels gained. For example, Level 12
            // with RoseLevel 3 gives 9; the rolling label starts at 9 and UpdateProgressBar counts
            // it up.
            this.levelCounter_ = cardInfo.Level - lessonData.UpgradeInfo_.RoseLevel;

            // The card gets no support or evolve mark, uses OnGirlCardTap for taps, and asks for
            // the reflection animation, which MaterialGirlCard shows only for rarity 5 and above.
            this.materialGirlCard_.SetCard(baseGirl, false, false, this.OnGirlCardTap, null, null, true);

            this.maxLevelLabel_.text = "/" + masterCard.Level_end.ToString();
            this.favoriteLabel_.text = cardInfo.Friendly.ToString();
            this.maxFavoriteLabel_.text = "/" + masterCard.Friendly_max.ToString();
            // The plain labels show the before-lesson values from the lesson data, while the
            // result labels take the card's current values.
            this.hpLabel_.text = GirlsScene.girlsData.GirlLessonData_.BeforeStageLp_.ToString();
            // The before-value goes through GetFriendlyPerformance, and the after-value comes from
            // GetHeartAdjustedPerformance.
            this.performanceLabel_.text = girlsUtility.GetFriendlyPerformance(baseGirl, GirlsScene.girlsData.GirlLessonData_.BeforePerformance_).ToString();
            this.resultHpLabel_.text = cardInfo.StageLp.ToString();
            this.resultPerformanceLabel_.text = baseGirl.GetHeartAdjustedPerformance().ToString();
            // The rolling label and counterLevel_ both start at the pre-lesson level, so a skip
            // that comes before any level-up rolls from there.
            this.levelUpAnimation_.Initialize(this.levelCounter_.ToString(), true);
            this.counterLevel_ = this.levelCounter_;

            this.girlCharacterName_.SetGirlName(baseGirl, true, false);

            // colorVery is a yellow with zero alpha and colorZero a transparent white, so every
            // arrow and result label starts invisible; StartResultStatusAnimation later places and
            // slides only the stats that rose.
            Color colorVery = new Color32(255, 253, 69, 0);
            Color colorZero = new Color(1f, 1f, 1f, 0f);
            Color colorOne = new Color(1f, 1f, 1f, 1f);
            this.resultPerformanceAllow_.color = colorZero;
            this.resultPerformanceLabel_.color = colorVery;
            this.resultHpAllow_.color = colorZero;
            this.resultHpLabel_.color = colorVery;
            this.resultSkillAllow_.color = colorZero;
            this.resultSkillLevelLabel_.color = colorVery;

            // The normal skill texts are filled only when the card has a normal skill (id not 0);
            // otherwise ChangeSkillView hides the whole block.
            if (masterCardSkill.Normal_skill_id != 0)
            {
                this.skillNameLabel_.text = masterCardSkill.Normal_name;
                // The level shown here is the skill level before the lesson, while
                // resultSkillLevelLabel_ below takes the current level.
                this.skillLevelLabel_.text = Localization.Get("Caption_Level") + GirlsScene.girlsData.GirlLessonData_.BeforeSkillLevel_.ToString();
                this.skillAbilityLabel_.text = Localization.Get("Caption_Skill_Effect") + this.GetSkillAbilityLabel(baseGirl);
                this.skillConditionLabel_.text = Localization.Get("Caption_Skill_Term") + this.GetSkillConditionLabel(baseGirl);
                this.resultSkillMaxLevelLabel_.text = "/" + masterCardSkill.Normal_level_max.ToString();
                // Places the level label after the skill name, separated by ResultSpaceSize.
                this.skillLevelLabel_.transform.localPosition = girlsUtility.GetLabelPosition(this.skillLevelLabel_, this.skillNameLabel_, ResultSpaceSize);
                this.resultSkillLevelLabel_.text = cardInfo.NormalSkillLevel.ToString();

                // 上限に達していた時、アニメーションの上昇で突きぬけていくのを防ぐ
                if (GirlsScene.girlsData.GirlLessonData_.UpgradeInfo_.RoseSkillLevel == 0)
                {
                    // Without a skill rise the max label is shown at once beside skillLevelLabel_
                    // with a gap of 7. With a rise it stays transparent, and
                    // StartResultStatusAnimation positions it next to the result level instead.
                    this.resultSkillMaxLevelLabel_.color = colorOne;
                    this.resultSkillMaxLevelLabel_.transform.localPosition = girlsUtility.GetLabelPosition(this.resultSkillMaxLevelLabel_, this.skillLevelLabel_, 7);
                }
                else
                {
                    this.resultSkillMaxLevelLabel_.color = colorZero;
                }
            }

            // The leader skill texts are filled only when the card has a leader skill; its detail
            // text is used as it stands from the master data.
            if (masterCardSkill.Leader_skill_id != 0)
            {
                this.leaderSkillNameLabel_.text = masterCardSkill.Leader_name;
                this.leaderSkillLabel_.text = Localization.Get("Caption_Skill_Effect") + masterCardSkill.Leader_detail;
            }

            int nextLevelMaxExp = 0;
            bool isMax = false;

            // If the girl was already at Level_end before the lesson, the bar is told it is maxed
            // and receives the max-level exp; otherwise nextLevelMaxExp stays 0.
            if (lessonData.BeforeLevel_ == masterCard.Level_end)
            {
                nextLevelMaxExp = this.powerUpProgressBar_.GetBeforeLevelMaxExp(masterCard.Level_end, false);
                isMax = true;
            }

            // The bar starts from the before-lesson exp and its level cap; the gained exp is
            // queued next, not shown yet.
            this.powerUpProgressBar_.Initialize(lessonData.BeforeExp_, lessonData.BeforeMaxExp_, nextLevelMaxExp, isMax);

            // This builds the per-level exp caps for the levels that were passed and queues
            // TotalExp as stock, with UpdateProgressBar and EndProgressBar as callbacks. Nothing
            // moves until ProgressBarAnimation calls StartStockAnimation.
            var list = this.powerUpProgressBar_.GetMaxExpList(cardInfo.Level, lessonData.UpgradeInfo_.RoseLevel, false);                                               // 最終レベルでの必要経験値

            this.powerUpProgressBar_.SetStockExpGauge(lessonData.UpgradeInfo_.TotalExp, baseGirl.CardInfo.Level, baseGirl.MasterCard.Level_end, list, this.UpdateProgressBar, this.EndProgressBar);

            // SetGirlMessage stores the voice cue that PlayGirlVoice plays at the end of the
            // result sequence.
            this.SetCVName(baseGirl);
            this.SetGirlMessage(baseGirl);
        }

        /// <summary>
        /// スキルレベルが0の時にスキル名を隠す
        /// </summary>
        private void ChangeSkillView()
        {
            // This toggles the parent of each skill name label, so the name, level and texts of a
            // skill are shown or hidden together.
            MasterCardSkill masterCardSkill = GirlsScene.girlsData.GirlLessonData_.BaseGirl_.MasterCardSkill;

            if (masterCardSkill.Normal_skill_id != 0)
            {
                this.skillNameLabel_.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                this.skillNameLabel_.transform.parent.gameObject.SetActive(false);
            }

            if (masterCardSkill.Leader_skill_id != 0)
            {
                this.leaderSkillNameLabel_.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                this.leaderSkillNameLabel_.transform.parent.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// ハートを設定
        /// </summary>
        private void SetHeart()
        {
            PlayerCardInfo card = GirlsScene.girlsData.GirlLessonData_.BaseGirl_;

            // The favorite label's parent is then placed 10 units past the heart's right end, so
            // it follows however wide the heart is drawn.
            this.girlsFavoriteHeart_.SetFavoriteParameter(card.CardInfo.Friendly, card.MasterCard.Friendly_max, card.MasterCard.Evolve_level, 0, false);

            this.favoriteLabel_.transform.parent.localPosition = this.girlsFavoriteHeart_.GetRightEndPosition(10f);
        }

        /// <summary>
        /// CV名の設定
        /// </summary>
        /// <param name="card">キャラ情報</param>
        private void SetCVName(PlayerCardInfo card)
        {
            GirlsUtility girlsUtility = new GirlsUtility();
            MasterCharacterCv masterCharacterCv = null;
            // The CV name takes two lookups, first the character by Character_id and then its CV
            // by Character_cv_id; if either is missing, the label is emptied.
            MasterCharacter masterCharacter = girlsUtility.GetMasterCharacter(card.MasterCard.Character_id);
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
        ///  女の子のメッセージを設定
        /// </summary>
        /// <param name="card">女の子のPlayerCardInfo</param>
        private void SetGirlMessage(PlayerCardInfo card)
        {
            GirlsUtility girlsUtility = new GirlsUtility();

            // The voice cue is stored even when no lines record is found; in that case girlWord_
            // stays empty and the voice button and marquee keep their previous state.
            MainSoundManager.SpeechSound speechSound = girlsUtility.GetSpeechSound(card.MasterCard.Group_id, GirlsScene.girlsData.GirlLessonData_.linesGroupId);
            this.voiceName_ = speechSound.CueName;

            MasterLinesCard masterLinesCard = girlsUtility.GetMasterLinesCard(speechSound);
            this.girlWord_ = string.Empty;
            if (masterLinesCard != null)
            {
                this.girlWord_ = masterLinesCard.Subtitle;
                this.SwitchVoiceButton(card, masterLinesCard);
                string[] messageArr = new string[1] { this.girlWord_ };
                this.SetMarquee(messageArr);
            }
        }

        /// <summary>
        /// Set Marquee
        /// </summary>
        /// <param name="messageArr">more than equal2</param>
        private void SetMarquee(string[] messageArr)
        {
            // This sets the marquee text and its layout values, anchors it to the card texture and
            // activates it. It is called at setup and again on each voice-button press, so the
            // subtitle restarts with the voice.
            this.marquee_.setMarqueeText(messageArr, new Vector4(636f, 721f, 930f, 106f), new Vector3(0.75f, 0, 0.6f), 
                75f, 636, Marquee.textType.Marquee, Marquee.textAline.Left, Marquee.actionType.Non, 1, 10, 34);
            this.marquee_.setAnchorParams(this.materialGirlCard_.GirlTexture_.transform,
                new float[] { 0f, 0f, 1f, 1f },
                new int[] { 150, 0, 0, 930 }, -1);
            this.marquee_.setActivate(true);
        }

        /// <summary>
        /// ボイスボタンの切り替え
        /// </summary>
        /// <param name="card">PlayerCardInfo</param>
        /// <param name="masterLinesCard">MasterLinesCard</param>
        private void SwitchVoiceButton(PlayerCardInfo card, MasterLinesCard masterLinesCard)
        {
            // The button is shown only when the line has a voice, and it is enabled only when
            // Open_date is strictly earlier than the game time, so an Open_date equal to the game
            // time leaves it disabled.
            DateTime gameTime = DataManager.Instance.GetGameTime();

            if (masterLinesCard.Has_voice != 0)
            {
                this.voiceButton_.gameObject.SetActive(true);

                if (masterLinesCard.Open_date < gameTime)
                {
                    this.voiceButton_.isEnabled = true;
                }
                else
                {
                    this.voiceButton_.isEnabled = false;
                }
            }
            else
            {
                this.voiceButton_.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// ノマルスキルの効果テキストを取得
        /// </summary>
        /// <param name="card">PlayerCardInfo.</param>
        /// <returns>効果テキスト</returns>
        private string GetSkillAbilityLabel(PlayerCardInfo card)
        {
            string label = string.Empty;
            // The method searches for the master row whose skill id matches and whose Skill_level
            // equals the card's current skill level. It uses the first match and stops there, and
            // a Type_id of 0 leaves the label empty.
            int normalSkillId = card.MasterNormalSkill.Normal_skill_id;

            foreach (MasterNormalSkill masterNormalSkill in DataManager.MasterData.MasterNormalSkill)
            {
                if (masterNormalSkill.Normal_skill_id == normalSkillId &&
                    masterNormalSkill.Skill_level == card.CardInfo.NormalSkillLevel)
                {
                    if (masterNormalSkill.Type_id != 0)
                    {
                        string baseText = Localization.Get("GirlsNomalSkill_Ability_" + masterNormalSkill.Type_id);
                        string value = masterNormalSkill.Type_value.ToString();
                        // For Type_id 2 to 4 a decimal point is inserted before the last digit, so
                        // a Type_value of 125 shows as "12.5".
                        if (2 <= masterNormalSkill.Type_id && masterNormalSkill.Type_id <= 4)
                        {
                            value = value.Insert(value.Length - 1, ".");
                        }
                        string underMaxColorValue = value;

                        // The whole value is wrapped in NGUI colour tags whenever the skill level
                        // rose, even if this value did not change; the condition texts instead
                        // compare values one by one in AttachColorToText.
                        if (GirlsScene.girlsData.GirlLessonData_.UpgradeInfo_.RoseSkillLevel != 0)
                        {
                            underMaxColorValue = "[ffff00]" + value + "[-]";  // 強化された時は黄色文字で
                        }

                        // baseText is a format string whose {0} receives the value, with or
                        // without colour tags.
                        label = string.Format(baseText, underMaxColorValue);
                    }

                    break;
                }
            }

            return label;
        }

        /// <summary>
        /// ノマルスキルの条件を甘めたテキストを取得
        /// </summary>
        /// <param name="card">PlayerCardInfo</param>
        /// <returns>
        /// 条件を含めたテキスト
        /// </returns>
        private string GetSkillConditionLabel(PlayerCardInfo card)
        {
            string label = string.Empty;
            int normalSkillId = card.MasterCardSkill.Normal_skill_id;

            foreach (MasterNormalSkill masterNormalSkill in DataManager.MasterData.MasterNormalSkill)
            {
                if (masterNormalSkill.Normal_skill_id == normalSkillId &&
                    masterNormalSkill.Skill_level == card.CardInfo.NormalSkillLevel)
                {
                    // A Term_id of 0 means the skill has no condition, and the label stays empty.
                    if (masterNormalSkill.Term_id != 0)
                    {
                        string baseText = Localization.Get("GirlsNomalSkill_Condition_" + masterNormalSkill.Term_id);
                        label = this.GetReplaceNormalSkillMessage(baseText, masterNormalSkill);
                    }

                    break;
                }
            }

            return label;
        }

        /// <summary>
        /// ノマルスキルのメッセージの置き換えを行う
        /// </summary>
        /// <param name="message">出力メッセージ</param>
        /// <param name="normalSkill">MasterNormalSkill</param>
        /// <returns>置き換え後のメッセージ</returns>
        private string GetReplaceNormalSkillMessage(string message, MasterNormalSkill normalSkill)
        {
            string param_1_value;
            string param_2_value;
            // The current row is compared with the row for the before-lesson skill level, so each
            // value turns yellow only if it changed. Rate is divided by 100 in integer arithmetic,
            // so 2550 becomes 25. If the before-row is missing, plain values are used.
            MasterNormalSkill beforeMasterNormalSkill = GetBeforeMasterNormalSkill(normalSkill.Normal_skill_id);
            if (beforeMasterNormalSkill != null)
            {
                param_1_value = this.AttachColorToText(normalSkill.Term_value, beforeMasterNormalSkill.Term_value);
                param_2_value = this.AttachColorToText(normalSkill.Rate / 100, beforeMasterNormalSkill.Rate / 100);
            }
            else
            {
                param_1_value = normalSkill.Term_value.ToString();
                param_2_value = (normalSkill.Rate / 100).ToString();
            }

            return string.Format(message, param_1_value, param_2_value);
        }

        /// <summary>
        /// ノマルスキルMasterDataを取得
        /// </summary>
        /// <param name="normalSkillId">ノマルスキルの種類のユニークID</param>
        /// <returns>MasterNormalSkill</returns>
        private MasterNormalSkill GetBeforeMasterNormalSkill(int normalSkillId)
        {
            // Returns the first row for this skill at BeforeSkillLevel_, or logs an error and
            // returns null when there is none.
            foreach (MasterNormalSkill masterNormalSkill in DataManager.MasterData.MasterNormalSkill)
            {
                if (masterNormalSkill.Normal_skill_id == normalSkillId &&
                    masterNormalSkill.Skill_level == GirlsScene.girlsData.GirlLessonData_.BeforeSkillLevel_)
                {
                    return masterNormalSkill;
                }
            }

            Log.Error("MasterNormalSkill was not found.");
            return null;
        }

        /// <summary>
        /// テキストに色を付ける
        /// </summary>
        /// <returns>The color to text.</returns>
        /// <param name="value">値.</param>
        /// <param name="beforeValue">前の値</param>
        private string AttachColorToText(int value, int beforeValue)
        {
            // A value of 3 against a before-value of 2 gives "[ffff00]3[-]"; equal values give
            // just "3".
            string result = value.ToString();

            if (beforeValue != value)
            {
                result = "[ffff00]" + value + "[-]";
            }

            return result;
        }

        /// <summary>
        /// リザルトのアニメーション
        /// </summary>
        private IEnumerator StartResultAnimation()
        {
            // アップグレード時、成功jingleアニメーション終了時に演出が変わる
            float bigSuccessInterval = 0;
            // On a big success every later step waits one more second, so the voice starts 4.0s
            // after activation instead of 3.0s (0.5 + 1.5 + 1, plus the extra second).
            if (GirlsScene.girlsData.GirlLessonData_.UpgradeInfo_.BigSuccessFlg == 1)
            {
                bigSuccessInterval = 1f;
            }

            yield return new WaitForSeconds(0.5f);

            // アップグレードの成否部分のアニメーション
            this.SuccessAnimation();
            // jingleアニメーションの終了に合わせて、アニメーション数値が動く
            yield return new WaitForSeconds(1.5f + bigSuccessInterval);

            this.ProgressBarAnimation();
            // 経験値ゲージが減るのとほぼ同タイミングで動く
            yield return new WaitForSeconds(1f);

            // 女の子のセリフ取得とボイス
            this.PlayGirlVoice();
        }

        /// <summary>
        /// 成功時のアニメーション
        /// </summary>
        private void SuccessAnimation()
        {
            // This pauses the BGM under the jingle, then picks the sound and the animator's isNext
            // value: 2 for a big success and 1 otherwise.
            UpgradeInfo gradeInfo = GirlsScene.girlsData.GirlLessonData_.UpgradeInfo_;

            // nullの可能性はありえない
            if (gradeInfo == null)
            {
                return;
            }

            MainSoundManager.Instance_.PauseBGM(true);
            if (gradeInfo.BigSuccessFlg == 1)
            {
                MainSoundManager.Instance_.PlaySE(SeConst.GreatSucceedStrengthen);
                this.successAnim_.SetInteger("isNext", 2);
            }
            else
            {
                MainSoundManager.Instance_.PlaySE(SeConst.SucceedStrengthen);
                this.successAnim_.SetInteger("isNext", 1);
            }
        }

        /// <summary>
        /// プログレス部分のアニメーション
        /// </summary>
        private void ProgressBarAnimation()
        {
            // The BGM is resumed as the bar starts. The looping gauge SE starts only if the girl
            // was not already at Level_end before the lesson, and EndProgressBar or deactivation
            // stops it.
            MainSoundManager.Instance_.PauseBGM(false);
            this.powerUpProgressBar_.StartStockAnimation();

            GirlLessonData lessonData = GirlsScene.girlsData.GirlLessonData_;

            if (lessonData.BeforeLevel_ != lessonData.BaseGirl_.MasterCard.Level_end)
            {
                this.PlayProgressGaugeSE();
            }
        }

        /// <summary>
        /// 女の子のボイスの再生
        /// </summary>
        private void PlayGirlVoice()
        {
            // Any voice still playing is stopped first so the cue does not overlap it.
            MainSoundManager.Instance_.StopVoice(true);
            MainSoundManager.Instance_.PlayVoice(this.voiceName_);
        }

        /// <summary>
        /// プログレスバーが更新された時
        /// </summary>
        private void UpdateProgressBar()
        {
            // This is the bar's level-up callback. It raises levelCounter_ by one for each call
            // but never past Level_end, so the rolling label cannot show more than the maximum
            // level.
            int resultMaxLevel = GirlsScene.girlsData.GirlLessonData_.BaseGirl_.MasterCard.Level_end;

            if (this.levelCounter_ == resultMaxLevel)
            {
                return;
            }

            this.levelCounter_ += 1;

            this.StartLevelUpAniimation(this.levelCounter_);
        }

        /// <summary>
        /// プログレスバーのアニメーションが終了した時
        /// </summary>
        private void EndProgressBar()
        {
            // The bar calls this when its stock animation ends. It stops the looping gauge SE and
            // then slides in the stat increases.
            MainSoundManager.Instance_.StopSE(SeConst.RiseGauge);

            this.StartResultStatusAnimation();
        }

        /// <summary>
        /// レベルアップのアニメーション開始
        /// </summary>
        /// <param name="nextLevel">アニメ-ションのあとにくるレベル</param>
        private void StartLevelUpAniimation(int nextLevel)
        {
            // counterLevel_ records the level shown so that SkipLevelUpAnimation knows where the
            // label stands; each call rolls one step, from nextLevel-1 to nextLevel.
            this.counterLevel_ = nextLevel;  // 現在のレベルを管理する
            this.levelUpAnimation_.PlayRolling((nextLevel - 1).ToString(), nextLevel.ToString());
        }

        /// <summary>
        /// スタティタスの変更アニメーション
        /// </summary>
        private void StartResultStatusAnimation()
        {
            // Each stat that rose places its arrow ResultSpaceSize after the before-label and its
            // value after the arrow. Both are moved 30 to the left and then tweened back over 1s
            // with staggered delays from 0 to 1s. For example, an arrow placed at x=200 starts at
            // 170 and ends at 200. Stats with no rise are left untouched.
            float moveDistance = 30;
            GirlsUtility girlsUtility = new GirlsUtility();

            // 攻撃力のアニメーション
            if (GirlsScene.girlsData.GirlLessonData_.UpgradeInfo_.RoseAttack != 0)
            {
                this.resultPerformanceAllow_.transform.localPosition = girlsUtility.GetSpritePositionFromLabel(this.resultPerformanceAllow_, this.performanceLabel_, ResultSpaceSize);
                this.resultPerformanceLabel_.transform.localPosition = girlsUtility.GetLabelPositionFromSprite(this.resultPerformanceLabel_, this.resultPerformanceAllow_, ResultSpaceSize);

                Vector3 spritePirvtVec = this.resultPerformanceAllow_.transform.localPosition;
                Vector3 labelPirvtVec = this.resultPerformanceLabel_.transform.localPosition;
                this.resultPerformanceAllow_.transform.localPosition = new Vector3(spritePirvtVec.x - moveDistance, spritePirvtVec.y, spritePirvtVec.z);
                this.resultPerformanceLabel_.transform.localPosition = new Vector3(labelPirvtVec.x - moveDistance, labelPirvtVec.y, labelPirvtVec.z);

                girlsUtility.moveXAnimation(this.resultPerformanceAllow_, spritePirvtVec.x, 1f, 0f);
                girlsUtility.moveXAnimation(this.resultPerformanceLabel_, labelPirvtVec.x, 1f, 0.2f);
            }

            // HPのアニメーション
            if (GirlsScene.girlsData.GirlLessonData_.UpgradeInfo_.RoseStageLp != 0)
            {
                this.resultHpAllow_.transform.localPosition = girlsUtility.GetSpritePositionFromLabel(this.resultHpAllow_, this.hpLabel_, ResultSpaceSize);
                this.resultHpLabel_.transform.localPosition = girlsUtility.GetLabelPositionFromSprite(this.resultHpLabel_, this.resultHpAllow_, ResultSpaceSize);

                Vector3 spritePirvtVec = this.resultHpAllow_.transform.localPosition;
                Vector3 labelPirvtVec = this.resultHpLabel_.transform.localPosition;
                this.resultHpAllow_.transform.localPosition = new Vector3(spritePirvtVec.x - moveDistance, spritePirvtVec.y, spritePirvtVec.z);
                this.resultHpLabel_.transform.localPosition = new Vector3(labelPirvtVec.x - moveDistance, labelPirvtVec.y, labelPirvtVec.z);

                girlsUtility.moveXAnimation(this.resultHpAllow_, spritePirvtVec.x, 1f, 0.4f);
                girlsUtility.moveXAnimation(this.resultHpLabel_, labelPirvtVec.x, 1f, 0.6f);
            }
            
            // スキルレベルのアニメーション
            if (GirlsScene.girlsData.GirlLessonData_.UpgradeInfo_.RoseSkillLevel != 0)
            {
                this.resultSkillAllow_.transform.localPosition = girlsUtility.GetSpritePositionFromLabel(this.resultSkillAllow_, this.skillLevelLabel_, ResultSpaceSize);
                this.resultSkillLevelLabel_.transform.localPosition = girlsUtility.GetLabelPositionFromSprite(this.resultSkillLevelLabel_, this.resultSkillAllow_, ResultSpaceSize);
                // The skill max label is placed again, this time after the result level with the
                // same gap of 7 used when there is no rise, so that it moves along with the value.
                this.resultSkillMaxLevelLabel_.transform.localPosition = girlsUtility.GetLabelPosition(this.resultSkillMaxLevelLabel_, this.resultSkillLevelLabel_, 7);

                Vector3 spritePirvtVec = this.resultSkillAllow_.transform.localPosition;
                Vector3 labelPirvtVec = this.resultSkillLevelLabel_.transform.localPosition;
                Vector3 maxLLabePirvtVec = this.resultSkillMaxLevelLabel_.transform.localPosition;
                this.resultSkillAllow_.transform.localPosition = new Vector3(spritePirvtVec.x - moveDistance, spritePirvtVec.y, spritePirvtVec.z);
                this.resultSkillLevelLabel_.transform.localPosition = new Vector3(labelPirvtVec.x - moveDistance, labelPirvtVec.y, labelPirvtVec.z);
                this.resultSkillMaxLevelLabel_.transform.localPosition = new Vector3(maxLLabePirvtVec.x - moveDistance, maxLLabePirvtVec.y, maxLLabePirvtVec.z);

                girlsUtility.moveXAnimation(this.resultSkillAllow_, spritePirvtVec.x, 1f, 0.8f);
                girlsUtility.moveXAnimation(this.resultSkillLevelLabel_, labelPirvtVec.x, 1f, 1f);
                girlsUtility.moveXAnimation(this.resultSkillMaxLevelLabel_, maxLLabePirvtVec.x, 1f, 1f);
            }
        }

        /// <summary>
        /// ボタンのスイッチ
        /// </summary>
        private void SwitchOfButtons(PlayerCardInfo card)
        {
            // アップグレード可能か判定する
            if (GirlsScene.girlsData.GirlLessonData_.CheckUpgrade(card))
            {
                // CheckUpgrade decides whether another lesson is possible for this card; StartIn
                // plays the button's entrance tween once it is active.
                this.continueButton_.gameObject.SetActive(true);
                this.continueButton_.StartIn();
            }
            else
            {
                this.continueButton_.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// レベルアップゲージSE
        /// </summary>
        private void PlayProgressGaugeSE()
        {
            // The looped SE keeps playing until StopSE is called with the same constant, which
            // EndProgressBar and OnDeactivateComplete do.
            MainSoundManager.Instance_.PlaySELoop(SeConst.RiseGauge);
        }

        /// <summary>
        /// On girl card tap
        /// </summary>
        /// <param name="card">カード</param>
        private void OnGirlCardTap(MaterialGirlCard card)
        {
            // A tap with no card does nothing, and without a maximiser the tap is ignored with no
            // sound.
            if (card == null)
            {
                return;
            }

            // カードマキシマイザーが有る場合表示をする
            if (this.cardMaximiser_ != null)
            {
                MainSoundManager.Instance_.PlaySE(SeConst.Ok);
                this.cardMaximiser_.SetUp(card.PlayerCardInfo_);
            }
        }

        /// <summary>
        /// Lessonの継続ボタン
        /// </summary>
        public void OnLessonContinueButton()
        {
            // Only the material data is reset here and BaseGirl_ is not cleared, so the lesson
            // info screen opens again for the same base girl.
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            GirlsScene.girlsData.GirlLessonData_.ResetMaterialData();
            this.displayManager_.GirlsPlayerInfo_.SetGeneralGal(0);
            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsLessonInfo);
        }

        /// <summary>
        /// Lessonのトップへ
        /// </summary>
        public void OnLessonTopButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsLessonBaseSelect);
        }

        /// <summary>
        /// 女の子のボイスボタン
        /// </summary>
        public void OnGirlVoiceButton()
        {
            // This replays the stored cue and restarts the marquee with girlWord_, which is an
            // empty string if no lines record was found.
            if (this.voiceName_ != null)
            {
                MainSoundManager.Instance_.StopVoice(true);
            }

            MainSoundManager.Instance_.PlayVoice(this.voiceName_);

            string[] messageArr = new string[1] { this.girlWord_ };

            this.SetMarquee(messageArr);
        }

        /// <summary>
        /// タップ時にレベルアップアニメーションを飛ばす
        /// attachedReaderのIsStockAnimに依存しているため、アニメーションの進捗も高速化するときはそのフラグを使う
        /// </summary>
        public void SkipLevelUpAnimation()
        {
            // アニメーション中にしかスキップしない
            if (this.powerUpProgressBar_.IsStockAnim_ == false)
            {
                // The skip works only while the bar's stock animation is running; taps at any
                // other time are ignored.
                return;
            }

            PlayerCardInfo card = GirlsScene.girlsData.GirlLessonData_.BaseGirl_;

            int nextLevelMaxExp = 0;
            bool isMax = false;
            // Unlike SetCardInformation, this uses the card's current (after-lesson) level to
            // decide whether the bar is maxed, because the bar jumps straight to the final state.
            if (card.CardInfo.Level == card.MasterCard.Level_end)
            {
                nextLevelMaxExp = this.powerUpProgressBar_.GetBeforeLevelMaxExp(card.MasterCard.Level_end, false);
                isMax = true;
            }

            // The bar is set at once to the final exp and the current level's Exp_max.
            this.powerUpProgressBar_.SkipAnimation(card.CardInfo.Exp, card.MasterCardLevel.Exp_max, nextLevelMaxExp, isMax);

            // If the label is behind the final level, it rolls in one step from counterLevel_ to
            // the card's level; otherwise it is left as it is.
            if (this.counterLevel_ != card.CardInfo.Level)
            {
                this.levelUpAnimation_.PlayRolling(this.counterLevel_.ToString(), card.CardInfo.Level.ToString());
            }
        }
    }
}
