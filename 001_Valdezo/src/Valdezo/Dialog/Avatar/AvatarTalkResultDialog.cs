/*
 * Runs the result sequence shown after talking to the target avatar. CreateShowSetting reads the
 * level-up response and master data to decide which steps apply. NextSliderShow then walks the
 * ShowState values in order, running each step that applies and passing over the rest. Script and
 * effect steps move on by themselves when their play-end or effect callback fires, while plate
 * animations wait for a tap that the NGUI forwarder delivers through OnClick. nowState is shared
 * by those callbacks and taps, so each callback first checks that its own step is still current.
 * After the last step the dialog fades out, scaling the shared avatar by the fade progress as it
 * does on fade-in.
 */
#region Using Directives

using System;
using Valdezo.Avatar;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Dialog.Avatar;
using Valdezo.NGUIExtendTools;
using Valdezo.Scene;
using Valdezo.Scene.Avatar;
using Valdezo.Scene.Avatar.AvatarDetail;
using Valdezo.Scene.CommonUI;
using Valdezo.EventScript;
using Valdezo.Utility;
using UnityEngine;

using AvatarSceneManager = Valdezo.Scene.Avatar.AvatarSceneManager;
using AvatarBehaviourManager = Valdezo.Avatar.AvatarBehaviourManager;

using ChangeStateDelegate = Valdezo.Dialog.Avatar.AvatarTalkResultDialog.OnChangeStateDelegate;
using FriendRankUpEffectDelegate = Valdezo.Dialog.Avatar.AvatarTalkResultDialog.RankUpEffectDelegate;
using FriendLevelUpEffectDelegate = Valdezo.Dialog.Avatar.AvatarTalkResultDialog.LevelUpEffectDelegate;
using CostumeBonusUpEffectDelegate = Valdezo.Dialog.Avatar.AvatarTalkResultDialog.CostumeBonusUpEffectDelegate;
using AvatarLogManager = Valdezo.Scene.Avatar.AvatarDetail.AvatarTalkMotionAnalyzer;
using ScriptManager = Valdezo.EventScript.EventManager2;
#endregion

