/*
 * Runs the login-bonus scene. When activated, it copies the player's pending login bonuses into a
 * queue and downloads the two card assets for the first day-type bonus. It then shows each bonus
 * as a child display, one after another. Each step takes the head of the queue, tears down the
 * current child behind a curtain fade, unloads unused assets, loads and initializes the new
 * prefab, sets the background and BGM, and fades the curtain away. A child that fails is skipped
 * straight to the next one; once the queue is empty, the scene fades to the display named in the
 * prepare data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;
using DG.Tweening;
using Valdezo.Const;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.EventScript;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;

namespace Valdezo.Scene.LoginBonus
{
    public class LoginBonusController : DisplayBase
    {
        /// <summary>
        /// Passed to SetAvatarTextureHorizontalOffset on deactivation to shift the script
        /// character's avatar aside.
        /// </summary>
        public const int AvatarPosHide = 2000; // 仮でx座標に半キャラクターサイズくらいずらすいところにしている。

        /// <summary>
        /// Cached scene manager; set in OnAwake and also filled lazily by SceneManager_ if it is
        /// still null.
        /// </summary>
        LoginBonusSceneManager sceneManager_;
        /// <summary>
        /// True from the start of a child-display transition until its completion callback runs;
        /// while it is set, further transition requests are dropped without calling their callback.
        /// </summary>
        bool isTransition_ = false;
        [SerializeField]
        LoginBonusCurtain loginBonusCurtain_;
        [SerializeField]
        LoginBonusModal loginBonusModal_;
        /// <summary>
        /// Queue of bonuses still to show, consumed from index 0 by CheckNextLoginBonus; because it
        /// is a new list, removing entries leaves DataManager.PlayerData.LoginBonusList as it was.
        /// </summary>
        List<LoginBonusInfo> LoginBonusInfolist_ = new List<LoginBonusInfo>();

        LoginBonusSceneManager SceneManager_
        {
            get
            {
                if (sceneManager_ == null)
                {
                    sceneManager_ = NGUITools.FindInParents<LoginBonusSceneManager>(gameObject);
                }

                return sceneManager_;
            }
        }
        public LoginBonusModal LoginBonusModal_
        {
            get { return loginBonusModal_; }
        }

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.LoginBonus; }
        }
        /// <summary>
        /// Child display now on screen; null before the first one is created and after the last is
        /// torn down.
        /// </summary>
        protected LoginBonusChildDisplayBase CurrentDisplay_ { get; private set; }

        public override IEnumerator OnActivateStart()
        {
            yield break;
        }
        public override IEnumerator OnActivateComplete()
        {
            // Copies first, then waits for the day-bonus card download so the first child display
            // has its assets, and only then starts the queue.
            LoginBonusInfolist_ = new List<LoginBonusInfo>(DataManager.PlayerData.LoginBonusList);
            yield return StartCoroutine(IE_CheckLoginBonusResource(LoginBonusInfolist_));
            CheckNextLoginBonus();
            yield break;
        }

        /// <summary>
        /// Downloads the left and right card masters for the first entry whose type is
        /// DayLoginBonus, taking the master row of its CaseId whose Day equals its CaseParam.
        /// Returns without downloading when the list is null, holds no day bonus, or the master
        /// rows are missing; the last two cases are logged as fatal.
        /// </summary>
        private IEnumerator IE_CheckLoginBonusResource(List<LoginBonusInfo> loginbonusList)
        {
            if(loginbonusList == null)
            {
                yield break;
            }

            LoginBonusInfo dlLoginBonus = loginbonusList.Where(list => list.LoginBonusType == (int)LoginBonusType.DayLoginBonus).FirstOrDefault();
            if (dlLoginBonus == null)
            {
                yield break;
            }

            List<MasterLoginbonusDl> master = FindData.GetMasterLoginbonusDlList(dlLoginBonus.CaseId);
            if (master == null)
            {
                LoginBonusLog.FatalError("IE_CheckLoginBonusResource() master is null.",
                                         LoginBonusLog.ToLoginbonusExLog(dlLoginBonus));
                yield break;
            }

            MasterLoginbonusDl dayMaster = master.Where(list => list.Day == dlLoginBonus.CaseParam).FirstOrDefault();
            if(dayMaster == null)
            {
                LoginBonusLog.FatalError("IE_CheckLoginBonusResource() dayMaster is null.",
                                         LoginBonusLog.ToLoginbonusExLog(dlLoginBonus));
                yield break;
            }

            // A new GameObjectDownLoader component is added to this object on every call.
            GameObjectDownLoader godl = gameObject.AddComponent<GameObjectDownLoader>();
            List<int> dlList = new List<int>();
            dlList.Add(dayMaster.Left_card_master);
            dlList.Add(dayMaster.Right_card_master);
            godl.Initialize(dlList, true, true);

            bool completeFlag = false;
            // Execute reports completion only through the callback, so the loop below polls the
            // flag once per frame until it fires.
            godl.Execute(() => { completeFlag = true; }, DownloadShow.Minimal);

            while ( ! completeFlag)
            {
                yield return null;
            }
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }
        public override IEnumerator OnDeactivateComplete()
        {
            Singleton<ScriptCharacter>.Instance.SetAvatarTextureHorizontalOffset(AvatarPosHide);
            yield break;
        }


        protected override void OnAwake()
        {
            sceneManager_ = NGUITools.FindInParents<LoginBonusSceneManager>(this.gameObject);
            // Color.black is fully opaque, so the scene stays covered until the first child
            // display fades the curtain away.
            loginBonusCurtain_.Activate(Color.black);
        }

        /// <summary>
        /// Shows the next queued bonus, or leaves the scene when the queue is empty. A bonus whose
        /// prefab path is null, or whose display fails to load, is logged and skipped by recursing
        /// to the next entry; after a success the queue only advances when this public method is
        /// called again. Example: with three bonuses where the second fails, the first shows, and
        /// the next call fails the second and immediately starts the third.
        /// </summary>
        public void CheckNextLoginBonus()
        {
            if (LoginBonusInfolist_ != null &&
                LoginBonusInfolist_.Count > 0)
            {
                // The entry is removed before its transition, so a skipped or failed bonus is
                // never retried.
                LoginBonusInfo target = LoginBonusInfolist_ [ 0 ];
                LoginBonusInfolist_.RemoveAt(0);

                string pathName = LoginBonusUtility.GetPrefabPath(target);
                if (pathName == null)
                {
                    LoginBonusLog.FatalError("CheckNextLoginBonus() pathName is NullorEmpty.",
                                             LoginBonusLog.ToLoginbonusExLog(target));
                    CheckNextLoginBonus();
                    return;
                }

                TransitionChildDisplay(target, (execStatus) => {
                    if (execStatus == ExecStatus.Failure)
                    {
                        CheckNextLoginBonus();
                    }
                });
            }
            else
            {
                // With an empty or null queue, passing null tears down the last child without
                // creating another; the status is Failure, but the callback ignores it and moves
                // on to the next scene.
                TransitionChildDisplay(null,
                                        ( execStatus ) =>
                                        {
                                            StartCoroutine(LoginBonusCompletedNextScene());
                                        });
            }
        }
        /// <summary>
        /// Waits until GameManager reports no transition in progress, then fades through black to
        /// the display stored in LoginBonusPrepareData.
        /// </summary>
        IEnumerator LoginBonusCompletedNextScene()
        {
            while (GameManager.Instance_.IsTransition_)
            {
                yield return null;
            }
            //次のシーンがあれはそちらのシーンに遷移する
            GameManager.Instance_.FadeTransitionDisplay(DataManager.LoginBonusPrepareData.GoToDisplay_, Color.black, false);
        }

        /// <summary>
        /// Guards against overlapping transitions and adapts the coroutine's two-value callback to
        /// a status-only one. A call made while another transition runs returns at once, and its
        /// completeAction is never invoked.
        /// </summary>
        private void TransitionChildDisplay(LoginBonusInfo target, System.Action<ExecStatus> completeAction = null)
        {
            if (isTransition_)
            {
                return;
            }
            isTransition_ = true;

            // modalの初期化
            loginBonusModal_.Activate(null, 0f);

            if (CurrentDisplay_ != null)
            {
                CurrentDisplay_.CancelInvokeAction();
            }

            StartCoroutine(TransitionChildDisplay(target, Color.black, (state, newloginBonusDisplay) =>
            {
                // The new child becomes current and the flag is cleared before the caller's
                // callback, so a callback that calls CheckNextLoginBonus is not rejected by the
                // guard.
                CurrentDisplay_ = newloginBonusDisplay;
                isTransition_ = false;
                completeAction.ExecuteAction(state);
            }));
        }

        /// <summary>
        /// Replaces the current child with one built from target. Teardown runs the outgoing
        /// child's deactivate hooks while the curtain fades up, hides it, clears voice delegates
        /// and destroys it; unused assets are then unloaded before the new prefab loads. The status
        /// stays Failure unless LoadChildDisplay reaches its success callback.
        /// </summary>
        private IEnumerator TransitionChildDisplay(LoginBonusInfo target, Color? color, System.Action<ExecStatus, LoginBonusChildDisplayBase> completeAction)
        {
            if (CurrentDisplay_ != null)
            {
                // A null color skips the fade. Otherwise the curtain fades toward the color
                // alongside OnDeactivateStart, and the wait below lets the slower of the two
                // finish.
                Tween fadeOut = !color.HasValue ? null : loginBonusCurtain_.FadeOutAnimation(color.Value);

                yield return StartCoroutine(CurrentDisplay_.OnDeactivateStart());

                if (fadeOut != null &&
                    fadeOut.IsPlaying())
                {
                    yield return fadeOut.WaitForCompletion();
                }

                CurrentDisplay_.SetActive(false);
                yield return StartCoroutine(CurrentDisplay_.OnDeactivateComplete());
                
                // ボイスのデリゲートを消す
                MainSoundManager.Instance_.ClearVoiceDelegate();

                Destroy(CurrentDisplay_.gameObject);
                CurrentDisplay_ = null;
            }

            // アセットのクリア
            AsyncOperation nowloadKaiwa = Resources.UnloadUnusedAssets ();
            // Runs after the old display is destroyed, so assets only it referenced can be freed
            // before the next prefab loads.
            while (!nowloadKaiwa.isDone)
                yield return null;

            LoginBonusChildDisplayBase targetDisplay = null;
            ExecStatus execStatus = ExecStatus.Failure;

            // 対象のLoginBonusの設定
            if (target != null)
            {
                yield return StartCoroutine(CreateChildDisplay(target, (display) =>
                {
                    targetDisplay = display;
                }));

                yield return StartCoroutine(LoadChildDisplay(targetDisplay, target, color, () =>
                {
                    execStatus = ExecStatus.Success;
                }));
            }

            completeAction.ExecuteAction(execStatus, targetDisplay);

            // ExecStarted runs only after the completion callback has made the new display current
            // and cleared isTransition_.
            if (targetDisplay != null)
            {
                targetDisplay.ExecStarted();
            }
        }

        /// <summary>
        /// Loads the prefab at the bonus's path asynchronously, instantiates it under the scene
        /// panel, and hands back its LoginBonusChildDisplayBase, inactive, through success. Each
        /// failure (type None, no asset, a failed instantiate or a missing component) is logged and
        /// returns without calling success, which leaves the caller's display null.
        /// </summary>
        private IEnumerator CreateChildDisplay(LoginBonusInfo target, System.Action<LoginBonusChildDisplayBase> success)
        {
            LoginBonusType loginBonusType = ConvertLoginBonusInfo.ConvertLoginBonusType(target);

            if (loginBonusType == LoginBonusType.None)
            {
                LoginBonusLog.FatalError("CreateChildDisplay() loginBonusType == None.",
                                         LoginBonusLog.ToLoginbonusExLog(target));
                yield break;
            }

            ResourceRequest asyncdata = Resources.LoadAsync(LoginBonusUtility.GetPrefabPath(target));

            while (!asyncdata.isDone)
            {
                yield return null;
            }
            if (asyncdata == null || asyncdata.asset == null)
            {
                LoginBonusLog.FatalError("CreateChildDisplay() asyncdata is null.",
                                         LoginBonusLog.ToLoginbonusExLog(target));
                yield break;
            }

            GameObject newDisplayObj = Instantiate(asyncdata.asset, Vector3.zero, Quaternion.identity) as GameObject;

            if (newDisplayObj == null)
            {
                LoginBonusLog.FatalError("CreateChildDisplay() newDisplayObj is null.",
                                         LoginBonusLog.ToLoginbonusExLog(target));
                yield break;
            }
            // Assigning transform.parent keeps the world transform, so scale and position are
            // reset to place the display at the panel's origin at unit scale.
            newDisplayObj.transform.parent = sceneManager_.CachedPanel_.cachedTransform;
            newDisplayObj.transform.localScale = Vector3.one;
            newDisplayObj.transform.localPosition = Vector3.zero;


            LoginBonusChildDisplayBase targetDisplay = newDisplayObj.GetComponent<LoginBonusChildDisplayBase>();

            if (targetDisplay == null)
            {
                LoginBonusLog.FatalError("CreateChildDisplay() targetDisplay is null.",
                                         LoginBonusLog.ToLoginbonusExLog(target));
                // The object is destroyed here because no display will own it.
                Destroy(newDisplayObj);
                yield break;
            }

            targetDisplay.SetActive(false);
            success(targetDisplay);

            yield return null;
        }

        /// <summary>
        /// Wires the new display to this controller and bonus, then runs its setup in this order:
        /// InitializeBaseData, InitParentPanel, FindComponent, OnAwakeStart, InitData, ResourceLoad
        /// and OnAwakeEnd. It then applies the background and BGM, activates the display and starts
        /// the curtain fade-in. success is called only when every step passes; a null display,
        /// InitData returning false or a ResourceLoad failure logs and stops.
        /// </summary>
        private IEnumerator LoadChildDisplay(LoginBonusChildDisplayBase targetDisplay, LoginBonusInfo target, Color? color, System.Action success)
        {
            if (targetDisplay == null)
            {
                LoginBonusLog.FatalError("LoadChildDisplay() targetDisplay is null",
                                         LoginBonusLog.ToLoginbonusExLog(target));
                yield break;
            }

            targetDisplay.LoginBonusController_ = this;
            targetDisplay.LoginBonusInfo_ = target;
            targetDisplay.InitializeBaseData();
            // Kept inactive through setup, so nothing shows until OnActivateStart has run.
            targetDisplay.SetActive(false);

            targetDisplay.InitParentPanel(SceneManager_.CachedPanel_);
            targetDisplay.FindComponent();
            targetDisplay.OnAwakeStart();

            if ( ! targetDisplay.InitData())
            {
                LoginBonusLog.FatalError("LoadChildDisplay() InitData() is false!",
                                         LoginBonusLog.ToLoginbonusExLog(target));
                yield break;
            }

            bool isFailedLoad = false;
            // ResourceLoad signals failure through this callback; if it is never called, the load
            // counts as a success.
            yield return StartCoroutine(targetDisplay.ResourceLoad(() => {
                isFailedLoad = true;
            }));
            if(isFailedLoad)
            {
                LoginBonusLog.FatalError("LoadChildDisplay() InitData() is false!",
                        LoginBonusLog.ToLoginbonusExLog(target));
                yield break;
            }

            targetDisplay.OnAwakeEnd();

            LoginBonusType loginBonusType = ConvertLoginBonusInfo.ConvertLoginBonusType(target);
            LoginBonusStatus displayStatus = GetLoginBonusStatus(targetDisplay, loginBonusType);

            //BGM、背景設定
            yield return StartCoroutine(SetUpDisplayBGMWithBGObjectSelector(displayStatus));
            
            yield return StartCoroutine(targetDisplay.OnActivateStart());
            targetDisplay.SetActive(true);
            
            if (color != null)
            {
                // The fade-in is started but not awaited, so OnActivateComplete runs while the
                // curtain clears.
                loginBonusCurtain_.FadeInAnimation(color.Value);
            }

            yield return StartCoroutine(targetDisplay.OnActivateComplete());

            success();
            yield return null;
        }

        /// <summary>
        /// Takes the per-type status from the table and fills any null background ID or BGM name
        /// from the display. The background ID and blur flag come together as the key and value of
        /// one pair, and values already set in the table win over the display's.
        /// </summary>
        private LoginBonusStatus GetLoginBonusStatus (LoginBonusChildDisplayBase targetDisplay, LoginBonusType loginBonusType)
        {
            LoginBonusStatus result = LoginBonusConst.ChildDisplaysStatusDic_[loginBonusType];
            if (result.BackGroundImageID_ == null)
            {
                var getBackgroundIDKeyValue = targetDisplay.GetBackgroundID();
                result.BackGroundImageID_ = getBackgroundIDKeyValue.Key;
                result.IsBackGroundImageBlur_ = getBackgroundIDKeyValue.Value;
            }
            if (result.BGMNameEvening_ == null)
            {
                result.BGMNameEvening_ = targetDisplay.GetBGMNameEvening ();
            }
            if (result.BGMNameNight_ == null)
            {
                result.BGMNameNight_ = targetDisplay.GetBGMNameNight ();
            }

            return result;
        }

        /// <summary>
        /// Applies the background, then the BGM. The background changes only when the status names
        /// an ID that differs from the current one, and the coroutine waits for SetById's callback.
        /// BGM is skipped when DataManager.GameTime is 0. Otherwise the game clock picks the
        /// evening name from 05:00 up to but not including 19:00, and the night name at other
        /// times: 18:59 gives evening, while 19:00 and 04:59 give night.
        /// </summary>
        private IEnumerator SetUpDisplayBGMWithBGObjectSelector (LoginBonusStatus targetStatus)
        {
            //昼夜の切り替え時刻
            System.TimeSpan morningStartTime = new System.TimeSpan (5, 0, 0);
            System.TimeSpan nightStartTime = new System.TimeSpan (19, 0, 0);
            
            if(IsDiffCurrentBackGroundID(targetStatus.BackGroundImageID_))
            {
                bool isComplete = false;
                CommonUIManager.Instance_.Background_.SetById(targetStatus.BackGroundImageID_.Value, () =>
                {
                    isComplete = true;
                }, targetStatus.IsBackGroundImageBlur_);
                while(!isComplete)
                {
                    yield return null;
                }
            }

            //時間が0の場合はBGMは設定しない。
            if (DataManager.GameTime != 0) 
            {
                Log.Debug ("LoginBonus BGM Setter: BGMを設定できます。");
                System.TimeSpan JudgeTime = Singleton<DataManager>.Instance.GetGameTime ().TimeOfDay;
                string setBgmName = null;
                if (morningStartTime <= JudgeTime && JudgeTime < nightStartTime) 
                {
                    setBgmName = targetStatus.BGMNameEvening_;
                } 
                else 
                {
                    setBgmName = targetStatus.BGMNameNight_;
                }
                Log.Debug ("LoginBonus BGM Setter: 設定するBGM = " + setBgmName);
                // A null name stops any playing BGM, while an empty name goes on to IsNeedPlayBgm
                // and leaves the current BGM alone.
                if (setBgmName == null) 
                {
                    Log.Debug ("BGM is Null...");
                    // BGMを再生中ならBGMを止める
                    if (MainSoundManager.Instance_.PlayBGMCount () != 0) 
                    {
                        MainSoundManager.Instance_.StopBGM (0.005f);
                    }
                } 
                else if (IsNeedPlayBgm(setBgmName)) 
                {
                    Log.Debug ("LoginBonus BGM Setter: Set BGM!!");
                    MainSoundManager.Instance_.PlayBGM(setBgmName, 0.005f);
                }
            }
        }
        
        private bool IsDiffCurrentBackGroundID (int? background)
        {
            // Null means the status names no background, so no change is requested.
            if (background == null) 
            {
                return false;
            }
            return (CommonUIManager.Instance_.Background_.TargetIdNumber_ != background.GetValueOrDefault() || background == null);
        }

        /// <summary>
        /// Plays only for a non-empty name, and only when nothing is playing or the current cue
        /// differs, so showing a display with the same track does not restart it.
        /// </summary>
        private bool IsNeedPlayBgm(string bgmName)
        {
            if(string.IsNullOrEmpty(bgmName))
            {
                return false;
            }
            else if(MainSoundManager.Instance_.PlayBGMCount () == 0)
            {
                return true;
            }

            return MainSoundManager.Instance_.GetTheBGMCueName() != bgmName;
        }

        /// <summary>
        /// Sprite and label that are shown and hidden together.
        /// </summary>
        [System.Serializable]
        public class LabelOnSpriteObject
        {
            public UISprite BackGround_;
            public UILabel Label_;

            public void SetActiveAll (bool isActive)
            {
                BackGround_.cachedGameObject.SetActive(isActive);
                Label_.cachedGameObject.SetActive(isActive);
            }
        }

        /// <summary>
        /// Outcome of one child-display transition; Failure makes CheckNextLoginBonus skip to the
        /// next entry.
        /// </summary>
        enum ExecStatus
        {
            Success,
            Failure,
        }
    }
}
