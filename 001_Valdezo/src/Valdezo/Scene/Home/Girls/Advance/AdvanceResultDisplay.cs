/*
 * Presents the card that an evolution produced, taken from GirlAdvanceData_.ResultGirl_, and
 * animates how its limits grew from the before-values stored in the same data. OnActivateStart
 * fills labels, progress bar, name, CV, voice line and marquee through SetCardInformation.
 * OnActivateComplete then sets the skill sections, continue button and heart, plays the voice, and
 * starts StartStatusAnimation by name so OnDeactivateComplete can stop it by that name. The voice
 * cue and subtitle are kept for replay. The continue button makes the result the new base and
 * returns to material selection.
 */
namespace Valdezo.Scene.Home.Girls.Advance
{
    using System.Collections;
    using UnityEngine;
    using Valdezo.Card;
    using Valdezo.Utility;
    using Valdezo.Scene.CommonUI;
    using Valdezo.Scene.Common.UI.ProgressBar;
    using NGUIExtendTools;

    public class AdvanceResultDisplay : DisplayBase
    {
        /// <summary>
        /// Found in OnAwake by searching the parents and used without a null check by activation,
        /// deactivation and the continue button.
        /// </summary>
        private GirlsScene displayManager_ = null;

        // キャッシュ場所は、Awake用 オブジェクト単位で一番最初に呼び出されるフレーム
        private GameObject CachedGameObject_ = null;

        // アタッチ
        [SerializeField]
        private GirlsCharacterName girlCharacterName_ = null;

        [SerializeField]
        private MaterialGirlCard materialGirlCard_ = null;

        [SerializeField]
        private UILabel currentLevelLabel_ = null;
        [SerializeField]
        private UILabel hpLabel_ = null;
        [SerializeField]
        private PowerUpProgressBar powerUpProgressBar_ = null;
        [SerializeField]
        private GirlsFavoriteHeart girlsFavoriteHeart_;

        [SerializeField]
        private UILabel performanceLabel_ = null;
        [SerializeField]
        private UILabel abilityNameLabel_ = null;
        [SerializeField]
        private UILabel abilityLevelLabel_ = null;
        [SerializeField]
        private UILabel abilitySkillLabel_ = null;
        [SerializeField]
        private UILabel abilityConditionLabel_ = null;
        [SerializeField]
        private UILabel leaderSkillNameLabel_ = null;
        [SerializeField]
        private UILabel leaderSkillLabel_ = null;

        [SerializeField]
        private UILabel resultAbilityMaxLevelLabel_ = null;

        [SerializeField]
        private NguiTweenButtonEx continueButton_ = null;
        [SerializeField]
        private UIButton voiceButton_ = null;
        [SerializeField]
        private UILabel cvNameLabel_ = null;
        [SerializeField]
        private Valdezo.Scene.CommonUI.Marquee marquee_ = null;

        // カードズーム
        [SerializeField]
        private CardMaximiser cardMaximiser_ = null;

        // 特定のラベルにアニメーションを付けるアタッチ
        [SerializeField]
        private RollingLabelAnimation maxLevelLabelAnimation_ = null;
        [SerializeField]
        private RollingLabelAnimation favoriteAnimation_ = null;
        [SerializeField]
        private RollingLabelAnimation maxFavoriteAnimation_ = null;

