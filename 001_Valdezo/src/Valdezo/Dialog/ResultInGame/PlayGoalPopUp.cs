/*
 * Shows a result pop-up that compares the closed stage's best score, best combo and clear count
 * against four rank targets each (C, B, A, S), and lets the player open a reward confirmation for
 * any of those targets. OpenDialog looks up the targets in the player's stage lists using
 * DataManager.ResponseStageClose and places the rank markers along three gauges as fractions of
 * the S target. After the base dialog opens, it waits 0.4 seconds before CallApi starts the gauge
 * coroutines, the difficulty icons and a voice line. The C/B/A targets are kept in int fields, but
 * each S target exists only as its label's text, and later steps parse that text back into a
 * number. SetDifficultyAnimation adds the per-difficulty clear totals into fields that
 * PlayAccessVoice then reads, so their order inside CallApi matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene.Friend.ScrollView;
using Valdezo.Scene.InGame.Sound;

namespace Valdezo.Dialog.ResultInGame
{
    /// <summary>
    /// Every field below is either wired in the inspector or filled during OpenDialog. The gauge
    /// methods and rank buttons rely on the targets and marker ratios computed there, so none of
    /// them gives meaningful results before OpenDialog has run.
    /// </summary>
    public class PlayGoalPopUp : BaseDialog
    {
        //----------------------
        // メンバ変数宣言
        // 目標確認ポップアップダイアログクラス
        private RewardConfirmationPopUp rewardConfirmationPopUp_;
        /// <summary>目標カテゴリ</summary>
		public enum GoalCategory
		{
			All,    // 必ず All = 0 から始めルール
			Score,
			Combo,
			Clear
		};
		/// <summary>
		/// Set together with rankState_ and goalCount_ by whichever rank button was pressed, then
		/// read when the reward pop-up opens. OpenRewardConfirmationPopup casts it by numeric value
		/// into another class's enum, so reordering or inserting members here changes what that
		/// pop-up receives.
		/// </summary>
		private GoalCategory goalCateGory_;
		/// <summary>ランク種類</summary>
		public enum RankState
		{
            All,    // 必ず All = 0 から始めルール
            CRank,
			BRank,
			ARank,
            SRank
        };
		/// <summary>
		/// Holds the rank of the last pressed goal button. Like goalCateGory_, it is cast by
		/// number, so CRank through SRank must keep their values 1 to 4.
		/// </summary>
		private RankState rankState_;

		/// <summary>
		/// Kept as a string because the S handlers copy it straight from label text, while the
		/// C/B/A handlers format their int targets with ToString.
		/// </summary>
		private string goalCount_;

		/// <summary>
		/// Assigned only by SetGuestStatus, which builds it from the guest invite code and card
		/// master id in the stage-close response.
		/// </summary>
		public FriendStatus guestStatus_;	//	ゲストデータ

        /// <summary>
        /// TouchBackButtonOnHard calls this with no null check, so it must be assigned before the
        /// hardware back button can reach this dialog.
        /// </summary>
        public Action backButtonAction_;	//	戻るボタンのコールバック
		//----------------------
		/// <summary>ポップアップパス情報</summary>
		public static string popupPath_ = "Prefab/Dialog/Dialogs/ResultInGame/PlayGoalPopup";

        ///	<summary> クリアしてる表記の状態</summary>
        private enum ClearIconState
        {
            /// <summary>
            /// Each member is cast to int and written to the Animator integer parameter "isClear"
            /// on the rank icons. The difficulty icons write the same values 0, 1 and 2 as
            /// literals, so the order of these members has to match the animator's states.
            /// </summary>
            NotClear,     // クリアしてない
            NowClear,     // クリアしてる
            BeforeClear,  // このステージ以前でクリア済み表記
        };

        [SerializeField] private UILabel bestScoreLabel_;
        /// <summary>
        /// Only the C/B/A score targets get int fields. The S target lives only in
        /// scoreLabelS_.text, and every calculation that needs it parses that text again.
        /// </summary>
        private	int	scoreC_;
        private	int	scoreB_;
        private	int	scoreA_;
        [SerializeField] private UILabel scoreLabelS_;
        [SerializeField] private Animator scoreClearSpriteC_;
        [SerializeField] private Animator scoreClearSpriteB_;
        [SerializeField] private Animator scoreClearSpriteA_;
        [SerializeField] private Animator scoreClearSpriteS_;
        [SerializeField] private GameObject scoreClearObjectC_;
        [SerializeField] private GameObject scoreClearObjectB_;
        [SerializeField] private GameObject scoreClearObjectA_;
        [SerializeField] private GameObject scoreClearObjectS_;
        /// <summary>
        /// Each rank's target divided by the S target, stored by SetScoreObjectPosition. The score
        /// gauge's x scale is compared with these values to detect when a rank is passed; for
        /// example, C 1000 with S 10000 gives 0.1.
        /// </summary>
        private float scorePosScaleC_;
        private float scorePosScaleB_;
        private float scorePosScaleA_;
        [SerializeField] private UISprite scoreGauge_;

        [SerializeField] private UILabel maxComboLabel_;
        private int comboC_;
        private int comboB_;
        private	int comboA_;
        [SerializeField] private UILabel comboLabelS_;
        [SerializeField] private Animator comboClearSpriteC_;
        [SerializeField] private Animator comboClearSpriteB_;
        [SerializeField] private Animator comboClearSpriteA_;
        [SerializeField] private Animator comboClearSpriteS_;
        [SerializeField] private GameObject comboClearObjectC_;
        [SerializeField] private GameObject comboClearObjectB_;
        [SerializeField] private GameObject comboClearObjectA_;
        [SerializeField] private GameObject comboClearObjectS_;
        private float comboPosScaleC_;
        private float comboPosScaleB_;
        private float comboPosScaleA_;
        [SerializeField] private UISprite comboGauge_;

        [SerializeField] private UILabel clearCountLabel_;
        private int clearC_;
        private int clearB_;
        private int clearA_;
        [SerializeField] private UILabel clearLabelS_;
		[SerializeField] private Animator clearClearSpriteC_;
		[SerializeField] private Animator clearClearSpriteB_;
		[SerializeField] private Animator clearClearSpriteA_;
		[SerializeField] private Animator clearClearSpriteS_;
		[SerializeField] private GameObject clearClearObjectC_;
		[SerializeField] private GameObject clearClearObjectB_;
		[SerializeField] private GameObject clearClearObjectA_;
		[SerializeField] private GameObject clearClearObjectS_;
		private float clearPosScaleC_;
		private float clearPosScaleB_;
		private float clearPosScaleA_;
		[SerializeField] private UISprite clearGauge_;

        [SerializeField] private Animator easyClearSprite_;
        [SerializeField] private Animator normalClearSprite_;
        [SerializeField] private Animator hardClearSprite_;
        [SerializeField] private Animator expertClearSprite_;
        [SerializeField] private GameObject allDifficulyClearSprite_;
        /// <summary>
        /// Set by Initialization when any stage entry for the closed music has difficulty 1 to 3,
        /// or when any special entry matches at all. If it stays false, the all-difficulty button
        /// is hidden and SetDifficultyAnimation leaves the easy/normal/hard icons alone.
        /// </summary>
        private bool isDifficuly_;
        private bool isExpertDifficuly_;

        [SerializeField] private UIButton scoreCButton_;
        [SerializeField] private UIButton scoreBButton_;
        [SerializeField] private UIButton scoreAButton_;
        [SerializeField] private UIButton scoreSButton_;
        [SerializeField] private UIButton comboCButton_;
        [SerializeField] private UIButton comboBButton_;
        [SerializeField] private UIButton comboAButton_;
        [SerializeField] private UIButton comboSButton_;
        [SerializeField] private UIButton clearCButton_;
        [SerializeField] private UIButton clearBButton_;
        [SerializeField] private UIButton clearAButton_;
        [SerializeField] private UIButton clearSButton_;
        public UIButton closeButton_;

        /// <summary>
        /// These four totals are only ever added to, in SetDifficultyAnimation, and nothing here
        /// resets them. They therefore describe one opening, and PlayAccessVoice reads them
        /// afterwards.
        /// </summary>
        private int easyClearCount;
        private int normalClearCount;
        private int hardClearCount;
        private int expertClearCount;

        /// <summary>
        /// Initialization hides it when no expert entry applies. SetDifficultyAnimation enables it
        /// only while the expert chart has no clears.
        /// </summary>
        [SerializeField] private UIButton expertDiffculityObjects_;
        [SerializeField] private UIButton allDiffculityObjects_;
        /// <summary>
        /// Filled by Initialization from first-reward master rows of the current music: rank 1 goes
        /// to this label and rank 2 goes to luckStoneNumHard_. If no row matches, the prefab text
        /// is kept.
        /// </summary>
        [SerializeField] private UILabel luckStoneNum_;
        [SerializeField] private UILabel luckStoneNumHard_;

        /// <summary>
        /// Width added to a gauge each frame by the coroutines. Filling the whole gauge from 0 to
        /// 1.0 takes about 100 frames.
        /// </summary>
        private readonly float addGaugeScale_ = 0.01f;
        private readonly float MaxGaugeScale_ = 1.0f;
        /// <summary>
        /// Multiplies a target-to-S ratio to give a marker's local x. With ratio 0.5 the marker
        /// sits at 440.5, and the S end of the gauge would be at 881.
        /// </summary>
        private readonly float gaugeWeight_ = 881f;
        /// <summary>
        /// Fixed local y given to every rank marker. Only the x coordinate depends on the targets.
        /// </summary>
        private readonly float gaugeAreaY = -183.0f;
        /// <summary>
        /// The S threshold is always the full gauge width (1.0) because every ratio is measured
        /// against the S target, and gauge scales are clamped to 1.0, so a filled gauge always
        /// reaches S.
        /// </summary>
        private float scorePosScaleS_ = 1.0f;
        private float comboPosScaleS_ = 1.0f;
        private float clearPosScaleS_ = 1.0f;
        //----------------------

        /// <summary>初期化処理</summary>
        protected override void OnAwake()
        {
        }

        /// <summary>
        /// The order here is required. Initialization zeroes the gauges and reads the stage lists,
        /// SetTargetRankValue writes the targets and S label texts, and SetScoreObjectPosition
        /// parses those labels. Running SetScoreObjectPosition earlier would place the markers
        /// using the prefab's label text.
        /// </summary>
        public void OpenDialog(Action complete)
        {
            Initialization();
            SetTargetRankValue();
            SetPlayerMaxTargetValue();
            SetScoreObjectPosition();
            // NOTE:ポップアップOPEN検知用の引数が必要なため、BaseDialogを継承した
            base.OpenDialog(() =>
            {
				if (complete != null)
				{
					complete();
				}
				// Invoke finds the method by its name string, so renaming CallApi silently stops
				// the gauges and icons from ever starting. The 0.4-second delay begins only after
				// the open callback and the caller's complete action have both run.
				Invoke("CallApi",0.4f);
            }, null, false);
        }
        /// <summary>
        /// Starts the three gauge coroutines, which then run at the same time, and sets the
        /// difficulty icons. PlayAccessVoice must stay after SetDifficultyAnimation because it
        /// reads the clear totals that method adds up.
        /// </summary>
        private void CallApi()
        {
            SetScoreGaugeAnimation();
            SetComboGaugeAnimation();
            SetClearGaugeAnimation();
            SetDifficultyAnimation();
            PlayAccessVoice();
        }

        /// <summary>初期化処理</summary>
        private void Initialization()
        {
            // All three gauges start at zero width, so stale scales on the prefab never show
            // before the animation methods set their starting width.
            scoreGauge_.transform.localScale = new UnityEngine.Vector3(0.0f, 1.0f, 1.0f);
            comboGauge_.transform.localScale = new UnityEngine.Vector3(0.0f, 1.0f, 1.0f);
            clearGauge_.transform.localScale = new UnityEngine.Vector3(0.0f, 1.0f, 1.0f);
            allDifficulyClearSprite_.SetActive(false);

            // Three placeholder entries, one per list. If a list has no match, its placeholder
            // stays in place, and the later musicId step checks whether that placeholder's
            // MasterStage is null.
            PlayerStageInfo stageInfo = new PlayerStageInfo();
            PlayerStageInfo dailyInfo = new PlayerStageInfo();
            PlayerStageInfo specialInfo = new PlayerStageInfo();
            foreach (var playerStageInfo in DataManager.PlayerData.StageList)
            {
                // Matches by music id only, at any difficulty, and has no break. When several
                // entries share the music id, the last one in list order is kept, and every
                // matching entry can set a flag.
                if (playerStageInfo.MasterStage.Music_id == DataManager.ResponseStageClose.MusicId)
                {
                    stageInfo = playerStageInfo;
                    if (stageInfo.MasterStage.Difficulty >= 1 && stageInfo.MasterStage.Difficulty <= 3)
                    {
                        isDifficuly_ = true;
                    }
                    else if (stageInfo.MasterStage.Difficulty == 4)
                    {
                        isExpertDifficuly_ = true;
                    }
                }
            }
            foreach (var playerDailyInfo in DataManager.PlayerData.DailyStageList)
            {
                if (playerDailyInfo.MasterStage.Music_id == DataManager.ResponseStageClose.MusicId)
                {
                    dailyInfo = playerDailyInfo;
                    if (dailyInfo.MasterStage.Difficulty >= 1 && dailyInfo.MasterStage.Difficulty <= 3)
                    {
                        isDifficuly_ = true;
                    }
                    else if (dailyInfo.MasterStage.Difficulty == 4)
                    {
                        isExpertDifficuly_ = true;
                    }
                }
            }
            foreach (var playerSpecialInfo in DataManager.PlayerData.SpecialStageList)
            {
                if (playerSpecialInfo.MasterStage.Music_id == DataManager.ResponseStageClose.MusicId)
                {
                    specialInfo = playerSpecialInfo;
                    // For special-stage entries, both flags are set whether the difficulty is 1 to
                    // 3 or 4. So a special match always keeps both the all-difficulty and the
                    // expert buttons visible.
                    if (specialInfo.MasterStage.Difficulty >= 1 && specialInfo.MasterStage.Difficulty <= 3)
                    {
                        isDifficuly_ = true;
                        isExpertDifficuly_ = true;
                    }
                    else if (specialInfo.MasterStage.Difficulty == 4)
                    {
                        isDifficuly_ = true;
                        isExpertDifficuly_ = true;
                    }
                }
            }

            // Deactivating the GameObjects hides the buttons completely. SetDifficultyAnimation
            // later only toggles isEnabled on the buttons that are still visible.
            if (!isDifficuly_) { allDiffculityObjects_.gameObject.SetActive(false); }
            if (!isExpertDifficuly_) { expertDiffculityObjects_.gameObject.SetActive(false); }

            // Takes the music id from the first non-null MasterStage, checking stage, then daily,
            // then special. It stays -1 when none matched, and then no reward row can match.
            int musicId = -1;
            if (stageInfo.MasterStage != null)
            {
                musicId = stageInfo.MasterStage.Music_id;
            }
            else if (dailyInfo.MasterStage != null)
            {
                musicId = dailyInfo.MasterStage.Music_id;
            }
            else if (specialInfo.MasterStage != null)
            {
                musicId = specialInfo.MasterStage.Music_id;
            }
            // Scans every first-reward master row for the chosen music id and fills the two labels
            // only from rows with Difficulty 9 and Type 11. If several rows share a rank, the last
            // one seen overwrites the earlier ones.
            foreach (var reward in DataManager.MasterData.MasterStageFirstReward)
            {
                if (reward.Music_id == musicId)
                {
                    if (reward.Difficulty == 9)
                    {
                        if (reward.Type == 11)
                        {
                            if (reward.Rank == 1)
                            {
                                luckStoneNum_.text = reward.Count.ToString();
                            }
                            else if (reward.Rank == 2)
                            {
                                luckStoneNumHard_.text = reward.Count.ToString();
                            }
                        }
                    }
                }
            }

        }


        /// <summary>
        /// Re-enables all twelve rank buttons and the close button. OnOKButton calls it once the
        /// reward confirmation closes. The two difficulty buttons are not part of this set.
        /// </summary>
        public void AllButtonActive()
        {
            scoreCButton_.isEnabled = true;
            scoreBButton_.isEnabled = true;
            scoreAButton_.isEnabled = true;
            scoreSButton_.isEnabled = true;
            comboCButton_.isEnabled = true;
            comboBButton_.isEnabled = true;
            comboAButton_.isEnabled = true;
            comboSButton_.isEnabled = true;
            clearCButton_.isEnabled = true;
            clearBButton_.isEnabled = true;
            clearAButton_.isEnabled = true;
            clearSButton_.isEnabled = true;
            closeButton_.isEnabled = true;
        }

        /// <summary>
        /// Disables every rank button and the close button so nothing behind the reward
        /// confirmation can be pressed while it is open.
        /// </summary>
        public void AllButtonDeactive()
        {
            scoreCButton_.isEnabled = false;
            scoreBButton_.isEnabled = false;
            scoreAButton_.isEnabled = false;
            scoreSButton_.isEnabled = false;
            comboCButton_.isEnabled = false;
            comboBButton_.isEnabled = false;
            comboAButton_.isEnabled = false;
            comboSButton_.isEnabled = false;
            clearCButton_.isEnabled = false;
            clearBButton_.isEnabled = false;
            clearAButton_.isEnabled = false;
            clearSButton_.isEnabled = false;
            closeButton_.isEnabled = false;
        }

        /// <summary>確認ポップアップ生成</summary>
        private void OpenRewardConfirmationPopup()
        {

            //確認ポップアップを生成
            rewardConfirmationPopUp_ = DialogsManager.CreateDialog<RewardConfirmationPopUp>(
                "Prefab/Dialog/Dialogs/ResultInGame/RewardConfirmationPopUp");
            // Buttons are disabled before the pop-up's OK handler is wired, so the only way back
            // to an interactive dialog is OnOKButton, which re-enables them.
            AllButtonDeactive();
            // EventDelegate.Set replaces the OK button's existing delegates instead of adding to
            // them, so opening the confirmation several times never stacks duplicate OnOKButton
            // calls.
            EventDelegate.Set(rewardConfirmationPopUp_.GetComponent<RewardConfirmationPopUp>().okButton_.onClick, OnOKButton);
            // The goal picked is shown with its reward, read for the closed stage as this pop-up's
            // targets are; both enums number their categories and ranks alike.
            rewardConfirmationPopUp_.OpenDialog(null, (NewMusicPlayGoalsPopup.GoalCategory)goalCateGory_,
                (NewMusicPlayGoalsPopup.RankState)rankState_, goalCount_, null, true);
        }

        /// <summary>確認ポップアップを閉じる</summary>
        private void CloseRewardConfirmationPopup()
        {
            // Relies on rewardConfirmationPopUp_ having been assigned by
            // OpenRewardConfirmationPopup. This is only reached from that pop-up's own OK button.
            rewardConfirmationPopUp_.CloseDialog();
        }

        /// <summary>確認ポップアップOKボタン</summary>
        private void OnOKButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            // The pop-up is closed first and the buttons are re-enabled second, so the rank
            // buttons only become pressable again once the confirmation has been asked to close.
            CloseRewardConfirmationPopup();
            AllButtonActive();
        }
        public override void TouchBackButtonOnHard()
        {
            // The callback runs before CloseDialog, so the caller can react while this dialog is
            // still open.
            backButtonAction_();

            CloseDialog();
        }

        void SetGuestStatus()
        {
            // Builds the guest's FriendStatus from the two guest fields in the stage-close
            // response and stores it in guestStatus_.
            guestStatus_ = new FriendStatus(DataManager.ResponseStageClose.GuestInviteCode,
                DataManager.ResponseStageClose.GuestCardMasterId);
        }

        /// <summary>Cランクボタンを押した時の処理</summary>
        public void OnScoreRankCButton()
        {
			// Each rank handler records a category, rank and target text, then opens the
			// confirmation. C/B/A handlers format their int target fields, while S handlers copy
			// the S label's text, because no int field holds the S target.
			MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
			goalCateGory_ = GoalCategory.Score;
            goalCount_ = scoreC_.ToString();
            rankState_ = RankState.CRank;

            OpenRewardConfirmationPopup();
        }
        /// <summary>Bランクボタンを押した時の処理</summary>
        public void OnScoreRankBButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
            goalCateGory_ = GoalCategory.Score;
            goalCount_ = scoreB_.ToString();
            rankState_ = RankState.BRank;

            OpenRewardConfirmationPopup();
        }
        /// <summary>Aランクボタンを押した時の処理</summary>
	    public void OnScoreRankAButton()
        {
			MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
			goalCateGory_ = GoalCategory.Score;
            goalCount_ = scoreA_.ToString();
            rankState_ = RankState.ARank;

            OpenRewardConfirmationPopup();
        }
        /// <summary>Sランクボタンを押した時の処理</summary>
        public void OnScoreRankSButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
            goalCateGory_ = GoalCategory.Score;
            // The S score target is taken as displayed, so whatever SetTargetRankValue wrote to
            // the label, including the fallback "10000", is what the confirmation shows.
            goalCount_ = scoreLabelS_.text;
            rankState_ = RankState.SRank;

            OpenRewardConfirmationPopup();
        }
        /// <summary>Cランクボタンを押した時の処理</summary>
        public void OnComboRankCButton()
        {
			MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
			goalCateGory_ = GoalCategory.Combo;
            // Combo handlers mirror the score ones. The combo targets come from the same master
            // stage row that SetTargetRankValue chose.
            goalCount_ = comboC_.ToString();
            rankState_ = RankState.CRank;

            OpenRewardConfirmationPopup();
        }
        /// <summary>Bランクボタンを押した時の処理</summary>
        public void OnComboRankBButton()
        {
			MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
			goalCateGory_ = GoalCategory.Combo;
            goalCount_ = comboB_.ToString();
            rankState_ = RankState.BRank;

            OpenRewardConfirmationPopup();
        }
        /// <summary>Aランクボタンを押した時の処理</summary>
        public void OnComboRankAButton()
        {
			MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
			goalCateGory_ = GoalCategory.Combo;
            goalCount_ = comboA_.ToString();
            rankState_ = RankState.ARank;

            OpenRewardConfirmationPopup();
        }
        /// <summary>Sランクボタンを押した時の処理</summary>
        public void OnComboRankSButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
            goalCateGory_ = GoalCategory.Combo;
            goalCount_ = comboLabelS_.text;
            rankState_ = RankState.SRank;

            OpenRewardConfirmationPopup();
        }
        /// <summary>Cランクボタンを押した時の処理</summary>
        public void OnClearRankCButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
            goalCateGory_ = GoalCategory.Clear;
            // Clear-count handlers follow the same pattern. With the fallback targets, the C goal
            // text is "1" and the S goal text is "20".
            goalCount_ = clearC_.ToString();
            rankState_ = RankState.CRank;

            OpenRewardConfirmationPopup();
        }
        /// <summary>Bランクボタンを押した時の処理</summary>
        public void OnClearRankBButton()
        {
			MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
			goalCateGory_ = GoalCategory.Clear;
            goalCount_ = clearB_.ToString();
            rankState_ = RankState.BRank;

            OpenRewardConfirmationPopup();
        }
        /// <summary>Aランクボタンを押した時の処理</summary>
        public void OnClearRankAButton()
        {
			MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
			goalCateGory_ = GoalCategory.Clear;
            goalCount_ = clearA_.ToString();
            rankState_ = RankState.ARank;

            OpenRewardConfirmationPopup();
        }
        /// <summary>Sランクボタンを押した時の処理</summary>
        public void OnClearRankSButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
            goalCateGory_ = GoalCategory.Clear;
            goalCount_ = clearLabelS_.text;
            rankState_ = RankState.SRank;

            OpenRewardConfirmationPopup();
        }

        /// <summary>楽曲MasterDataの目標値から対象のランクの値を取得し変数に格納する。</summary>
        private void SetTargetRankValue()
        {
            // PlayType picks the list to search: 1 uses StageList, 2 uses DailyStageList and 20
            // uses SpecialStageList. Any other value falls through to the fixed fallback targets.
            int playType = DataManager.ResponseStageClose.PlayType;
            if (playType == 1)
            {
                foreach (var playerStageInfo in DataManager.PlayerData.StageList)
                {
                    // Unlike Initialization, this match requires both the music id and the
                    // difficulty from the response's StageInfo, so it finds the exact chart that
                    // was played.
                    if (playerStageInfo.MasterStage.Music_id == DataManager.ResponseStageClose.StageInfo.MusicId && playerStageInfo.MasterStage.Difficulty == DataManager.ResponseStageClose.StageInfo.Difficulty)
                    {
                        scoreC_ = playerStageInfo.MasterStage.Score_target_c;
                        scoreB_ = playerStageInfo.MasterStage.Score_target_b;
                        scoreA_ = playerStageInfo.MasterStage.Score_target_a;
				    	scoreLabelS_.text = playerStageInfo.MasterStage.Score_target_s.ToString();
		    			comboC_ = playerStageInfo.MasterStage.Combo_target_c;
		    			comboB_ = playerStageInfo.MasterStage.Combo_target_b;
		    			comboA_ = playerStageInfo.MasterStage.Combo_target_a;
				    	comboLabelS_.text = playerStageInfo.MasterStage.Combo_target_s.ToString();
		    			clearC_ = playerStageInfo.MasterStage.Clear_target_c;
		    			clearB_ = playerStageInfo.MasterStage.Clear_target_b;
		    			clearA_ = playerStageInfo.MasterStage.Clear_target_a;
				    	clearLabelS_.text = playerStageInfo.MasterStage.Clear_target_s.ToString();
                        // Stops at the first matching entry. If none matches, the int targets stay
                        // 0 and the S labels keep their prefab text, and later steps still parse
                        // that text.
                        break;
                    }
                }
            }
            else if (playType == 2)
            {
                foreach (var playerDailyInfo in DataManager.PlayerData.DailyStageList)
                {
                    if (playerDailyInfo.MasterStage.Music_id == DataManager.ResponseStageClose.StageInfo.MusicId && playerDailyInfo.MasterStage.Difficulty == DataManager.ResponseStageClose.StageInfo.Difficulty)
                    {
                        scoreC_ = playerDailyInfo.MasterStage.Score_target_c;
                        scoreB_ = playerDailyInfo.MasterStage.Score_target_b;
                        scoreA_ = playerDailyInfo.MasterStage.Score_target_a;
				    	scoreLabelS_.text = playerDailyInfo.MasterStage.Score_target_s.ToString();
		    			comboC_ = playerDailyInfo.MasterStage.Combo_target_c;
		    			comboB_ = playerDailyInfo.MasterStage.Combo_target_b;
		    			comboA_ = playerDailyInfo.MasterStage.Combo_target_a;
				    	comboLabelS_.text = playerDailyInfo.MasterStage.Combo_target_s.ToString();
		    			clearC_ = playerDailyInfo.MasterStage.Clear_target_c;
		    			clearB_ = playerDailyInfo.MasterStage.Clear_target_b;
		    			clearA_ = playerDailyInfo.MasterStage.Clear_target_a;
				    	clearLabelS_.text = playerDailyInfo.MasterStage.Clear_target_s.ToString();
                        break;
                    }
                }
            }
            else if (playType == 20)
            {
                foreach (var specialInfo in DataManager.PlayerData.SpecialStageList)
                {
                    if (specialInfo.MasterStage.Music_id == DataManager.ResponseStageClose.StageInfo.MusicId && specialInfo.MasterStage.Difficulty == DataManager.ResponseStageClose.StageInfo.Difficulty)
                    {
                        scoreC_ = specialInfo.MasterStage.Score_target_c;
                        scoreB_ = specialInfo.MasterStage.Score_target_b;
                        scoreA_ = specialInfo.MasterStage.Score_target_a;
                        scoreLabelS_.text = specialInfo.MasterStage.Score_target_s.ToString();
                        comboC_ = specialInfo.MasterStage.Combo_target_c;
                        comboB_ = specialInfo.MasterStage.Combo_target_b;
                        comboA_ = specialInfo.MasterStage.Combo_target_a;
                        comboLabelS_.text = specialInfo.MasterStage.Combo_target_s.ToString();
                        clearC_ = specialInfo.MasterStage.Clear_target_c;
                        clearB_ = specialInfo.MasterStage.Clear_target_b;
                        clearA_ = specialInfo.MasterStage.Clear_target_a;
                        clearLabelS_.text = specialInfo.MasterStage.Clear_target_s.ToString();
                        break;
                    }
                }
            }
            else
            {
                // Fallback targets when the play type matches no list. Score C/B/A/S are 1000,
                // 2500, 5000 and 10000, giving marker ratios 0.1, 0.25, 0.5 and 1.0.
                scoreC_ = 1000;
                scoreB_ = 2500;
                scoreA_ = 5000;
                scoreLabelS_.text = "10000";
                comboC_ = 25;
                comboB_ = 50;
                comboA_ = 75;
                comboLabelS_.text = "100";
                clearC_ = 1;
                clearB_ = 5;
                clearA_ = 10;
                clearLabelS_.text = "20";
            }
        }

        /// <summary>プレイヤーの最大値を格納</summary>
        private void SetPlayerMaxTargetValue()
        {
            // Shows the best score, best combo and clear count after this play, taken from the
            // response's StageInfo. These are the same values the gauges animate towards.
            bestScoreLabel_.text = DataManager.ResponseStageClose.StageInfo.HighScore.ToString();
            maxComboLabel_.text = DataManager.ResponseStageClose.StageInfo.HighCombo.ToString();
            clearCountLabel_.text = DataManager.ResponseStageClose.StageInfo.ClearCount.ToString();
        }

        // 目標ランクのオブジェクトの配置
        // スコアゲージのスケールを求める
        private void SetScoreObjectPosition()
        {
            float objectClearPosX = 1.0f;
            float scorePosScaleX = 1.0f;
            float scoreTarget = 1.0f;

            // The S score target is parsed back from the label, since that text is the only copy
            // of it. Int-by-float division below keeps the fractions instead of truncating them to
            // zero.
            scoreTarget = float.Parse(scoreLabelS_.text);

            // Each rank gets a ratio to the S target, stored for the gauge comparisons, and a
            // marker x equal to gaugeWeight_ times that ratio. For example, A 5000 with S 10000
            // gives 0.5 and x 440.5; B 2500 gives 0.25 and x 220.25; C 1000 gives 0.1 and x 88.1.
            objectClearPosX = scoreA_ / scoreTarget;
            scorePosScaleA_ = scoreA_ / scoreTarget;
            objectClearPosX = gaugeWeight_ * objectClearPosX;
            // Only x is derived from the target. y is always gaugeAreaY, and z is copied from the
            // marker's own transform.
            scoreClearObjectA_.transform.localPosition = new UnityEngine.Vector3(objectClearPosX, gaugeAreaY, scoreClearObjectA_.transform.position.z);

            scorePosScaleX = scoreB_ / scoreTarget;
            scorePosScaleB_ = scoreB_ / scoreTarget;
            scorePosScaleX = gaugeWeight_ * scorePosScaleX;
            scoreClearObjectB_.transform.localPosition = new UnityEngine.Vector3(scorePosScaleX, gaugeAreaY, scoreClearObjectB_.transform.position.z);

            objectClearPosX = scoreC_ / scoreTarget;
            scorePosScaleC_ = scoreC_ / scoreTarget;
            objectClearPosX = gaugeWeight_ * objectClearPosX;
            scoreClearObjectC_.transform.localPosition = new UnityEngine.Vector3(objectClearPosX, gaugeAreaY, scoreClearObjectC_.transform.position.z);

            // コンボゲージのスケールを求める
            float comboTarget = float.Parse(comboLabelS_.text);

            // The combo markers use the same formula. With the fallback targets, A 75 out of 100
            // gives ratio 0.75 and x 660.75, and C 25 gives 0.25 and x 220.25.
            objectClearPosX = comboA_ / comboTarget;
            comboPosScaleA_ = comboA_ / comboTarget;
            objectClearPosX = gaugeWeight_ * objectClearPosX;
            comboClearObjectA_.transform.localPosition = new UnityEngine.Vector3(objectClearPosX, gaugeAreaY, comboClearObjectA_.transform.position.z);

            scorePosScaleX = comboB_ / comboTarget;
            comboPosScaleB_ = comboB_ / comboTarget;
            scorePosScaleX = gaugeWeight_ * scorePosScaleX;
            comboClearObjectB_.transform.localPosition = new UnityEngine.Vector3(scorePosScaleX, gaugeAreaY, comboClearObjectB_.transform.position.z);

            objectClearPosX = comboC_ / comboTarget;
            comboPosScaleC_ = comboC_ / comboTarget;
            objectClearPosX = gaugeWeight_ * objectClearPosX;
            comboClearObjectC_.transform.localPosition = new UnityEngine.Vector3(objectClearPosX, gaugeAreaY, comboClearObjectC_.transform.position.z);

            // クリアゲージのスケールを求める
            float clearTarget = float.Parse(clearLabelS_.text);

            // Clear-count markers use the same formula. With the fallback targets, A 10 out of 20
            // gives 0.5 and x 440.5, and C 1 gives 0.05 and x 44.05.
            objectClearPosX = clearA_ / clearTarget;
            clearPosScaleA_ = clearA_ / clearTarget;
            objectClearPosX = gaugeWeight_ * objectClearPosX;
            clearClearObjectA_.transform.localPosition = new UnityEngine.Vector3(objectClearPosX, gaugeAreaY, clearClearObjectA_.transform.position.z);

            scorePosScaleX = clearB_ / clearTarget;
            clearPosScaleB_ = clearB_ / clearTarget;
            scorePosScaleX = gaugeWeight_ * scorePosScaleX;
            clearClearObjectB_.transform.localPosition = new UnityEngine.Vector3(scorePosScaleX, gaugeAreaY, clearClearObjectB_.transform.position.z);

            objectClearPosX = clearC_ / clearTarget;
            clearPosScaleC_ = clearC_ / clearTarget;
            objectClearPosX = gaugeWeight_ * objectClearPosX;
            clearClearObjectC_.transform.localPosition = new UnityEngine.Vector3(objectClearPosX, gaugeAreaY, clearClearObjectC_.transform.position.z);
        }

        /// <summary>スコアゲージのスケールを求める</summary>
        private void SetScoreGaugeAnimation()
        {
            float scoreTarget = 0.0f;
            float gaugeScale = 0.0f;
            float lastScoreScale = 0.0f;

			// When the response marks a new high score, the gauge is animated from the old best to
			// the new best. Otherwise the gauge is set straight to the current best with no
			// animation, or to zero when there is no best score yet.
			if (DataManager.ResponseStageClose.UpdateHighScore == 1)
			{
				scoreTarget = float.Parse(scoreLabelS_.text);

				if (DataManager.ResponseStageClose.LastHighScore > 0)
				{
					// Starting width is the previous best divided by the S target. For example, a
					// previous best of 4000 against 10000 starts the gauge at 0.4.
					lastScoreScale = (DataManager.ResponseStageClose.LastHighScore) / (scoreTarget);
				}
				else
				{
					lastScoreScale = 0.0f;
				}
				// Both widths are capped at 1.0, so a best above the S target still shows a full
				// gauge and can never start past its end point.
				if (lastScoreScale > MaxGaugeScale_)
				{
					lastScoreScale = MaxGaugeScale_;
				}
				scoreGauge_.transform.localScale = new UnityEngine.Vector3(lastScoreScale, scoreGauge_.transform.localScale.y, scoreGauge_.transform.localScale.z);
				gaugeScale = (DataManager.ResponseStageClose.StageInfo.HighScore) / (scoreTarget);
				if (gaugeScale > MaxGaugeScale_)
				{
					gaugeScale = MaxGaugeScale_;
				}
				// For example, moving from 0.4 to a new best of 6000 (0.6) takes about 20 frames
				// of 0.01 each and passes the A marker at 0.5 on the way.
				StartCoroutine(ScoreGaugeAnimation(gaugeScale));
			}
			else if (DataManager.ResponseStageClose.StageInfo.HighScore > 0)
			{
				scoreTarget = float.Parse(scoreLabelS_.text);
				// With no new record, the current best gives the width directly. Because no
				// coroutine runs, no rank ever gets the just-cleared state on this path.
				gaugeScale = (DataManager.ResponseStageClose.StageInfo.HighScore) / (scoreTarget);
				if (gaugeScale > MaxGaugeScale_)
				{
					gaugeScale = MaxGaugeScale_;
				}
				scoreGauge_.transform.localScale = new UnityEngine.Vector3(gaugeScale, scoreGauge_.transform.localScale.y, scoreGauge_.transform.localScale.z);
                // Called after the width is set, so the already-cleared marking and the grayed
                // buttons reflect the current best.
                SetBeforeClearIconScore();
            }
			else
			{
				scoreGauge_.transform.localScale = new UnityEngine.Vector3(0.0f, scoreGauge_.transform.localScale.y, scoreGauge_.transform.localScale.z);
			}
		}

        /// <summary>コンボゲージのスケールを求める</summary>
        private void SetComboGaugeAnimation()
        {
            float comboTarget = 0.0f;
            float gaugeScale = 0.0f;
            float lastComboScale = 0.0f;

			// Mirrors the score gauge using the combo response fields and the combo S label. A new
			// record animates from the previous best combo.
			if (DataManager.ResponseStageClose.UpdateHighCombo == 1)
			{
				comboTarget = float.Parse(comboLabelS_.text);

				if (DataManager.ResponseStageClose.LastHighCombo > 0)
				{
					lastComboScale = (DataManager.ResponseStageClose.LastHighCombo) / (comboTarget);
				}
				else
				{
					lastComboScale = 0.0f;
				}
				if (lastComboScale > MaxGaugeScale_)
				{
					lastComboScale = MaxGaugeScale_;
				}
				comboGauge_.transform.localScale = new UnityEngine.Vector3(lastComboScale, comboGauge_.transform.localScale.y, comboGauge_.transform.localScale.z);
				gaugeScale = (DataManager.ResponseStageClose.StageInfo.HighCombo) / (comboTarget);
				if (gaugeScale > MaxGaugeScale_)
				{
					gaugeScale = MaxGaugeScale_;
				}
				// The combo coroutine runs at the same time as the score and clear ones. Each
				// advances its own gauge once per frame.
				StartCoroutine(ComboGaugeAnimation(gaugeScale));
			}
			else if (DataManager.ResponseStageClose.StageInfo.HighCombo > 0)
			{
				comboTarget = float.Parse(comboLabelS_.text);
				// In this branch the width comes from the current HighCombo.
				gaugeScale = (DataManager.ResponseStageClose.StageInfo.HighCombo) / (comboTarget);
				if (gaugeScale > MaxGaugeScale_)
				{
					gaugeScale = MaxGaugeScale_;
				}
				comboGauge_.transform.localScale = new UnityEngine.Vector3(gaugeScale, comboGauge_.transform.localScale.y, comboGauge_.transform.localScale.z);
                // Marks the combo ranks already covered by the current best and grays the buttons
                // of the ranks above it.
                SetBeforeClearIconCombo();
            }
			else
			{
				comboGauge_.transform.localScale = new UnityEngine.Vector3(0.0f, comboGauge_.transform.localScale.y, comboGauge_.transform.localScale.z);
			}
		}

        /// <summary>クリアゲージを求める</summary>
        private void SetClearGaugeAnimation()
		{
			float clearTarget = 1.0f;
			float gaugeScale = 1.0f;
			float lastClearScale = 1.0f;

			clearTarget = float.Parse(clearLabelS_.text);

			// The clear gauge always animates by exactly one clear, from ClearCount - 1 to
			// ClearCount. There is no new-record branch, because every result that reaches here
			// adds a clear.
			if (DataManager.ResponseStageClose.StageInfo.ClearCount > 0)
			{
				// The subtraction is done in ints before the float division. For example,
				// ClearCount 5 with S 20 starts at 0.2 and animates to 0.25.
				lastClearScale = (DataManager.ResponseStageClose.StageInfo.ClearCount - 1) / (clearTarget);
			}
			else
			{
				lastClearScale = 0.0f;
			}
			if (lastClearScale > MaxGaugeScale_)
			{
				lastClearScale = MaxGaugeScale_;
			}
			clearGauge_.transform.localScale = new UnityEngine.Vector3(lastClearScale, clearGauge_.transform.localScale.y, clearGauge_.transform.localScale.z);
			gaugeScale = (DataManager.ResponseStageClose.StageInfo.ClearCount) / (clearTarget);
			if (gaugeScale > MaxGaugeScale_)
			{
				gaugeScale = MaxGaugeScale_;
			}
			// With ClearCount 0, both the start and the target are 0, so the coroutine's loop
			// never runs and only the final snap and the already-cleared marking happen.
			StartCoroutine(ClearGaugeAnimation(gaugeScale));
		}

        /// <summary>難易度による画像切り替え</summary>
        private void SetDifficultyAnimation()
        {
            // Clear counts are summed per difficulty across all three lists. A music that appears
            // in more than one list therefore adds up the clears from each.
            foreach (var info in DataManager.PlayerData.StageList)
            {
                // This matches on MasterMusic.Music_id, while Initialization matches on
                // MasterStage.Music_id. Both are compared with the same response MusicId.
                if (info.MasterMusic.Music_id == DataManager.ResponseStageClose.MusicId)
                {
                    switch (info.MasterStage.Difficulty)
                    {
                        case 1:
                            easyClearCount += info.StageInfo.ClearCount;
                            break;
                        case 2:
                            normalClearCount += info.StageInfo.ClearCount;
                            break;
                        case 3:
                            hardClearCount += info.StageInfo.ClearCount;
                            break;
                        case 4:
                            expertClearCount += info.StageInfo.ClearCount;
                            break;
                    }
                }
            }
            foreach (var info in DataManager.PlayerData.DailyStageList)
            {
                if (info.MasterMusic.Music_id == DataManager.ResponseStageClose.MusicId)
                {
                    switch (info.MasterStage.Difficulty)
                    {
                        case 1:
                            easyClearCount += info.StageInfo.ClearCount;
                            break;
                        case 2:
                            normalClearCount += info.StageInfo.ClearCount;
                            break;
                        case 3:
                            hardClearCount += info.StageInfo.ClearCount;
                            break;
                        case 4:
                            expertClearCount += info.StageInfo.ClearCount;
                            break;
                    }
                }
            }
            foreach (var info in DataManager.PlayerData.SpecialStageList)
            {
                if (info.MasterMusic.Music_id == DataManager.ResponseStageClose.MusicId)
                {
                    switch (info.MasterStage.Difficulty)
                    {
                        case 1:
                            easyClearCount += info.StageInfo.ClearCount;
                            break;
                        case 2:
                            normalClearCount += info.StageInfo.ClearCount;
                            break;
                        case 3:
                            hardClearCount += info.StageInfo.ClearCount;
                            break;
                        case 4:
                            expertClearCount += info.StageInfo.ClearCount;
                            break;
                    }
                }
            }

            Valdezo.Debug.Log.DebugHR("各クリア回数を出力----------------------");
            Valdezo.Debug.Log.DebugHR("easy:" + easyClearCount);
            Valdezo.Debug.Log.DebugHR("normal:" + normalClearCount);
            Valdezo.Debug.Log.DebugHR("hard:" + hardClearCount);
            Valdezo.Debug.Log.DebugHR("expert:" + expertClearCount);

            if (isDifficuly_)
            {
                // Once easy, normal and hard each have at least one clear, all three icons are
                // reset to state 0, and the all-difficulty badge is shown in their place with its
                // button disabled.
                if (easyClearCount >= 1 && normalClearCount >= 1 && hardClearCount >= 1)
                {
                    //全クリアの画像
                    easyClearSprite_.SetInteger("isClear", 0);
                    normalClearSprite_.SetInteger("isClear", 0);
                    hardClearSprite_.SetInteger("isClear", 0);
                    allDiffculityObjects_.isEnabled = false;
                    allDifficulyClearSprite_.SetActive(true);
                }
                else
                {
                    allDiffculityObjects_.isEnabled = true;
                    // Each icon gets state 1 only when its difficulty has exactly one clear and is
                    // the difficulty just played, meaning it was first cleared now. It gets 0 when
                    // it has no clears and 2 otherwise. For example, easy with 3 clears shows 2,
                    // and normal cleared once on this play shows 1.
                    if (easyClearCount == 1 && DataManager.ResponseStageClose.StageInfo.Difficulty == 1)
                    {
                        easyClearSprite_.SetInteger("isClear", 1);
                    }
                    else if (easyClearCount <= 0)
                    {
                        easyClearSprite_.SetInteger("isClear", 0);
                    }
                    else
                    {
                        easyClearSprite_.SetInteger("isClear", 2);
                    }
                    if (normalClearCount == 1 && DataManager.ResponseStageClose.StageInfo.Difficulty == 2)
                    {
                        normalClearSprite_.SetInteger("isClear", 1);
                    }
                    else if (normalClearCount <= 0)
                    {
                        normalClearSprite_.SetInteger("isClear", 0);
                    }
                    else
                    {
                        normalClearSprite_.SetInteger("isClear", 2);
                    }
                    if (hardClearCount == 1 && DataManager.ResponseStageClose.StageInfo.Difficulty == 3)
                    {
                        hardClearSprite_.SetInteger("isClear", 1);
                    }
                    else if (hardClearCount <= 0)
                    {
                        hardClearSprite_.SetInteger("isClear", 0);
                    }
                    else
                    {
                        hardClearSprite_.SetInteger("isClear", 2);
                    }
                }
            }
            if (isExpertDifficuly_)
            {
                // The expert icon uses the same 0/1/2 rule. Its button is enabled only while the
                // expert chart is still uncleared.
                if (expertClearCount == 1 && DataManager.ResponseStageClose.StageInfo.Difficulty == 4)
                {
                    expertClearSprite_.SetInteger("isClear", 1);
                    expertDiffculityObjects_.isEnabled = false;
                }
                else if (expertClearCount <= 0)
                {
                    expertClearSprite_.SetInteger("isClear", 0);
                    expertDiffculityObjects_.isEnabled = true;
                }
                else
                {
                    expertClearSprite_.SetInteger("isClear", 2);
                    expertDiffculityObjects_.isEnabled = false;
                }
            }
        }

        // スコアゲージのアニメーション
        private IEnumerator ScoreGaugeAnimation(float scale)
        {
            // Runs before any growth, so the ranks already passed by the starting width, the
            // previous best, show as cleared earlier, and ranks above the previous level are
            // grayed before any badge appears.
            SetBeforeClearIconScore();

            // 目標値まで進める
            while (scoreGauge_.transform.localScale.x < scale)
            {
                // Called every frame by each running gauge. PlayGaugeSE limits how many of these
                // sounds can overlap.
                PlayGaugeSE();
                // Adds one step per frame. The loop condition is checked against the target, so
                // the width can overshoot by up to one step before the snap after the loop.
                scoreGauge_.transform.localScale = new UnityEngine.Vector3(scoreGauge_.transform.localScale.x + addGaugeScale_, scoreGauge_.transform.localScale.y, scoreGauge_.transform.localScale.z);
                // A rank fires when this frame's step carried the width from below its ratio to at
                // or above it. It also requires that rank's level (C=1 through S=4) to be within
                // the response's TargetRankScore. When it fires, it plays a badge sound, sets the
                // icon to the just-cleared state and whitens the button.
                if ((scoreGauge_.transform.localScale.x - addGaugeScale_) < scorePosScaleC_ && scoreGauge_.transform.localScale.x >= scorePosScaleC_
					&& DataManager.ResponseStageClose.StageInfo.TargetRankScore >= 1)
				{
					MainSoundManager.Instance_.PlaySE(SeConst.Badge);
					scoreClearSpriteC_.SetInteger("isClear", (int)ClearIconState.NowClear);
					scoreCButton_.defaultColor = UnityEngine.Color.white;
				}
                if ((scoreGauge_.transform.localScale.x - addGaugeScale_) < scorePosScaleB_ && scoreGauge_.transform.localScale.x >= scorePosScaleB_
					&& DataManager.ResponseStageClose.StageInfo.TargetRankScore >= 2)
				{
					MainSoundManager.Instance_.PlaySE(SeConst.Badge);
					scoreClearSpriteB_.SetInteger("isClear", (int)ClearIconState.NowClear);
					scoreBButton_.defaultColor = UnityEngine.Color.white;
				}
                if ((scoreGauge_.transform.localScale.x - addGaugeScale_) < scorePosScaleA_ && scoreGauge_.transform.localScale.x >= scorePosScaleA_
					&& DataManager.ResponseStageClose.StageInfo.TargetRankScore >= 3)
				{
					MainSoundManager.Instance_.PlaySE(SeConst.Badge);
					scoreClearSpriteA_.SetInteger("isClear", (int)ClearIconState.NowClear);
					scoreAButton_.defaultColor = UnityEngine.Color.white;
				}
                if ((scoreGauge_.transform.localScale.x - addGaugeScale_) < scorePosScaleS_ && scoreGauge_.transform.localScale.x >= scorePosScaleS_
					&& DataManager.ResponseStageClose.StageInfo.TargetRankScore >= 4)
				{
					MainSoundManager.Instance_.PlaySE(SeConst.Badge);
					scoreClearSpriteS_.SetInteger("isClear", (int)ClearIconState.NowClear);
					scoreSButton_.defaultColor = UnityEngine.Color.white;
				}
                // Yielding null advances one step per frame, so the animation speed depends on the
                // frame rate.
                yield return null;
            }
            Valdezo.Debug.Log.DebugHR("ScoreGaugeAnimation終了");
            // Snaps the width exactly to the target, removing the overshoot of the last step.
            scoreGauge_.transform.localScale = new UnityEngine.Vector3(scale, scoreGauge_.transform.localScale.y, scoreGauge_.transform.localScale.z);
        }

        // コンボゲージのアニメーション
        private IEnumerator ComboGaugeAnimation(float scale)
        {
            // Combo version of the same animation. The badges are gated by TargetRankCombo and use
            // the comboPosScale ratios.
            SetBeforeClearIconCombo();

            // 目標値まで進める
            while (comboGauge_.transform.localScale.x < scale)
            {
                PlayGaugeSE();
                comboGauge_.transform.localScale = new UnityEngine.Vector3(comboGauge_.transform.localScale.x + addGaugeScale_, comboGauge_.transform.localScale.y, comboGauge_.transform.localScale.z);
                // A combo rank fires on the frame its threshold is crossed, as long as its level
                // is within TargetRankCombo.
                if ((comboGauge_.transform.localScale.x - addGaugeScale_) < comboPosScaleC_ && comboGauge_.transform.localScale.x >= comboPosScaleC_
					&& DataManager.ResponseStageClose.StageInfo.TargetRankCombo >= 1)
				{
					MainSoundManager.Instance_.PlaySE(SeConst.Badge);
					comboClearSpriteC_.SetInteger("isClear", (int)ClearIconState.NowClear);
					comboCButton_.defaultColor = UnityEngine.Color.white;
				}
                if ((comboGauge_.transform.localScale.x - addGaugeScale_) < comboPosScaleB_ && comboGauge_.transform.localScale.x >= comboPosScaleB_
					&& DataManager.ResponseStageClose.StageInfo.TargetRankCombo >= 2)
				{
					MainSoundManager.Instance_.PlaySE(SeConst.Badge);
					comboClearSpriteB_.SetInteger("isClear", (int)ClearIconState.NowClear);
					comboBButton_.defaultColor = UnityEngine.Color.white;
				}
                if ((comboGauge_.transform.localScale.x - addGaugeScale_) < comboPosScaleA_ && comboGauge_.transform.localScale.x >= comboPosScaleA_
					&& DataManager.ResponseStageClose.StageInfo.TargetRankCombo >= 3)
				{
					MainSoundManager.Instance_.PlaySE(SeConst.Badge);
					comboClearSpriteA_.SetInteger("isClear", (int)ClearIconState.NowClear);
					comboAButton_.defaultColor = UnityEngine.Color.white;
				}
                if ((comboGauge_.transform.localScale.x - addGaugeScale_) < comboPosScaleS_ && comboGauge_.transform.localScale.x >= comboPosScaleS_
					&& DataManager.ResponseStageClose.StageInfo.TargetRankCombo >= 4)
				{
					MainSoundManager.Instance_.PlaySE(SeConst.Badge);
					comboClearSpriteS_.SetInteger("isClear", (int)ClearIconState.NowClear);
					comboSButton_.defaultColor = UnityEngine.Color.white;
				}
                yield return null;
            }
            Valdezo.Debug.Log.DebugHR("ComboGaugeAnimation終了");
            comboGauge_.transform.localScale = new UnityEngine.Vector3(scale, comboGauge_.transform.localScale.y, comboGauge_.transform.localScale.z);
        }

        // クリアゲージのアニメーション
        private IEnumerator ClearGaugeAnimation(float scale)
        {
            // Clear-count version. Because it always starts one clear below the target, at most
            // the ranks between those two widths can fire.
            SetBeforeClearIconClear();

            // 目標値まで進める
            while (clearGauge_.transform.localScale.x < scale)
            {
                PlayGaugeSE();
                clearGauge_.transform.localScale = new UnityEngine.Vector3(clearGauge_.transform.localScale.x + addGaugeScale_, clearGauge_.transform.localScale.y, clearGauge_.transform.localScale.z);
                // A clear rank fires on the crossing frame when its level is within
                // TargetRankClear. For example, going from 0.45 to 0.5 crosses A at 0.5 when
                // TargetRankClear is at least 3.
                if ((clearGauge_.transform.localScale.x - addGaugeScale_) < clearPosScaleC_ && clearGauge_.transform.localScale.x >= clearPosScaleC_
					&& DataManager.ResponseStageClose.StageInfo.TargetRankClear >= 1)
				{
					MainSoundManager.Instance_.PlaySE(SeConst.Badge);
					clearClearSpriteC_.SetInteger("isClear", (int)ClearIconState.NowClear);
					clearCButton_.defaultColor = UnityEngine.Color.white;
				}
                if ((clearGauge_.transform.localScale.x - addGaugeScale_) < clearPosScaleB_ && clearGauge_.transform.localScale.x >= clearPosScaleB_
					&& DataManager.ResponseStageClose.StageInfo.TargetRankClear >= 2)
				{
					MainSoundManager.Instance_.PlaySE(SeConst.Badge);
					clearClearSpriteB_.SetInteger("isClear", (int)ClearIconState.NowClear);
					clearBButton_.defaultColor = UnityEngine.Color.white;
				}
                if ((clearGauge_.transform.localScale.x - addGaugeScale_) < clearPosScaleA_ && clearGauge_.transform.localScale.x >= clearPosScaleA_
					&& DataManager.ResponseStageClose.StageInfo.TargetRankClear >= 3)
				{
					MainSoundManager.Instance_.PlaySE(SeConst.Badge);
					clearClearSpriteA_.SetInteger("isClear", (int)ClearIconState.NowClear);
					clearAButton_.defaultColor = UnityEngine.Color.white;
				}
                if ((clearGauge_.transform.localScale.x - addGaugeScale_) < clearPosScaleS_ && clearGauge_.transform.localScale.x >= clearPosScaleS_
					&& DataManager.ResponseStageClose.StageInfo.TargetRankClear >= 4)
				{
					MainSoundManager.Instance_.PlaySE(SeConst.Badge);
					clearClearSpriteS_.SetInteger("isClear", (int)ClearIconState.NowClear);
					clearSButton_.defaultColor = UnityEngine.Color.white;
				}
                yield return null;
            }
            Valdezo.Debug.Log.DebugHR("ClearGaugeAnimation終了");
            clearGauge_.transform.localScale = new UnityEngine.Vector3(scale, clearGauge_.transform.localScale.y, clearGauge_.transform.localScale.z);
        }

        // 現在のスコアより以前にクリア済みの目標に入っていた場合、クリア済みの表記にする
        private void SetBeforeClearIconScore()
        {
            // Marks the ranks up to TargetRankScore as previously cleared, but only if the gauge's
            // current width has reached that rank's ratio, and grays the buttons of the ranks
            // above it. For example, with TargetRankScore 2, a width of 0.3 and B at 0.25, C and B
            // show as already cleared and A and S are grayed. With a width of 0.2, the else branch
            // grays all four buttons.
            if (scoreGauge_.transform.localScale.x >= scorePosScaleS_ && DataManager.ResponseStageClose.StageInfo.TargetRankScore == 4)
            {
                scoreClearSpriteC_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                scoreClearSpriteB_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                scoreClearSpriteA_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                scoreClearSpriteS_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
            }
            else if (scoreGauge_.transform.localScale.x >= scorePosScaleA_ && DataManager.ResponseStageClose.StageInfo.TargetRankScore == 3)
            {
                scoreClearSpriteC_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                scoreClearSpriteB_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                scoreClearSpriteA_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                scoreSButton_.defaultColor = UnityEngine.Color.gray;
            }
            else if (scoreGauge_.transform.localScale.x >= scorePosScaleB_ && DataManager.ResponseStageClose.StageInfo.TargetRankScore == 2)
            {
                scoreClearSpriteC_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                scoreClearSpriteB_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                scoreSButton_.defaultColor = scoreAButton_.defaultColor = UnityEngine.Color.gray;
            }
            else if (scoreGauge_.transform.localScale.x >= scorePosScaleC_ && DataManager.ResponseStageClose.StageInfo.TargetRankScore == 1)
            {
                scoreClearSpriteC_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                scoreSButton_.defaultColor = scoreAButton_.defaultColor = scoreBButton_.defaultColor = UnityEngine.Color.gray;
            }
            else
            {
                // Reached when the width is below the threshold of the rank in TargetRankScore, or
                // when that value is outside 1 to 4. In that case all four buttons start gray, and
                // any badge fired afterwards turns its button white again.
                scoreSButton_.defaultColor = scoreAButton_.defaultColor = scoreBButton_.defaultColor = scoreCButton_.defaultColor = UnityEngine.Color.gray;
            }
        }

        // 現在のスコアより以前にクリア済みの目標に入っていた場合、クリア済みの表記にする
        private void SetBeforeClearIconCombo()
        {
            // Combo version of the same marking, driven by TargetRankCombo and the combo gauge's
            // width.
            if (comboGauge_.transform.localScale.x >= comboPosScaleS_ && DataManager.ResponseStageClose.StageInfo.TargetRankCombo == 4)
            {
                comboClearSpriteC_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                comboClearSpriteB_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                comboClearSpriteA_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                comboClearSpriteS_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
            }
            else if (comboGauge_.transform.localScale.x >= comboPosScaleA_ && DataManager.ResponseStageClose.StageInfo.TargetRankCombo == 3)
            {
                comboClearSpriteC_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                comboClearSpriteB_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                comboClearSpriteA_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                comboSButton_.defaultColor = UnityEngine.Color.gray;
            }
            else if (comboGauge_.transform.localScale.x >= comboPosScaleB_ && DataManager.ResponseStageClose.StageInfo.TargetRankCombo == 2)
            {
                comboClearSpriteC_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                comboClearSpriteB_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                comboSButton_.defaultColor = comboAButton_.defaultColor = UnityEngine.Color.gray;
            }
            else if (comboGauge_.transform.localScale.x >= comboPosScaleC_ && DataManager.ResponseStageClose.StageInfo.TargetRankCombo == 1)
            {
                comboClearSpriteC_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                comboSButton_.defaultColor = comboAButton_.defaultColor = comboBButton_.defaultColor = UnityEngine.Color.gray;
            }
            else
            {
                comboSButton_.defaultColor = comboAButton_.defaultColor = comboBButton_.defaultColor = comboCButton_.defaultColor = UnityEngine.Color.gray;
            }
        }

        // 現在のスコアより以前にクリア済みの目標に入っていた場合、クリア済みの表記にする
        private void SetBeforeClearIconClear()
        {
            // Clear-count version, driven by TargetRankClear and the clear gauge's starting width
            // of ClearCount - 1.
            if (clearGauge_.transform.localScale.x >= clearPosScaleS_ && DataManager.ResponseStageClose.StageInfo.TargetRankClear == 4)
            {
                clearClearSpriteC_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                clearClearSpriteB_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                clearClearSpriteA_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                clearClearSpriteS_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
            }
            else if (clearGauge_.transform.localScale.x >= clearPosScaleA_ && DataManager.ResponseStageClose.StageInfo.TargetRankClear == 3)
            {
                clearClearSpriteC_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                clearClearSpriteB_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                clearClearSpriteA_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                clearSButton_.defaultColor = UnityEngine.Color.gray;
            }
            else if (clearGauge_.transform.localScale.x >= clearPosScaleB_ && DataManager.ResponseStageClose.StageInfo.TargetRankClear == 2)
            {
                clearClearSpriteC_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                clearClearSpriteB_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                clearSButton_.defaultColor = clearAButton_.defaultColor = UnityEngine.Color.gray;
            }
            else if (clearGauge_.transform.localScale.x >= clearPosScaleC_ && DataManager.ResponseStageClose.StageInfo.TargetRankClear == 1)
            {
                clearClearSpriteC_.SetInteger("isClear", (int)ClearIconState.BeforeClear);
                clearSButton_.defaultColor = clearAButton_.defaultColor = clearBButton_.defaultColor = UnityEngine.Color.gray;
            }
            else
            {
                clearSButton_.defaultColor = clearAButton_.defaultColor = clearBButton_.defaultColor = clearCButton_.defaultColor = UnityEngine.Color.gray;
            }
        }

		private void PlayAccessVoice()
        {
            // Uses the difficulty and clear count just played. The easy/normal/hard totals are the
            // fields SetDifficultyAnimation filled in the same CallApi pass.
            int Difficulty = DataManager.ResponseStageClose.StageInfo.Difficulty;
            int ClearCount = DataManager.ResponseStageClose.StageInfo.ClearCount;
            // At most one voice plays, chosen in this order: first expert clear, then a first
            // clear on difficulty 1 to 3 once all three of those difficulties have clears, then
            // any first reward with an active avatar set.
            if (Difficulty == 4 && ClearCount == 1)
            {
                MainSoundManager.Instance_.PlayVoice(PlayVoiceDirector.Instatnce.CreateAvatarVoiceName("128", 1, 0).cue_name);
                Valdezo.Debug.Log.DebugHR("エキスパート初クリア");
            }
            else if(easyClearCount > 0 && normalClearCount > 0 && hardClearCount > 0 && Difficulty <= 3 && ClearCount == 1)
            {
                // Plays the same voice cue as the first expert clear. For example, clearing hard
                // for the first time when easy and normal already have clears reaches this branch.
                MainSoundManager.Instance_.PlayVoice(PlayVoiceDirector.Instatnce.CreateAvatarVoiceName("128", 1, 0).cue_name);
                Valdezo.Debug.Log.DebugHR("3難易度初クリア");
            }
            else if (DataManager.ResponseStageClose.StageRewardInfo.StageFirstRewardCount > 0 && !string.IsNullOrEmpty(DataManager.ResponseStageClose.PlayerInfo.ActivePlayerAvatarId))
            {
                // This branch is the only one that also requires a non-empty active avatar id. It
                // runs when the response reports at least one first reward.
                MainSoundManager.Instance_.PlayVoice(PlayVoiceDirector.Instatnce.CreateAvatarVoiceName("127", 1, 0).cue_name);
                Valdezo.Debug.Log.DebugHR("なんらかの楽曲目標をクリア");
            }
            
        }

		private void PlayGaugeSE()
		{
			// Three gauges can each call this every frame, so the rise sound is played only while
			// fewer than 10 sound effects are already playing, which keeps the overlap bounded.
			if (MainSoundManager.Instance_.PlaySeCount() < 10)
			{
				MainSoundManager.Instance_.PlaySE(SeConst.RiseGauge);
			}
		}
	}
}
