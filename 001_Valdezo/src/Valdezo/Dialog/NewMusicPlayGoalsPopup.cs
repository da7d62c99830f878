/*
 * Shows a goals popup for one song difficulty: best score, combo, mirror rate and clear count,
 * each with a progress gauge and rank badges, plus difficulty-clear markers and a full-full icon.
 * Init must run before OpenDialog. Init fills the labels and copies the rank goal tables, and in
 * animated mode it records the pre-play bests and ranks from DataManager.ResponseStageClose.
 * OpenDialog then either grows the four gauges from the old values to the new ones with
 * coroutines, or jumps straight to the final state. Once all four gauges report done, isClose_
 * unlocks the close, help and reward buttons and the SS or full-full achievement popups are
 * chained.
 */
namespace Valdezo.Dialog
{
    using Valdezo.Data;
    using Valdezo.Dialog.ResultInGame;
    using Valdezo.Scene;
    using Valdezo.Utility;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using MusicSelect = Valdezo.Scene.MusicSelect;

    /// <summary>
    /// Inspector lists are ordered by rank from lowest: index 0 is C, 1 is B, 2 is A, 3 is S and,
    /// for score only, 4 is SS. The button handlers read the same indices from the goal lists.
    /// </summary>
    public class NewMusicPlayGoalsPopup : BaseDialog
    {
        [SerializeField]
        private UILabel bestScoreNum_;
        [SerializeField]
        private List<UILabel> scoreRankNums_;
        /// <summary>
        /// Button colour doubles as achieved state: grey means not reached and white means reached.
        /// SetRankButton reads this colour to decide whether to play the badge sound.
        /// </summary>
        [SerializeField]
        private List<UIButton> scoreRankButtons_;
        /// <summary>
        /// Animators driven through the integer parameter isClear; when N ranks are reached, the
        /// first N get the value 2.
        /// </summary>
        [SerializeField]
        private List<Animator> scoreRankClears_;
        [SerializeField]
        private UILabel bestComboNum_;
        [SerializeField]
        private List<UILabel> comboRankNums_;
        [SerializeField]
        private List<UIButton> comboRankButtons_;
        [SerializeField]
        private List<Animator> comboRankClears_;
        [SerializeField]
        private UILabel bestMirrorNum_;
        [SerializeField]
        private List<UILabel> mirrorRankNums_;
        [SerializeField]
        private List<UIButton> mirrorRankButtons_;
        [SerializeField]
        private List<Animator> mirrorRankClears_;
        [SerializeField]
        private UILabel totalClearNum_;
        [SerializeField]
        private List<UILabel> clearRankNums_;
        [SerializeField]
        private List<UIButton> clearRankButtons_;
        [SerializeField]
        private List<Animator> clearRankClears_;
        /// <summary>
        /// Tinted grey or white by SetFullFullIcon depending on targetFullFullCount.
        /// </summary>
        [SerializeField]
        private UIButton fullFullObj_;
        [SerializeField]
        private UIButton helpButton_;
        [Header("取得可能ラックストーンラベル"), SerializeField]
        private UILabel expertLuckStoneLabel_;
        [SerializeField]
        private UILabel nomarlLuckStoneLabel_;
        [Header("難易度別クリアAnimator"), SerializeField]
        private Animator easyClearSprite_;
        [SerializeField]
        private Animator normalClearSprite_;
        [SerializeField]
        private Animator hardClearSprite_;
        [SerializeField]
        private Animator expertClearSprite_;
        [Header("3難易度全クリアラベルObj"), SerializeField]
        private GameObject threeDiffAllClearObj_;
        [Header("3難易度の親Object(激ムズ除く)"), SerializeField]
        private GameObject threeDiffParentObj_;
        [Header("難易度別Object"), SerializeField]
        private UIButton easyClearObj_;
        [SerializeField]
        private UIButton normalClearObj_;
        [SerializeField]
        private UIButton hardClearObj_;
        [SerializeField]
        private UIButton expertClearObj_;
        [SerializeField, Header("3難易度クリア報酬パネルObject(激ムズ以外)")]
        private UIButton threeDiffRewardPanelObj_;
        [Header("激ムズ難易度クリア報酬パネルObject"), SerializeField]
        private UIButton expertDiffRewardPanelObj_;
        [SerializeField, Header("進捗ゲージ")]
        private GameObject scoreGauge_;
        [SerializeField]
        private GameObject comboGauge_;
        [SerializeField]
        private GameObject mirrorGauge_;
        [SerializeField]
        private GameObject clearGauge_;
        /// <summary>
        /// Set on the first back press after the gauges finish, so the close-button delegates run
        /// only once.
        /// </summary>
        private bool isPressBackKeyToNextDisplay_;
        /// <summary>
        /// Filled by SetAllRankGoalNum: five goals for score and four for each other category, in
        /// ascending rank order as GetLastRank expects.
        /// </summary>
        private List<int> scoreGoals_ = new List<int>();
        private List<int> comboGoals_ = new List<int>();
        private List<int> mirrorGoals_ = new List<int>();
        private List<int> clearGoals_ = new List<int>();
        /// <summary>
        /// Indexed by (int)Type, in step with lastHighNums_. Both lists are filled only in animated
        /// mode, by SetLastParameters; entries are appended here and never cleared.
        /// </summary>
        private List<int> lastRanks_ = new List<int>();
        private List<int> lastHighNums_ = new List<int>();
        /// <summary>
        /// Gauge x-scale at which each score badge sits, from C to SS, with 1 as the full bar.
        /// SetGaugeScale interpolates between neighbouring points, and the coroutines light a badge
        /// once the scale reaches its point.
        /// </summary>
        private readonly float[] scoreRankPoint = new float[] { 0.065f, 0.29f, 0.51f, 0.73f, 0.94f, 1f };
        /// <summary>
        /// Same as scoreRankPoint for the four-rank categories (combo, mirror, clear).
        /// </summary>
        private readonly float[] rankPoint = new float[] { 0.083f, 0.37f, 0.656f, 0.94f, 1f };
        /// <summary>
        /// Holds the most recently opened confirmation popup; OnOKButton closes this one.
        /// </summary>
        private RewardConfirmationPopUp rewardConfirmationPopUp_;
        private MusicSelect.MusicSet targetMusicSet;
        private MusicSelect.MusicSet.Difficulty targetDifficulty;
        private GoalCategory goalCateGory_;
        private RankState rankState_;
        /// <summary>
        /// Goal value text handed to the confirmation popup; empty for full-full.
        /// </summary>
        private string goalCount_;
        /// <summary>
        /// True means the gauges grow from the pre-play values. OnSkipButton clears it briefly
        /// while it applies the final state.
        /// </summary>
        private bool isAnimation_;
        public UIButton closeButton_;
        /// <summary>
        /// Per-gauge completion flags. Each coroutine sets its own flag on exit, SetGaugeAnimation
        /// sets it when the value is zero or less, and SkipAnimation sets all four at once.
        /// </summary>
        private bool isScoreAnimation;
        private bool isComboAnimation;
        private bool isMirrorAniamtaion;
        private bool isClearAnimation;
        private bool isDifficuly_;
        private bool isExpertDifficuly_;
        /// <summary>
        /// Gate for closing, help and reward popups. It is set to true only by
        /// AllGaugeAnimationComplate or SkipAnimation, and never back to false.
        /// </summary>
        private bool isClose_;
        /// <summary>
        /// Index into targetMusicSet.difficulty; IsAchieveAny compares it with 4.
        /// </summary>
        private int currentDifficulty_;
        /// <summary>
        /// False until SetAllGaugeAnimation has run, so a skip during the 0.4 second start delay is
        /// ignored.
        /// </summary>
        private bool canSkip_;
        /// <summary>
        /// Handles kept so OnSkipButton can stop the gauge coroutines; they are set to null once
        /// stopped.
        /// </summary>
        private Coroutine scoreGaugeCoroutine;
        private Coroutine comboGaugeCoroutine;
        private Coroutine mirrorGaugeCoroutine;
        private Coroutine clearGaugeCoroutine;

