/*
 * Drives the attendance login bonus popup. It looks up the campaign's day entries, builds one
 * reward cell per day, shows a randomly picked character with a name, a date range and marquee
 * speech, and then plays the reward sequence. InitData has to succeed before ResourceLoad,
 * OnAwakeEnd and the transitions run, because they read the master fields it fills.
 * OnActivateComplete marks past days and scales the dialog in, and only then allows skipping and
 * closing. Transition01 to Transition04 chain through InvokeAction and a coroutine that polls the
 * voice flags, while SkipToTransition04 jumps straight to the second speech.
 */
using Valdezo.CharacterInfo;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using DG.Tweening;
using DG.Tweening.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.LoginBonus
{

    public class AttendLoginBonusChildDisplay : LoginBonusChildDisplayBase
    {
        [SerializeField]
        private UIPanel parentPanel_;
        [SerializeField]
        private Transform dialogTweenTarget_;
        [SerializeField]
        private UITextureCacher girlTexture_;
        [SerializeField]
        private UILabel girlName_;
        [SerializeField]
        private UILabel girlRuby_;
        [SerializeField]
        private UILabel girlSubInfo_;
        [SerializeField]
        private UILabel firstDayLabel_;
        [SerializeField]
        private UILabel firstWeekDayLabel_;
        [SerializeField]
        private UILabel lastDayLabel_;
        [SerializeField]
        private UILabel lastWeekDayLabel_;
        /// <summary>
        /// Not serialized: FindComponent creates it from a Resources prefab, so every method that
        /// calls speakGirlMarquee_ depends on FindComponent having run.
        /// </summary>
        private Marquee speakGirlMarquee_;
        [SerializeField]
        private Transform speakGirlMarqueeParent_;
        [SerializeField]
        private UILabel rewardGotLabel_;
        /// <summary>
        /// Optional background lines for layouts of 13 to 16 days. OnAwakeStart hides all four, and
        /// OnAwakeEnd shows only the one that matches the day count.
        /// </summary>
        [SerializeField]
        private GameObject cell13backLine_;
        [SerializeField]
        private GameObject cell14backLine_;
        [SerializeField]
        private GameObject cell15backLine_;
        [SerializeField]
        private GameObject cell16backLine_;
        [SerializeField]
        private AttendLoginBonusRewardCell cellPrefab_;
        [SerializeField]
        private Transform cellsParent_;
        [SerializeField]
        private UIWorldInput closeWidgetInput_;

        /// <summary>
        /// The campaign's day entries sorted by Day ascending. Its Count also selects the cell
        /// positions, the back line and the marquee size.
        /// </summary>
        private List<MasterLoginbonusAttend> sortedMasterList_;
        private MasterLoginbonusAttend todayMasterLoginbonusAttend_;
        private MasterLoginbonusAttendChara todayMasterLoginbonusAttendChara_;
        private MasterCharacter todayMasterCharacter_;
        private MasterLoginbonusAttendManage masterManage_;
        private List<AttendLoginBonusRewardCell> mainCellList_;
        /// <summary>
        /// The cell whose Day equals LoginBonusInfo_.CaseParam. It gets the get-item animation,
        /// while earlier days get the have-got animation.
        /// </summary>
        private AttendLoginBonusRewardCell todayGetCell_;
        /// <summary>
        /// Set only when the open tween has finished and cleared again when closing starts, so the
        /// close input does nothing while the dialog is scaling in or out.
        /// </summary>
        private bool isCloseButtonPermit = false;
        private UISprite backGround_;

        /// <summary>
        /// Set by the Bonus1 voice-complete callback. The marquee scroll-out callback reads it so
        /// that the second flag is set only once the voice has ended.
        /// </summary>
        private bool isBonus01VoiceComplete;
        private bool isStartSpeakGirlBonus01Complete;
        /// <summary>
        /// Holds the waiting coroutine that Transition03 started, so that Transition04 can stop it
        /// when the skip path gets there first.
        /// </summary>
        private IEnumerator waitVoiceCompleteMethod;

        /// <summary>
        /// SetGirl also uses this key for the character texture, so the girl image and the reward
        /// images share one container.
        /// </summary>
        public override string TextureCacherContainerKey_
        {
            get
            {
                return "AttendLoginBonusChildDisplay";
            }
        }

        public override void InitParentPanel(UIPanel parentPanel)
        {
            Utility.Utility.SetPanelAnchor(parentPanel_, parentPanel, 0, 0, 0, 0);
        }

        /// <summary>
        /// Builds the speech marquee from a Resources prefab, parents it here at unit scale and
        /// zero position, and anchors the BackGround sprite to CachedParentPanel_ with offsets of
        /// -30/30.
        /// </summary>
        public override void FindComponent()
        {
            speakGirlMarquee_ = Instantiate<Marquee>(Resources.Load<Marquee>("Prefab/Common/UI/Marquee/Marquee"));
            speakGirlMarquee_.transform.parent = transform;
            speakGirlMarquee_.transform.localScale = Vector3.one;
            speakGirlMarquee_.transform.localPosition = Vector3.zero;
            backGround_ = this.FindChildComponent<UISprite>("BackGround", transform);
            Utility.Utility.SetWidgetAnchor(backGround_, CachedParentPanel_, -30, 30, -30, 30);
        }

        public override void OnAwakeStart()
        {
            SetActiveCellsOptionParts(13, false);
            SetActiveCellsOptionParts(14, false);
            SetActiveCellsOptionParts(15, false);
            SetActiveCellsOptionParts(16, false);
            if (speakGirlMarquee_ != null)
            {
                speakGirlMarquee_.setActivate(false);
            }

            rewardGotLabel_.cachedGameObject.SetActive(false);
        }

        /// <summary>
        /// Resolves the day entries, today's entry, the speaking character, its MasterCharacter and
        /// the manage row, in that order. Each lookup needs the one before it, and any missing
        /// piece logs a FatalError and returns false.
        /// </summary>
        public override bool InitData()
        {
            if (this.LoginBonusInfo_ == null)
            {
                LoginBonusLog.FatalError("AttendLogbo: LoginBonusInfo_ is null.");
                return false;
            }
            sortedMasterList_ = FindData.GetMasterLoginbonusAttendList(this.LoginBonusInfo_.CaseId);
            if (sortedMasterList_ == null ||
                sortedMasterList_.Count <= 0)
            {
                LoginBonusLog.FatalError(
                    "AttendLogbo: sortedMasterList_ is null or empty.",
                    LoginBonusLog.ToLoginbonusExLog(this.LoginBonusInfo_));
                return false;
            }
            // Ascending by Day, so list index i matches the i-th cell position that ResourceLoad
            // sorts by Count_.
            sortedMasterList_.Sort((a, b) => (a.Day - b.Day));
            for (int masterAttendIndex = 0; masterAttendIndex < sortedMasterList_.Count; ++masterAttendIndex)
            {
                // Today is the entry whose Day equals CaseParam; for example, CaseParam 3 over
                // days 1 to 14 picks the third entry. If no Day matches, the field stays null and
                // the check below fails.
                if (sortedMasterList_[masterAttendIndex].Day == this.LoginBonusInfo_.CaseParam)
                {
                    todayMasterLoginbonusAttend_ = sortedMasterList_[masterAttendIndex];
                    break;
                }
            }
            if (todayMasterLoginbonusAttend_ == null)
            {
                LoginBonusLog.FatalError(
                    "AttendLogbo: todayMasterLoginbonusAttend_ is null.",
                    LoginBonusLog.ToLoginbonusExLog(this.LoginBonusInfo_));
                return false;
            }
            todayMasterLoginbonusAttendChara_ =
                GetRandomMasterAttendCharaByDay(todayMasterLoginbonusAttend_);
            if (todayMasterLoginbonusAttendChara_ == null)
            {
                LoginBonusLog.FatalError(
                    "AttendLogbo: todayMasterLoginbonusAttendChara_ is null.",
                    LoginBonusLog.ToLoginbonusExLog(this.LoginBonusInfo_));
                return false;
            }
            todayMasterCharacter_ = FindData.GetMasterCharacter(todayMasterLoginbonusAttendChara_.Character_id);
            if (todayMasterCharacter_ == null)
            {
                LoginBonusLog.FatalError(
                    "AttendLogbo: todayMasterCharacter_ is null.",
                    LoginBonusLog.ToLoginbonusExLog(this.LoginBonusInfo_));
                return false;
            }
            masterManage_ = FindData.GetMasterLoginbonusAttendManage(todayMasterLoginbonusAttend_.Loginbonus_attend_id);
            if (masterManage_ == null)
            {
                LoginBonusLog.FatalError(
                    "AttendLogbo: masterManage_ is null.",
                    LoginBonusLog.ToLoginbonusExLog(this.LoginBonusInfo_));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Positions come from AttendRewardCellDic keyed by the number of days, so a 14-day
        /// campaign needs key 14. A day count with no key calls failed and stops before any cell is
        /// made.
        /// </summary>
        public override IEnumerator ResourceLoad(Action failed)
        {
            Dictionary<int, List<RewardCellTransform>> attendRewardCellDic = LoginBonusRewardCellPositionConst.AttendRewardCellDic_;
            if (!attendRewardCellDic.ContainsKey(sortedMasterList_.Count))
            {
                failed();
                LoginBonusLog.FatalError(
                    "AttendLogbo: attendRewardCellDic is not found. (sortedMasterList_.Count :" + sortedMasterList_.Count + ")",
                    LoginBonusLog.ToLoginbonusExLog(this.LoginBonusInfo_));
                yield break;
            }
            List<RewardCellTransform> mainRewardCellTransformList =
                attendRewardCellDic[sortedMasterList_.Count].CloneList(false);
            // Sorted by Count_ ascending, so the first day in Day order is placed at the position
            // with the lowest Count_.
            mainRewardCellTransformList.Sort((a, b) => (a.Count_ - b.Count_));
            mainCellList_ = new List<AttendLoginBonusRewardCell>();
            for (int masterAttendIndex = 0; masterAttendIndex < sortedMasterList_.Count; ++masterAttendIndex)
            {
                // When the position list is shorter than the day list, the days without a position
                // get no cell and are left out of mainCellList_.
                if (masterAttendIndex < 0 ||
                    mainRewardCellTransformList.Count <= masterAttendIndex)
                {
                    continue;
                }
                RewardCellTransform rewardCellTransform =
                    mainRewardCellTransformList[masterAttendIndex];
                AttendLoginBonusRewardCell cell =
                    Instantiate(cellPrefab_, Vector3.zero, Quaternion.identity) as AttendLoginBonusRewardCell;
                cell.transform.parent = cellsParent_;
                cell.transform.localPosition = rewardCellTransform.Position_;
                cell.transform.localScale = rewardCellTransform.Scale_;
                cell.InitializeData(sortedMasterList_[masterAttendIndex], this);
                mainCellList_.Add(cell);
                if (this.LoginBonusInfo_.CaseParam == sortedMasterList_[masterAttendIndex].Day)
                {
                    todayGetCell_ = cell;
                }
            }
            // Failing here also stops the sequence, since Transition02 and SkipToTransition04 both
            // mark today's reward through todayGetCell_.
            if (todayGetCell_ == null)
            {
                failed();
                LoginBonusLog.FatalError(
                    "AttendLogbo: todayGetCell_ is not found.",
                    LoginBonusLog.ToLoginbonusExLog(this.LoginBonusInfo_));
                yield break;
            }
        }

        public override void OnAwakeEnd()
        {
            // Shows the back line only for 13 to 16 days. Other counts match no case in
            // SetActiveCellsOptionParts, so nothing is shown.
            SetActiveCellsOptionParts(sortedMasterList_.Count, true);
            SetGirl(todayMasterLoginbonusAttendChara_);
            SetNameInfoLabel(todayMasterCharacter_);
            SetDate(masterManage_);
            InitMarquee(todayMasterLoginbonusAttendChara_, sortedMasterList_.Count);
        }

        public override void ExecStarted()
        {
            closeWidgetInput_.OnClick = new EventDelegate(CloseButtonDelegateMethod);
        }

        public override IEnumerator OnActivateStart()
        {
            yield break;
        }

        /// <summary>
        /// Days before CaseParam play the have-got animation. Today's cell is left as it is until
        /// SetGetTodayRewardItem runs.
        /// </summary>
        public override IEnumerator OnActivateComplete()
        {
            if (this.LoginBonusInfo_ == null ||
                mainCellList_ == null)
            {
                yield break;
            }
            foreach (AttendLoginBonusRewardCell cell in mainCellList_)
            {
                if (cell == null)
                {
                    continue;
                }
                if (this.LoginBonusInfo_.CaseParam > cell.MasterLoginbonusAttend_.Day)
                {
                    cell.SetHaveGotItem();
                }
            }
            // isNext is 0 while the dialog opens, 1 after it has opened and 2 on the skip path.
            AnimatorController_.Animater_.SetInteger("isNext", 0);
            AnimatorController_.Animater_.Play("NormalBonusIconAnim_Pouse");
            // The open tween's callback is the first point where Modal_ is armed with
            // SkipToTransition04 and closing is allowed, so input during the scale-in has no
            // effect.
            SetActiveDialog(
                dialogTweenTarget_, true,
                () =>
                {
                    AnimatorController_.Animater_.SetInteger("isNext", 1);
                    Modal_.Activate(SkipToTransition04, 0.5f);
                    isCloseButtonPermit = true;
                });
            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        private void SetGirl(MasterLoginbonusAttendChara master)
        {
            if (master == null)
            {
                return;
            }
            // The texture key is Character_id padded to three digits, for example 7 becomes "007",
            // with "0" as the second argument.
            girlTexture_.ContainerKey_ = TextureCacherContainerKey_;
            girlTexture_.LoadTexture(
                string.Format("{0:000}", master.Character_id),
                "0");
        }

        private void SetNameInfoLabel(MasterCharacter masterCharacter)
        {
            if (masterCharacter == null)
            {
                return;
            }
            CharacterInfoDictionary characterInfDic = new CharacterInfoDictionary();
            girlName_.text = masterCharacter.Character_name;
            girlRuby_.text = string.Empty;
            string grade = characterInfDic.GetCharacterGrade(masterCharacter.Character_grade_id);
            // The grade and a space come before the short catch copy only when a grade string
            // exists; with an empty grade the label is just the catch copy.
            girlSubInfo_.text = grade + ((!string.IsNullOrEmpty(grade)) ? " " : string.Empty)
                                + masterCharacter.Catch_copy_short;
        }

        /// <summary>
        /// Dates are written as month and day with the 月 and 日 suffixes, for example "3月5日".
        /// Weekdays use a localization key built from the DayOfWeek number, where Sunday is 0, so
        /// Sunday gives "LoginBonus_WeekDay_0".
        /// </summary>
        private void SetDate(MasterLoginbonusAttendManage masterManage)
        {
            if (masterManage == null)
            {
                return;
            }
            // 開始日付数字
            firstDayLabel_.text =
                    string.Format("{0}月{1}日", masterManage.Start_date.Month, masterManage.Start_date.Day);
            // 終了日付数字
            lastDayLabel_.text =
                    string.Format("{0}月{1}日", masterManage.End_date.Month, masterManage.End_date.Day);
            // 開始日曜日
            firstWeekDayLabel_.text =
                Localization.Get(string.Format("LoginBonus_WeekDay_{0}", (int)masterManage.Start_date.DayOfWeek));
            // 終了日曜日
            lastWeekDayLabel_.text =
                Localization.Get(string.Format("LoginBonus_WeekDay_{0}", (int)masterManage.End_date.DayOfWeek));
        }

        /// <summary>
        /// The character does not depend on the day entry, which is only null-checked. Players with
        /// a LoginAccumCount of 10 or less draw from the three-id pool, and the rest draw from the
        /// seven-id pool. Random.Range with int bounds excludes the maximum, so every index stays
        /// in range.
        /// </summary>
        private MasterLoginbonusAttendChara GetRandomMasterAttendCharaByDay(MasterLoginbonusAttend master)
        {
            if (master == null)
            {
                return null;
            }
            int[] dialogCharacterList;
            if (DataManager.PlayerData.PlayerInfo.LoginAccumCount <= 10)
            {
                dialogCharacterList = new int[] { 74, 70, 71 };
            }
            else
            {
                dialogCharacterList = new int[] { 74, 70, 71, 30, 31, 29, 14 };
            }
            List<MasterLoginbonusAttendChara> masterAttendCharaList =
                FindData.GetMasterLoginbonusAttendCharaList(dialogCharacterList[UnityEngine.Random.Range(0, dialogCharacterList.Length)]);
            if (masterAttendCharaList == null ||
                masterAttendCharaList.Count <= 0)
            {
                return null;
            }
            // A second random pick chooses one row among that character's attend rows.
            return masterAttendCharaList[UnityEngine.Random.Range(0, masterAttendCharaList.Count)];
        }

        /// <summary>
        /// The close sound plays on every click, even when ClosePopupProgress ignores the click
        /// because closing is not permitted.
        /// </summary>
        private void CloseButtonDelegateMethod()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            ClosePopupProgress();
        }

        private void ClosePopupProgress()
        {
            if (isCloseButtonPermit)
            {
                // The flag is cleared first so that repeated clicks during the shrink tween cannot
                // start a second close or call Finished twice.
                isCloseButtonPermit = false;
                Modal_.Activate(null, 0.0f);
                CancelInvokeAction();
                SetActiveDialog(
                    dialogTweenTarget_, false,
                    () =>
                    {
                        Finished();
                    });
            }
        }

        /// <summary>
        /// DOKill stops any tween already running on the target so that an open and a close cannot
        /// run at the same time. The scale then jumps to its start value and eases over 0.5 seconds
        /// with OutBack, and the callback runs when the tween ends.
        /// </summary>
        private void SetActiveDialog(Transform target, bool isActive, TweenCallback callback)
        {
            target.DOKill();
            Vector3 startScale, endScale;
            if (isActive)
            {
                startScale = Vector3.zero;
                endScale = Vector3.one;
            }
            else
            {
                startScale = Vector3.one;
                endScale = Vector3.zero;
            }
            target.localScale = startScale;
            target.
                DOScale(endScale, 0.5f).
                SetEase(Ease.OutBack).
                OnComplete(callback);
        }

        /// <summary>
        /// Starts the Bonus1 speech. isStartSpeakGirlBonus01Complete becomes true only when a
        /// marquee scroll-out is reported after the voice has finished. With no character,
        /// StartSpeakGirlBonus01 calls the voice callback before the scroll-out, so both flags are
        /// set at once.
        /// </summary>
        public void Transition01()
        {
            CancelInvokeAction();
            StartSpeakGirlBonus01(
                todayMasterLoginbonusAttendChara_,
                () => { isBonus01VoiceComplete = true; },
                (count) =>
                {
                    if (isBonus01VoiceComplete)
                    {
                        isStartSpeakGirlBonus01Complete = true;
                    }
                });
            InvokeAction(Transition02, 0.5f);
        }

        /// <summary>
        /// When today's cell exists, its get animation plays and Transition03 is handed to
        /// InvokeAction with 2.0f. Otherwise Transition03 runs at once. The reward label is shown
        /// in both cases.
        /// </summary>
        private void Transition02()
        {
            CancelInvokeAction();
            if (SetGetTodayRewardItem())
            {
                InvokeAction(Transition03, 2.0f);
            }
            else
            {
                Transition03();
            }
            SetSendGiftMessageLabel();
        }

        /// <summary>
        /// Polls once per frame until the Bonus1 speech flag is set, then runs the callback.
        /// </summary>
        private IEnumerator IWaitStartSpeakGirlBonus01Complete(Action complete)
        {
            while (!isStartSpeakGirlBonus01Complete)
            {
                yield return null;
            }
            Utility.Utility.ExecuteAction(complete);
        }

        private void Transition03()
        {
            CancelInvokeAction();

            // If the Bonus1 speech is still running, Transition04 waits in a coroutine until it
            // ends; otherwise it runs right away.
            if (!isStartSpeakGirlBonus01Complete)
            {
                waitVoiceCompleteMethod = IWaitStartSpeakGirlBonus01Complete(
                    () =>
                    {
                        Transition04();
                        waitVoiceCompleteMethod = null;
                    });
                StartCoroutine(waitVoiceCompleteMethod);
            }
            else
            {
                Transition04();
            }
        }

        /// <summary>
        /// Reached through Modal_ after the dialog has opened. It does the work of Transition02 and
        /// goes straight to the Bonus2 speech without waiting for Bonus1.
        /// </summary>
        private void SkipToTransition04()
        {
            CancelInvokeAction();
            Modal_.Activate(null, 0.0f);
            AnimatorController_.Animater_.SetInteger("isNext", 2);
            SetGetTodayRewardItem();
            SetSendGiftMessageLabel();
            Transition04();
        }

        private void Transition04()
        {
            CancelInvokeAction();
            Modal_.Activate(null, 0.0f);
            // Stops a pending wait so that its callback cannot call Transition04 a second time
            // after the skip path has already run it.
            if (waitVoiceCompleteMethod != null)
            {
                StopCoroutine(waitVoiceCompleteMethod);
            }
            // Both callbacks are empty because nothing follows the Bonus2 speech in this sequence.
            StartSpeakGirlBonus02(
                todayMasterLoginbonusAttendChara_,
                () => { },
                (count) => { });
        }

        /// <summary>
        /// Returns false only when no cell matched today. Transition02 uses that result to skip the
        /// 2.0f wait.
        /// </summary>
        private bool SetGetTodayRewardItem()
        {
            if (todayGetCell_ != null)
            {
                todayGetCell_.SetGetItem();
                return true;
            }
            return false;
        }

        private void SetSendGiftMessageLabel()
        {
            rewardGotLabel_.cachedGameObject.SetActive(true);
            if (todayMasterLoginbonusAttend_ != null)
            {
                // The label format is filled with the display name of the reward's gift type and
                // the count of today's entry.
                GiftItemType giftItem = GiftItemTypeConverter.ConvertGiftItemTypeFromInt(todayMasterLoginbonusAttend_.Type);
                rewardGotLabel_.text =
                    string.Format(Localization.Get("LoginBonus_All_GotReward"),
                        GiftItemTypeConverter.ConvertNameFromGiftItemType(giftItem),
                        todayMasterLoginbonusAttend_.Count);
            }
            else
            {
                rewardGotLabel_.text = string.Empty;
            }
        }

        /// <summary>
        /// Returns true only for 13 to 16, the counts that have a back line. Any other count
        /// changes nothing and returns false.
        /// </summary>
        private bool SetActiveCellsOptionParts(int sellMaxNum, bool isSetActive)
        {
            List<GameObject> partsObject = new List<GameObject>();
            switch (sellMaxNum)
            {
                case 13:
                    partsObject.Add(cell13backLine_);
                    break;
                case 14:
                    partsObject.Add(cell14backLine_);
                    break;
                case 15:
                    partsObject.Add(cell15backLine_);
                    break;
                case 16:
                    partsObject.Add(cell16backLine_);
                    break;
            }

            if (partsObject != null &&
                partsObject.Count > 0)
            {
                foreach (GameObject obj in partsObject)
                {
                    if (obj == null)
                    {
                        continue;
                    }
                    obj.SetActive(isSetActive);
                }
                return true;
            }
            return false;
        }

        private void InitMarquee(MasterLoginbonusAttendChara master, int sellMaxNum)
        {
            // Falls back to a single empty line when there is no character or no Bonus1 speech.
            string[] speach = new string[] { string.Empty };
            if (master != null &&
                !string.IsNullOrEmpty(master.Bonus1_speech))
            {
                speach = new string[] { master.Bonus1_speech };
            }
            // Kept hidden here; StartSpeakGirlBonus01 fades the marquee in and activates it.
            speakGirlMarquee_.setActivate(false);
            float m_width;
            float y_hosei;

            // 14 days and every count without its own case share 600/475, while 15 days use
            // 500/376 and 16 days use 400/277.
            switch (sellMaxNum)
            {
                case 14:
                    m_width = 600;
                    y_hosei = 475;

                    break;
                case 15:
                    m_width = 500;
                    y_hosei = 376;

                    break;
                case 16:
                    m_width = 400;
                    y_hosei = 277;

                    break;
                default:
                    m_width = 600;
                    y_hosei = 475;

                    break;
            }

            speakGirlMarquee_.setMarqueeText(
                speach,
                new Vector4(0, 810f, m_width, 106),
                new Vector3(0.75f, 0f, 0.6f),
                18f,
                y_hosei,
                Marquee.textType.Marquee,
                Marquee.textAline.Left,
                Marquee.actionType.FadeIn,
                15,
                10,
                34);
        }

        /// <summary>
        /// The voice name is taken from Bonus1_voice_file without its folder and extension, so
        /// "a/b.ogg" becomes "b". When the name is empty the voice callback fires at once. With no
        /// character both callbacks fire in order, voice first and then scroll-out with 1.
        /// </summary>
        private void StartSpeakGirlBonus01(
            MasterLoginbonusAttendChara masterChara,
            Action voiceCompleteAction,
            Marquee.marqueeScrollOutDelegate marqueeScrollOutDelegate)
        {
            if (masterChara != null)
            {
                string voiceFileName = masterChara.Bonus1_voice_file;
                voiceFileName = System.IO.Path.GetFileNameWithoutExtension(voiceFileName);
                speakGirlMarquee_.fadeInRequest(0.5f);
                speakGirlMarquee_.setActivate(true);
                speakGirlMarquee_.setMarqueeScrollOutDelegate(marqueeScrollOutDelegate);
                if (!string.IsNullOrEmpty(voiceFileName))
                {
                    MainSoundManager.Instance_.StopVoice();
                    MainSoundManager.Instance_.PlayVoice(
                        voiceFileName,
                        () =>
                        {
                            voiceCompleteAction();
                        });
                }
                else
                {
                    voiceCompleteAction();
                }
            }
            else
            {
                voiceCompleteAction();
                marqueeScrollOutDelegate(1);
            }
        }

        /// <summary>
        /// Unlike Bonus1, this replaces the text of the marquee already showing instead of fading
        /// it in again, and uses Bonus2_speech and Bonus2_voice_file.
        /// </summary>
        private void StartSpeakGirlBonus02(
            MasterLoginbonusAttendChara masterChara,
            Action voiceCompleteAction,
            Marquee.marqueeScrollOutDelegate marqueeScrollOutDelegate)
        {
            if (masterChara != null)
            {
                string voiceFileName = masterChara.Bonus2_voice_file;
                voiceFileName = System.IO.Path.GetFileNameWithoutExtension(voiceFileName);
                speakGirlMarquee_.resetMarqueeText(new string[] { masterChara.Bonus2_speech });
                speakGirlMarquee_.setMarqueeScrollOutDelegate(marqueeScrollOutDelegate);
                if (!string.IsNullOrEmpty(voiceFileName))
                {
                    MainSoundManager.Instance_.StopVoice();
                    MainSoundManager.Instance_.PlayVoice(
                        voiceFileName,
                        () =>
                        {
                            voiceCompleteAction();
                        });
                }
                else
                {
                    voiceCompleteAction();
                }
            }
            else
            {
                voiceCompleteAction();
                marqueeScrollOutDelegate(1);
            }
        }
    }
}