        /// <summary>
        /// Both strings are filled by SetGirlMessage during activation and reused by
        /// OnGirlVoiceButton, so a replay repeats the same cue and subtitle.
        /// </summary>
        private string voiceName_ = string.Empty;
        private string girlWord_ = string.Empty;

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.GirlsAdvanceResult; }
        }
        
        /// <summary>
        /// ディスプレイ初回呼出初期化処理
        /// </summary>
        protected override void OnAwake()
        {
            // ゲームオブジェクトをキャッシュ
            this.CachedGameObject_ = this.gameObject;

            // 親の名前にペアレントが付いているタグを検索する
            this.displayManager_ = NGUITools.FindInParents<GirlsScene>(this.CachedGameObject_);
        }
        
        public override IEnumerator OnDeactivateStart()
        {
            // The voice is stopped as soon as the display starts to leave, so it does not go on
            // playing over the next display.
            MainSoundManager.Instance_.StopVoice(true);
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            // Stopping by string only reaches a coroutine started with the string overload, as in
            // OnActivateComplete. Cutting off a half-run animation means the next activation
            // starts again from the before-values.
            displayManager_.GirlsPlayerInfo_.Deactivate();

            // 表示途中の分を非表示にして、値を再表示した時に更新されないを防ぐ
            base.StopCoroutine("StartStatusAnimation");

            // カードTweenを確実に削除
            if (this.cardMaximiser_ != null)
            {
                this.cardMaximiser_.OnDisplayDeactiveComplete();
            }
            yield break;
        }

        public override IEnumerator OnActivateStart()
        {
            // Player info is hidden on both activation and deactivation of this display.
            displayManager_.GirlsPlayerInfo_.Deactivate();

            // カード情報をセット
            SetCardInformation();

            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            // スキルビューの表示切替
            ChangeSkillView();

            // 合格ならボタン変更
            GirlAdvanceData data = GirlsScene.girlsData.GirlAdvanceData_;
            // The continue button depends on CheckEvolve of the result card, and StartIn plays its
            // entry only when it is shown.
            SwichingOfButtons(data.ResultGirl_);
            // The card zoom view starts hidden on every activation and opens only through
            // OnGirlCardTap.
            cardMaximiser_.gameObject.SetActive(false);

            // ハートサイズの調整
            SetHeart();

            // 進化時セリフ再生
            StartVoice();

            // The status animation starts after the voice and after SetHeart, because it ends by
            // starting the heart animation that SetHeart prepared.
            base.StartCoroutine("StartStatusAnimation");

            yield break;
        }

        public override void TouchBackButtonOnHard(GameManager.Displays Display)
        {
            // カードの確認が開いているなら下げてから戻る
            if (this.cardMaximiser_ != null)
            {
                // CheckBackButton returning true keeps the hardware back press here; only false,
                // or a missing maximiser, passes it on to the base display handling.
                if (!this.cardMaximiser_.CheckBackButton())
                {
                    base.TouchBackButtonOnHard(Display);
                }
            }
            else
            {
                base.TouchBackButtonOnHard(Display);
            }
        }

        /// <summary>カード情報セット</summary>
        private void SetCardInformation()
        {
            PlayerCardInfo card = GirlsScene.girlsData.GirlAdvanceData_.ResultGirl_;
            // Without a result card, the display logs an error and keeps whatever labels it showed
            // before.
            if (card == null)
            {
                Valdezo.Debug.Log.Error("PlayerCardInfo was not found.");
                return;
            }

            // 進化登場時ボイスキャッシュ再設定
            Singleton<CardVoiceLibraryManager>.Instance.CacheResetBy(card.MasterCard.Group_id);

            GirlsUtility util = new GirlsUtility();
            CardInfo info = card.CardInfo;
            MasterCard masterCard = card.MasterCard;
            MasterCardSkill skill = card.MasterCardSkill;

            this.materialGirlCard_.SetCard(card, false, true, this.OnGirlCardTap, null, null, true);
            this.currentLevelLabel_.text = info.Level.ToString();
            this.performanceLabel_.text = card.GetHeartAdjustedPerformance().ToString();

            // 1ページ目のラベル表示の設定
            this.hpLabel_.text = info.StageLp.ToString();

            // 名前とかレアリティ
            this.girlCharacterName_.SetGirlName(card, true, false);

            // プログレスバー初期化
            int beforeMaxExp = 0;
            // Example: when Level equals Level_end, the bar gets the experience that ends the
            // level below the cap, and the max flag is set so it shows as full.
            bool isExpMax = false;

            // level上限かどうか
            if (info.Level == masterCard.Level_end)
            {
                // レベル上限の場合はLv上限に達する手前の経験値を利用
                beforeMaxExp = this.powerUpProgressBar_.GetBeforeLevelMaxExp(masterCard.Level_end, false);
                isExpMax = true;
            }
            this.powerUpProgressBar_.Initialize(info.Exp, card.MasterCardLevel.Exp_max, beforeMaxExp, isExpMax);

            // ここまでの変更する数値は、リザルトディスプレイでの最後の値からアニメーションで表示する
            GirlAdvanceData data = GirlsScene.girlsData.GirlAdvanceData_;
            // The limit labels start from the pre-evolution values, and StartStatusAnimation later
            // rolls them up to the result card's values.
            string maxLevel = data.beforeMaxLevel.ToString();
            string maxFavorite = data.beforeMaxFavorite.ToString();

            // 各種最大値のセット
            this.maxLevelLabelAnimation_.Initialize(maxLevel,true);
            this.favoriteAnimation_.Initialize(data.beforeFavorite.ToString(), true);
            this.maxFavoriteAnimation_.Initialize(maxFavorite, true);
            MasterNormalSkill normalSkill = util.GetMasterNormalSkill(card);
            // Normal skill text is written only when the id is non-zero and a master normal skill
            // was found; whether the section is visible is decided separately in ChangeSkillView
            // from the id alone.
            if (skill.Normal_skill_id != 0 && normalSkill != null)
            {
                this.abilityNameLabel_.text = skill.Normal_name;
                this.abilityLevelLabel_.text = Localization.Get("Caption_Level") + info.NormalSkillLevel.ToString();
                this.resultAbilityMaxLevelLabel_.text = "/" + skill.Normal_level_max.ToString();
                this.abilitySkillLabel_.text = Localization.Get("Caption_Skill_Effect") + normalSkill.GetNormalSkillEffectText(false);
                this.abilityConditionLabel_.text = Localization.Get("Caption_Skill_Term") + normalSkill.GetNormalSkillTermsText(false, false);
            }
            //リーダースキル
            if (skill.Leader_skill_id != 0)
            {
                this.leaderSkillNameLabel_.text = skill.Leader_name;
                this.leaderSkillLabel_.text = Localization.Get("Caption_Skill_Effect") + skill.Leader_detail;
            }

            // cv
            this.SetCVName(card);

            // ボイステキスト情報をセット
            this.SetGirlMessage(card);

        }


        /// <summary>
        /// 好感度ハートのサイズ調整
        /// </summary>
        private void SetHeart()
        {
            PlayerCardInfo card = GirlsScene.girlsData.GirlAdvanceData_.ResultGirl_;
            // The heart starts from the stored before-favorite and is sized with the result card's
            // Friendly_max and Evolve_level.
            this.girlsFavoriteHeart_.SetFavoriteParameter(
                GirlsScene.girlsData.GirlAdvanceData_.beforeFavorite,
                card.MasterCard.Friendly_max,
                card.MasterCard.Evolve_level,
                card.CardInfo.Friendly,
                false);

            // ハートの場所の設定
            this.favoriteAnimation_.transform.parent.localPosition = this.girlsFavoriteHeart_.GetRightEndPosition(10);
        }


        /// <summary>
        /// アクティブ化された場合cv所属を取得して、画面に反映させる
        /// </summary>
        /// <param name="card">取得しているカード情報</param>
        private void SetCVName(PlayerCardInfo card)
        {
            // ユーティリティクラスを使用して現在所属しているcv情報を格納
            GirlsUtility util = new GirlsUtility();
            MasterCharacterCv characterCv = null;

            // 娘のマスターカード情報の娘IDを取得
            MasterCharacter character = util.GetMasterCharacter(card.MasterCard.Character_id);

            // The CV name needs both steps to succeed: the character and then its CV entry. If
            // either is missing, the label is cleared so the previous card's CV is not left on
            // screen.
            if (character != null)
            {
                // cvのIDを元に、cvの所属を取得
                characterCv = util.GetMasterCharacterCv(character.Character_cv_id);
            }

            // 存在していれば、表示する
            if (characterCv != null)
            {
                cvNameLabel_.text = Localization.Get("Caption_CharacterVoice") + characterCv.Character_cv;
            }
            else
            {
                // 今まで表示していたcv情報を削除しておく
                this.cvNameLabel_.text = string.Empty;
            }
        }

        /// <summary>
        /// ボイステキストの設定
        /// </summary>
        /// <param name="card">アクティブ化した娘のデータ</param>
        private void SetGirlMessage(PlayerCardInfo card)
        {
            // ディスプレイで利用するデータを一時保管する
            GirlsUtility util = new GirlsUtility();

            // 進化段階3なら進化時(2段目)のボイスを使う
            int voiceTable = 5;
            // Only Evolve_level 3 selects table 6, and every other level uses table 5.
            if (card.MasterCard.Evolve_level == 3)
            {
                voiceTable = 6;
            }

            // ラベルにセットする文字を取得
            MainSoundManager.SpeechSound speech =
                util.GetSpeechSound(
                    card.MasterCard.Group_id,
                    voiceTable
                );

            // ボタンをアクティブにした時に利用する
            voiceName_ = speech.CueName;


            // メッセージウィンドウにセットするメッセージを取得
            MasterLinesCard linesCard = util.GetMasterLinesCard(speech);

            // セリフを初期化しておく
            girlWord_ = string.Empty;

            // 娘のボイスとセリフが基本セッティングされているなら、情報をセットする
            if (linesCard != null)
            {
                // The voice button and the marquee are updated only when a lines entry exists;
                // otherwise both keep their previous state.
                girlWord_ = linesCard.Subtitle;

                // cvが存在している場合アクティブ、ない場合非アクティブ
                SwitchVoiceButton(card, linesCard);

                // リバーススクロール設定
                string[] messageArr = new string[]
                {
                    girlWord_,
                };
                this.SetMarquee(messageArr);
            }
            else
            {
                Valdezo.Debug.Log.Error("MasterLinesCard is empty.");
            }
        }

        /// <summary>呼び出しボタンの有効化/無効化</summary>
        /// <param name="card">ゲーム内データ</param>
        /// <param name="masterLinesCard">対象ボイス情報</param>
        private void SwitchVoiceButton(
            PlayerCardInfo card,
            MasterLinesCard masterLinesCard)
        {
            // 現在時刻を取得
            System.DateTime gameTime =
                Singleton<Valdezo.Data.DataManager>.Instance.GetGameTime();

            // ボイスのIDがあるかどうか
            if (masterLinesCard.Has_voice != 0)
            {
                // ボイスのボタンを表示する
                voiceButton_.gameObject.SetActive(true);

                // 解放時間かどうか
                if (masterLinesCard.Open_date < gameTime)
                {
                    // Has_voice decides whether the button exists, and Open_date decides whether
                    // it can be pressed. The strict comparison with DataManager's game time keeps
                    // a line whose Open_date equals the game time disabled.
                    voiceButton_.isEnabled = true;
                }
                else
                {
                    voiceButton_.isEnabled = false;
                }
            }
            else
            {
                // The button is hidden rather than disabled when the line has no voice.
                voiceButton_.gameObject.SetActive(false);
            }
        }

        /// <summary>ステータスのアニメーションを下から一定量あげたように見させる</summary>
        private IEnumerator StartStatusAnimation()
        {
            // 1ページ目
            float time = 0.5f;

            // Timing: a first wait of 1.0 seconds, then 0.5 seconds after each value that actually
            // rises. When all three rise, the heart starts after 2.5 seconds; when none rise, it
            // starts after 1.0 second.
            GirlAdvanceData data = GirlsScene.girlsData.GirlAdvanceData_;

            // 変更前のカードの
            int maxLevel = data.beforeMaxLevel;
            int favorite = data.beforeFavorite;
            int maxFavorite = data.beforeMaxFavorite;

            // 変更後のカードの
            PlayerCardInfo ResultCard = data.ResultGirl_;
            int nextMaxLevel = ResultCard.MasterCard.Level_end;
            int nextFavorite = ResultCard.CardInfo.Friendly;
            int nextMaxFavorite = ResultCard.MasterCard.Friendly_max;

            // Only increases animate; an unchanged or lower value keeps the before-value set in
            // SetCardInformation.
            yield return new WaitForSeconds(time * 2);

            // LVが変更後の値より小さいなら上げておく
            if (maxLevel < nextMaxLevel)
            {
                MainSoundManager.Instance_.PlaySE(SeConst.CountUp);
                this.maxLevelLabelAnimation_.PlayRolling(maxLevel.ToString(), nextMaxLevel.ToString());

                yield return new WaitForSeconds(time);
            }

            // 好感度が変更後の値より小さいなら上げておく
            if (favorite < nextFavorite)
            {
                MainSoundManager.Instance_.PlaySE(SeConst.CountUp);
                this.favoriteAnimation_.PlayRolling(favorite.ToString(), nextFavorite.ToString());
                yield return new WaitForSeconds(time);
            }

            // 最大好感度が変更後の値より小さいなら上げておく
            if (maxFavorite < nextMaxFavorite)
            {
                MainSoundManager.Instance_.PlaySE(SeConst.CountUp);
                this.maxFavoriteAnimation_.PlayRolling(maxFavorite.ToString(), nextMaxFavorite.ToString());
                yield return new WaitForSeconds(time);
            }

            // ハートのアニメーション開始
            this.girlsFavoriteHeart_.StartHeartAnimation();
        }
        /// <summary>
        /// The position sits spaceSize past the right edge of target, on label's own row. Example:
        /// a target at x 100 with width 50 and a spaceSize of 10 gives x 160, with label's y and z.
        /// </summary>
        private Vector3 GetResultLabelPosition(UILabel label, UILabel target, int spaceSize)
        {
            // XY計算
            float localPositionX = target.transform.localPosition.x + target.localSize.x + spaceSize;
            float localPositionY = label.transform.localPosition.y;
            float localPositionZ = label.transform.localPosition.z;

            return new Vector3(localPositionX, localPositionY, localPositionZ);
        }

        /// <summary>
        /// メッセージウィンドウのセットアップ
        /// </summary>
        /// <param name="messageArr">メッセージウィンドウに出現させる文章が入っているリスト</param>
        private void SetMarquee(string[] messageArr)
        {
            this.marquee_.setMarqueeText(messageArr, new Vector4(636, 721, 930, 106), new Vector3(0.75f, 0f, 0.6f), 75f, 636, Marquee.textType.Marquee, Marquee.textAline.Left, Marquee.actionType.Non, 1, 10, 34);
            // The marquee is anchored to the girl card's texture, so it follows the card's layout.
            this.marquee_.setAnchorParams((materialGirlCard_.GirlTexture_).transform, new float[] { 0, 0, 1, 1 }, new int[] { 150, 0, 0, 930 }, -1);
            this.marquee_.setActivate(true);
        }

        /// <summary>
        /// ボイスを始動
        /// </summary>
        private void StartVoice()
        {
            // Any running voice is stopped first, so repeated presses of the voice button restart
            // the cue instead of overlapping it.
            MainSoundManager.Instance_.StopVoice(true);
            MainSoundManager.Instance_.PlayVoice(voiceName_);
        }

        /// <summary>
        /// スキルが存在しない場合は非表示に、存在する場合は表示する
        /// </summary>
        private void ChangeSkillView()
        {
            // 選択した娘のカード情報、スキルなどのスキル情報、巻数などの情報
            PlayerCardInfo cardInfo = GirlsScene.girlsData.GirlAdvanceData_.ResultGirl_;
            // Only this method checks for a missing result card; with none, the skill sections
            // keep their previous visibility.
            if (cardInfo == null)
            {
                Valdezo.Debug.Log.Error("PlayerCardInfo was not found.");
                return;
            }

            // ノーマルスキル
            if (cardInfo.MasterCardSkill.Normal_skill_id != 0)
            {
                this.abilityNameLabel_.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                this.abilityNameLabel_.transform.parent.gameObject.SetActive(false);
            }

            // リーダースキル
            if (cardInfo.MasterCardSkill.Leader_skill_id != 0)
            {
                this.leaderSkillNameLabel_.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                this.leaderSkillNameLabel_.transform.parent.gameObject.SetActive(false);
            }
        }

        /// <summary>さらに進化可能なら続行ボタンを表示する</summary>
        /// <param name="card">進化後の娘</param>
        private void SwichingOfButtons(PlayerCardInfo card)
        {
            // CheckEvolve on the result card decides whether another evolution is offered from
            // this screen.
            if (GirlsScene.girlsData.GirlAdvanceData_.CheckEvolve(card))
            {
                this.continueButton_.gameObject.SetActive(true);
                this.continueButton_.StartIn();
            }
            else
            {
                this.continueButton_.gameObject.SetActive(false);
            }
        }
        
        /// <summary>「素材選択」に遷移</summary>
        public void OnAdvanceContinueButton()
        {
            // SE再生
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            GirlAdvanceData girlAdcanceData = GirlsScene.girlsData.GirlAdvanceData_;
            GirlsUtility util = new GirlsUtility();
            
            // 進化後の娘を素材にして、素材のリセット
            girlAdcanceData.BaseGirl_ = util.Clone(girlAdcanceData.ResultGirl_);
            // BaseGirl_ becomes a clone of the result before ResetMaterialData runs, and
            // RequireGal_ is read only after both steps. Material selection then builds its list
            // from the new base when it activates.
            girlAdcanceData.ResetMaterialData();
            displayManager_.GirlsPlayerInfo_.SetGeneralGal(girlAdcanceData.RequireGal_);

            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsAdvanceMaterialSelect);
        }
        
        /// <summary>「進化元娘選択」に遷移</summary>
        public void OnAdvanceTopButton()
        {
            // SE再生
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            // Goes to base selection without changing GirlAdvanceData_.
            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsAdvanceBaseSelect);
        }

        /// <summary>
        /// ボイスボタンのコールバック
        /// </summary>
        public void OnGirlVoiceButton()
        {
            // A replay plays the stored cue again and restarts the marquee with the same subtitle.
            this.StartVoice();

            string[] messageArr = new string[] { girlWord_ };
            this.SetMarquee(messageArr);
        }

        /// <summary>娘カードタップ時</summary>
        /// <param name="card">拡大する対象のカード</param>
        private void OnGirlCardTap(MaterialGirlCard card)
        {
            // The tapped card's own data is handed to the zoom view, which is skipped when no
            // maximiser is attached.
            if (card == null)
            {
                return;
            }
            if (cardMaximiser_ != null)
            {
                // SE再生
                MainSoundManager.Instance_.PlaySE(SeConst.Ok);
                cardMaximiser_.SetUp(card.PlayerCardInfo_);
            }
        }
    }
}