        /// <summary>
        /// Besides returning the result, it latches isClose_ once all four gauges are done; before
        /// that it has no side effect. TouchBackButtonOnHard relies on this latch.
        /// </summary>
        private bool AllGaugeAnimationComplate()
        {
            bool flag1 = ((this.isScoreAnimation && this.isComboAnimation) && this.isMirrorAniamtaion) && this.isClearAnimation;
            if (flag1)
            {
                this.isClose_ = true;
            }
            return flag1;
        }

        private void CloseRewardConfirmationPopup()
        {
            this.rewardConfirmationPopUp_.CloseDialog(null, null, true);
        }

        /// <summary>
        /// Counts the leading goals that are not above lastHighNum and stops at the first larger
        /// one, so the result is how many ranks the old value had reached. Example: clear goals 1,
        /// 5, 10, 20 and lastHighNum 7 give 2. Any type other than SCORE, COMBO or MIRROR reads the
        /// clear goals. The goals must be ascending for the count to mean a rank.
        /// </summary>
        private int GetLastRank(Type type, int lastHighNum)
        {
            int num = 0;
            List<int> list = null;
            if (type == Type.SCORE)
            {
                list = new List<int>(this.scoreGoals_);
            }
            else if (type == Type.COMBO)
            {
                list = new List<int>(this.comboGoals_);
            }
            else if (type == Type.MIRROR)
            {
                list = new List<int>(this.mirrorGoals_);
            }
            else
            {
                list = new List<int>(this.clearGoals_);
            }
            foreach (int num2 in list)
            {
                if (num2 > lastHighNum)
                {
                    break;
                }
                num++;
            }
            return num;
        }

        /// <summary>
        /// The call order matters: SetAllRankGoalNum must fill the goal lists before
        /// SetLastParameters, whose GetLastRank reads them. The difficulty argument both selects
        /// the difficulty entry and is kept as currentDifficulty_.
        /// </summary>
        public void Init(MusicSelect.MusicSet music, int difficulty, bool isAnimation)
        {
            this.targetMusicSet = music;
            this.targetDifficulty = this.targetMusicSet.difficulty[difficulty];
            this.isAnimation_ = isAnimation;
            this.currentDifficulty_ = difficulty;
            this.SetAllHighParamater();
            this.SetLuckStone();
            this.SetDifficulty();
            // Hidden here; SetAllDifficultyClear shows it again after opening if the first three
            // difficulties are cleared.
            this.threeDiffAllClearObj_.SetActive(false);
            this.SetAllRankGoalNum();
            this.SetAllRankIconInit();
            this.SetAllRankNumInit();
            this.SetLastParameters();
            // Stays false until the delayed SetAllGaugeAnimation runs.
            this.canSkip_ = false;
        }

        /// <summary>
        /// True when any category's pre-play rank is below the rank now stored on the difficulty,
        /// or when isFullFull holds. It is also true on the first clear (clearCount 1) if
        /// currentDifficulty_ is 4 or difficulties 0, 1 and 2 each have a clear. Example:
        /// lastRanks_[1] of 2 and targetRankCombo of 3 mean combo went from B to A, so the result
        /// is true. It reads lastRanks_, which SetLastParameters fills only in animated mode.
        /// </summary>
        private bool IsAchieveAny()
        {
            return (((((this.lastRanks_[0] < this.targetDifficulty.targetRankScore) || (this.lastRanks_[1] < this.targetDifficulty.targetRankCombo)) || ((this.lastRanks_[2] < this.targetDifficulty.targetRankMirror) || (this.lastRanks_[3] < this.targetDifficulty.targetRankClear))) || (this.isFullFull() || ((this.targetDifficulty.clearCount == 1) && ((this.currentDifficulty_ == 4) || ((this.targetMusicSet.difficulty[0].clearCount >= 1) && (this.targetMusicSet.difficulty[1].clearCount >= 1)) && (this.targetMusicSet.difficulty[2].clearCount >= 1))))));
        }

        /// <summary>
        /// True only in animated mode when this play crossed the SS score goal: the previous best
        /// was below scoreTarget[4] and the new best is at or above it.
        /// </summary>
        private bool isSS()
        {
            return ((this.isAnimation_ && (DataManager.ResponseStageClose.LastHighScore < this.targetDifficulty.scoreTarget[4])) && (DataManager.ResponseStageClose.StageInfo.HighScore >= this.targetDifficulty.scoreTarget[4]));
        }

        /// <summary>
        /// Requires animated mode, a targetFullFullCount of exactly 1, and a positive check from
        /// InGameResultUtility on the stored stage-close response and in-game result.
        /// </summary>
        private bool isFullFull()
        {
            ResponseStageClose responseStageClose = DataManager.ResponseStageClose;
            InGameResultData inGameResultData = DataManager.InGameResultData;
            return ((this.isAnimation_ && (this.targetDifficulty.targetFullFullCount == 1)) && InGameResultUtility.IsFullComboFullMirrorBonusResultData(responseStageClose, inGameResultData));
        }

        /// <summary>
        /// StartAnimation runs before the base open, so in animated mode the 0.4 second gauge timer
        /// is already counting while the dialog opens. In the callback given to base.OpenDialog,
        /// the caller's action runs first. In non-animated mode the callback then lights every
        /// reached rank's animators, and in both modes it applies the difficulty-clear markers.
        /// </summary>
        public void OpenDialog(Action complete)
        {
            this.StartAnimation(this.isAnimation_);
            base.OpenDialog(new Action(delegate {
                if (complete != null)
                {
                    complete();
                }
                if (!this.isAnimation_)
                {
                    this.SetAllRankClearAnimation();
                }
                this.SetAllDifficultyClear();
            }), null, true);
        }

        public void OnFullFullIcon()
        {
            // Full-full has no numeric goal, so goalCount_ stays empty and the state alone
            // identifies the reward.
            this.goalCateGory_ = GoalCategory.FullFull;
            this.goalCount_ = string.Empty;
            this.rankState_ = RankState.FullFull;
            this.OnButtonLog(this.goalCateGory_, this.rankState_);
            this.OpenRewardConfirmationPopup();
        }

        public void OnMirrorRankAButton()
        {
            this.goalCateGory_ = GoalCategory.Mirror;
            // Mirror goals are stored times 100, so an A goal of 9550 becomes "95.5". The 0.##
            // format drops trailing zeros and, unlike the labels, adds no percent sign.
            this.goalCount_ = string.Format("{0:0.##}", ((float) this.mirrorGoals_[2]) / 100f);
            this.rankState_ = RankState.ARank;
            this.OnButtonLog(this.goalCateGory_, this.rankState_);
            this.OpenRewardConfirmationPopup();
        }

        public void OnMirrorRankBButton()
        {
            this.goalCateGory_ = GoalCategory.Mirror;
            // Index 1 holds the B mirror goal, formatted as for the A button.
            this.goalCount_ = string.Format("{0:0.##}", ((float) this.mirrorGoals_[1]) / 100f);
            this.rankState_ = RankState.BRank;
            this.OnButtonLog(this.goalCateGory_, this.rankState_);
            this.OpenRewardConfirmationPopup();
        }

        public void OnMirrorRankCButton()
        {
            this.goalCateGory_ = GoalCategory.Mirror;
            // Index 0 holds the C mirror goal, the lowest one.
            this.goalCount_ = string.Format("{0:0.##}", ((float) this.mirrorGoals_[0]) / 100f);
            this.rankState_ = RankState.CRank;
            this.OnButtonLog(this.goalCateGory_, this.rankState_);
            this.OpenRewardConfirmationPopup();
        }

