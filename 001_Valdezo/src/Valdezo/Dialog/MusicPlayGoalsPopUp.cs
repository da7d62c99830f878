/*
 * Shows one song difficulty's goal progress: score, combo and clear-count targets at ranks C, B, A
 * and S, the player's best values against them, which difficulties have been cleared, and luck
 * stone counts taken from the first-clear reward master table. OpenDialog stores the chosen
 * MusicSet and difficulty, hides difficulty buttons the song does not offer, fills the luck stone
 * labels, then runs the setup chain in CallApi. The order of that chain matters, because
 * SetTargetRankValue writes the S targets into labels that the position and gauge steps later
 * parse back into numbers. Pressing a rank button records its category, rank and target text in
 * shared fields and opens a reward confirmation popup. While that popup is open the rank buttons
 * are disabled, and OnOKButton re-enables them when it closes the popup.
 */
using Valdezo.Data;
using Valdezo.Scene.MusicSelect;
using Valdezo.Scene.Friend.ScrollView;
using Valdezo.Dialog.ResultInGame;
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Dialog
{
    /// <summary>
    /// Music play goals popup
    /// 目標達成報酬用ポップアップ
    /// </summary>
    public class MusicPlayGoalsPopUp : BaseDialog
    {
        /// <summary>
        /// Name of the scene object looked up in OnAwake; the object found there replaces whatever
        /// was assigned to dialogYard_ in the inspector.
        /// </summary>
        private static readonly string dialogYardName_ = "DialogYard";
        /// <summary>
        /// Holds the most recently created confirmation popup; CloseRewardConfirmationPopup closes
        /// this instance, and each new rank button press overwrites the reference.
        /// </summary>
        private MusicPlayRewardConfirmationPopUp rewardConfirmationPopUp_;   // 受取確認ポップアップ

        [SerializeField]
        private GameObject dialogYard_;                 // 子ダイアログのコンテナ
        /// <summary>
        /// goalCateGory_, rankState_ and goalCount_ are written together by each rank button
        /// handler and read when the confirmation popup is opened, so they describe the last button
        /// pressed.
        /// </summary>
        private GoalCategory goalCateGory_;             // 目標達成の項目
        private RankState rankState_;                   // 目標達成のランク
        /// <summary>
        /// Target as text: the C, B and A values come from int fields, while the S value is copied
        /// straight from its label.
        /// </summary>
        private string goalCount_;                      // 目標達成の値
        GoalClearRewardsPop goalClearRewardsPop_;       // 報酬表示用親ダイアログ
        public FriendStatus guestStatus_;                 // ゲスト様のFriendStatus

        /// <summary>
        /// Set by OpenDialog; every setup step reads the song and the chosen difficulty from these
        /// two fields, so they must be assigned before CallApi runs.
        /// </summary>
        public MusicSet targetMusicSet;
        public MusicSet.Difficulty targetDifficulty;

        /// <summary>
        /// 個人記録
        /// </summary>
        #region 外部リソース
        [SerializeField]
        private UILabel bestScoreLabel_;
        #endregion

        #region 変数
        /// <summary>
        /// C, B and A score targets are kept as ints; the S target lives only in the scoreLabelS_
        /// text and is parsed back when it is needed.
        /// </summary>
        private int scoreC_;
        private int scoreB_;
        private int scoreA_;
        #endregion

        /// <summary>
        /// スコアランク達成条件とランクステータス
        /// </summary>
        #region 外部リソース
        [SerializeField]
        private UILabel scoreLabelS_;
        [SerializeField]
        private Animator scoreClearSpriteC_;
        [SerializeField]
        private Animator scoreClearSpriteB_;
        [SerializeField]
        private Animator scoreClearSpriteA_;
        [SerializeField]
        private Animator scoreClearSpriteS_;
        [SerializeField]
        private GameObject scoreClearObjectC_;
        [SerializeField]
        private GameObject scoreClearObjectB_;
        [SerializeField]
        private GameObject scoreClearObjectA_;
        [SerializeField]
        private GameObject scoreClearObjectS_;
        [SerializeField]
        private UISprite scoreGauge_;
        #endregion

        /// <summary>
        /// コンボランク達成条件とランクステータス
        /// </summary>
        #region 外部リソース
        [SerializeField]
        private UILabel maxComboLabel_;
        #endregion

        #region 変数
        /// <summary>
        /// Combo targets follow the same split: C, B and A as ints, S only in comboLabelS_.
        /// </summary>
        private int comboC_;
        private int comboB_;
        private int comboA_;
        #endregion

        /// <summary>
        /// コンボランク達成条件とランクアイコン
        /// </summary>
        #region 外部リソース
        [SerializeField]
        private UILabel comboLabelS_;
        [SerializeField]
        private Animator comboClearSpriteC_;
        [SerializeField]
        private Animator comboClearSpriteB_;
        [SerializeField]
        private Animator comboClearSpriteA_;
        [SerializeField]
        private Animator comboClearSpriteS_;
        [SerializeField]
        private GameObject comboClearObjectC_;
        [SerializeField]
        private GameObject comboClearObjectB_;
        [SerializeField]
        private GameObject comboClearObjectA_;
        [SerializeField]
        private GameObject comboClearObjectS_;
        [SerializeField]
        private UISprite comboGauge_;
        #endregion

        /// <summary>
        /// クリアランク達成条件
        /// </summary>
        #region 外部リソース
        [SerializeField]
        private UILabel clearCountLabel_;
        #endregion

        #region 変数
        /// <summary>
        /// Clear-count targets follow the same split: C, B and A as ints, S only in clearLabelS_.
        /// </summary>
        private int clearC_;
        private int clearB_;
        private int clearA_;
        #endregion

        /// <summary>
        /// クリアランク達成条件とランクアイコン
        /// </summary>
        #region 外部リソース
        [SerializeField]
        private UILabel clearLabelS_;
        [SerializeField]
        private Animator clearClearSpriteC_;
        [SerializeField]
        private Animator clearClearSpriteB_;
        [SerializeField]
        private Animator clearClearSpriteA_;
        [SerializeField]
        private Animator clearClearSpriteS_;
        [SerializeField]
        private GameObject clearClearObjectC_;
        [SerializeField]
        private GameObject clearClearObjectB_;
        [SerializeField]
        private GameObject clearClearObjectA_;
        [SerializeField]
        private GameObject clearClearObjectS_;
        [SerializeField]
        private UISprite clearGauge_;
        #endregion

        /// <summary>
        /// 難易度ごとのアイコン
        /// </summary>
        #region 外部リソース
        [SerializeField]
        private Animator easyClearSprite_;
        [SerializeField]
        private Animator normalClearSprite_;
        [SerializeField]
        private Animator hardClearSprite_;
        [SerializeField]
        private Animator expertClearSprite_;

        [SerializeField]
        private GameObject allDifficulyClearSprite_;
        #endregion

        /// <summary>
        /// スコアランクボタン
        /// </summary>
        #region 外部リソース
        [SerializeField]
        private UIButton scoreCButton_;
        [SerializeField]
        private UIButton scoreBButton_;
        [SerializeField]
        private UIButton scoreAButton_;
        [SerializeField]
        private UIButton scoreSButton_;
        #endregion

        /// <summary>
        /// コンボランクボタン
        /// </summary>
        #region 外部リソース
        [SerializeField]
        private UIButton comboCButton_;
        [SerializeField]
        private UIButton comboBButton_;
        [SerializeField]
        private UIButton comboAButton_;
        [SerializeField]
        private UIButton comboSButton_;
        #endregion

        /// <summary>
        /// クリアランクボタン
        /// </summary>
        #region 外部リソース
        [SerializeField]
        private UIButton clearCButton_;
        [SerializeField]
        private UIButton clearBButton_;
        [SerializeField]
        private UIButton clearAButton_;
        [SerializeField]
        private UIButton clearSButton_;
        #endregion

        /// <summary>
        /// 難易度ボタン
        /// </summary>
        #region 外部リソース
        [SerializeField]
        private UIButton easyDifficultyButton_;
        [SerializeField]
        private UIButton normalDifficultyButton_;
        [SerializeField]
        private UIButton hardDifficultyButton_;
        [SerializeField]
        private UIButton expertDifficultyButton_;
        [SerializeField]
        private UIButton ThreeDifficultyButton_;
        #endregion

        [SerializeField]
        private GameObject expertDifficultyClear_;
        [SerializeField]
        private GameObject expertDifficulty_;
        [SerializeField]
        private UILabel luckStoneNum_;
        [SerializeField]
        private UILabel luckStoneNumHard_;

        /// <summary>
        /// ClearIconの表示状態
        /// </summary>
        enum ClearIconState
        {
            /// <summary>
            /// These values are written to the Animator integer parameter isClear on the rank and
            /// difficulty icons.
            /// </summary>
            NotClear = 0,   // 未クリア
            NowClear = 1,   // 現在のクリアアイコン
            BeforeClear = 2,// クリア済みのアイコン
        }

        #region ゲージリソース
        /// <summary>
        /// Local x offset given to a rank icon whose target equals the S target; lower targets get
        /// a proportional share of it.
        /// </summary>
        private readonly float gaugeWeight_ = 881;
        private readonly float gaugeAreaY = -183;    // ランクアイコンのY座標
        /// <summary>
        /// Duration in seconds of the only timed gauge tween, which is used by the clear gauge; the
        /// score and combo gauges are set with duration 0.
        /// </summary>
        private readonly float gaugeAnimationTime_ = 1f;
        #endregion

        /// <summary>
        /// 達成目標の項目
        /// </summary>
        public enum GoalCategory
        {
            All = 0,        //  全達成項目
            Score = 1,      //  スコアランク
            Combo = 2,      //  コンボランク
            Clear = 3       //  クリアランク
        }

        /// <summary>
        /// 達成ランク
        /// </summary>
        public enum RankState
        {
            /// <summary>
            /// Numbered 1 to 4 in the same way as the targetRank values switched on in
            /// SetClearIconAnimation, where 4 is S and 1 is C.
            /// </summary>
            All = 0,   //  全達成ランク
            CRank = 1, //  Cランク
            BRank = 2, //  Bランク
            ARank = 3, //  Aランク
            SRank = 4  //  Sランク
        }

        /// <summary>
        /// Collapses the gauges and hides the all-difficulty mark before OpenDialog fills anything
        /// in, then finds the container object by name.
        /// </summary>
        protected override void OnAwake()
        {
            Initialization();
            dialogYard_ = GameObject.Find(dialogYardName_);
        }

        /// <summary>
        /// ダイアログを開く
        /// </summary>
        public void OpenDialog(System.Action complete, MusicSet music, int difficulty)
        {
            // The int picks an entry of targetMusicSet.difficulty by index. Indices 0 to 3 are
            // used below as easy, normal, hard and expert, so the array needs at least four
            // entries.
            targetMusicSet = music;
            targetDifficulty = targetMusicSet.difficulty[difficulty];
            // The base dialog is opened before any label or gauge is set, and the caller's
            // callback is wrapped so that a null complete is skipped.
            OpenDialog(
                () =>
                {
                    if (complete != null) { complete(); }
                }
                , null
                );

            // hidden starts false and turns true whenever one of the easy, normal or hard buttons
            // stays visible; for any type other than 2, all three branches set it.
            bool hidden = false;
            // Only type 2 songs hide the buttons of difficulties whose isEnable is false. Example:
            // a type 2 song with easy disabled and normal enabled hides the easy button, sets
            // hidden true, and keeps the three-difficulty button.
            if (music.type == 2 && !targetMusicSet.difficulty[0].isEnable)
            {
                easyDifficultyButton_.gameObject.SetActive(false);
            }
            else
            {
                hidden = true;
            }

            if (music.type == 2 && !targetMusicSet.difficulty[1].isEnable)
            {
                normalDifficultyButton_.gameObject.SetActive(false);
            }
            else
            {
                hidden = true;
            }

            if (music.type == 2 && !targetMusicSet.difficulty[2].isEnable)
            {
                hardDifficultyButton_.gameObject.SetActive(false);
            }
            else
            {
                hidden = true;
            }

            //全部非表示になったら
            if (!hidden) { ThreeDifficultyButton_.gameObject.SetActive(false); }

            // The expert clear mark and area are hidden for type 1 songs, and for type 2 songs
            // whose fourth difficulty is disabled; here && binds tighter than ||.
            if (music.type == 1 ||
                music.type == 2 && !targetMusicSet.difficulty[3].isEnable)
            {
                expertDifficultyClear_.SetActive(false);
                expertDifficulty_.SetActive(false);
            }

            // Scans the whole first-reward master table. Entries for this song with difficulty ALL
            // and a luck stone type fill the rank 1 label or the rank 2 label, and a later match
            // overwrites an earlier one. The labels keep their prefab text when nothing matches.
            foreach (var id in DataManager.MasterData.MasterStageFirstReward)
            {
                if (id.Music_id == targetMusicSet.music_id)
                {
                    if (id.Difficulty == (int)MusicSet.Difficulty.DifficultyType.ALL
                        && id.Type == (int)Utility.GiftItemType.LuckStone)
                    {
                        if (id.Rank == 1)
                        {
                            luckStoneNum_.text = id.Count.ToString();
                        }
                        else if (id.Rank == 2)
                        {
                            luckStoneNumHard_.text = id.Count.ToString();

                        }
                    }

                }
            }

            CallApi();
        }

        /// <summary>
        /// Runs only the setup methods of this class, in an order that matters: SetTargetRankValue
        /// must come first because it writes the S targets that SetScoreObjectPosition and the
        /// three gauge methods read back with float.Parse.
        /// </summary>
        private void CallApi()
        {

            SetTargetRankValue();
            SetPlayerMaxTargetValue();
            SetScoreObjectPosition();
            SetScoreGaugeAnimation();
            SetComboGaugeAnimation();
            SetClearGaugeAnimation();
            SetDifficultyAnimation();
            SetClearIconAnimation();

        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialization()
        {
            // An x scale of 0 collapses each gauge to empty; the gauge methods later set the real
            // fill ratio.
            scoreGauge_.transform.localScale = new Vector3(0, 1, 1);
            comboGauge_.transform.localScale = new Vector3(0, 1, 1);
            clearGauge_.transform.localScale = new Vector3(0, 1, 1);

            // Hidden by default; SetDifficultyAnimation shows it only when easy, normal and hard
            // all have at least one clear.
            allDifficulyClearSprite_.SetActive(false);
        }

        /// <summary>
        /// 全ボタン押下可
        /// </summary>
        public void AllButtonActive()
        {
            //Score
            scoreCButton_.isEnabled = true;
            // Re-enables all twelve score, combo and clear rank buttons; the difficulty buttons
            // are not touched here.
            scoreBButton_.isEnabled = true;
            scoreAButton_.isEnabled = true;
            scoreSButton_.isEnabled = true;

            //Combo
            comboCButton_.isEnabled = true;
            comboBButton_.isEnabled = true;
            comboAButton_.isEnabled = true;
            comboSButton_.isEnabled = true;

            //Clear
            clearCButton_.isEnabled = true;
            clearBButton_.isEnabled = true;
            clearAButton_.isEnabled = true;
            clearSButton_.isEnabled = true;
        }

        /// <summary>
        /// 全ボタンを押せないように
        /// </summary>
        public void AllButtonDeactive()
        {
            //Score
            scoreCButton_.isEnabled = false;
            // Disables the same twelve rank buttons, so no second confirmation popup can be opened
            // from them while one is showing.
            scoreBButton_.isEnabled = false;
            scoreAButton_.isEnabled = false;
            scoreSButton_.isEnabled = false;

            //Combo
            comboCButton_.isEnabled = false;
            comboBButton_.isEnabled = false;
            comboAButton_.isEnabled = false;
            comboSButton_.isEnabled = false;

            //Clear
            clearCButton_.isEnabled = false;
            clearBButton_.isEnabled = false;
            clearAButton_.isEnabled = false;
            clearSButton_.isEnabled = false;
        }

        /// <summary>
        /// 目標達成報酬の受取確認ポップアップを表示する
        /// </summary>
        private void OpenRewardConfirmationPopup()
        {
            // Each call creates a new popup from the prefab path and stores it in
            // rewardConfirmationPopUp_.
            MainSoundManager.Instance_.PlaySE("se_012_popupopen", null);
            rewardConfirmationPopUp_ = DialogsManager.CreateDialog<MusicPlayRewardConfirmationPopUp>("Prefab/Dialog/Dialogs/MusicPlay/MusicPlayRewardConfirmationPopUp");
            // The rank buttons stay disabled until OnOKButton runs.
            AllButtonDeactive();

            // The popup's OK button is bound to OnOKButton, which closes the popup and turns the
            // rank buttons back on.
            EventDelegate.Set(rewardConfirmationPopUp_.GetComponent<MusicPlayRewardConfirmationPopUp>().okButton_.onClick, OnOKButton);
            // The goal picked is shown with its reward; both enums number their categories and ranks alike.
            rewardConfirmationPopUp_.OpenDialog(null, targetMusicSet, targetDifficulty,
                (NewMusicPlayGoalsPopup.GoalCategory)goalCateGory_, (NewMusicPlayGoalsPopup.RankState)rankState_, goalCount_);

            // Lowers the popup's local z by 2 from its spawned position and leaves x and y
            // unchanged.
            var cmponent = rewardConfirmationPopUp_.GetComponent<Transform>();
            cmponent.localPosition = new Vector3(cmponent.localPosition.x, cmponent.localPosition.y, cmponent.localPosition.z - 2);
        }

        private void CloseRewardConfirmationPopup()
        {
            // Plays the close sound and closes the instance stored by the last
            // OpenRewardConfirmationPopup call.
            MusicSelectScene.SE_POPUP_CLOSE();
            rewardConfirmationPopUp_.CloseDialog(null, null);
        }

        /// <summary>
        /// OKボタンを押下
        /// </summary>
        private void OnOKButton()
        {
            // The popup is closed first, then the buttons that OpenRewardConfirmationPopup
            // disabled are restored.
            CloseRewardConfirmationPopup();
            AllButtonActive();
        }

        /// <summary>
        /// ダイアログを閉じる
        /// </summary>
        public void OnCloseButton()
        {
            // Closes only this dialog; no confirmation popup is closed here.
            CloseDialog(null, null);
        }

        /// <summary>
        /// ScoreC
        /// </summary>
        #region メソッド
        public void OnScoreRankCButton()
        {
            // Each rank handler sets the category, target text and rank, then opens the popup. The
            // target is read at press time, so it reflects the values that SetTargetRankValue
            // stored.
            goalCateGory_ = GoalCategory.Score;
            goalCount_ = scoreC_.ToString();
            rankState_ = RankState.CRank;
            OpenRewardConfirmationPopup();
        }

        /// <summary>
        /// ScoreB
        /// </summary>
        public void OnScoreRankBButton()
        {
            goalCateGory_ = GoalCategory.Score;
            goalCount_ = scoreB_.ToString();
            rankState_ = RankState.BRank;
            OpenRewardConfirmationPopup();
        }

        /// <summary>
        /// ScoreA
        /// </summary>
        public void OnScoreRankAButton()
        {
            goalCateGory_ = GoalCategory.Score;
            goalCount_ = scoreA_.ToString();
            rankState_ = RankState.ARank;
            OpenRewardConfirmationPopup();
        }

        /// <summary>
        /// ScoreS
        /// </summary>
        public void OnScoreRankSButton()
        {
            goalCateGory_ = GoalCategory.Score;
            // S has no int field, so its target text is taken exactly as shown on the label.
            goalCount_ = scoreLabelS_.text;
            rankState_ = RankState.SRank;
            OpenRewardConfirmationPopup();
        }

        /// <summary>
        /// ComboC
        /// </summary>
        public void OnComboRankCButton()
        {
            goalCateGory_ = GoalCategory.Combo;
            goalCount_ = comboC_.ToString();
            rankState_ = RankState.CRank;
            OpenRewardConfirmationPopup();
        }

        /// <summary>
        /// ComboB
        /// </summary>
        public void OnComboRankBButton()
        {
            goalCateGory_ = GoalCategory.Combo;
            goalCount_ = comboB_.ToString();
            rankState_ = RankState.BRank;
            OpenRewardConfirmationPopup();
        }

        /// <summary>
        /// ComboA
        /// </summary>
        public void OnComboRankAButton()
        {
            goalCateGory_ = GoalCategory.Combo;
            goalCount_ = comboA_.ToString();
            rankState_ = RankState.ARank;
            OpenRewardConfirmationPopup();
        }

        /// <summary>
        /// ComboS
        /// </summary>
        public void OnComboRankSButton()
        {
            goalCateGory_ = GoalCategory.Combo;
            // As with the score S handler, the label text is used as the target.
            goalCount_ = comboLabelS_.text;
            rankState_ = RankState.SRank;
            OpenRewardConfirmationPopup();
        }

        /// <summary>
        /// ClearC
        /// </summary>
        public void OnClearRankCButton()
        {
            goalCateGory_ = GoalCategory.Clear;
            goalCount_ = clearC_.ToString();
            rankState_ = RankState.CRank;
            OpenRewardConfirmationPopup();
        }

        /// <summary>
        /// ClearB
        /// </summary>
        public void OnClearRankBButton()
        {
            goalCateGory_ = GoalCategory.Clear;
            goalCount_ = clearB_.ToString();
            rankState_ = RankState.BRank;
            OpenRewardConfirmationPopup();
        }

        /// <summary>
        /// ClearA
        /// </summary>
        public void OnClearRankAButton()
        {
            goalCateGory_ = GoalCategory.Clear;
            goalCount_ = clearA_.ToString();
            rankState_ = RankState.ARank;
            OpenRewardConfirmationPopup();
        }

        /// <summary>
        /// ClearS
        /// </summary>
        public void OnClearRankSButton()
        {
            goalCateGory_ = GoalCategory.Clear;
            // As with the other S handlers, the label text is used as the target.
            goalCount_ = clearLabelS_.text;
            rankState_ = RankState.SRank;
            OpenRewardConfirmationPopup();
        }

        /// <summary>
        /// 自分の記録をラベルに表示する
        /// </summary>
        private void SetPlayerMaxTargetValue()
        {
            //スコアラベル
            bestScoreLabel_.text = targetDifficulty.highScore.ToString();
            //コンボラベル
            maxComboLabel_.text = targetDifficulty.highCombo.ToString();
            //クリアラベル
            clearCountLabel_.text = targetDifficulty.clearCount.ToString();

        }

        /// <summary>
        /// 目標達成の3項目それぞれで設定された値をそれぞれ数値幅で保管する
        /// </summary>
        private void SetTargetRankValue()
        {
            // Indices 0 to 3 of each target array are read as C, B, A and S, so every array needs
            // at least four entries.
            scoreC_ = targetDifficulty.scoreTarget[0];
            scoreB_ = targetDifficulty.scoreTarget[1];
            scoreA_ = targetDifficulty.scoreTarget[2];
            // The S value is written only to the label; later steps turn it back into a float with
            // float.Parse.
            scoreLabelS_.text = targetDifficulty.scoreTarget[3].ToString();

            comboC_ = targetDifficulty.comboTarget[0];
            comboB_ = targetDifficulty.comboTarget[1];
            comboA_ = targetDifficulty.comboTarget[2];
            comboLabelS_.text = targetDifficulty.comboTarget[3].ToString();

            clearC_ = targetDifficulty.clearTarget[0];
            clearB_ = targetDifficulty.clearTarget[1];
            clearA_ = targetDifficulty.clearTarget[2];
            clearLabelS_.text = targetDifficulty.clearTarget[3].ToString();
        }
        #endregion

        /// <summary>
        /// ゲージの位置
        /// </summary>
        private void SetScoreObjectPosition()
        {
            // Places the C, B and A icons along each gauge at gaugeWeight_ times target divided by
            // the S target. Example: scoreA_ 800000 with an S target of 1000000 gives 0.8 * 881 =
            // 704.8. The int is divided by a float, so the ratio is not truncated, and an S target
            // of 0 yields an infinite or NaN position.
            float scorePos_ = 0f;

            //スコア
            float lowerMaxScore_ = float.Parse(scoreLabelS_.text);

            // A,Bは長さの割合で位置を決める
            scorePos_ = scoreA_ / lowerMaxScore_;
            scorePos_ = gaugeWeight_ * scorePos_;
            // Only x varies per icon: y is the shared gaugeAreaY, and z is copied from the icon's
            // transform.position.z.
            scoreClearObjectA_.transform.localPosition = new Vector3(scorePos_, gaugeAreaY, scoreClearObjectA_.transform.position.z);

            scorePos_ = scoreB_ / lowerMaxScore_;
            scorePos_ = gaugeWeight_ * scorePos_;
            scoreClearObjectB_.transform.localPosition = new Vector3(scorePos_, gaugeAreaY, scoreClearObjectB_.transform.position.z);

            scorePos_ = scoreC_ / lowerMaxScore_;
            scorePos_ = gaugeWeight_ * scorePos_;
            scoreClearObjectC_.transform.localPosition = new Vector3(scorePos_, gaugeAreaY, scoreClearObjectC_.transform.position.z);

            //コンボ
            float lowerMaxCombo_ = float.Parse(comboLabelS_.text);

            // A,Bは長さの割合で位置を決める
            scorePos_ = comboA_ / lowerMaxCombo_;
            scorePos_ = gaugeWeight_ * scorePos_;
            // Combo icons use the same formula, with the S combo target as the divisor.
            comboClearObjectA_.transform.localPosition = new Vector3(scorePos_, gaugeAreaY, comboClearObjectA_.transform.position.z);

            scorePos_ = comboB_ / lowerMaxCombo_;
            scorePos_ = gaugeWeight_ * scorePos_;
            comboClearObjectB_.transform.localPosition = new Vector3(scorePos_, gaugeAreaY, comboClearObjectB_.transform.position.z);

            scorePos_ = comboC_ / lowerMaxCombo_;
            scorePos_ = gaugeWeight_ * scorePos_;
            comboClearObjectC_.transform.localPosition = new Vector3(scorePos_, gaugeAreaY, comboClearObjectC_.transform.position.z);


            //プレイ回数
            float lowerMaxCount_ = float.Parse(clearLabelS_.text);

            // A,Bは長さの割合で位置を決める
            scorePos_ = clearA_ / lowerMaxCount_;
            // Clear-count icons use the same formula, with the S clear target as the divisor.
            scorePos_ = gaugeWeight_ * scorePos_;
            clearClearObjectA_.transform.localPosition = new Vector3(scorePos_, gaugeAreaY, clearClearObjectA_.transform.position.z);

            scorePos_ = clearB_ / lowerMaxCount_;
            scorePos_ = gaugeWeight_ * scorePos_;
            clearClearObjectB_.transform.localPosition = new Vector3(scorePos_, gaugeAreaY, clearClearObjectB_.transform.position.z);

            scorePos_ = clearC_ / lowerMaxCount_;
            scorePos_ = gaugeWeight_ * scorePos_;
            clearClearObjectC_.transform.localPosition = new Vector3(scorePos_, gaugeAreaY, clearClearObjectC_.transform.position.z);
        }

        /// <summary>
        /// スコアゲージの伸縮
        /// </summary>
        private void SetScoreGaugeAnimation()
        {
            // Fills the score gauge at once (duration 0) to the best score as a share of the S
            // target, clamped to 1. Example: a highScore of 750000 against 1000000 gives x scale
            // 0.75, while 1200000 gives 1.2, which is clamped to 1.
            float maxScore_ = 0f;
            float animationOffSet_ = 0f;

            //自分の最高記録があるか
            if (targetDifficulty.highScore > 0)
            {
                // The label is parsed only when a best score exists; with no record the gauge is
                // simply set to 0.
                maxScore_ = float.Parse(scoreLabelS_.text);

                animationOffSet_ = targetDifficulty.highScore / maxScore_;

                if (animationOffSet_ > 1f)
                {
                    animationOffSet_ = 1f;
                }

                TweenScale.Begin(scoreGauge_.gameObject, 0f, new Vector3(animationOffSet_, 1, 1));
            }
            else
            {
                // A best score of zero or below leaves the gauge empty.
                TweenScale.Begin(scoreGauge_.gameObject, 0f, new Vector3(0, 1, 1));
            }
        }

        /// <summary>
        /// コンボゲージの伸縮
        /// </summary>
        private void SetComboGaugeAnimation()
        {
            // Both start values are overwritten in each branch before they are used.
            float maxCombo_ = 1;
            float animationOffSet_ = 1;

            //自分の最高記録があるか
            if (targetDifficulty.highCombo > 0)
            {
                maxCombo_ = float.Parse(comboLabelS_.text);
                // The same share-of-S rule as the score gauge applies: a highCombo of 300 against
                // an S target of 400 gives 0.75.
                animationOffSet_ = targetDifficulty.highCombo / maxCombo_;

                if (animationOffSet_ > 1f)
                {
                    animationOffSet_ = 1f;
                }

                TweenScale.Begin(comboGauge_.gameObject, 0f, new Vector3(animationOffSet_, 1, 1));
            }
            else
            {
                TweenScale.Begin(comboGauge_.gameObject, 0f, new Vector3(0, 1, 1));
            }
        }

        /// <summary>
        /// クリアゲージの伸縮
        /// </summary>
        private void SetClearGaugeAnimation()
        {
            // All three start values are overwritten before they are used.
            float maxClear_ = 1;
            float animationOffSet_ = 1;
            float startAnimationOffSet_ = 1;

            // Unlike the score and combo gauges, this label is parsed unconditionally, so it must
            // hold a number even when clearCount is 0.
            maxClear_ = float.Parse(clearLabelS_.text);
            int playCount_ = targetDifficulty.clearCount;
            if (playCount_ > 0)
            {
                // Example: a clearCount of 3 with an S target of 10 gives 0.3, while 15 gives 1.5,
                // which is clamped to 1 below.
                startAnimationOffSet_ = playCount_ / maxClear_;
            }
            else
            {
                startAnimationOffSet_ = 0;
            }

            if (startAnimationOffSet_ > 1)
            {
                startAnimationOffSet_ = 1f;
            }
            // Sets the scale instantly, with duration 0.
            TweenScale.Begin(clearGauge_.gameObject, 0f, new Vector3(startAnimationOffSet_, 1, 1));

            // Computed the same way as the start ratio but without the zero check, then clamped
            // the same way.
            animationOffSet_ = playCount_ / maxClear_;
            if (animationOffSet_ > 1f)
            {
                animationOffSet_ = 1f;
            }
            // Tweens over gaugeAnimationTime_ (1 second) toward this ratio after the instant set
            // above.
            TweenScale.Begin(clearGauge_.gameObject, gaugeAnimationTime_, new Vector3(animationOffSet_, 1, 1));
        }

        /// <summary>
        /// 達成した目標のアイコンを表示する
        /// </summary>
        private void SetClearIconAnimation()
        {
            //スコアアイコン
            switch (targetDifficulty.targetRankScore)
            {
                // Each case marks the reached rank and every lower rank BeforeClear and grays the
                // buttons above it. Example: a targetRankScore of 2 sets B and C to BeforeClear
                // and grays S and A.
                case 4: //Sクリア
                    scoreClearSpriteS_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    scoreClearSpriteA_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    scoreClearSpriteB_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    scoreClearSpriteC_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    break;
                case 3: //Sを灰色にして、他はクリア済み
                    // Graying changes the defaultColor of the UIButton found under the icon
                    // object; it does not touch the animator.
                    scoreClearObjectS_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    scoreClearSpriteA_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    scoreClearSpriteB_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    scoreClearSpriteC_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    break;
                case 2: //S,Aを灰色にして、他はクリア済み
                    scoreClearObjectS_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    scoreClearObjectA_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    scoreClearSpriteB_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    scoreClearSpriteC_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    break;
                case 1: //S,A,Bを灰色にして、Cはクリア済み
                    scoreClearObjectS_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    scoreClearObjectA_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    scoreClearObjectB_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    scoreClearSpriteC_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    break;
                // A value of 0, or any value outside 1 to 4, grays all four score buttons and sets
                // no animator state.
                default:
                    scoreClearObjectS_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    scoreClearObjectA_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    scoreClearObjectB_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    scoreClearObjectC_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    break;

            }

            //コンボアイコン
            switch (targetDifficulty.targetRankCombo)
            {
                // Combo icons follow the same rank mapping, driven by targetRankCombo.
                case 4: //Sクリア
                    comboClearSpriteS_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    comboClearSpriteA_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    comboClearSpriteB_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    comboClearSpriteC_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    break;
                case 3: //Sを灰色にして、他はクリア済み
                    comboClearObjectS_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    comboClearSpriteA_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    comboClearSpriteB_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    comboClearSpriteC_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    break;
                case 2: //S,Aを灰色にして、他はクリア済み
                    comboClearObjectS_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    comboClearObjectA_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    comboClearSpriteB_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    comboClearSpriteC_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    break;
                // Rank 1 counts only C as cleared.
                case 1:
                    comboClearObjectS_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    comboClearObjectA_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    comboClearObjectB_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    comboClearSpriteC_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    break;
                default:
                    comboClearObjectS_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    comboClearObjectA_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    comboClearObjectB_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    comboClearObjectC_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    break;
            }

            //クリアアイコン
            switch (targetDifficulty.targetRankClear)
            {
                // Clear-count icons follow the same mapping, driven by targetRankClear.
                case 4: //Sクリア
                    clearClearSpriteS_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    clearClearSpriteA_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    clearClearSpriteB_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    clearClearSpriteC_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    break;
                case 3: //Sを灰色にして、他はクリア済み
                    clearClearObjectS_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    clearClearSpriteA_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    clearClearSpriteB_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    clearClearSpriteC_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    break;
                case 2: //S,Aを灰色にして、他はクリア済み
                    clearClearObjectS_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    clearClearObjectA_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    clearClearSpriteB_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    clearClearSpriteC_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    break;
                case 1: //S,A,Bを灰色にして、Cはクリア済み
                    clearClearObjectS_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    clearClearObjectA_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    clearClearObjectB_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    clearClearSpriteC_.GetComponent<Animator>().SetInteger("isClear", (int)ClearIconState.BeforeClear);
                    break;
                // Any other value grays all four clear-count buttons.
                default:
                    clearClearObjectS_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    clearClearObjectA_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    clearClearObjectB_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    clearClearObjectC_.GetComponentInChildren<UIButton>().defaultColor = Color.gray;
                    break;

            }
        }

        /// <summary>
        /// Marks each difficulty's clear status from its clearCount, which is read for indices 0 to
        /// 3 whatever the song type, and disables the buttons of cleared difficulties.
        /// </summary>
        private void SetDifficultyAnimation()
        {

            //それぞれの難易度をクリアしていたら
            int isClearEasy = targetMusicSet.difficulty[0].clearCount;
            int isClearNormal = targetMusicSet.difficulty[1].clearCount;
            int isClearHard = targetMusicSet.difficulty[2].clearCount;
            int isClearExp = targetMusicSet.difficulty[3].clearCount;

            // When easy, normal and hard are all cleared, the three single icons are set to
            // NotClear and the combined mark is shown instead, with those three buttons and the
            // three-difficulty button disabled.
            if (isClearEasy >= 1 && isClearNormal >= 1 && isClearHard >= 1)
            {
                easyClearSprite_.SetInteger("isClear", (int)ClearIconState.NotClear);
                normalClearSprite_.SetInteger("isClear", (int)ClearIconState.NotClear);
                hardClearSprite_.SetInteger("isClear", (int)ClearIconState.NotClear);

                allDifficulyClearSprite_.SetActive(true);

                easyDifficultyButton_.isEnabled = false;
                normalDifficultyButton_.isEnabled = false;
                hardDifficultyButton_.isEnabled = false;
                ThreeDifficultyButton_.isEnabled = false;
            }
            else
            {
                // Otherwise each difficulty is handled on its own: one or more clears means a
                // disabled button and a BeforeClear icon; no clear means a NotClear icon, with the
                // button left as it is.
                if (isClearEasy <= 0)
                {
                    easyClearSprite_.SetInteger("isClear", (int)ClearIconState.NotClear);
                }
                else
                {
                    easyDifficultyButton_.isEnabled = false;
                    easyClearSprite_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                }

                if (isClearNormal <= 0)
                {
                    normalClearSprite_.SetInteger("isClear", (int)ClearIconState.NotClear);
                }
                else
                {
                    normalDifficultyButton_.isEnabled = false;
                    normalClearSprite_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                }

                if (isClearHard <= 0)
                {
                    hardClearSprite_.SetInteger("isClear", (int)ClearIconState.NotClear);
                }
                else
                {
                    hardDifficultyButton_.isEnabled = false;
                    hardClearSprite_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                }
            }

            // Expert is updated only when it has at least one clear; otherwise its icon and button
            // keep their current state.
            if (isClearExp >= 1)
            {
                if (isClearExp <= 0)
                {
                    expertClearSprite_.SetInteger("isClear", (int)ClearIconState.NotClear);
                }
                else
                {
                    // A cleared expert difficulty has its button disabled, like the other cleared
                    // difficulties.
                    expertDifficultyButton_.isEnabled = false;
                    expertClearSprite_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                }
            }
        }
    }
}
