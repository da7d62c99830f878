/*
 * Runs a campaign login bonus screen: it lays out one reward cell per master row, then plays a
 * timed sequence that highlights today's reward. InitData loads the rows for
 * LoginBonusInfo_.CaseId and sorts them by Day. It places the cells at positions looked up by row
 * count, and it finds today's row, today's cell and tomorrow's cell by comparing Day with
 * CaseParam. OnActivateComplete marks the past days and schedules Transition01, which starts the
 * avatar event script. The script's start callback drives Transition02 to Transition05; each step
 * is scheduled both through InvokeAction and through Modal_.Activate, and a flag lets it run only
 * once. TransitionEnd finishes only after the script has ended, and the close button can finish
 * the display earlier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Common;
using Valdezo.EventScript;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.LoginBonus
{
    public class ThirdAnnivLoginBonusChildDisplay : LoginBonusChildDisplayBase
    {
        [SerializeField]
        private UITextureCacher titleImage_;

        [SerializeField]
        private UITextureCacher onePointIcon_;

        [SerializeField]
        private UILabel avatarCatchCopyLabel_;

        [SerializeField]
        private UILabel avatarNameLabel_;

        [SerializeField]
        private UILabel avatarNameRubyLabel_;

        [SerializeField]
        private LoginBonusController.LabelOnSpriteObject rewardGotLabel_;

        [SerializeField]
        private ThirdAnnivLoginBonusRewardCell cellPrefab_;

        [SerializeField]
        private Transform cellsParent_;

        [SerializeField]
        private UIButton closeButton_;

        /// <summary>
        /// Cells in day order, built by InitData; OnActivateComplete walks this list, so InitData
        /// must run first.
        /// </summary>
        private List<ThirdAnnivLoginBonusRewardCell> mainCellList_;

        private Animator parentAnimator_;

        /// <summary>
        /// Row whose Day equals CaseParam. If no row matches it stays null: the title, icon and
        /// avatar labels are then left untouched, the background and BGM come back null, and
        /// Transition02 goes straight to TransitionEnd.
        /// </summary>
        private MasterLoginbonusCp currentMasterData_;

        private ThirdAnnivLoginBonusRewardCell todayRewardCell_;

        /// <summary>
        /// Cell whose Day is CaseParam + 1; it is null on the last day, so Transition04 ends the
        /// sequence there.
        /// </summary>
        private ThirdAnnivLoginBonusRewardCell tomorrowRewardCell_;

        /// <summary>
        /// Set by the first accepted close press, so later presses do nothing.
        /// </summary>
        private bool isExecCloseButtonDelegateMethod_;

        private bool isAvatarMotionStarted_;

        /// <summary>
        /// Set by the avatar script's end callback; TransitionEnd will not finish until this is
        /// true.
        /// </summary>
        private bool isAvatarMotionEnded_;

        /// <summary>
        /// Each isExecTransition flag lets its step run only once. Every step is scheduled twice,
        /// by timer and through Modal_, so the later of the two calls must return.
        /// </summary>
        private bool isExecTransition01_;

        private bool isExecTransition03_;

        private bool isExecTransition04_;

        private bool isExecTransition05_;

        private Animator ParentAnimator_
        {
            get
            {
                if (this.parentAnimator_ == null)
                {
                    this.parentAnimator_ = base.GetComponent<Animator>();
                }
                return this.parentAnimator_;
            }
        }

        public override string TextureCacherContainerKey_
        {
            get
            {
                return "Cp3rdAnnivLoginBonus";
            }
        }

        public override void ExecStarted()
        {
            EventDelegate.Set(this.closeButton_.onClick, new EventDelegate.Callback(this.CloseButtonDelegateMethod));
        }

        public override bool InitData()
        {
            // Hides the reward label before any check, so a failed init leaves the label hidden.
            this.SetActiveGotItemLabel(null);
            if (base.LoginBonusInfo_ == null)
            {
                Debug.Log.Error("loginBonusInfo is null.");
                return false;
            }
            List<MasterLoginbonusCp> masterLoginbonusCpList = FindData.GetMasterLoginbonusCpList(base.LoginBonusInfo_.CaseId);
            if (masterLoginbonusCpList == null || masterLoginbonusCpList.Count <= 0)
            {
                Debug.Log.Error("Not MasterData");
                return false;
            }
            // Sorts the rows ascending by Day, so cell order and slot order follow the day number.
            masterLoginbonusCpList.Sort((MasterLoginbonusCp a, MasterLoginbonusCp b) => a.Day - b.Day);
            Dictionary<int, List<RewardCellTransform>> genericCampaignRewardCellDic_ = LoginBonusRewardCellPositionConst.GenericCampaignRewardCellDic_;
            // Cell positions are keyed by the number of rows; for example, seven rows need an
            // entry for 7. Without one, init fails.
            if (!genericCampaignRewardCellDic_.ContainsKey(masterLoginbonusCpList.Count))
            {
                Debug.Log.Error("報酬セル数で位置保管配列を検索したが、見つからない");
                return false;
            }
            List<RewardCellTransform> list = genericCampaignRewardCellDic_[masterLoginbonusCpList.Count];
            list = Utility.Utility.CloneList<RewardCellTransform>(list, false);
            // Slots are sorted by Count_, so the i-th row by day goes to the i-th slot.
            list.Sort((RewardCellTransform a, RewardCellTransform b) => a.Count_ - b.Count_);
            this.mainCellList_ = new List<ThirdAnnivLoginBonusRewardCell>();
            for (int i = 0; i < masterLoginbonusCpList.Count; i++)
            {
                // Rows beyond the number of slots get no cell.
                if (i >= 0 && i < list.Count)
                {
                    RewardCellTransform rewardCellTransform = list[i];
                    ThirdAnnivLoginBonusRewardCell thirdAnnivLoginBonusRewardCell = UnityEngine.Object.Instantiate(this.cellPrefab_, Vector3.zero, Quaternion.identity) as ThirdAnnivLoginBonusRewardCell;
                    thirdAnnivLoginBonusRewardCell.transform.parent = this.cellsParent_;
                    // Scale and position are set after parenting, so both are local to
                    // cellsParent_.
                    thirdAnnivLoginBonusRewardCell.transform.localScale = rewardCellTransform.Scale_;
                    thirdAnnivLoginBonusRewardCell.transform.localPosition = rewardCellTransform.Position_;
                    thirdAnnivLoginBonusRewardCell.InitializeData(masterLoginbonusCpList[i], this.TextureCacherContainerKey_);
                    this.mainCellList_.Add(thirdAnnivLoginBonusRewardCell);
                    // Example: CaseParam 3 makes the day-3 cell today's and the day-4 cell
                    // tomorrow's. If the rows cover only days 1 to 3, tomorrow stays null.
                    if (base.LoginBonusInfo_.CaseParam == masterLoginbonusCpList[i].Day)
                    {
                        this.todayRewardCell_ = thirdAnnivLoginBonusRewardCell;
                        this.currentMasterData_ = masterLoginbonusCpList[i];
                    }
                    if (base.LoginBonusInfo_.CaseParam + 1 == masterLoginbonusCpList[i].Day)
                    {
                        this.tomorrowRewardCell_ = thirdAnnivLoginBonusRewardCell;
                    }
                }
            }
            this.SetTitle(this.currentMasterData_);
            this.SetOnePointIcon(this.currentMasterData_);
            this.SetAvatarInfoLabels(this.currentMasterData_);
            return true;
        }

        public override KeyValuePair<int?, bool> GetBackgroundID()
        {
            // The key is today's Background, or null when there is no row; the value is always
            // false here.
            return new KeyValuePair<int?, bool>((this.currentMasterData_ != null) ? new int?(this.currentMasterData_.Background) : null, false);
        }

        public override string GetBGMNameEvening()
        {
            return (this.currentMasterData_ != null) ? this.currentMasterData_.Bgm : null;
        }

        public override string GetBGMNameNight()
        {
            // Evening and night both return the same Bgm column.
            return (this.currentMasterData_ != null) ? this.currentMasterData_.Bgm : null;
        }

        private void SetTitle(MasterLoginbonusCp master)
        {
            if (master == null)
            {
                return;
            }
            this.titleImage_.ContainerKey_ = this.TextureCacherContainerKey_;
            // The title and the one-point icon both load the texture named by Campaign_id from
            // this display's container.
            this.titleImage_.LoadTexture(master.Campaign_id.ToString(), null, null, null);
        }

        private void SetOnePointIcon(MasterLoginbonusCp master)
        {
            if (master == null)
            {
                return;
            }
            this.onePointIcon_.ContainerKey_ = this.TextureCacherContainerKey_;
            this.onePointIcon_.LoadTexture(master.Campaign_id.ToString(), null, null, null);
        }

        private void SetAvatarInfoLabels(MasterLoginbonusCp master)
        {
            if (master == null)
            {
                return;
            }
            MasterCharacter masterCharacter = FindData.GetMasterCharacter(master.Character_id);
            if (masterCharacter == null)
            {
                return;
            }
            CharacterInfo.CharacterInfoDictionary characterInfoDictionary = new CharacterInfo.CharacterInfoDictionary();
            // The label reads as the grade text, a space, then the short catch copy; the ruby
            // label is cleared below.
            this.avatarCatchCopyLabel_.text = characterInfoDictionary.GetCharacterGrade(masterCharacter.Character_grade_id) + " " + masterCharacter.Catch_copy_short;
            this.avatarNameLabel_.text = masterCharacter.Character_name;
            this.avatarNameRubyLabel_.text = string.Empty;
        }

        private void CloseButtonDelegateMethod()
        {
            // Presses are ignored in the gap between Transition01 and the avatar start
            // notification, after the display has finished, and after an earlier accepted press.
            if (this.isExecTransition01_ && !this.isAvatarMotionStarted_)
            {
                return;
            }
            if (base.IsFinished_)
            {
                return;
            }
            if (this.isExecCloseButtonDelegateMethod_)
            {
                return;
            }
            this.isExecCloseButtonDelegateMethod_ = true;
            // Calls Modal_ with no action and cancels the timed step before finishing; each
            // transition also checks IsFinished_, so no scheduled step continues afterwards.
            base.Modal_.Activate(null, 0f);
            base.CancelInvokeAction();
            base.Finished();
        }

        public override IEnumerator OnActivateStart()
        {
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            if (base.IsFinished_)
            {
                yield break;
            }
            using (List<ThirdAnnivLoginBonusRewardCell>.Enumerator enumerator = this.mainCellList_.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ThirdAnnivLoginBonusRewardCell cell = enumerator.Current;
                    // Cells for days before CaseParam are shown as already collected; for example,
                    // CaseParam 3 marks days 1 and 2.
                    if (base.LoginBonusInfo_.CaseParam > cell.MasterLoginbonusCp_.Day)
                    {
                        cell.PlayState(CellState.HaveGotItem);
                    }
                }
            }
            this.ParentAnimator_.Play("EventLoginBonus_Pouse");
            // The parent Animator's isNext is set to 1 here and moves to 2 in Transition01.
            this.ParentAnimator_.SetInteger("isNext", 1);
            // Schedules Transition01 through Modal_ with a 0.5 second delay.
            base.Modal_.Activate(new Action(this.Transition01), 0.5f);
            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            // Releases the avatar object and stops the voice started by the event script.
            AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject(-1);
            MainSoundManager.Instance_.StopVoice(true);
            yield break;
        }

        private void StartAvatarScript(MasterLoginbonusCp master, Action motionStart, Action motionEnd)
        {
            if (base.IsFinished_)
            {
                return;
            }
            // When there is no row, no script runs and both callbacks are called at once. The
            // sequence moves on, and TransitionEnd is not held back.
            if (master != null)
            {
                CommonUIManager.Instance_.Marquee_.setMarqueeText(new string[]
                {
                    string.Empty
                }, new Vector4(1056f, 886f, 864f, 106f), new Vector3(0.75f, 0.4f, 1f), 188f, 656f, Marquee.textType.Marquee, Marquee.textAline.Left, Marquee.actionType.FadeIn, 10, 10, 34);
                Singleton<ScriptCharacter>.Instance.SetAvatarTextureHorizontalOffset(520);
                Singleton<ScriptCharacter>.Instance.CmrType = ScriptCharacter.CameraType.BustUp;
                // motionStart is handed to the AvatarDisplayOn command, and motionEnd runs when
                // the script completes.
                EventScript.Command.AvatarDisplayOn.SetStartNotification(motionStart);
                Singleton<EventManager2>.Instance.StartScript(EventManager2.EventType.LoginBonus, -1, master.Script_id, delegate ()
                {
                    Utility.Utility.ExecuteAction(motionEnd, false);
                }, GameManager.Displays.None);
                return;
            }
            Utility.Utility.ExecuteAction(motionStart, false);
            Utility.Utility.ExecuteAction(motionEnd, false);
        }

        private void Transition01()
        {
            if (base.IsFinished_)
            {
                return;
            }
            if (this.isExecTransition01_)
            {
                return;
            }
            this.isExecTransition01_ = true;
            base.CancelInvokeAction();
            base.Modal_.Activate(null, 0f);
            this.ParentAnimator_.SetInteger("isNext", 2);
            this.StartAvatarScript(this.currentMasterData_, delegate ()
            {
                this.isAvatarMotionStarted_ = true;
                // Transition02 is driven by the script's start notification rather than by a
                // timer.
                this.Transition02();
            }, delegate ()
            {
                this.isAvatarMotionEnded_ = true;
                return;
            });
        }

        private void Transition02()
        {
            if (base.IsFinished_)
            {
                return;
            }
            // With no cell for today there is nothing to claim, so the sequence goes to the end.
            if (this.todayRewardCell_ == null)
            {
                base.Modal_.Activate(new Action(this.TransitionEnd), 0.1f);
                return;
            }
            this.todayRewardCell_.UpDepthPanel(1);
            this.todayRewardCell_.PlayState(CellState.GetItem);
            // Transition03 is reached by the 2 second timer or by the Modal_ action after 0.5
            // seconds, whichever comes first; its flag drops the other call.
            base.InvokeAction(new Action(this.Transition03), 2f);
            base.Modal_.Activate(new Action(this.Transition03), 0.5f);
        }

        private void Transition03()
        {
            if (base.IsFinished_)
            {
                return;
            }
            if (this.isExecTransition03_)
            {
                return;
            }
            this.isExecTransition03_ = true;
            base.CancelInvokeAction();
            base.Modal_.Activate(null, 0f);
            // todayRewardCell_ is non-null here, because Transition03 is only scheduled by
            // Transition02 after its null check.
            this.todayRewardCell_.PlayState(CellState.RecodeItem);
            // Shows the got-reward text for today's row.
            this.SetActiveGotItemLabel(this.currentMasterData_);
            base.InvokeAction(new Action(this.Transition04), 3f);
            base.Modal_.Activate(new Action(this.Transition04), 0.5f);
        }

        private void Transition04()
        {
            if (base.IsFinished_)
            {
                return;
            }
            if (this.isExecTransition04_)
            {
                return;
            }
            this.isExecTransition04_ = true;
            base.CancelInvokeAction();
            base.Modal_.Activate(null, 0f);
            this.todayRewardCell_.PlayState(CellState.HaveGotItem);
            if (this.tomorrowRewardCell_ == null)
            {
                base.Modal_.Activate(new Action(this.TransitionEnd), 0.1f);
                return;
            }
            // Tomorrow's cell is raised by 3 and today's by 1, so tomorrow's panels get the higher
            // depth.
            this.tomorrowRewardCell_.UpDepthPanel(3);
            this.tomorrowRewardCell_.PlayState(CellState.NextGetItem);
            base.InvokeAction(new Action(this.Transition05), 3f);
            base.Modal_.Activate(new Action(this.Transition05), 0.5f);
        }

        private void Transition05()
        {
            if (base.IsFinished_)
            {
                return;
            }
            if (this.isExecTransition05_)
            {
                return;
            }
            this.isExecTransition05_ = true;
            base.CancelInvokeAction();
            base.Modal_.Activate(null, 0f);
            // Step 5 only forwards to TransitionEnd after 0.5 seconds.
            base.Modal_.Activate(new Action(this.TransitionEnd), 0.5f);
        }

        private void TransitionEnd()
        {
            if (base.IsFinished_)
            {
                return;
            }
            // An early call returns and leaves the display open, because the motion-end callback
            // only sets the flag.
            if (!this.isAvatarMotionEnded_)
            {
                return;
            }
            base.Finished();
        }

        private void SetActiveGotItemLabel(MasterLoginbonusCp master)
        {
            if (base.IsFinished_)
            {
                return;
            }
            if (master == null)
            {
                this.rewardGotLabel_.SetActiveAll(false);
                return;
            }
            GiftItemType type = GiftItemTypeConverter.ConvertGiftItemTypeFromInt(master.Type);
            string str = GiftItemTypeConverter.ConvertNameFromGiftItemType(type);
            // Fills the localized format with the item type name and master.Count.
            this.rewardGotLabel_.Label_.text = string.Format(Localization.Get("LoginBonus_All_GotReward"), str, master.Count);
            this.rewardGotLabel_.SetActiveAll(true);
        }
    }
}
