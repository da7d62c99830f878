/*
 * Runs a login bonus screen that lays out a set of anniversary rewards and a character, then plays
 * them as a timed sequence. The host calls the lifecycle overrides in order: FindComponent creates
 * a private marquee, InitData loads and sorts the reward rows and resolves the managing row and
 * the character, ResourceLoad places one reward cell per row, OnAwakeEnd fills the title, avatar
 * images, marquee and name labels, and ExecStarted binds the close button, replacing any handlers
 * already on its onClick. After activation, the Animator integer "isNext" (1, 3, 4) and state
 * plays advance the animation while two voiced speech steps, a reward label and an avatar script
 * run. The sequence ends in Finished, either from the close button or after the avatar motion
 * completes. The flags below stop steps from running twice and make late callbacks return once
 * IsFinished_ is set.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Utility;
using Valdezo.Common;
using Valdezo.AvatarRenderTexture;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Scene.LoginBonus
{
    //リーダー昇格記念のログインボーナス
    public class LeaderAnniversaryLoginBonusChildDisplay : LoginBonusChildDisplayBase
    {
        #region SerializeField
        [SerializeField]
        private UITextureCacher titleImage_;
        [SerializeField]
        private UITextureCacher avatarGroupFrontTexture_;
        [SerializeField]
        private UITextureCacher avatarGroupBackTexture_;
        [SerializeField]
        private UILabel avaterCatchCopyLabel_;
        [SerializeField]
        private UILabel avaterNameLabel_;
        [SerializeField]
        private UILabel avaterNameRubyLabel_;
        [SerializeField]
        private LoginBonusController.LabelOnSpriteObject rewardGotLabel_;
        [SerializeField]
        private LeaderAnniversaryLoginBonusRewardCell cellPrefab_;
        [SerializeField]
        private Transform cellsParent_;
        [SerializeField]
        private UIButton closeButton_;

        #endregion

        #region private変数
        /// <summary>
        /// Created in FindComponent and shows the speech text. Most steps null-check it, but
        /// InitMarquee does not, so FindComponent must run before OnAwakeEnd.
        /// </summary>
        private Marquee speakGirlMarquee_;

        /// <summary>
        /// Reward rows for this case, sorted ascending by No in InitData. Index 0 supplies the
        /// anniversary id and the title, and the row count selects the cell layout.
        /// </summary>
        private List<MasterLoginbonusAnniv> sortedMasterDataList_;
        /// <summary>
        /// Managing row for the anniversary of the first sorted reward. It holds the character id,
        /// the script id and both speeches with their voice files.
        /// </summary>
        private MasterLoginbonusAnnivManage currentMasterLoginbonusAnnivManage_;
        private MasterCharacter masterCharacter_;
        /// <summary>
        /// Set by the avatar script's motion-start callback. Until it is set, the close button is
        /// ignored once Transition05SpeakAvatar1 has run.
        /// </summary>
        private bool isAvatarMotionStart_;

        private Animator parentAnimator_;
        /// <summary>
        /// Animator on this same object, fetched on first use. It receives the "isNext" values and
        /// the state plays of the sequence.
        /// </summary>
        private Animator ParentAnimator_
        {
            get
            {
                if (parentAnimator_ == null)
                {
                    parentAnimator_ = GetComponent<Animator>();
                }
                return parentAnimator_;
            }
        }
        /// <summary>
        /// One-shot guard, so repeated close clicks call Finished only once.
        /// </summary>
        private bool isExec_CloseButtonDelegateMethod = false;

        /// <summary>
        /// Set by Transition03_2. After that, both speech steps and any further Transition03_2 call
        /// return at once. So whichever path reaches Transition03_2 first wins: the voice ending, a
        /// fallback timer, or the callback handed over in OnActivateComplete.
        /// </summary>
        private bool isSkipVoice_;
        /// <summary>
        /// Marks that Transition05SpeakAvatar1 has run. It guards against re-entry and gates the
        /// close button.
        /// </summary>
        private bool IsExec_Transition05SpeakAvatar1 = false;

        #endregion

        /// <summary>
        /// Fixed container key, which SetTitle assigns to the title image before loading.
        /// </summary>
        public override string TextureCacherContainerKey_
        {
            get
            {
                return "LeaderAnniversaryLoginBonusChildDisplay";
            }
        }

        #region 再設定(初期化)
        /// <summary>　初期値設定関連スタート
        /// UIウィンドウの初期化時にフレーム単位でコンポーネントを予め用意しておく場合。
        /// </summary>
        public override void FindComponent()
        {
            //エイペック講師を喋らせるのに必要(使ったら消して良い)
            speakGirlMarquee_ = Instantiate(Resources.Load<Marquee>("Prefab/Common/UI/Marquee/Marquee")) as Marquee;
            // The marquee loaded from Resources is parented here with unit scale at the local
            // origin, so it moves with this display.
            speakGirlMarquee_.transform.parent = this.transform;
            speakGirlMarquee_.transform.localScale = Vector3.one;
            speakGirlMarquee_.transform.localPosition = Vector3.zero;
        }

        /// <summary>
        /// 初期値設定関連スタート
        /// </summary>
        public override void OnAwakeStart()
        {
            // Starts with the speech marquee and the reward-got label hidden; PlaySpeech01 and
            // ShowGotRewardLabel show them later.
            if (speakGirlMarquee_ != null)
            {
                speakGirlMarquee_.setActivate(false);
            }
            rewardGotLabel_.SetActiveAll(false);
        }

        /// <summary>
        /// 初期化を確認する
        /// </summary>
        /// <returns>初期化完了フラグ</returns>
        public override bool InitData()
        {
            // Each lookup depends on the previous one, so any missing link logs a fatal error and
            // returns false. The row with the lowest No supplies the Anniversary_id that selects
            // the managing row, whose Character_id selects the character.
            if (LoginBonusInfo_ == null)
            {
                LoginBonusLog.FatalError("LeaderLogbo: LoginBonusInfo_ is null.", LoginBonusLog.ToLoginbonusExLog(LoginBonusInfo_));
                return false;
            }

            sortedMasterDataList_ = FindData.GetMasterLoginbonusAnnivList(LoginBonusInfo_.CaseId);
            if (sortedMasterDataList_ == null || sortedMasterDataList_.Count <= 0)
            {
                LoginBonusLog.FatalError("LeaderLogbo: sortedMasterDataList_ is null or empty", LoginBonusLog.ToLoginbonusExLog(LoginBonusInfo_));
                return false;
            }
            // Ascending by No; for example, Nos 3, 1, 2 become 1, 2, 3.
            sortedMasterDataList_.Sort((MasterLoginbonusAnniv a, MasterLoginbonusAnniv b) => { return a.No - b.No; });

            currentMasterLoginbonusAnnivManage_ = FindData.GetMasterLoginbonusAnnivManage(sortedMasterDataList_[0].Anniversary_id);
            if (currentMasterLoginbonusAnnivManage_ == null)
            {
                LoginBonusLog.FatalError("LeaderLogbo: currentMasterLoginbonusAnnivManage_ is null.", LoginBonusLog.ToLoginbonusExLog(LoginBonusInfo_));
                return false;
            }

            masterCharacter_ = FindData.GetMasterCharacter(currentMasterLoginbonusAnnivManage_.Character_id);
            if (masterCharacter_ == null)
            {
                LoginBonusLog.FatalError("LeaderLogbo: masterCharacter_ is null.", LoginBonusLog.ToLoginbonusExLog(LoginBonusInfo_));
                return false;
            }

            return true;
        }


        /// <summary>
        /// ローディングが必要な場合(テクスチャやフォルダの呼び込みなど)
        /// </summary>
        public override IEnumerator ResourceLoad(System.Action failed)
        {
            // The layout table is keyed by the number of rewards. With no layout for that count,
            // failed is called and loading stops without creating any cell.
            Dictionary<int, List<RewardCellTransform>> anivRewardCellDic = LoginBonusRewardCellPositionConst.AnivRewardCellDic_;
            if (anivRewardCellDic.ContainsKey(sortedMasterDataList_.Count) == false)
            {
                failed();
                LoginBonusLog.FatalError("LeaderLogbo: anivRewardCellDic is not found.(sortedMasterDataList_.Count: " + sortedMasterDataList_.Count + ")", LoginBonusLog.ToLoginbonusExLog(LoginBonusInfo_));
                yield break;
            }

            // A copy of the layout is sorted by Count_ ascending, so the i-th reward row gets the
            // i-th smallest Count_ position. For example, with three rows and layout Count_ values
            // 2, 0, 1, the row with the lowest No is placed at the entry whose Count_ is 0.
            List<RewardCellTransform> mainRewardCellTransformList = Utility.Utility.CloneList<RewardCellTransform>(anivRewardCellDic[sortedMasterDataList_.Count], false);
            mainRewardCellTransformList.Sort((RewardCellTransform a, RewardCellTransform b) => { return a.Count_ - b.Count_; });
            for (int i = 0; i < sortedMasterDataList_.Count; i++)
            {
                // Rows beyond the layout's length are skipped, so a layout shorter than the row
                // list leaves the extra rewards without a cell.
                if (i < 0 || mainRewardCellTransformList.Count <= i)
                {
                    continue;
                }

                var rewardCellTransform = mainRewardCellTransformList[i];
                // Each cell is parented under cellsParent_ and given the layout's local position
                // and scale before it loads its count and icon.
                var cell = Instantiate(cellPrefab_, Vector3.zero, Quaternion.identity) as LeaderAnniversaryLoginBonusRewardCell;
                cell.transform.parent = cellsParent_;
                cell.transform.localPosition = rewardCellTransform.Position_;
                cell.transform.localScale = rewardCellTransform.Scale_;
                cell.InitializeData(sortedMasterDataList_[i], this);
            }
        }

        /// <summary>
        /// 初期値設定関連エンド
        /// </summary>
        public override void OnAwakeEnd()
        {
            // Relies on InitData having returned true, because row 0, the managing row and the
            // character must already be set.
            SetTitle(sortedMasterDataList_[0]);
            SetAvatarGroup();
            InitMarquee(currentMasterLoginbonusAnnivManage_);
            SetAvatarNameLabel(masterCharacter_);
        }
        #endregion
        #region Start
        /// <summary>
        /// Startが呼ばれる時に通る
        /// </summary>
        public override void ExecStarted()
        {
            //closeButton_OnClickイベントを挿入
            EventDelegate.Set(closeButton_.onClick, new EventDelegate.Callback(CloseButtonDelegateMethod));
        }

        #endregion

        #region 再設定(データ)
        /// <summary>
        /// タイトル部分を設定する
        /// </summary>
        /// <param name="master">Master.</param>
        private void SetTitle(MasterLoginbonusAnniv master)
        {
            // A null row leaves the title untouched. Otherwise the texture is looked up by the
            // anniversary id under this display's container key.
            if (master == null)
            {
                return;
            }
            titleImage_.ContainerKey_ = TextureCacherContainerKey_;
            titleImage_.LoadTexture(master.Anniversary_id.ToString());
        }

        /// <summary>
        /// 講師の名前部分を設定する
        /// </summary>
        /// <param name="masterCharacter">Master character.</param>
        private void SetAvatarNameLabel(MasterCharacter masterCharacter)
        {
            // With a null character, all three labels are cleared. Otherwise the catch copy is the
            // grade name, a space, then the short catch copy; the ruby label is always empty.
            string avaterName = string.Empty;
            string avaterCatchCopy = string.Empty;
            string avaterRuby = string.Empty;
            if (masterCharacter != null)
            {
                var dictionary = new CharacterInfo.CharacterInfoDictionary();
                avaterName = masterCharacter.Character_name;
                avaterCatchCopy = dictionary.GetCharacterGrade(masterCharacter.Character_grade_id) + " " + masterCharacter.Catch_copy_short;
                avaterRuby = string.Empty;
            }
            avaterCatchCopyLabel_.text = avaterCatchCopy;
            avaterNameLabel_.text = avaterName;
            avaterNameRubyLabel_.text = avaterRuby;
        }

        /// <summary>
        /// アバターグループを設定する
        /// </summary>
        private void SetAvatarGroup()
        {
            // Both avatar group images load from fixed keys, independent of the master data.
            avatarGroupFrontTexture_.LoadTexture("1", "0");
            avatarGroupBackTexture_.LoadTexture("1", "1");
        }

        /// <summary>
        /// Ignored while the avatar script has started but its motion has not begun, after the
        /// display has finished, or on a repeated click. Otherwise it blocks input through Modal_,
        /// cancels pending delayed actions such as the speech fallback timers, and ends the
        /// display.
        /// </summary>
        private void CloseButtonDelegateMethod()
        {
            //講師が喋る
            if (IsExec_Transition05SpeakAvatar1 == true && isAvatarMotionStart_ == false)
            {
                return;
            }

            if (IsFinished_)
            {
                return;
            }
            if (isExec_CloseButtonDelegateMethod)
            {
                return;
            }
            isExec_CloseButtonDelegateMethod = true;
            Modal_.Activate();
            CancelInvokeAction();
            Finished();
        }

        #endregion

        #region Animation

        /// <summary>
        /// Activateアニメーションを演出開始前
        /// </summary>
        /// <returns>The activate start.</returns>
        public override IEnumerator OnActivateStart()
        {
            // Nothing needs preparing before the activate animation.
            yield break;
        }

        /// <summary>
        /// Activateアニメーション演出終了後
        /// </summary>
        /// <returns>The activate complete.</returns>
        public override IEnumerator OnActivateComplete()
        {
            // Skips the sequence when the display was already closed during activation.
            if (IsFinished_)
            {
                yield break;
            }
            // Starts the main animation and sets "isNext" to 1. Transition03_2 is then handed to
            // Modal_.Activate as a callback with 0.5; if that callback reaches Transition03_2
            // first, the speech steps are cut short.
            ParentAnimator_.Play("NumOfDayLoginBonusAnim");
            ParentAnimator_.SetInteger("isNext", 1);
            Modal_.Activate(Transition03_2, 0.5f);
        }

        /// <summary>
        /// Deactivateアニメーション演出開始前
        /// </summary>
        /// <returns>The deactivate start.</returns>
        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        /// <summary>
        /// Deactivateアニメーション演出終了後
        /// </summary>
        /// <returns>The deactivate complete.</returns>
        public override IEnumerator OnDeactivateComplete()
        {
            // Cleanup after the screen closes: stops the avatar-motion wait if it is still
            // pending, releases the avatar object, hides the shared marquee and stops any voice.
            if (waitAvatarMotionComplete != null)
            {
                StopCoroutine(waitAvatarMotionComplete);
            }
            AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject();
            CommonUI.CommonUIManager.Instance_.Marquee_.setActivate(false);
            MainSoundManager.Instance_.StopVoice();
            yield break;
        }

        #endregion

        #region Transition
        /// <summary>
        /// Transi演出01
        /// </summary>
        private void Transition01SpeakGirl1()
        {
            // First speech step. It returns if the display has finished or Transition03_2 has
            // already run.
            if (IsFinished_)
            {
                return;
            }

            if (isSkipVoice_)
            {
                return;
            }

            // When a voice plays, its end leads to Transition02. With no voice file or no managing
            // row, Transition02 runs after 1.5 seconds through InvokeAction, which
            // CancelInvokeAction can still cancel.
            PlaySpeech01(currentMasterLoginbonusAnnivManage_, () =>
                {
                    Transition02();
                },
                () =>
                {
                    //ボイスファイル名前がない時は1.5秒後に遷移
                    var time = 1.5f;
                    InvokeAction(Transition02, time);
                });
        }

        /// <summary>
        /// Transi演出02
        /// </summary>
        private void Transition02()
        {
            // Second speech step, with the same guards as the first.
            if (IsFinished_)
            {
                return;
            }

            if (isSkipVoice_)
            {
                return;
            }

            // Ends in Transition03_2, either when the voice finishes or, when there is no voice, 2
            // seconds later through a cancellable InvokeAction.
            PlaySpeech02(currentMasterLoginbonusAnnivManage_, () =>
                {
                    Transition03_2();
                },
                () =>
                {
                    //ボイスファイル名前がない時は2秒後に遷移
                    var time = 2f;
                    InvokeAction(Transition03_2, time);
                });
        }

        /// <summary>
        /// Ends the speech part once. It sets isSkipVoice_ first so that late voice or timer
        /// callbacks return, cancels pending delayed actions, blocks input, sets "isNext" to 3,
        /// stops the voice, hides the speech marquee, then moves to the reward animation.
        /// </summary>
        private void Transition03_2()
        {
            if (IsFinished_)
            {
                return;
            }

            if (isSkipVoice_)
            {
                return;
            }
            isSkipVoice_ = true;
            CancelInvokeAction();
            Modal_.Activate();
            ParentAnimator_.SetInteger("isNext", 3);
            MainSoundManager.Instance_.StopVoice();
            if (speakGirlMarquee_ != null)
            {
                speakGirlMarquee_.setActivate(false);
            }
            Transition04();
        }

        /// <summary>
        /// Transi演出04
        /// </summary>
        private void Transition04()
        {
            if (IsFinished_)
            {
                return;
            }

            // Plays the reward-get state and hands Transition05SpeakAvatar1 to Modal_.Activate as
            // its callback with 0.
            ParentAnimator_.Play("NumOfDayLoginBonusAnim_Get");
            Modal_.Activate(Transition05SpeakAvatar1, 0f);
        }

        /// <summary>
        /// Transi演出05
        /// </summary>
        private void Transition05SpeakAvatar1()
        {
            if (IsFinished_)
            {
                return;
            }

            // Runs only once. The flag set here also makes the close button wait for
            // isAvatarMotionStart_.
            if (IsExec_Transition05SpeakAvatar1)
            {
                return;
            }
            IsExec_Transition05SpeakAvatar1 = true;
            // Sets "isNext" to 4, clears pending delayed actions, blocks input and shows the
            // reward label before starting the avatar script.
            ParentAnimator_.SetInteger("isNext", 4);

            CancelInvokeAction();
            Modal_.Activate();
            ShowGotRewardLabel();
            // The start callback unlocks the close button, and the end callback lets Transition07
            // or its wait coroutine finish the display. Transition07 runs right away, not after
            // the script.
            StartAvatarScript(currentMasterLoginbonusAnnivManage_,
                () =>
                {
                    isAvatarMotionStart_ = true;
                },
                () =>
                {
                    isAvatarMotionComplete = true;
                });
            Transition07();
        }

        /// <summary>
        /// Does nothing after the display has finished. The script id comes from the managing row's
        /// Script_id, or is null when that row is missing.
        /// </summary>
        private void StartAvatarScript(MasterLoginbonusAnnivManage manage, System.Action motionStart, System.Action motionEnd)
        {
            if (IsFinished_)
            {
                return;
            }

            int? scriptId = null;
            if (manage != null)
            {
                scriptId = manage.Script_id;
            }
            // Also passes an action that sets the shared CommonUIManager marquee to empty,
            // left-aligned, fade-in text, along with the two motion callbacks.
            LoginBonusUtility.StartAvatarScript(scriptId, 520, EventScript.ScriptCharacter.CameraType.BustUp, new System.Action(() =>
                {
                    var marquee = CommonUIManager.Instance_.Marquee_;
                    marquee.setMarqueeText(new string[] { string.Empty }, new Vector4(1056, 886, 864, 106), new Vector3(0.75f, 0.4f, 1), 188f, 656f, Marquee.textType.Marquee, Marquee.textAline.Left, Marquee.actionType.FadeIn, 10, 10, 34);
                }) , motionStart, motionEnd);
        }

        /// <summary>
        /// 報酬獲得ラベルを表示
        /// </summary>
        private void ShowGotRewardLabel()
        {
            // Shows every part of the label, then sets its text from the localization key
            // LoginBonus_All_GotRewardAll.
            if (IsFinished_)
            {
                return;
            }
            rewardGotLabel_.SetActiveAll(true);
            rewardGotLabel_.Label_.text = Localization.Get("LoginBonus_All_GotRewardAll");
        }

        /// <summary>
        /// Set by the avatar script's end callback. Transition07 reads it and
        /// WaitAvatarMotionCompleteMethod polls it.
        /// </summary>
        private bool isAvatarMotionComplete = false;
        /// <summary>
        /// Handle of the running wait coroutine, kept so Finished and OnDeactivateComplete can stop
        /// it; it is cleared when the wait completes.
        /// </summary>
        private IEnumerator waitAvatarMotionComplete = null;
        /// <summary>
        /// Checks once per frame until the avatar motion completes, then runs complete. If the
        /// display finishes first, it exits without running complete.
        /// </summary>
        private IEnumerator WaitAvatarMotionCompleteMethod(System.Action complete)
        {
            while(isAvatarMotionComplete == false)
            {
                if (IsFinished_)
                {
                    yield break ;
                }
                yield return null;
            }
            Utility.Utility.ExecuteAction(complete);
        }

        /// <summary>
        /// 01_Transi演出07
        /// </summary>
        private void Transition07()
        {
            // Finishes at once when the avatar motion has already completed; otherwise it blocks
            // input and waits for the motion.
            if (IsFinished_)
            {
                return;
            }

            //まだ終わっていないなら、カットイン終了を待って終了する(カットインイベントを挿入)
            if (isAvatarMotionComplete == false)
            {
                Modal_.Activate();
                // When the wait ends, Finished is handed to Modal_.Activate and the handle is
                // cleared.
                waitAvatarMotionComplete = WaitAvatarMotionCompleteMethod(() =>
                {
                    Modal_.Activate(Finished);
                    waitAvatarMotionComplete = null;
                });
                StartCoroutine(waitAvatarMotionComplete);
            }
            else
            {
                Finished();
            }
        }

        /// <summary>
        /// 終了時にすること
        /// </summary>
        public override void Finished()
        {
            //親クラスにこのコールバックをよんでもらう
            base.Finished();
            // Base finishing runs first. Then any pending avatar wait is stopped, so it cannot
            // hand Finished over a second time.
            if (waitAvatarMotionComplete != null)
            {
                StopCoroutine(waitAvatarMotionComplete);
            }
        }

        #endregion

        #region 講師関係
        /// <summary>
        /// 講師の動きに使う
        /// </summary>
        /// <param name="masterManager">Master.</param>
        private void InitMarquee(MasterLoginbonusAnnivManage masterManager)
        {
            // Loads the first speech into the hidden marquee as centred static text; a missing
            // managing row gives an empty text array. PlaySpeech01 shows the marquee later.
            if (IsFinished_)
            {
                return;
            }
            var str = masterManager != null ? new string[] { masterManager.Start1_speech } : new string[] { };
            speakGirlMarquee_.setActivate(false);
            speakGirlMarquee_.setMarqueeText(str, new Vector4(0, 969, 1920, 112), new Vector3(0.75f, 0.2f, 0.8f), 0f, 1920f, Marquee.textType.Text, Marquee.textAline.Center, Marquee.actionType.Non, 15, 10, 34);
        }

        /// <summary>
        /// セリフ関係01
        /// </summary>
        private void PlaySpeech01(MasterLoginbonusAnnivManage masterManage, System.Action complete, System.Action complete2)
        {
            // After finishing, it returns without calling either callback.
            if (IsFinished_)
            {
                return;
            }

            if (masterManage != null)
            {
                // GetFileNameWithoutExtension strips the folder and extension, so
                // "voice/start1.ogg" becomes "start1". A null or empty name falls through to
                // complete2.
                string voiceName = masterManage.Start1_voice_file;
                voiceName = System.IO.Path.GetFileNameWithoutExtension(voiceName);
                if (speakGirlMarquee_ != null)
                {
                    // The marquee holding Start1_speech is shown only when a managing row exists.
                    speakGirlMarquee_.setActivate(true);
                }
                if (string.IsNullOrEmpty(voiceName) == false)
                {
                    // Stops any voice already playing, then plays this one and calls complete when
                    // it ends. The return keeps complete2 from running as well.
                    MainSoundManager.Instance_.StopVoice();
                    MainSoundManager.Instance_.PlayVoice(voiceName, () =>
                        {
                            Utility.Utility.ExecuteAction(complete);
                        }
                    );
                    return;
                }
            }

            // Reached when the managing row or the voice name is missing, so the caller's timed
            // fallback takes over.
            Utility.Utility.ExecuteAction(complete2);
        }

        /// <summary>
        /// セリフ関係02
        /// </summary>
        private void PlaySpeech02(MasterLoginbonusAnnivManage masterManage, System.Action complete, System.Action complete2)
        {
            if (IsFinished_)
            {
                return;
            }

            if (masterManage != null)
            {
                // Works like PlaySpeech01 for the second speech, with two differences: it replaces
                // the marquee text with Start2_speech, and it does not stop the current voice
                // before playing.
                string voiceName = masterManage.Start2_voice_file;
                voiceName = System.IO.Path.GetFileNameWithoutExtension(voiceName);
                if (speakGirlMarquee_ != null)
                {
                    speakGirlMarquee_.resetMarqueeText(new string[] { masterManage.Start2_speech });
                }
                if (string.IsNullOrEmpty(voiceName) == false)
                {
                    MainSoundManager.Instance_.PlayVoice(voiceName, () =>
                        {
                            Utility.Utility.ExecuteAction(complete);
                        }
                    );
                    return;
                }
            }

            Utility.Utility.ExecuteAction(complete2);
        }
        #endregion

        #region SE
        /// <summary>
        /// Plays the start sound effect unless the display has finished; no completion action is
        /// passed.
        /// </summary>
        private void PlaySeStart()
        {
            if (IsFinished_)
            {
                return;
            }

            MainSoundManager.Instance_.PlaySE(SeConst.Start, null);
        }

        /// <summary>
        /// Plays the icon-wave sound effect unless the display has finished.
        /// </summary>
        private void PlaySeIconWave()
        {
            if (IsFinished_)
            {
                return;
            }

            MainSoundManager.Instance_.PlaySE(SeConst.Iconwave, null);
        }

        /// <summary>
        /// Plays the slide sound effect unless the display has finished.
        /// </summary>
        private void PlaySeSlide()
        {
            if (IsFinished_)
            {
                return;
            }

            MainSoundManager.Instance_.PlaySE(SeConst.Slide, null);
        }
        #endregion
    }
}