        public void OnMirrorRankSButton()
        {
            this.goalCateGory_ = GoalCategory.Mirror;
            // Index 3 holds the S mirror goal, the highest for this category.
            this.goalCount_ = string.Format("{0:0.##}", ((float) this.mirrorGoals_[3]) / 100f);
            this.rankState_ = RankState.SRank;
            this.OnButtonLog(this.goalCateGory_, this.rankState_);
            this.OpenRewardConfirmationPopup();
        }

        /// <summary>
        /// True when IsAchieveAny holds or this is the first clear on any difficulty. The second
        /// test already covers the first-clear clause inside IsAchieveAny, but IsAchieveAny is
        /// evaluated first and reads lastRanks_.
        /// </summary>
        public bool NeedOpen()
        {
            return (this.IsAchieveAny() || (this.targetDifficulty.clearCount == 1));
        }

        private void OnButtonLog(GoalCategory category, RankState state)
        {
            Dbg.Info("MusicReward OnButton Category: " + category + " State: " + state, null);
        }

        public void OnClearRankAButton()
        {
            this.goalCateGory_ = GoalCategory.Clear;
            // Clear goals are counts and are shown as plain integers; index 2 is the A goal.
            this.goalCount_ = this.clearGoals_[2].ToString();
            this.rankState_ = RankState.ARank;
            this.OnButtonLog(this.goalCateGory_, this.rankState_);
            this.OpenRewardConfirmationPopup();
        }

        public void OnClearRankBButton()
        {
            this.goalCateGory_ = GoalCategory.Clear;
            this.goalCount_ = this.clearGoals_[1].ToString();
            this.rankState_ = RankState.BRank;
            this.OnButtonLog(this.goalCateGory_, this.rankState_);
            this.OpenRewardConfirmationPopup();
        }

        public void OnClearRankCButton()
        {
            this.goalCateGory_ = GoalCategory.Clear;
            this.goalCount_ = this.clearGoals_[0].ToString();
            this.rankState_ = RankState.CRank;
            this.OnButtonLog(this.goalCateGory_, this.rankState_);
            this.OpenRewardConfirmationPopup();
        }

        public void OnClearRankSButton()
        {
            this.goalCateGory_ = GoalCategory.Clear;
            this.goalCount_ = this.clearGoals_[3].ToString();
            this.rankState_ = RankState.SRank;
            this.OnButtonLog(this.goalCateGory_, this.rankState_);
            this.OpenRewardConfirmationPopup();
        }

        /// <summary>
        /// Ignored until isClose_ is set, so the dialog stays open while gauges are still growing
        /// unless they are skipped.
        /// </summary>
        public void OnCloseButton(Action complete = null)
        {
            if (this.isClose_)
            {
                base.CloseDialog(complete, null, true);
            }
        }

        public void OnComboRankAButton()
        {
            this.goalCateGory_ = GoalCategory.Combo;
            this.goalCount_ = this.comboGoals_[2].ToString();
            this.rankState_ = RankState.ARank;
            this.OnButtonLog(this.goalCateGory_, this.rankState_);
            this.OpenRewardConfirmationPopup();
        }

        public void OnComboRankBButton()
        {
            this.goalCateGory_ = GoalCategory.Combo;
            this.goalCount_ = this.comboGoals_[1].ToString();
            this.rankState_ = RankState.BRank;
            this.OnButtonLog(this.goalCateGory_, this.rankState_);
            this.OpenRewardConfirmationPopup();
        }

        public void OnComboRankCButton()
        {
            this.goalCateGory_ = GoalCategory.Combo;
            this.goalCount_ = this.comboGoals_[0].ToString();
            this.rankState_ = RankState.CRank;
            this.OnButtonLog(this.goalCateGory_, this.rankState_);
            this.OpenRewardConfirmationPopup();
        }

        public void OnComboRankSButton()
        {
            this.goalCateGory_ = GoalCategory.Combo;
            this.goalCount_ = this.comboGoals_[3].ToString();
            this.rankState_ = RankState.SRank;
            this.OnButtonLog(this.goalCateGory_, this.rankState_);
            this.OpenRewardConfirmationPopup();
        }

        /// <summary>
        /// Opening the detail popup here also sets IsOpenFullFullPopup_, which stops
        /// OpenAchieveSSorFF_Popup from opening it again automatically.
        /// </summary>
        public void OnHelp()
        {
            if (this.isClose_)
            {
                MainSoundManager.Instance_.PlaySE("se_012_popupopen", null);
                DialogsManager.CreateDialog<Full_Full_DetailPopup>("Prefab/Dialog/Dialogs/ResultInGame/Full_Full_DetailPopup").OpenDialog_(delegate {
                });
                DataManager.UserPreference.IsOpenFullFullPopup_ = true;
            }
        }

        /// <summary>
        /// Wired to the confirmation popup's OK button in OpenRewardConfirmationPopup.
        /// </summary>
        private void OnOKButton()
        {
            this.CloseRewardConfirmationPopup();
        }

        public void OnScoreRankAButton()
        {
            this.goalCateGory_ = GoalCategory.Score;
            // Score goals are raw points; index 2 is the A goal.
            this.goalCount_ = this.scoreGoals_[2].ToString();
            this.rankState_ = RankState.ARank;
            this.OnButtonLog(this.goalCateGory_, this.rankState_);
            this.OpenRewardConfirmationPopup();
        }

        public void OnScoreRankBButton()
        {
            this.goalCateGory_ = GoalCategory.Score;
            this.goalCount_ = this.scoreGoals_[1].ToString();
            this.rankState_ = RankState.BRank;
            this.OnButtonLog(this.goalCateGory_, this.rankState_);
            this.OpenRewardConfirmationPopup();
        }

        public void OnScoreRankCButton()
        {
            this.goalCateGory_ = GoalCategory.Score;
            this.goalCount_ = this.scoreGoals_[0].ToString();
            this.rankState_ = RankState.CRank;
            this.OnButtonLog(this.goalCateGory_, this.rankState_);
            this.OpenRewardConfirmationPopup();
        }

        public void OnScoreRankSButton()
        {
            this.goalCateGory_ = GoalCategory.Score;
            this.goalCount_ = this.scoreGoals_[3].ToString();
            this.rankState_ = RankState.SRank;
            this.OnButtonLog(this.goalCateGory_, this.rankState_);
            this.OpenRewardConfirmationPopup();
        }

        /// <summary>
        /// Only score has an SS rank. Its goal at index 4 is the same threshold that isSS checks.
        /// </summary>
        public void OnScoreRankSSButton()
        {
            this.goalCateGory_ = GoalCategory.Score;
            this.goalCount_ = this.scoreGoals_[4].ToString();
            this.rankState_ = RankState.SSRank;
            this.OnButtonLog(this.goalCateGory_, this.rankState_);
            this.OpenRewardConfirmationPopup();
        }