namespace Valdezo.Dialog.Avatar
{
    /// <summary>
    /// アバター会話結果ダイアログ
    /// </summary>
    [DisallowMultipleComponent]
    public class AvatarTalkResultDialog
        : DialogBase
        , NguiUIEventTriggerImpl
    {
        #region Serialize Field

        [SerializeField]
        private UIPanel avatarTalkResultParentPanel;
        /// <summary>
        /// Passes NGUI input to this dialog only while EventTrigger is set to it. SetUp assigns it
        /// after the fade-in, and OnClickClose clears it during the fade-out.
        /// </summary>
        [SerializeField]
        private NguiUIEventFowarder eventFowarder;
        [SerializeField]
        private Animator plateAnim;
        /// <summary>
        /// Its AnimationEnd is pointed at the current plate step's end callback and cleared again
        /// on every advance.
        /// </summary>
        [SerializeField]
        private AnimationEventHandler plateAnimEventHandler;
        [SerializeField]
        private GameObject objNewEpisode;
        [SerializeField]
        private GameObject objNewSecretTwenty;
        [SerializeField]
        private GameObject objCostumeBonus;
        /// <summary>
        /// Level-up and rank-up overlays are shown by activating their object and are hidden by
        /// SetAllAnimationStop at every advance.
        /// </summary>
        [SerializeField]
        private AnimationEventHandler objFriendLevelUp;
        [SerializeField]
        private AnimationEventHandler objFriendRankUp;
        [SerializeField]
        private UILabel bonusNumText;
        /// <summary>
        /// Instantiated once, on the first ShowAllEffect, under allEffectParentPanel. The instance
        /// is kept in allEffect.
        /// </summary>
        [SerializeField]
        private GameObject allEffectPrefab;
        [SerializeField]
        private UIForcingRender allEffectParentPanel;
        [SerializeField]
        private UILabel newSecretTwentyText;

        #endregion // Serialize Field

        #region Member Variables

        public static readonly string PREFAB_PATH = @"Prefab/Dialog/Dialogs/Avatar/AvatarTalkResultDialog";

        /// <summary>
        /// NextSliderShow moves through these values by adding one to the current value, so this
        /// declaration order is the display order. The order of the branches in NextSliderShow does
        /// not set it, which puts COSTUME_BONUS_UP after the three rank-up steps.
        /// </summary>
        public enum ShowState
        {
            BEGIN,
            FRIEND_LEVEL_UP,
            LEVEL_UP_SHINE_EFFECT,
            LEVEL_UP_NUMBER_EFFECT,
            FRIEND_RANK_UP,
            FRIEND_UP_SHINE_EFFECT,
            FRIEND_UP_NUMBER_OF_FRIEND_EFFECT,
            COSTUME_BONUS_UP,
            NEW_EPISODE,
            NEW_SECRETTWENTY,
            END
        }

        /// <summary>
        /// Called from ChangeState with the state being entered first and the previous entered
        /// state second.
        /// </summary>
        public delegate void OnChangeStateDelegate(ShowState nowState, ShowState oldState);

        /// <summary>
        /// Built once in CreateShowSetting. The flags decide which ShowState steps run, and the
        /// script ids are the avatar scripts those steps play or flag.
        /// </summary>
        public class ResultPlateShowSetting
        {
            public bool isFriendLevelUp;
            public int friendLevelUpScriptId;

            public bool isCostumeBonusUp;
            public int costumeBonusUpScriptId;

            public bool isFriendRankUp;
            public int friendRankUpScriptId;

            public bool isNewEpisode;
            public bool isNewSecretTwenty;
        }

        public ResultPlateShowSetting showSetting { get; private set; }

        #region Delegates

        public delegate void OnPlayScriptPreviousDelegate();

        public delegate void OnSRMotionExecuteDelegate();


        /// <summary>
        /// Supplied by the caller through SetUp. The Action passed in is the dialog's continuation;
        /// for the shine and number steps it advances the sequence when invoked.
        /// </summary>
        public delegate void ShineEffectDelegate(Action callback);

        public delegate void LevelUpEffectDelegate(Action callback);

        public delegate void RankUpEffectDelegate(Action callback);

        public delegate void CostumeBonusUpEffectDelegate(Action callback);
        #endregion
        // エフェクト再生関数
        private ShineEffectDelegate ShineEffectFunc;
        private LevelUpEffectDelegate LevelUpEffectFunc;
        private RankUpEffectDelegate RankUpEffectFunc;
        private CostumeBonusUpEffectDelegate CostumeBonusUpEffectFunc;

        // 背景のアバターの大きさ
        private float avatarTargetScale = 1.12f;

        /// <summary>
        /// Set the first time the sequence reaches END, so OnClickClose is started only once, even
        /// when both a tap and CancelWidnow reach the end.
        /// </summary>
        private bool isClose = false;
        /// <summary>
        /// Both start at BEGIN, the enum default. nowState is the step being shown; oldState is the
        /// last state passed to ChangeState.
        /// </summary>
        ShowState oldState;
        ShowState nowState;

        /// <summary>
        /// Optional hooks set in SetUp; each call site checks them for null.
        /// </summary>
        private OnPlayScriptPreviousDelegate onPlayScriptPrevDelegate = null;
        private ChangeStateDelegate onChangeStateDelegate = null;
        private OnSRMotionExecuteDelegate onSRMotionExecuteDelegate = null;

        #endregion		// Member Variables

        #region OnCreate

        /// <summary>
        /// 初期化
        /// </summary>
        public override void OnCreate()
        {
            // showSetting has to exist before OnStart's first NextSliderShow reads its flags. The
            // stop and clear calls leave the plate blank and free of leftover end callbacks.
            CreateShowSetting();
            SetAllAnimationStop();
            SetEmptyEvnetAllAnimationEventHandler();
            SetBonusNumText();
            SetSecreTwentyNumText();
        }

        protected override void OnStart()
        {
            // Advances from BEGIN into the first step that applies. If no flag is set, the
            // recursion reaches END and the dialog starts closing straight away.
            base.OnStart();
            // 再生するものがあれば再生する
            this.NextSliderShow(false);

        }

        #endregion		// OnCreate

        /// <summary>
        /// 閉じる処理
        /// </summary>
        public override void OnClickClose()
        {
            // Clearing the trigger drops taps while the fade-out runs, so a tap cannot advance or
            // close a second time. It is restored just before the base close.
            eventFowarder.EventTrigger = null;

            OverlayFadeOut(
                callBack: () =>
                {
                    eventFowarder.EventTrigger = this;
                    base.OnClickClose();
                },
                alphaCallback: (progress) =>
                {
                    // With avatarTargetScale at 1.12 the scale is 1 + 0.12 × progress; for
                    // example, progress 0.5 gives 1.06.
                    var tempScale = (avatarTargetScale - 1) * progress;
                    CommonUIManager.Instance_.Avatar_.SetScale(1 + tempScale);
                });
        }

        #region Animator Effect

        #region All Effect

        private void ShowAllEffect()
        {
            // Creates the effect only once; later calls reuse the same Animator and only flip its
            // isOn flag.
            if (allEffect == null)
            {
                var obj = Instantiate(allEffectPrefab);
                allEffect = obj.GetComponent<Animator>();
                allEffect.transform.SetParent(allEffectParentPanel.CachedTransform);
                allEffectParentPanel.ForceAll();
            }

            allEffect.SetBool("isOn", true);
        }

        private void HideAllEffect()
        {
            // Does nothing if ShowAllEffect has never run, so it can be called for any step.
            if (allEffect != null)
            {
                allEffect.SetBool("isOn", false);
            }
        }

        #endregion // All Effect

        #endregion // Animator Effect

        public void SetUp(OnChangeStateDelegate onChangeState, OnPlayScriptPreviousDelegate onPlayScriptPrevious, OnSRMotionExecuteDelegate onSRMotionExecute, ShineEffectDelegate shineEffectdelegate, LevelUpEffectDelegate levelUpEffectDelegate, RankUpEffectDelegate rankUpEffectDelegate, CostumeBonusUpEffectDelegate costumeBonusUpEffectDelegate)
        {
            // Stores the caller's hooks and effect players, which the ShowState steps call later.
            // Then it fades the overlay in while scaling the avatar up.
            onChangeStateDelegate = onChangeState;

            onPlayScriptPrevDelegate = onPlayScriptPrevious;
            onSRMotionExecuteDelegate = onSRMotionExecute;

            this.ShineEffectFunc = shineEffectdelegate;
            this.LevelUpEffectFunc = levelUpEffectDelegate;
            this.RankUpEffectFunc = rankUpEffectDelegate;
            this.CostumeBonusUpEffectFunc = costumeBonusUpEffectDelegate;

            OverlayFadeIn(
                callBack: () =>
                {
                    // Taps reach the dialog only once the fade-in has finished.
                    this.eventFowarder.EventTrigger = this;
                },
                alphaCallback: (progress) =>
                {
                    var tempScale = (avatarTargetScale - 1) * progress;
                    CommonUIManager.Instance_.Avatar_.SetScale(1 + tempScale);
                });
        }

        #region Avatar Talk Result Parent Panel

        /// <summary>
        /// 親パネルの描画深度を設定する
        /// </summary>
        public void SetAvatarTalkResultParentPanelDepth(int targetDepth)
        {
            this.avatarTalkResultParentPanel.depth = targetDepth;
        }

        #endregion // Avatar Talk Result Parent Panel


        #region Private Method

        private void CreateShowSetting()
        {
            showSetting = new ResultPlateShowSetting();
            // Only a positive RoseLevel in the level-up response enables any step. Otherwise all
            // flags stay false and the sequence goes straight to END.
            if (DataManager.ResponseAvatarLevelup.AvatarLevelupInfo.RoseLevel > 0)
            {
                showSetting.isFriendLevelUp = true;
                showSetting.friendLevelUpScriptId = AvatarLogManager.GetFriendlyLevelUpScriptId(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo);

                // Finds the master row for the level just left (current level − 1) so its values
                // can be compared with the current level's row.
                var previousMasterAvatarLevel = DataManager.MasterData.MasterAvatarLevel.Find((obj => obj.Avatar_level == (AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.Level - 1)));
                if (previousMasterAvatarLevel == null)
                {
                    Log.Error("previousMasterAvatarLevel is null.");
                }
                // The costume bonus step runs only when the costume bonus value changed between
                // the two levels. The rank-up step below runs only when the friendly rank changed.
                if (previousMasterAvatarLevel.Costume_revise != AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.MasterAvatarLevel.Costume_revise)
                {
                    showSetting.isCostumeBonusUp = true;
                    showSetting.costumeBonusUpScriptId = AvatarLogManager.GetCostumeBonusUpScriptId(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo);
                }
                if (previousMasterAvatarLevel.Avatar_friendly_rank != AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.MasterAvatarLevel.Avatar_friendly_rank)
                {
                    showSetting.isFriendRankUp = true;
                    showSetting.friendRankUpScriptId = AvatarLogManager.GetRankUpScriptId(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo);
                }

                // A new episode is shown when the master data holds an episode for this avatar at
                // exactly its new level.
                var newEpisode = DataManager.MasterData.MasterEpisode.Find(obj =>
                    (obj.Avatar_id == AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.AvatarId &&
                     obj.Avatar_level == AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.Level));
                if (newEpisode != null)
                {
                    showSetting.isNewEpisode = true;
                }

                var newSecretTource = DataManager.MasterData.MasterAvatarSecret.Find(obj =>
                    (obj.avatar_id == AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.AvatarId &&
                     obj.avatar_level == AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.Level));

                // The secret step needs both a secret entry at the new level and
                // IsOpenAvatarSecretTwenty to return true.
                if (newSecretTource != null && SecretTwentyUtility.IsOpenAvatarSecretTwenty())
                {
                    showSetting.isNewSecretTwenty = true;
                }
            }
        }

        /// <summary>
        /// 衣装ボーナス率を設定
        /// </summary>
        private void SetBonusNumText()
        {
            // Passes Costume_revise divided by 100 to the localized format; for example, 250 is
            // shown as 2.5.
            bonusNumText.LocalizeTextByFormat(
                AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.MasterAvatarLevel.Costume_revise / 100f
            );
        }

        /// <summary>
        /// SecretTwentyの値を設定
        /// </summary>
        private void SetSecreTwentyNumText()
        {
            // Stays 0 when no secret entry matches the avatar's id and current level; an error is
            // logged and the text still shows 0.
            int secretTourceNum = 0;
            var targetAvatar = AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo;
            var secretTourceInfo = DataManager.MasterData.MasterAvatarSecret.Find(p => p.avatar_id == targetAvatar.AvatarId && p.avatar_level == targetAvatar.Level);

            if (secretTourceInfo != null)
            {
                secretTourceNum = secretTourceInfo.secret_no;
            }
            else {

                Log.Error("not found targetAvatar!");
            }

            newSecretTwentyText.text = string.Format(Localization.Get("Avatar_SecretTwenty_Open"), secretTourceNum);
        }


        #region Avatar Result Plate Action

        private void OnClickPanel()
        {
            // A tap during the level-up script, the level-up shine or the rank-up script hides the
            // all-effect overlay here, because those states' callbacks do not hide it once the
            // sequence has moved on.
            if (nowState == ShowState.FRIEND_LEVEL_UP || nowState == ShowState.LEVEL_UP_SHINE_EFFECT || nowState == ShowState.FRIEND_RANK_UP)
            {
                HideAllEffect();
            }

            // 準備をする
            NextSliderShow(false);
        }

        #region All Animation Clear

        private void SetAllAnimationStop()
        {
            // Puts the plate Animator in its Empty state and hides every result overlay, so each
            // step starts from a blank plate.
            plateAnim.Play("Empty");
            objNewEpisode.gameObject.SetActive(false);
            objCostumeBonus.gameObject.SetActive(false);
            objFriendLevelUp.gameObject.SetActive(false);
            objFriendRankUp.gameObject.SetActive(false);
            objNewSecretTwenty.gameObject.SetActive(false);
        }

        /// <summary>
        /// Prevents an end callback from an earlier step firing after the sequence has moved on.
        /// </summary>
        private void SetEmptyEvnetAllAnimationEventHandler()
        {
            plateAnimEventHandler.AnimationEnd = null;
            objFriendLevelUp.AnimationEnd = null;
            objFriendRankUp.AnimationEnd = null;
        }

        #endregion // All Animation Clear

        #region Friend Level Up Animation

        private void StartFriendLevelUpAnimation()
        {
            // The callback is set before activation so the overlay's animation end reaches
            // AnimationEndFriendLevelUp.
            objFriendLevelUp.AnimationEnd = AnimationEndFriendLevelUp;
            objFriendLevelUp.gameObject.SetActive(true);
            MainSoundManager.Instance_.PlaySE(SeConst.Friendly, null);
        }

        private void StartFriendRankUpAnimation()
        {
            objFriendRankUp.AnimationEnd = AnimationEndFriendRankUp;
            objFriendRankUp.gameObject.SetActive(true);
            MainSoundManager.Instance_.PlaySE(SeConst.FriendlyRank, null);
        }

        #endregion // Friend Level Up Animation

        #region CostumeBonusUp Animation

        private void StartCostumeBonusAnimation()
        {
            // When the plate animation ends, the handler calls AnimationEndCostumeBonus, which
            // leaves the bonus object shown. The episode and secret plates below work the same
            // way.
            plateAnimEventHandler.AnimationEnd = AnimationEndCostumeBonus;
            plateAnim.Play("AvatarTalkResult_CostumeBonusUp");
            MainSoundManager.Instance_.PlaySE(SeConst.SucceedStrengthen, null);
        }

        #endregion // CostumeBonusUp Animation

        #region NewEpisode Animation

        private void StartNewEpisodeAnimation()
        {
            plateAnimEventHandler.AnimationEnd = AnimationEndNewEpisode;
            plateAnim.Play("AvatarTalkResult_EpisodeOpen");
            MainSoundManager.Instance_.PlaySE(SeConst.Celebrate, null);
        }

        #endregion // NewEpisode Animation

        #region NewSecretTwenty Animation

        private void StartNewSecretTwentyAnimation()
        {
            plateAnimEventHandler.AnimationEnd = AnimationEndNewSecretTwenty;
            plateAnim.Play("AvatarTalkResult_SecretTwentyOpen");
            MainSoundManager.Instance_.PlaySE(SeConst.Celebrate, null);
        }

        #endregion // NewSecretTwenty Animation

        #region Animation End CallBack

        /// <summary>
        /// Level-up and rank-up do not finish when the animation ends. Their step ends with the
        /// script's play-end callback or a tap.
        /// </summary>
        private void AnimationEndFriendLevelUp()
        {
        }

        private void AnimationEndFriendRankUp()
        {
        }

        private void AnimationEndCostumeBonus()
        {
            objCostumeBonus.gameObject.SetActive(true);
        }

        private void AnimationEndNewEpisode()
        {
            objNewEpisode.gameObject.SetActive(true);
        }

        private void AnimationEndNewSecretTwenty()
        {
            objNewSecretTwenty.gameObject.SetActive(true);
        }

        #endregion // Animation End CallBack

        #endregion // Avatar Result Plate Action

        #endregion

        #region Next Show Flow

        #region NGUI event

        /// <summary>
        /// NGUI input arrives here through the forwarder; only OnClick has an effect.
        /// </summary>
        public void OnHover(bool isOver)
        {
        }

        public void OnPress(bool pressed)
        {
        }

        public void OnSelect(bool selected)
        {
        }

        /// <summary>
        /// Any tap on the panel advances the sequence one step, whatever the current step is.
        /// </summary>
        public void OnClick()
        {
            this.OnClickPanel();
        }

        public void OnDoubleClick()
        {
        }

        public void OnDragOver(GameObject go)
        {
        }

        public void OnDragOut(GameObject go)
        {
        }

        public void OnDragStart()
        {
        }

        public void OnDrag(Vector2 delta)
        {
        }

        public void OnDragEnd()
        {
        }
        #endregion
        /// <summary>
        /// 次の表示タイミング
        /// </summary>
        bool NextSliderShow(bool isSkip = false)
        {
            // Steps one value forward, then tests that value against its flag. For example, with
            // only isFriendLevelUp and isNewEpisode set, the states go FRIEND_LEVEL_UP,
            // LEVEL_UP_SHINE_EFFECT, LEVEL_UP_NUMBER_EFFECT, then recurse through the rank-up and
            // costume states to NEW_EPISODE. A tap then passes NEW_SECRETTWENTY and reaches END.
            nowState = (ShowState)(nowState + 1);
            // Each advance first clears the previous step's visuals and end callbacks.
            SetAllAnimationStop();
            SetEmptyEvnetAllAnimationEventHandler();

            // FriendLevelUp
            if (nowState == ShowState.FRIEND_LEVEL_UP && showSetting.isFriendLevelUp)
            {
                // ChangeState runs for applicable steps only, so the caller's delegate never sees
                // a skipped state.
                ChangeState();
                if (!isSkip)
                {
                    ShowAllEffect();
                    StartFriendLevelUpAnimation();

                    // アバタースクリプトを再生
                    var testData = new AvatarBehaviourPlayData(showSetting.friendLevelUpScriptId, ScriptManager.Instance.ShowAvatarIndex, -1);
                    // The guard stops a late script end from advancing a second time when a tap
                    // has already moved past this step.
                    testData.playEndCallBack = () =>
                    {
                        if (nowState == ShowState.FRIEND_LEVEL_UP)
                        {
                            HideAllEffect();
                            NextSliderShow(false);
                        }
                    };
                    // The caller's hook runs before the script starts.
                    if (onPlayScriptPrevDelegate != null) {
                        onPlayScriptPrevDelegate();
                    }
                    // スクリプトを再生
                    CommonUIManager.Instance_.AvatarManager_.PlayScriptCancelAvatarBehavior(testData);
                }
                else
                {
                    // AVGフラグのみ次へ進む
                    AvatarBehaviourManager.Instance.SaveFlag(showSetting.friendLevelUpScriptId, AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.MasterAvatar.Avatar_id);
                }
                // Each applicable step returns false, whether it played or only saved its flag, so
                // CancelWidnow keeps looping.
                return false;
            }
            else if (nowState == ShowState.LEVEL_UP_SHINE_EFFECT && showSetting.isFriendLevelUp)
            {
                ChangeState();
                if (!isSkip)
                {
                    // The shine effect's callback advances only if nowState is still this step;
                    // the same guard is used on the other effect callbacks.
                    ShineEffectFunc(() =>
                    {
                        if (nowState == ShowState.LEVEL_UP_SHINE_EFFECT)
                        {
                            NextSliderShow(false);
                        }      
                    });
                }
                return false;
            }
            else if (nowState == ShowState.LEVEL_UP_NUMBER_EFFECT && showSetting.isFriendLevelUp)
            {
                ChangeState();
                if (!isSkip)
                {
                    LevelUpEffectFunc(() =>
                    {
                        if (nowState == ShowState.LEVEL_UP_NUMBER_EFFECT)
                        {
                            NextSliderShow(false);
                        }
                    }
                    );
                }
                return false;
            }

            // CostumeBonus
            else if (nowState == ShowState.COSTUME_BONUS_UP && showSetting.isCostumeBonusUp)
            {
                ChangeState();
                if (!isSkip)
                {
                    // This step hides the all-effect overlay because it does not use it. The
                    // effect is given an empty callback and the script no end callback, so only a
                    // tap leaves the costume bonus step.
                    HideAllEffect();
                    StartCostumeBonusAnimation();

                    // エフェクトを再生(スケジュールに組み込む)
                    CostumeBonusUpEffectFunc(() =>
                    {
                    });

                    // 音声処理の関係でSR以外のエイリアスは処理が違う
                    if (showSetting.costumeBonusUpScriptId == AvatarBehaviourConst.Script_193)
                    {
                        // モーションのみ再生
                        if (onSRMotionExecuteDelegate != null)
                        {
                            // For Script_193 only the caller's motion hook runs and no avatar
                            // script is played.
                            onSRMotionExecuteDelegate();
                        }
                    }
                    else
                    {
                        // アバタースクリプトを再生
                        if (onPlayScriptPrevDelegate != null)
                        {
                            onPlayScriptPrevDelegate();
                        }
                        var avatarBehaviourData = new AvatarBehaviourPlayData(showSetting.costumeBonusUpScriptId, ScriptManager.Instance.ShowAvatarIndex, -1);
                        // No end callback, so the end of the script does not advance the sequence.
                        avatarBehaviourData.playEndCallBack = null;
                        CommonUIManager.Instance_.AvatarManager_.PlayScriptCancelAvatarBehavior(avatarBehaviourData);
                    }

                    // The flag is saved in both the playing and the skipping path of this step.
                    AvatarBehaviourManager.Instance.SaveFlag(showSetting.costumeBonusUpScriptId, AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.MasterAvatar.Avatar_id);
                }
                else
                {
                    // AVGフラグのみ次へ進む
                    AvatarBehaviourManager.Instance.SaveFlag(showSetting.costumeBonusUpScriptId, AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.MasterAvatar.Avatar_id);
                }
                return false;
            }

            // FriendRankUp
            if (nowState == ShowState.FRIEND_RANK_UP && showSetting.isFriendRankUp)
            {
                ChangeState();
                if (!isSkip)
                {
                    ShowAllEffect();
                    StartFriendRankUpAnimation();

                    // アバタースクリプトを再生
                    var testData = new AvatarBehaviourPlayData(showSetting.friendRankUpScriptId, ScriptManager.Instance.ShowAvatarIndex, -1);
                    // Same guard as the level-up script: advance only if the rank-up step is still
                    // current.
                    testData.playEndCallBack = () =>
                    {
                        if (nowState == ShowState.FRIEND_RANK_UP)
                        {
                            HideAllEffect();
                            NextSliderShow(false);
                        }
                    };
                    if (onPlayScriptPrevDelegate != null) {
                        onPlayScriptPrevDelegate();
                    }
                    // スクリプトを再生
                    CommonUIManager.Instance_.AvatarManager_.PlayScriptCancelAvatarBehavior(testData);
                }
                else
                {
                    // AVGフラグのみ次へ進む
                    AvatarBehaviourManager.Instance.SaveFlag(showSetting.friendRankUpScriptId, AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.MasterAvatar.Avatar_id);
                }
                return false;
            }
            else if (nowState == ShowState.FRIEND_UP_SHINE_EFFECT && showSetting.isFriendRankUp)
            {
                ChangeState();
                if (!isSkip)
                {
                    ShineEffectFunc(() =>
                    {
                        if (nowState == ShowState.FRIEND_UP_SHINE_EFFECT)
                        {
                            NextSliderShow(false);
                        }
                    });
                }
                return false;
            }
            else if (nowState == ShowState.FRIEND_UP_NUMBER_OF_FRIEND_EFFECT && showSetting.isFriendRankUp)
            {
                ChangeState();
                if (!isSkip)
                {
                    RankUpEffectFunc(() =>
                    {
                        if (nowState == ShowState.FRIEND_UP_NUMBER_OF_FRIEND_EFFECT)
                        {
                            NextSliderShow(false);
                        }
                    });
                }
                return false;
            }

            // NewEpisode
            if (nowState == ShowState.NEW_EPISODE && showSetting.isNewEpisode)
            {
                ChangeState();
                if (!isSkip)
                {
                    StartNewEpisodeAnimation();
                }
                return false;
            }

            // NewSecretTwenty
            if (nowState == ShowState.NEW_SECRETTWENTY && showSetting.isNewSecretTwenty)
            {
                ChangeState();
                if (!isSkip)
                {
                    StartNewSecretTwentyAnimation();
                }
                return false;
            }

            // END or Default
            if (nowState == ShowState.END || (int)nowState >= (int)ShowState.END)
            {
                // isClose keeps a second arrival at END from starting another close.
                if (!isClose)
                {
                    isClose = true;
                    // 最後だったら終了
                    this.OnClickClose();
                }
            }
            else
            {
                // 次に進む
                return NextSliderShow(false);
            }
            return true;
        }

        public void CancelWidnow()
        {
            // Calls NextSliderShow with isSkip true until it reports END by returning true.
            // Skipped steps that have a script save its flag through SaveFlag.
            var loopflg = false;

            while (!loopflg)
            {
                loopflg = NextSliderShow(true);
            }
        }

        /// <summary>
        /// This runs before the step's work. oldState is given the current value after the delegate
        /// is called, so onChangeStateDelegate receives the new and the previous state.
        /// </summary>
        private void ChangeState()
        {
            // 終了処理
            OnEndShowOrder();

            // 開始処理
            if (onChangeStateDelegate != null) {
                onChangeStateDelegate(nowState, oldState);
            }

            oldState = nowState;
        }

        private void OnEndShowOrder()
        {
            
        }

        #endregion // Next Show Flow

        #region Animator Effect

        #region All Effect

        /// <summary>
        /// Null until ShowAllEffect first instantiates allEffectPrefab; HideAllEffect checks for
        /// that.
        /// </summary>
        Animator allEffect;

        #endregion // All Effect

        #endregion // Animator Effect
    }
}
