/*
 * Coordinates the avatar on screen by forwarding calls to four helpers: the wait-motion manager,
 * the touch component, the voice library manager and a behaviour play manager that this class
 * owns. When the screen changes, AvatarBehaviourAnalyze runs as a coroutine. It decides which
 * avatar to show, may queue behaviour play data and may grant voices first, then passes the avatar
 * ID to a callback. AvatarStart, called afterwards, starts wait mode only when nothing was queued.
 * ChangeAvatar runs EventManager2's show coroutine, tells the behaviour play manager about the new
 * avatar once that coroutine completes, and keeps the coroutine so CancelChangeAvatar can stop it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Valdezo.EventScript;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Avatar;
using Valdezo.Data;

namespace Valdezo.Avatar
{
    /// <summary>
    /// The behaviour play manager is created with new in a private field instead of being assigned
    /// in the Inspector. Initializing, starting, stopping, playing scripts and changing avatars
    /// therefore all reach it through this class's forwarding methods.
    /// </summary>
    public class AvatarManager : MonoBehaviour
    {
        /// <summary>
        /// アバターの待機モーション管理クラス
        /// </summary>        
        [SerializeField]
        private AvatarWaitMotionManager avatarWaitMotionManager;

        /// <summary>
        /// Touch handling component. IsEnableTouch reads and writes its isEnableTouch_ flag, while
        /// SetAvatarTouchEnable switches the whole Unity component on or off.
        /// </summary>
        [SerializeField]
        private ContactAvatar contactAvatar;

        /// <summary>
        /// アバターの再生ボイス管理クラス
        /// </summary>   
        [SerializeField]
        public AvatarVoiceLibraryManager avatarVoiceLibraryManager;

        //アバター切り替えCoroutine
        private IEnumerator coroutineChangeAvatar;

        /// <summary>
        /// アバター指定再生クラス
        /// </summary>
        private AvatarBehaviourPlayManager avatarBehaviourPlayManager = new AvatarBehaviourPlayManager();

        /// <summary>
        /// 2Dモード時にアバター非表示の制御
        /// </summary>
        /// <param name="displayStatus"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        public bool Is3dAvatarShow(Dictionary<GameManager.Displays,DisplayStatus> displayStatus, GameManager.Displays target)
        {
            // target must be a key in displayStatus, otherwise the dictionary indexer throws
            // KeyNotFoundException. Any avatar state other than Show hides the 3D avatar.
            bool isAvatarShow = displayStatus[target].avatarState == AvatarTexture.State.Show;
            if (!isAvatarShow)
            {
                return false;
            }
            // Only My Page top checks the home setting. With the 2D home type the 3D avatar stays
            // hidden even when the display status says Show; every other display whose state is
            // Show returns true.
            if (target == GameManager.Displays.MyPageTop)
            {
                var homeType = Valdezo.Scene.Home.MyPage.HomeSetting.GetHomeType();
                if (homeType == Valdezo.Scene.Home.MyPage.HomeType.Home_2d)
                {
                    return false;
                }
            }

            return true;
        }        

        /// <summary>
        /// True while queued behaviour data is playing. IsPlayingAvatarBehaviourPlayManager returns
        /// the same value.
        /// </summary>
        public bool IsAvatarBehaviourDataPlaying
        {
            get
            {
                return this.avatarBehaviourPlayManager.IsAvatarBehaviourDataPlaying;
            }
        }

        public bool IsWaitAnimating
        {
            get
            {
                return this.avatarWaitMotionManager.IsWaitAnimating;
            }
        }

        public bool IsEnableTouch
        {
            get
            {
                return this.contactAvatar.isEnableTouch_;
            }

            set
            {
                this.contactAvatar.isEnableTouch_ = value;
            }
        }

        #region スクリプト割り込み再生

        /// <summary>
        /// スクリプト割り込み再生の開始
        /// </summary>
        public void StartScriptHandle()
        {
            this.avatarBehaviourPlayManager.StartScriptHandle();
        }

        /// <summary>
        /// スクリプト割り込み再生の停止
        /// </summary>
        public void StopScriptHandle()
        {
            this.avatarBehaviourPlayManager.StopScriptHandle();
        }

        /// <summary>
        /// スクリプトの停止
        /// </summary>
        public void StopScript()
        {
            // Cancels whatever EventManager2 is running, independently of the behaviour play
            // manager's script handling above.
            EventManager2.Instance.Cancel();
        }

        #endregion

        /// <summary>
        /// アバタータッチの有効、無効設定
        /// </summary>
        /// <param name="isEnable"></param>
        public void SetAvatarTouchEnable(bool isEnable)
        {
            // Sets the Unity component's enabled state, which is separate from the isEnableTouch_
            // flag exposed by IsEnableTouch.
            this.contactAvatar.enabled = isEnable;
        }

        /// <summary>
        /// アバタータッチクラスの初期化処理
        /// </summary>
        public void AvatarTouchInitialize()
        {
            contactAvatar.Initialize();
        }

        /// <summary>
        /// スクリプト指定再生クラスの初期化処理
        /// </summary>
        public void AvatarBehaviourPlayManagerInitialize()
        {
            this.avatarBehaviourPlayManager.Initialize();
        }

        /// <summary>
        /// スクリプト指定再生クラスのスタート
        /// </summary>
        public void AvatarBehaviourPlayStart()
        {
            this.avatarBehaviourPlayManager.PlayStart();
        }

        /// <summary>
        /// スクリプト指定再生クラスのストップ
        /// </summary>
        public void AvatarBehaviourPlayStop()
        {
            this.avatarBehaviourPlayManager.PlayStop();
        }
               

        /// <summary>
        /// 遷移先画面の状況から、アバターセット解析を行う
        /// </summary>
        /// <param name="target">遷移先画面の情報</param>
        /// <param name="targetStatus">遷移先画面の状態</param>
        /// <param name="endCallback">表示するアバターIDを受け取るコールバック</param>
        public IEnumerator AvatarBehaviourAnalyze(GameManager.Displays target, DisplayStatus targetStatus, System.Action<int> endCallback)
        {
            // Zero is what endCallback receives whenever no branch below sets an ID, for example
            // on a Home display other than My Page top or on the invitation result screen.
            var targetAvatarId = 0;
            var avatarBehaviourPlayDataList = new List<AvatarBehaviourPlayData>();
            if (targetStatus.scenes_ == GameManager.Scenes.Home)
            {
                // Touch is enabled for every Home display, not only My Page top, before any
                // analysis runs.
                SetAvatarTouchEnable(true); //IdleModeがタッチで切られているため、Home遷移でタッチ解析
                if (target == GameManager.Displays.MyPageTop)
                {
                    // Until the tutorial is cleared, My Page top always shows the standard avatar
                    // and queues no behaviour data.
                    if (!DataManager.UserPreference.TutorialClearFlag)
                    {
                        targetAvatarId = AvatarBehaviourManager.Instance.GetAvatarIdStandard();
                    }
                    else
                    {
                        // When the HOME analysis returns entries, they are queued and the avatar
                        // to show is read from the queued data. A null or empty result falls back
                        // to the standard avatar.
                        avatarBehaviourPlayDataList = AvatarBehaviourManager.Instance.OnAnalyze(AvatarBehaviourManager.AvatarBehaviourType.HOME);
                        if (avatarBehaviourPlayDataList != null && avatarBehaviourPlayDataList.Count > 0)
                        {
                            this.avatarBehaviourPlayManager.SetPlayData(avatarBehaviourPlayDataList);
                            targetAvatarId = this.avatarBehaviourPlayManager.GetAvatarBehaviourTargetAvatarId();
                        }
                        else
                        {
                            targetAvatarId = AvatarBehaviourManager.Instance.GetAvatarIdStandard();
                        }
                    }
                }
            }
            else if (targetStatus.scenes_ == GameManager.Scenes.Avatar)
            {
                // Avatar scene displays always use the avatar selected in
                // AvatarSceneManager.targetAvatarData, whatever the target display.
                targetAvatarId = AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.AvatarId;

                if (target == GameManager.Displays.Avatar_Detail)
                {
                    // Waits for the detail-visit voice grant to finish, including its API call
                    // when one is sent, before enabling touch and running the ROOM analysis. The
                    // queued ROOM data does not change the avatar ID chosen above.
                    yield return StartCoroutine(CommonUIManager.Instance_.AvatarManager_.avatarVoiceLibraryManager.AvatarDetailVisit(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.AvatarId, AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.PlayerAvatarId));
                    SetAvatarTouchEnable(true);
                    avatarBehaviourPlayDataList = AvatarBehaviourManager.Instance.OnAnalyze(AvatarBehaviourManager.AvatarBehaviourType.ROOM);
                    if (avatarBehaviourPlayDataList != null && avatarBehaviourPlayDataList.Count > 0)
                    {
                        this.avatarBehaviourPlayManager.SetPlayData(avatarBehaviourPlayDataList);
                    }
                }
                else if (target == GameManager.Displays.Avatar_DressUpAfter)
                {
                    // After dressing up, only the dress-up voice grant runs; touch and behaviour
                    // data are not changed here.
                    yield return StartCoroutine(CommonUIManager.Instance_.AvatarManager_.avatarVoiceLibraryManager.AvatarDressUped(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.AvatarId, AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.PlayerAvatarId));
                }
            }
            else if (targetStatus.scenes_ == GameManager.Scenes.Gacha)
            {
                if (target == GameManager.Displays.TutorialInvitationCenter)
                {
                    // The tutorial invitation screen always shows avatar ID 3.
                    targetAvatarId = 3;
                }
                else if (target == GameManager.Displays.InvitationCenterResult)
                {
                    // The invitation result screen first saves every missing voice for all owned
                    // avatars and leaves the ID at zero.
                    yield return StartCoroutine(CommonUIManager.Instance_.AvatarManager_.avatarVoiceLibraryManager.SearchAndSaveDiffDataCoroutine());
                }
            }
            else
            {
                // Any other scene keeps the avatar index EventManager2 is currently showing.
                targetAvatarId = EventManager2.Instance.ShowAvatarIndex;
            }

            // The ID is handed over through the callback because a coroutine cannot return a
            // value. A null callback simply discards it.
            if (endCallback != null)
            {
                endCallback(targetAvatarId);
            }
        }

        /// <summary>
        /// Called after the analysis. If behaviour data was queued, that playback is left to run
        /// and wait mode is not started here.
        /// </summary>
        public void AvatarStart()
        {        
            // 指定再生がない場合は待機モードを起動
            if (this.avatarBehaviourPlayManager.PlayDataList == null || this.avatarBehaviourPlayManager.PlayDataList.Count <= 0)
            {
                AvatarBehaviourPlayStop();
                AvatarWaitModeStart();
            }
        }

        /// <summary>
        /// Starts the given wait type directly, without the display-based choice made in
        /// AvatarWaitModeStart.
        /// </summary>
        public void WaitModeStart(AvatarWaitMotionManager.WaitType waitType)
        {
            this.avatarWaitMotionManager.WaitModeStart(waitType);
        }

        public void WaitModeStop()
        {
            this.avatarWaitMotionManager.WaitModeStop();
        }

        /// <summary>
        /// Chooses the wait type from the display and starts it through WaitModeStart.
        /// </summary>
        public void AvatarWaitModeStart()
        {
            // Stays INVALID when the display is not one of those listed. In that case no wait mode
            // is started and this method does not touch any running one.
            AvatarWaitMotionManager.WaitType waitType = AvatarWaitMotionManager.WaitType.INVALID;
            GameManager.Displays current = GameManager.Displays.None;
            // During a transition, the display being transitioned to decides the wait type;
            // otherwise the current display does.
            if (GameManager.Instance_.IsTransition_)
            {
                current = GameManager.Instance_.tryTransitionDisplay;
            }
            else
            {
                current = GameManager.Instance_.CurrentDisplay_;
            }

            if (current == GameManager.Displays.MyPageTop)
            {
                // Before the tutorial is cleared, My Page top starts no wait mode at all.
                if (!DataManager.UserPreference.TutorialClearFlag)
                {
                    return;
                }
                waitType = AvatarWaitMotionManager.WaitType.Home;
            }
            else if (current == GameManager.Displays.Avatar_Detail)
            {
                waitType = AvatarWaitMotionManager.WaitType.AvatarDetail;
            }
            else if (current == GameManager.Displays.Avatar_DressUp)
            {
                waitType = AvatarWaitMotionManager.WaitType.AvatarDressUp;
            }
            else if (current == GameManager.Displays.CostumeTop)
            {
                waitType = AvatarWaitMotionManager.WaitType.Costume;
            }
            else if (current == GameManager.Displays.Avatar_EpisodeList)
            {
                waitType = AvatarWaitMotionManager.WaitType.AvatarEpisodeList;
            }
            else if (current == GameManager.Displays.Avatar_VoiceLibrary)
            {
                waitType = AvatarWaitMotionManager.WaitType.AvatarVoiceList;
            }
            else if (current == GameManager.Displays.ProfileSelf)
            {
                waitType = AvatarWaitMotionManager.WaitType.Profile;
            }
            else if (current == GameManager.Displays.Avatar_Secret)
            {
                waitType = AvatarWaitMotionManager.WaitType.AvatarSecret;
            }
            
            if (waitType != AvatarWaitMotionManager.WaitType.INVALID)
            {
                WaitModeStart(waitType);
            }
        }

        /// <summary>
        /// 指定再生（スクリプトの種類で再生）
        /// </summary>
        /// <param name="playData"></param>
        public void PlayScript(AvatarBehaviourPlayData playData)
        {
            this.avatarBehaviourPlayManager.PlayScript(playData);
        }


        /// <summary>
        /// 指定再生（スクリプトの種類で再生）キャンセルしてからセット
        /// </summary>
        /// <param name="playData"></param>
        public void PlayScriptCancelAvatarBehavior(AvatarBehaviourPlayData playData)
        {
            // When behaviour data may be playing, it is stopped and the display's wait mode is
            // restarted before the given script is played.
            if (IsAvatarBehaviourDataPlaying) //アバター挙動再生中の可能性有り
            {
                AvatarBehaviourPlayStop();
                AvatarWaitModeStart();
            }         

            PlayScript(playData);
        }


        /// <summary>
        /// 指定再生（スクリプトの種類で再生）
        /// </summary>
        /// <param name="scriptId"></param>
        /// <param name="endAction"></param>
        public void PlayScript(int scriptId, System.Action endAction=null)
        {
            // Zero or negative IDs are ignored, and endAction is then never called.
            if (scriptId <= 0)
            {
                return;
            }

                // The script plays on the avatar EventManager2 currently shows, with endAction
                // attached to the play data as its end callback.
                var playData = new AvatarBehaviourPlayData(scriptId, EventManager2.Instance.ShowAvatarIndex, -1);
            playData.playEndCallBack = endAction;
            PlayScript(playData);
        }

        /// <summary>
        /// オート再生のモーション中に指定再生によるモーションが起動したかの確認
        /// </summary>
        /// <returns></returns>
        public bool IsAvatarPlayMotion()
        {
            // Reports the behaviour play manager's IsScriptEnable flag.
            return this.avatarBehaviourPlayManager.IsScriptEnable;
        }

        /// <summary>
        /// オート再生のモーションが起動してるかの確認
        /// </summary>
        /// <returns></returns>
        public bool IsPlayingAvatarBehaviourPlayManager()
        {
            return this.avatarBehaviourPlayManager.IsAvatarBehaviourDataPlaying;
        }

        /// <summary>
        /// Inside ShowAvatar's completion callback, the behaviour play manager is told about the
        /// new avatar before the caller's complete runs. complete may be null.
        /// </summary>
        public void ChangeAvatar(int targetAvatarId, System.Action complete = null)
        {
            coroutineChangeAvatar = EventManager2.Instance.ShowAvatar(targetAvatarId,
                () =>
                {
                    this.avatarBehaviourPlayManager.ChangeAvatar(targetAvatarId);
                    if (complete != null)
                    {
                        complete();
                    }
                });

            StartCoroutine(coroutineChangeAvatar);
        }

        /// <summary>
        /// Same flow as the other overload, but also passes head, body and foot costume IDs to
        /// ShowAvatar.
        /// </summary>
        public void ChangeAvatar(int avatarId, int headCostumeId, int BodyCostumeId, int FootCostumeId, System.Action complete)
        {
            coroutineChangeAvatar = EventManager2.Instance.ShowAvatar(avatarId, headCostumeId, BodyCostumeId, FootCostumeId, true,
                () =>
                {
                    this.avatarBehaviourPlayManager.ChangeAvatar(avatarId);
                    if (complete != null)
                    {
                        complete();
                    }
                });

            StartCoroutine(coroutineChangeAvatar);
        }

        /// <summary>
        /// Each ChangeAvatar call overwrites the stored coroutine, so only the most recent one can
        /// be stopped. The field is null only before the first ChangeAvatar call, and it is not
        /// cleared here.
        /// </summary>
        public void CancelChangeAvatar()
        {
            if(coroutineChangeAvatar != null)
            {
                StopCoroutine(coroutineChangeAvatar);
            }
        }
    }
}