        /// <summary>
        /// Acts only after the gauges have started (canSkip_), in animated mode, and before every
        /// gauge has finished. Each running coroutine is stopped and its handle cleared, so none
        /// keeps growing a gauge after it has been set directly.
        /// </summary>
        public void OnSkipButton()
        {
            if ((this.canSkip_ && this.isAnimation_) && !this.isClose_)
            {
                if (this.scoreGaugeCoroutine != null)
                {
                    base.StopCoroutine(this.scoreGaugeCoroutine);
                    this.scoreGaugeCoroutine = null;
                }
                if (this.comboGaugeCoroutine != null)
                {
                    base.StopCoroutine(this.comboGaugeCoroutine);
                    this.comboGaugeCoroutine = null;
                }
                if (this.mirrorGaugeCoroutine != null)
                {
                    base.StopCoroutine(this.mirrorGaugeCoroutine);
                    this.mirrorGaugeCoroutine = null;
                }
                if (this.clearGaugeCoroutine != null)
                {
                    base.StopCoroutine(this.clearGaugeCoroutine);
                    this.clearGaugeCoroutine = null;
                }
                // Cleared during SkipAnimation so that SetGaugeAnimation sets final scales
                // directly instead of starting new coroutines, and SetRankButton whitens badges
                // without the badge sound.
                this.isAnimation_ = false;
                this.SkipAnimation();
                this.SetAllRankClearAnimation();
                // Restored before the popup because isSS and isFullFull return false when
                // isAnimation_ is false, and the fallback detail-popup branch also checks it.
                this.isAnimation_ = true;
                // Needed here because the stopped coroutines never reach their own completion
                // check, which would otherwise open these popups.
                this.OpenAchieveSSorFF_Popup();
            }
        }

        /// <summary>
        /// Chains up to three popups. With both SS and full-full, the SS popup opens, and its close
        /// button opens a full-full popup whose close shows the detail popup if it has not been
        /// seen. With only one achievement, that popup opens and its close shows the detail popup
        /// if unseen. With neither, in animated mode, the detail popup opens directly if unseen.
        /// </summary>
        private void OpenAchieveSSorFF_Popup()
        {
            AchieveSSorFF_Popup achieveSSorFF_Popup = DialogsManager.CreateDialog<AchieveSSorFF_Popup>("Prefab/Dialog/Dialogs/ResultInGame/AchieveSSorFF_Popup");
            if (this.isSS() && this.isFullFull())
            {
                this.goalCateGory_ = GoalCategory.Score;
                this.rankState_ = RankState.SSRank;
                // EventDelegate.Set replaces any handlers already on the close button, so closing
                // this popup does only what is chained here.
                EventDelegate.Set(achieveSSorFF_Popup.closeButton_.onClick, delegate {
                    AchieveSSorFF_Popup achieveSSorFF_Popup2 = DialogsManager.CreateDialog<AchieveSSorFF_Popup>("Prefab/Dialog/Dialogs/ResultInGame/AchieveSSorFF_Popup");
                    this.goalCateGory_ = GoalCategory.FullFull;
                    this.rankState_ = RankState.FullFull;
                    achieveSSorFF_Popup2.OpenDialog_(delegate {
                    }, this.goalCateGory_, this.rankState_, false);
                    EventDelegate.Set(achieveSSorFF_Popup2.closeButton_.onClick, delegate {
                        if (!DataManager.UserPreference.IsOpenFullFullPopup_)
                        {
                            Full_Full_DetailPopup full_Full_DetailPopup = DialogsManager.CreateDialog<Full_Full_DetailPopup>("Prefab/Dialog/Dialogs/ResultInGame/Full_Full_DetailPopup");
                            full_Full_DetailPopup.OpenDialog_(delegate {
                            });
                            DataManager.UserPreference.IsOpenFullFullPopup_ = true;
                        }
                        achieveSSorFF_Popup2.OnCloseButton(null);
                    });
                    // Closes the first popup after the second one is already open, so there is no
                    // gap between them.
                    achieveSSorFF_Popup.OnCloseButton(null);
                });
                // The last argument is true for the SS popup and false for the full-full one, in
                // every branch below.
                achieveSSorFF_Popup.OpenDialog_(delegate {
                }, this.goalCateGory_, this.rankState_, true);
            }
            else
            {
                // Records whether an achievement popup was opened, so the fallback detail popup is
                // not stacked on top of it.
                bool flag = false;
                if (this.isSS())
                {
                    this.goalCateGory_ = GoalCategory.Score;
                    this.rankState_ = RankState.SSRank;
                    EventDelegate.Set(achieveSSorFF_Popup.closeButton_.onClick, delegate {
                        if (!DataManager.UserPreference.IsOpenFullFullPopup_)
                        {
                            Full_Full_DetailPopup full_Full_DetailPopup = DialogsManager.CreateDialog<Full_Full_DetailPopup>("Prefab/Dialog/Dialogs/ResultInGame/Full_Full_DetailPopup");
                            full_Full_DetailPopup.OpenDialog_(delegate {
                            });
                            DataManager.UserPreference.IsOpenFullFullPopup_ = true;
                        }
                        achieveSSorFF_Popup.OnCloseButton(null);
                    });
                    achieveSSorFF_Popup.OpenDialog_(delegate {
                    }, this.goalCateGory_, this.rankState_, true);
                    flag = true;
                }
                if (this.isFullFull())
                {
                    this.goalCateGory_ = GoalCategory.FullFull;
                    this.rankState_ = RankState.FullFull;
                    EventDelegate.Set(achieveSSorFF_Popup.closeButton_.onClick, delegate {
                        if (!DataManager.UserPreference.IsOpenFullFullPopup_)
                        {
                            Full_Full_DetailPopup full_Full_DetailPopup = DialogsManager.CreateDialog<Full_Full_DetailPopup>("Prefab/Dialog/Dialogs/ResultInGame/Full_Full_DetailPopup");
                            full_Full_DetailPopup.OpenDialog_(delegate {
                            });
                            DataManager.UserPreference.IsOpenFullFullPopup_ = true;
                        }
                        achieveSSorFF_Popup.OnCloseButton(null);
                    });
                    achieveSSorFF_Popup.OpenDialog_(delegate {
                    }, this.goalCateGory_, this.rankState_, false);
                    flag = true;
                }
                // IsOpenFullFullPopup_ limits the automatic detail popup to one showing; OnHelp
                // sets the same flag.
                if ((this.isAnimation_ && !flag) && !DataManager.UserPreference.IsOpenFullFullPopup_)
                {
                    Full_Full_DetailPopup full_Full_DetailPopup = DialogsManager.CreateDialog<Full_Full_DetailPopup>("Prefab/Dialog/Dialogs/ResultInGame/Full_Full_DetailPopup");
                    full_Full_DetailPopup.OpenDialog_(delegate {
                    });
                    DataManager.UserPreference.IsOpenFullFullPopup_ = true;
                }
            }
        }

        /// <summary>
        /// Ignored until isClose_ is set. The popup reads the category, rank state and goal text
        /// that a button handler has just stored, so each handler sets those fields before calling.
        /// </summary>
        private void OpenRewardConfirmationPopup()
        {
            if (this.isClose_)
            {
                MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen, null);
                this.rewardConfirmationPopUp_ = DialogsManager.CreateDialog<RewardConfirmationPopUp>("Prefab/Dialog/Dialogs/ResultInGame/RewardConfirmationPopUp");
                // The OK button closes the popup through the rewardConfirmationPopUp_ field, which
                // is why the new popup is stored there first.
                EventDelegate.Set(this.rewardConfirmationPopUp_.okButton_.onClick, new EventDelegate.Callback(this.OnOKButton));
                this.rewardConfirmationPopUp_.OpenDialog(null, this.goalCateGory_, this.rankState_, this.goalCount_, this.targetDifficulty, this.isAnimation_);
            }
        }

        /// <summary>
        /// Coroutines call this every frame for each growing gauge, so the rise sound plays only
        /// while fewer than 10 sound effects are playing.
        /// </summary>
        private void PlayGaugeSE()
        {
            if (MainSoundManager.Instance_.PlaySeCount() < 10)
            {
                MainSoundManager.Instance_.PlaySE(SeConst.RiseGauge, null);
            }
        }

        /// <summary>
        /// Adds 0.01 to the x-scale each frame until it reaches gaugeScale. Growth from 0.0325 to
        /// 0.40 therefore takes about 37 frames and may overshoot by less than 0.01. Each frame,
        /// every badge whose point the scale has passed, up to targetRank, is lit again;
        /// SetRankButton plays the sound only on a badge's change from grey to white.
        /// </summary>
        private IEnumerator ScoreGaugeAnimation(float gaugeScale, int targetRank)
        {
            float addScale = 0.01f;
            while (this.scoreGauge_.transform.localScale.x < gaugeScale)
            {
                this.PlayGaugeSE();
                this.scoreGauge_.transform.localScale = new Vector3(this.scoreGauge_.transform.localScale.x + addScale, 1f, 1f);
                for (int num = 0; num < 5; num++)
                {
                    float num2 = this.scoreRankPoint[num];
                    if ((this.scoreGauge_.transform.localScale.x >= num2) && (targetRank >= (num + 1)))
                    {
                        this.SetRankClearAnimation(num + 1, this.scoreRankClears_);
                        this.SetRankButton(this.scoreRankButtons_, num + 1, true);
                    }
                }
                yield return null;
            }
            // Only the gauge that finishes last sees all four flags set, so the achievement popups
            // open once.
            this.isScoreAnimation = true;
            if (this.AllGaugeAnimationComplate())
            {
                this.OpenAchieveSSorFF_Popup();
            }
        }

        /// <summary>
        /// Reads the clear counts of difficulties 0 to 3. When the first three are all cleared,
        /// their markers go to isClear 0 and are disabled together with the shared reward panel,
        /// and only the all-clear label shows. Otherwise each of the three is set by
        /// SetDifficultyClear. Difficulty 3 is handled apart and only when it has a clear; with
        /// none, its marker keeps its current state.
        /// </summary>
        private void SetAllDifficultyClear()
        {
            int clearCount = this.targetMusicSet.difficulty[0].clearCount;
            int num2 = this.targetMusicSet.difficulty[1].clearCount;
            int num3 = this.targetMusicSet.difficulty[2].clearCount;
            int num4 = this.targetMusicSet.difficulty[3].clearCount;
            this.threeDiffAllClearObj_.SetActive(false);
            if (((clearCount >= 1) && (num2 >= 1)) && (num3 >= 1))
            {
                this.easyClearSprite_.SetInteger("isClear", 0);
                this.normalClearSprite_.SetInteger("isClear", 0);
                this.hardClearSprite_.SetInteger("isClear", 0);
                this.easyClearObj_.isEnabled = false;
                this.normalClearObj_.isEnabled = false;
                this.hardClearObj_.isEnabled = false;
                this.threeDiffRewardPanelObj_.isEnabled = false;
                this.threeDiffAllClearObj_.SetActive(true);
            }
            else
            {
                this.SetDifficultyClear(clearCount, this.easyClearSprite_, this.easyClearObj_);
                this.SetDifficultyClear(num2, this.normalClearSprite_, this.normalClearObj_);
                this.SetDifficultyClear(num3, this.hardClearSprite_, this.hardClearObj_);
            }
            if (num4 >= 1)
            {
                this.expertDiffRewardPanelObj_.isEnabled = false;
                this.SetDifficultyClear(num4, this.expertClearSprite_, this.expertClearObj_);
            }
        }

        /// <summary>
        /// Called by name through Invoke in StartAnimation, so renaming it breaks the delayed
        /// start. canSkip_ becomes true only after all four gauges have been started or set.
        /// </summary>
        private void SetAllGaugeAnimation()
        {
            this.SetGaugeAnimation(this.scoreGauge_, Type.SCORE, this.targetDifficulty.highScore, this.targetDifficulty.targetRankScore, this.targetDifficulty.scoreTarget);
            this.SetGaugeAnimation(this.comboGauge_, Type.COMBO, this.targetDifficulty.highCombo, this.targetDifficulty.targetRankCombo, this.targetDifficulty.comboTarget);
            this.SetGaugeAnimation(this.mirrorGauge_, Type.MIRROR, this.targetDifficulty.highMirrorRate, this.targetDifficulty.targetRankMirror, this.targetDifficulty.mirrorTarget);
            this.SetGaugeAnimation(this.clearGauge_, Type.CLEAR, this.targetDifficulty.clearCount, this.targetDifficulty.targetRankClear, this.targetDifficulty.clearTarget);
            this.canSkip_ = true;
        }

        private void SetAllHighParamater()
        {
            this.bestScoreNum_.text = this.targetDifficulty.highScore.ToString();
            this.bestComboNum_.text = this.targetDifficulty.highCombo.ToString();
            // Mirror rate is stored times 100: 9876 shows as "98.76%" and 9500 as "95%".
            this.bestMirrorNum_.text = string.Format("{0:0.##}%", ((float) this.targetDifficulty.highMirrorRate) / 100f);
            this.totalClearNum_.text = this.targetDifficulty.clearCount.ToString();
        }

        /// <summary>
        /// Lights the first targetRank clear animators of each category; a rank of 0 lights none.
        /// </summary>
        private void SetAllRankClearAnimation()
        {
            this.SetRankClearAnimation(this.targetDifficulty.targetRankScore, this.scoreRankClears_);
            this.SetRankClearAnimation(this.targetDifficulty.targetRankCombo, this.comboRankClears_);
            this.SetRankClearAnimation(this.targetDifficulty.targetRankMirror, this.mirrorRankClears_);
            this.SetRankClearAnimation(this.targetDifficulty.targetRankClear, this.clearRankClears_);
        }

        /// <summary>
        /// Score keeps five goals (RANK_SS is 5) and the other categories keep four (RANK_S is 4),
        /// so each target array needs at least that many entries.
        /// </summary>
        private void SetAllRankGoalNum()
        {
            this.SetRankGoalNum(Rank.RANK_SS, this.scoreGoals_, this.targetDifficulty.scoreTarget);
            this.SetRankGoalNum(Rank.RANK_S, this.comboGoals_, this.targetDifficulty.comboTarget);
            this.SetRankGoalNum(Rank.RANK_S, this.mirrorGoals_, this.targetDifficulty.mirrorTarget);
            this.SetRankGoalNum(Rank.RANK_S, this.clearGoals_, this.targetDifficulty.clearTarget);
        }

        /// <summary>
        /// Applies the final badge colours and the top-goal labels with no sound, using the ranks
        /// stored on the difficulty.
        /// </summary>
        private void SetAllRankIconAndNum()
        {
            this.SetRankAndNum(this.scoreRankButtons_, this.scoreRankNums_, Type.SCORE, this.targetDifficulty.targetRankScore, this.targetDifficulty.scoreTarget);
            this.SetRankAndNum(this.comboRankButtons_, this.comboRankNums_, Type.COMBO, this.targetDifficulty.targetRankCombo, this.targetDifficulty.comboTarget);
            this.SetRankAndNum(this.mirrorRankButtons_, this.mirrorRankNums_, Type.MIRROR, this.targetDifficulty.targetRankMirror, this.targetDifficulty.mirrorTarget);
            this.SetRankAndNum(this.clearRankButtons_, this.clearRankNums_, Type.CLEAR, this.targetDifficulty.targetRankClear, this.targetDifficulty.clearTarget);
        }

        /// <summary>
        /// Resets every badge to grey, the not-reached colour that SetRankButton tests.
        /// </summary>
        private void SetAllRankIconInit()
        {
            this.SetRankIconInit(this.scoreRankButtons_);
            this.SetRankIconInit(this.comboRankButtons_);
            this.SetRankIconInit(this.mirrorRankButtons_);
            this.SetRankIconInit(this.clearRankButtons_);
        }

        /// <summary>
        /// Empties and hides every goal label; SetRankAndNum later shows only the top one.
        /// </summary>
        private void SetAllRankNumInit()
        {
            this.SetRankNumInit(this.scoreRankNums_);
            this.SetRankNumInit(this.comboRankNums_);
            this.SetRankNumInit(this.mirrorRankNums_);
            this.SetRankNumInit(this.clearRankNums_);
        }

        /// <summary>
        /// Sets isClear to 2 on the first clearCount animators; animes must hold at least that many
        /// entries.
        /// </summary>
        private void SetClearAnimation(List<Animator> animes, int clearCount)
        {
            for (int i = 0; i < clearCount; i++)
            {
                animes[i].SetInteger("isClear", 2);
            }
        }

        /// <summary>
        /// Scans the player's regular, daily, special and soul-event stage lists for stages of this
        /// song. In the first two lists, master difficulty 1 to 3 marks the three-difficulty group
        /// as present and 4 marks the expert group. Any match in the last two lists marks both
        /// groups. Groups left unmarked are hidden; the flags are only ever set to true.
        /// </summary>
        private void SetDifficulty()
        {
            PlayerStageInfo info = new PlayerStageInfo();
            PlayerStageInfo info2 = new PlayerStageInfo();
            foreach (PlayerStageInfo info3 in DataManager.PlayerData.StageList)
            {
                if (info3.MasterStage.Music_id == this.targetMusicSet.music_id)
                {
                    info = info3;
                    if ((info.MasterStage.Difficulty >= 1) && (info.MasterStage.Difficulty <= 3))
                    {
                        this.isDifficuly_ = true;
                    }
                    else if (info.MasterStage.Difficulty == 4)
                    {
                        this.isExpertDifficuly_ = true;
                    }
                }
            }
            foreach (PlayerStageInfo info4 in DataManager.PlayerData.DailyStageList)
            {
                if (info4.MasterStage.Music_id == this.targetMusicSet.music_id)
                {
                    info2 = info4;
                    if ((info2.MasterStage.Difficulty >= 1) && (info2.MasterStage.Difficulty <= 3))
                    {
                        this.isDifficuly_ = true;
                    }
                    else if (info2.MasterStage.Difficulty == 4)
                    {
                        this.isExpertDifficuly_ = true;
                    }
                }
            }
            foreach (PlayerStageInfo info5 in DataManager.PlayerData.SpecialStageList)
            {
                if (info5.MasterStage.Music_id == this.targetMusicSet.music_id)
                {
                    this.isDifficuly_ = true;
                    this.isExpertDifficuly_ = true;
                }
            }
            foreach (PlayerStageInfo info6 in DataManager.PlayerData.SoulEventStageList)
            {
                if (info6.MasterStage.Music_id == this.targetMusicSet.music_id)
                {
                    this.isDifficuly_ = true;
                    this.isExpertDifficuly_ = true;
                }
            }
            if (!this.isDifficuly_)
            {
                this.threeDiffAllClearObj_.SetActive(false);
                this.threeDiffParentObj_.SetActive(false);
            }
            if (!this.isExpertDifficuly_)
            {
                this.expertClearObj_.gameObject.SetActive(false);
                this.expertDiffRewardPanelObj_.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// A count of zero or less leaves the button enabled and sets isClear to 0; any clear
        /// disables the button and sets isClear to 2.
        /// </summary>
        private void SetDifficultyClear(int clearCount, Animator clearAnime, UIButton difficuty)
        {
            if (clearCount <= 0)
            {
                clearAnime.SetInteger("isClear", 0);
            }
            else
            {
                difficuty.isEnabled = false;
                clearAnime.SetInteger("isClear", 2);
            }
        }

        /// <summary>
        /// White when targetFullFullCount is above 0, grey otherwise.
        /// </summary>
        private void SetFullFullIcon()
        {
            this.fullFullObj_.defaultColor = Color.grey;
            if (this.targetDifficulty.targetFullFullCount > 0)
            {
                this.fullFullObj_.defaultColor = Color.white;
            }
            else
            {
                this.fullFullObj_.defaultColor = Color.grey;
            }
        }

        /// <summary>
        /// Maps a value to a gauge x-scale by linear interpolation between the goal of the rank
        /// already reached and the next goal. targetRank counts reached ranks. The lower bound is
        /// goal targetRank-1 at its point (0 at 0 for rank 0) and the upper bound is goal
        /// targetRank at its point. The top rank, 5 for score and 4 otherwise, returns 1, and
        /// results above 1 are clamped to 1.
        /// </summary>
        private float SetGaugeScale(GameObject guage, Type type, int high, int targetRank, int[] target)
        {
            float num = 0f;
            float num2 = 0f;
            float num3 = 0f;
            float num4 = 0f;
            float num5 = 0f;
            float num6 = 0f;
            if (type == Type.SCORE)
            {
                if (targetRank == 5)
                {
                    num3 = 1f;
                }
                else
                {
                    if (targetRank != 0)
                    {
                        num5 = target[targetRank - 1];
                        num6 = this.scoreRankPoint[targetRank - 1];
                    }
                    // Score example with targetRank 2, goals[1] 2000, goals[2] 4000 and high 3000:
                    // 1000/2000*(0.51-0.29)+0.29 = 0.40. With rank 0, a first goal of 1000 and
                    // high 500: 0.5*0.065 = 0.0325.
                    num = high - num5;
                    num2 = this.scoreRankPoint[targetRank] - num6;
                    num4 = target[targetRank] - num5;
                    num3 = ((num / num4) * num2) + num6;
                }
            }
            else if (targetRank == 4)
            {
                num3 = 1f;
            }
            else
            {
                if (targetRank != 0)
                {
                    num5 = target[targetRank - 1];
                    num6 = this.rankPoint[targetRank - 1];
                }
                num = high - num5;
                num4 = target[targetRank] - num5;
                num2 = this.rankPoint[targetRank] - num6;
                num3 = ((num / num4) * num2) + num6;
            }
            if (num3 >= 1f)
            {
                num3 = 1f;
            }
            return num3;
        }

        /// <summary>
        /// A value of zero or less collapses the gauge and marks it done without starting a
        /// coroutine. In non-animated mode the final scale is set directly. In animated mode the
        /// gauge starts at the scale of the pre-play value and rank, and badges already reached at
        /// that scale are lit silently. A coroutine then grows the gauge to the new scale, and its
        /// handle is kept for OnSkipButton.
        /// </summary>
        private void SetGaugeAnimation(GameObject gauge, Type type, int high, int targetRank, int[] target)
        {
            int num = high;
            if (num > 0)
            {
                if (!this.isAnimation_)
                {
                    float f = this.SetGaugeScale(gauge, type, num, targetRank, target);
                    gauge.transform.localScale = new Vector3(f, 1f, 1f);
                }
                else
                {
                    int num2;
                    Vector3 localScale;
                    // lastHighNums_ and lastRanks_ are indexed by Type, matching the order in
                    // which SetLastParameters added them.
                    float num6 = this.SetGaugeScale(gauge, type, this.lastHighNums_[(int) type], this.lastRanks_[(int) type], target);
                    gauge.transform.localScale = new Vector3(num6, 1f, 1f);
                    Type type2 = type;
                    if (type2 == Type.SCORE)
                    {
                        for (num2 = 0; num2 < 5; num2++)
                        {
                            localScale = this.scoreGauge_.transform.localScale;
                            if ((localScale.x >= this.scoreRankPoint[num2]) && (targetRank >= (num2 + 1)))
                            {
                                this.SetRankClearAnimation(num2 + 1, this.scoreRankClears_);
                                // isAnime is false, so badges earned before this play turn white
                                // without the badge sound.
                                this.SetRankButton(this.scoreRankButtons_, num2 + 1, false);
                            }
                        }
                    }
                    else
                    {
                        int num3;
                        // Each of the three loops runs for every non-score type but acts only when
                        // type matches its own gauge.
                        for (num3 = 0; num3 < 4; num3++)
                        {
                            localScale = this.comboGauge_.transform.localScale;
                            if ((type == Type.COMBO) && (localScale.x >= this.rankPoint[num3]) && (targetRank >= (num3 + 1)))
                            {
                                this.SetRankClearAnimation(num3 + 1, this.comboRankClears_);
                                this.SetRankButton(this.comboRankButtons_, num3 + 1, false);
                            }
                        }
                        for (num3 = 0; num3 < 4; num3++)
                        {
                            localScale = this.mirrorGauge_.transform.localScale;
                            if ((type == Type.MIRROR) && (localScale.x >= this.rankPoint[num3]) && (targetRank >= (num3 + 1)))
                            {
                                this.SetRankClearAnimation(num3 + 1, this.mirrorRankClears_);
                                this.SetRankButton(this.mirrorRankButtons_, num3 + 1, false);
                            }
                        }
                        for (num3 = 0; num3 < 4; num3++)
                        {
                            localScale = this.clearGauge_.transform.localScale;
                            if ((type == Type.CLEAR) && (localScale.x >= this.rankPoint[num3]) && (targetRank >= (num3 + 1)))
                            {
                                this.SetRankClearAnimation(num3 + 1, this.clearRankClears_);
                                this.SetRankButton(this.clearRankButtons_, num3 + 1, false);
                            }
                        }
                    }
                    float f = this.SetGaugeScale(gauge, type, num, targetRank, target);
                    type2 = type;
                    if (type2 == Type.SCORE)
                    {
                        this.scoreGaugeCoroutine = base.StartCoroutine(this.ScoreGaugeAnimation(f, targetRank));
                    }
                    else if (type2 == Type.COMBO)
                    {
                        this.comboGaugeCoroutine = base.StartCoroutine(this.ComboGaugeAnimation(f, targetRank));
                    }
                    else if (type2 == Type.MIRROR)
                    {
                        this.mirrorGaugeCoroutine = base.StartCoroutine(this.MirrorGaugeAnimation(f, targetRank));
                    }
                    else if (type2 == Type.CLEAR)
                    {
                        this.clearGaugeCoroutine = base.StartCoroutine(this.ClearGaugeAnimation(f, targetRank));
                    }
                }
            }
            else
            {
                Type type3 = type;
                if (type3 == Type.SCORE)
                {
                    this.isScoreAnimation = true;
                }
                else if (type3 == Type.COMBO)
                {
                    this.isComboAnimation = true;
                }
                else if (type3 == Type.MIRROR)
                {
                    this.isMirrorAniamtaion = true;
                }
                else if (type3 == Type.CLEAR)
                {
                    this.isClearAnimation = true;
                }
                // A zero-length tween collapses the gauge to zero width; no completion check runs
                // from this branch.
                TweenScale.Begin(gauge, 0f, new Vector3(0f, 1f, 1f));
            }
        }

        /// <summary>
        /// Same per-frame stepping as ScoreGaugeAnimation, over the four points of rankPoint.
        /// </summary>
        private IEnumerator ComboGaugeAnimation(float gaugeScale, int targetRank)
        {
            float addScale = 0.01f;
            while (this.comboGauge_.transform.localScale.x < gaugeScale)
            {
                this.PlayGaugeSE();
                this.comboGauge_.transform.localScale = new Vector3(this.comboGauge_.transform.localScale.x + addScale, 1f, 1f);
                for (int num = 0; num < 4; num++)
                {
                    float num2 = this.rankPoint[num];
                    if ((this.comboGauge_.transform.localScale.x >= num2) && (targetRank >= (num + 1)))
                    {
                        this.SetRankClearAnimation(num + 1, this.comboRankClears_);
                        this.SetRankButton(this.comboRankButtons_, num + 1, true);
                    }
                }
                yield return null;
            }
            this.isComboAnimation = true;
            if (this.AllGaugeAnimationComplate())
            {
                this.OpenAchieveSSorFF_Popup();
            }
            // The full-full icon turns white once the gauge ends whenever targetFullFullCount is
            // above 0, as SkipAnimation sets it.
            this.SetFullFullIcon();
        }

        /// <summary>
        /// Mirror values were already normalised to a scale by SetGaugeScale, so the stepping
        /// matches the combo gauge.
        /// </summary>
        private IEnumerator MirrorGaugeAnimation(float gaugeScale, int targetRank)
        {
            float addScale = 0.01f;
            while (this.mirrorGauge_.transform.localScale.x < gaugeScale)
            {
                this.PlayGaugeSE();
                this.mirrorGauge_.transform.localScale = new Vector3(this.mirrorGauge_.transform.localScale.x + addScale, 1f, 1f);
                for (int num = 0; num < 4; num++)
                {
                    float num2 = this.rankPoint[num];
                    if ((this.mirrorGauge_.transform.localScale.x >= num2) && (targetRank >= (num + 1)))
                    {
                        this.SetRankClearAnimation(num + 1, this.mirrorRankClears_);
                        this.SetRankButton(this.mirrorRankButtons_, num + 1, true);
                    }
                }
                yield return null;
            }
            this.isMirrorAniamtaion = true;
            if (this.AllGaugeAnimationComplate())
            {
                this.OpenAchieveSSorFF_Popup();
            }
            this.SetFullFullIcon();
        }

        /// <summary>
        /// Unlike the combo and mirror coroutines, this one does not refresh the full-full icon
        /// when it ends.
        /// </summary>
        private IEnumerator ClearGaugeAnimation(float gaugeScale, int targetRank)
        {
            float addScale = 0.01f;
            while (this.clearGauge_.transform.localScale.x < gaugeScale)
            {
                this.PlayGaugeSE();
                this.clearGauge_.transform.localScale = new Vector3(this.clearGauge_.transform.localScale.x + addScale, 1f, 1f);
                for (int num = 0; num < 4; num++)
                {
                    float num2 = this.rankPoint[num];
                    if ((this.clearGauge_.transform.localScale.x >= num2) && (targetRank >= (num + 1)))
                    {
                        this.SetRankClearAnimation(num + 1, this.clearRankClears_);
                        this.SetRankButton(this.clearRankButtons_, num + 1, true);
                    }
                }
                yield return null;
            }
            this.isClearAnimation = true;
            if (this.AllGaugeAnimationComplate())
            {
                this.OpenAchieveSSorFF_Popup();
            }
        }

        /// <summary>
        /// Runs only in animated mode. The four entries follow Type order. The clear entry is
        /// clearCount - 1, the count before this play, so 3 clears now give 2. Each last rank comes
        /// from GetLastRank against the goal lists, so those lists must be filled first.
        /// </summary>
        private void SetLastParameters()
        {
            if (this.isAnimation_)
            {
                this.lastHighNums_.Add(DataManager.ResponseStageClose.LastHighScore);
                this.lastHighNums_.Add(DataManager.ResponseStageClose.LastHighCombo);
                this.lastHighNums_.Add(DataManager.ResponseStageClose.LastHighMirrorRate);
                this.lastHighNums_.Add(this.targetDifficulty.clearCount - 1);
                for (int i = 0; i < this.lastHighNums_.Count; i++)
                {
                    this.lastRanks_.Add(this.GetLastRank((Type) i, this.lastHighNums_[i]));
                }
            }
        }

        /// <summary>
        /// Looks through the master first-reward rows for this song with Difficulty 9 and Type 11.
        /// Rank 1 fills the normal label and Rank 2 the expert one. A later matching row overwrites
        /// an earlier one, and with no match the labels keep their current text.
        /// </summary>
        private void SetLuckStone()
        {
            foreach (MasterStageFirstReward reward in DataManager.MasterData.MasterStageFirstReward)
            {
                if (((reward.Music_id == this.targetMusicSet.music_id) && (reward.Difficulty == 9)) && (reward.Type == 11))
                {
                    if (reward.Rank == 1)
                    {
                        this.nomarlLuckStoneLabel_.text = reward.Count.ToString();
                    }
                    else if (reward.Rank == 2)
                    {
                        this.expertLuckStoneLabel_.text = reward.Count.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Every branch shows the same label, the top goal (index 4 for score, 3 otherwise, mirror
        /// as a percentage). target decides only how many badge buttons turn white, and 0 or any
        /// value outside 1 to 5 whitens none.
        /// </summary>
        private void SetRankAndNum(List<UIButton> buttons, List<UILabel> nums, Type type, int target, int[] targets)
        {
            int num = target;
            switch (num)
            {
                case 5:
                    this.SetRankIconAndNum(buttons, nums, Rank.RANK_SS, type, targets);
                    break;

                case 4:
                    this.SetRankIconAndNum(buttons, nums, Rank.RANK_S, type, targets);
                    break;

                case 3:
                    this.SetRankIconAndNum(buttons, nums, Rank.RANK_A, type, targets);
                    break;

                case 2:
                    this.SetRankIconAndNum(buttons, nums, Rank.RANK_B, type, targets);
                    break;

                case 1:
                    this.SetRankIconAndNum(buttons, nums, Rank.RANK_C, type, targets);
                    break;

                default:
                    if (type == Type.SCORE)
                    {
                        nums[4].text = targets[4].ToString();
                        nums[4].gameObject.SetActive(true);
                    }
                    else if (type == Type.MIRROR)
                    {
                        nums[3].text = string.Format("{0:0.##}%", ((float) targets[3]) / 100f);
                        nums[3].gameObject.SetActive(true);
                    }
                    else
                    {
                        nums[3].text = targets[3].ToString();
                        nums[3].gameObject.SetActive(true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Whitens the first rank buttons. The badge sound plays only when a button is still grey,
        /// the popup is animating and isAnime is true, so repeated per-frame calls do not replay
        /// it.
        /// </summary>
        private void SetRankButton(List<UIButton> buttons, int rank, bool isAnime)
        {
            for (int i = 0; i < rank; i++)
            {
                if (((buttons[i].defaultColor == Color.grey) && this.isAnimation_) && (isAnime != false))
                {
                    MainSoundManager.Instance_.PlaySE(SeConst.Badge, null);
                    buttons[i].defaultColor = Color.white;
                }
                else
                {
                    buttons[i].defaultColor = Color.white;
                }
            }
        }

        /// <summary>
        /// Targets 1 to 5 light that many animators; 0 or any other value does nothing.
        /// </summary>
        private void SetRankClearAnimation(int target, List<Animator> animes)
        {
            int num = target;
            switch (num)
            {
                case 5:
                    this.SetClearAnimation(animes, 5);
                    break;

                case 4:
                    this.SetClearAnimation(animes, 4);
                    break;

                case 3:
                    this.SetClearAnimation(animes, 3);
                    break;

                case 2:
                    this.SetClearAnimation(animes, 2);
                    break;

                case 1:
                    this.SetClearAnimation(animes, 1);
                    break;
            }
        }

        /// <summary>
        /// Replaces the list's contents with the first (int)rank goals of target.
        /// </summary>
        private void SetRankGoalNum(Rank rank, List<int> rankNum, int[] target)
        {
            rankNum.Clear();
            for (int i = 0; i < ((int) rank); i++)
            {
                rankNum.Add(target[i]);
            }
        }

        /// <summary>
        /// targetTypeRank is the full goal array; only its top entry is shown, after (int)rank
        /// buttons are whitened silently.
        /// </summary>
        private void SetRankIconAndNum(List<UIButton> buttons, List<UILabel> nums, Rank rank, Type type, int[] targetTypeRank)
        {
            int num;
            this.SetRankButton(buttons, (int) rank, false);
            if (type == Type.SCORE)
            {
                num = 4;
                nums[num].text = targetTypeRank[num].ToString();
                nums[num].gameObject.SetActive(true);
            }
            else if (type == Type.MIRROR)
            {
                num = 3;
                nums[num].text = string.Format("{0:0.##}%", ((float) targetTypeRank[num]) / 100f);
                nums[num].gameObject.SetActive(true);
            }
            else
            {
                num = 3;
                nums[num].text = targetTypeRank[num].ToString();
                nums[num].gameObject.SetActive(true);
            }
        }

        private void SetRankIconInit(List<UIButton> buttons)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                buttons[i].defaultColor = Color.grey;
            }
        }

        private void SetRankNumInit(List<UILabel> nums)
        {
            for (int i = 0; i < nums.Count; i++)
            {
                nums[i].text = string.Empty;
                nums[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Marks all gauges done and opens the close gate before SetAllGaugeAnimation runs, so
        /// nothing is left pending. The full-full icon, final badges and top-goal labels are then
        /// applied at once. Both callers reach it with isAnimation_ false, so no coroutine starts.
        /// </summary>
        private void SkipAnimation()
        {
            this.isClose_ = true;
            this.isComboAnimation = true;
            this.isScoreAnimation = true;
            this.isMirrorAniamtaion = true;
            this.isClearAnimation = true;
            this.SetFullFullIcon();
            this.SetAllGaugeAnimation();
            this.SetAllRankIconAndNum();
        }

        /// <summary>
        /// In animated mode the full-full icon starts grey; the combo or mirror coroutine, or a
        /// skip, turns it white later.
        /// </summary>
        private void StartAnimation(bool isAnimation)
        {
            if (isAnimation)
            {
                // 0.4 second delay; the string must match the method name exactly.
                base.Invoke("SetAllGaugeAnimation", 0.4f);
                this.fullFullObj_.defaultColor = Color.grey;
            }
            else
            {
                this.SkipAnimation();
            }
        }

        /// <summary>
        /// Before all gauges finish, the back key acts as skip, which is ignored while canSkip_ is
        /// false. Afterwards it runs every close-button click delegate once, and later presses do
        /// nothing.
        /// </summary>
        public override void TouchBackButtonOnHard()
        {
            if (!this.AllGaugeAnimationComplate())
            {
                this.OnSkipButton();
            }
            else
            {
                if (this.isPressBackKeyToNextDisplay_)
                {
                    return;
                }
                this.isPressBackKeyToNextDisplay_ = true;
                if (this.closeButton_.onClick != null)
                {
                    foreach (EventDelegate delegate2 in this.closeButton_.onClick)
                    {
                        delegate2.Execute();
                    }
                }
            }
        }

        /// <summary>
        /// The isClear values written in this class, 0 and 2, equal NotClear and BeforeClear.
        /// </summary>
        private enum ClearIconState
        {
            NotClear,
            NowClear,
            BeforeClear
        }

        /// <summary>
        /// Stored in goalCateGory_ and passed to the confirmation and achievement popups.
        /// </summary>
        public enum GoalCategory
        {
            All,
            Score,
            Combo,
            Clear,
            Mirror,
            FullFull
        }

        /// <summary>
        /// Cast to int, a value gives a goal count: RANK_S is 4 and RANK_SS is 5.
        /// </summary>
        private enum Rank
        {
            RANK_NONE,
            RANK_C,
            RANK_B,
            RANK_A,
            RANK_S,
            RANK_SS
        }

        /// <summary>
        /// Stored in rankState_ alongside GoalCategory for the popups.
        /// </summary>
        public enum RankState
        {
            FullFull,
            CRank,
            BRank,
            ARank,
            SRank,
            SSRank
        }

        /// <summary>
        /// Values 0 to 3 index lastHighNums_ and lastRanks_, so this order must match
        /// SetLastParameters.
        /// </summary>
        private enum Type
        {
            SCORE,
            COMBO,
            MIRROR,
            CLEAR
        }
    }
}
