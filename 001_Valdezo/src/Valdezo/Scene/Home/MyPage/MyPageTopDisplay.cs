/*
 * Runs the home "my page" top screen through its display lifecycle. On activation it loads a
 * background chosen by the time of day. It then either sets up the tutorial object or fetches home
 * info, downloads banner images and open-event data, and waits for purchase recovery when the
 * purchase plugin exists. On activation complete it fills the next-music panel, badges, banners,
 * the lesson-time countdown and a once-per-run important-news dialog; deactivation undoes these.
 * Most branches compare DataManager.UserPreference.TutorialState with TutorialLessonPart3. A pause
 * handler adds up suspended device time, which the countdown adds to the game time.
 */
namespace Valdezo.Scene.Home.MyPage
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using Valdezo.Avatar;
    using Valdezo.AvatarRenderTexture;
    using Valdezo.Common;
    using Valdezo.Common.My2dCardView;
    using Valdezo.Data;
    using Valdezo.Debug;
    using Valdezo.Dialog;
    using Valdezo.EventScript;
    using Valdezo.Network;
    using Valdezo.Purchase;
    using Valdezo.Scene.CommonUI;
    using Valdezo.Scene.Review;
    using Valdezo.Scene.tutorial;
    using Valdezo.Scene.Avatar;
    using Valdezo.Utility;
    using DG.Tweening;
    using UnityEngine;

    /// <summary>
    /// MyPageの表示操作
    /// </summary>
    public class MyPageTopDisplay : DisplayBase
    {
        //--------------------------------------------
        //メンバ変数
        //--------------------------------------------
        [SerializeField] private UIButton playButton_ = null;

        [SerializeField] private UIButton missionButton_ = null;

        [SerializeField] private NextMusic nextMusic_ = null;

        [SerializeField] private MyPageBannerSlidePanel bannerSlidePanel_ = null;

        [SerializeField] private List<BannerSlideBoard> bannerSlideBoardList_ = null;

        [SerializeField] private GameObject playBadgeContainer_ = null;

        [SerializeField] private BigIconBadgeForNumber playBadge_ = null;

        [SerializeField] private BigIconBadgeForNumber missionBadge_ = null;
        /// <summary>
        /// Given the home-type toggle and room-button handlers in OnActivateComplete;
        /// ShowCenterGirlBalloon forwards to it.
        /// </summary>
        [SerializeField] private MyPageLeftTopContainer myPageLeftTopContainer = null;

        /// <summary>バナー画像と背景のフェードイン制御オブジェクト</summary>
        [SerializeField] private UIWidget bannerFadeContainer_ = null;

        /// <summary>
        /// Shown only while the open event's start and reward-end dates enclose the game time; see
        /// SetEventJumpButton.
        /// </summary>
        [SerializeField] private UIWidget eventJumpButton_ = null;
        [SerializeField] private UITextureCacher eventJumpTextureCacher_ = null;

        /// <summary>
        /// Set up as the last awaited step of OnActivateComplete and flushed in
        /// OnDeactivateComplete.
        /// </summary>
        [SerializeField] private My2dCardViewObj my2dCardViewObj = null;

        [SerializeField] private UISprite lessonTimeObj = null;
        [SerializeField] private UILabel lessonTimeTitle = null;
        [SerializeField] private UILabel lessonTimeLabel = null;
        /// <summary>
        /// Handle of the running countdown coroutine, kept so StopLessonTime can end it; it stays
        /// null when StartLessonTime finds no current lesson time.
        /// </summary>
        private Coroutine lessonTimeCountdownTime = null;
        [SerializeField] private ElectionButton electionButton = null;

        /// <summary>
        /// Filled by nextMusic_.SetNextMusic in SetHomeInfomation and stored into the player's last
        /// selected play type when the next-music button is pressed.
        /// </summary>
        PlayType playType_ = PlayType.PLAY_TYPE_PLAYING;

        /// <summary>
        /// Created lazily from a prefab and reused across activations; after Destroy in
        /// OnDeactivateComplete, Unity's null check reports it as null, so the next tutorial
        /// activation creates a fresh one.
        /// </summary>
        private tutorialScript tutorialScript_ = null;

        private PurchaseSequencer purchase = null;

        //--------------------------------------------
        //プロパティ
        //--------------------------------------------
        protected override GameManager.Displays Displays_
        {
            get
            {
                return GameManager.Displays.MyPageTop;
            }
        }

        /// <summary>
        /// Static, so it outlives this component and display switches: the news check runs at most
        /// once per application run, and master config 501 can turn it off.
        /// </summary>
        private static bool firstAccess = true;

        //--------------------------------------------
        //メソッド
        //--------------------------------------------
        public override IEnumerator OnDeactivateStart()
        {
            // SEと音声を停止
            MainSoundManager.Instance_.StopVoice();
            // Cleared on deactivation; it is filled again only when SetHomeInfomation runs on the
            // next activation.
            nextMusic_.Clear();

            // Touch was turned off during tutorial activation, so it is turned back on here before
            // leaving the screen.
            if (DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialLessonPart3)
            {
                // タッチ操作を許可
                CommonUIManager.Instance_.AvatarManager_.IsEnableTouch = true;
            }
            yield break;
        }
        public override IEnumerator OnDeactivateComplete()
        {
            Menu_.HideBigInvitationBalloon();
            bannerSlidePanel_.SetDefaultPosition();

            // SEと音声を停止
            MainSoundManager.Instance_.StopVoice();

            // Puts the avatar camera's field of view back to its default before the next display
            // uses it.
            AvatarRenderTextureManager.Instance.avatarCameraManger_.ReSetDefaultFOVSetting();

            my2dCardViewObj.Flush();

            if (tutorialScript_ != null)
            {
                // Destroy lets the tutorial prefab's components end with this screen instead of
                // lingering under its transform.
                Destroy(tutorialScript_.gameObject);
            }
            // The countdown loops forever, so it must be stopped here or it keeps writing to the
            // label after the screen is left.
            StopLessonTime();
            yield break;
        }

        public override IEnumerator OnActivateStart()
        {
            // The purchase plugin is created when absent; the recovery step at the end of
            // activation runs only if an instance then exists.
            if (PluginPurchase.instance == null)
            {
                PluginPurchase.CreatePlugin();
            }
            
            CommonUIManager.Instance_.SetAvatarParentPanelDepth(0);
            DateTime date = DataManager.Instance.GetGameTime();
            // Makes the banners and their background fully transparent, so the tween in
            // BannerFadeAnimation fades them in from zero.
            bannerFadeContainer_.alpha = 0f;
                        

            // Badges stay hidden until SetHomeBadge recomputes them in OnActivateComplete.
            missionBadge_.HideIconBadge();
            Menu_.HideMenuBadge();

            bool isTutorial = false;
            if (DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialLessonPart3){
                isTutorial = true;
            }

            // The background is awaited before any other activation step, so later UI appears over
            // the new background.
            yield return StartCoroutine(SetHomeBackGround(date.TimeOfDay,isTutorial));

            if (DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialLessonPart3)
            {
                playBadgeContainer_.SetActive(false);
                // The stored state is only raised to TutorialMyPageTop, never lowered, and the
                // save below then persists it.
                if (DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialMyPageTop)
                {
                    DataManager.UserPreference.TutorialState = TutorialData.tutorialStatusType.TutorialMyPageTop;
                }
                UserPreferenceUtility.Save(DataManager.UserPreference);

                // Avatar touch is off during the tutorial; OnDeactivateStart turns it back on
                // under the same condition.
                CommonUIManager.Instance_.AvatarManager_.IsEnableTouch = false;
                if (tutorialScript_ == null)
                {
                    GameObject tutorialObject_ = Instantiate(Resources.Load("Prefab/tutorial/tutorialObject"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    tutorialObject_.transform.parent = this.transform;
                    tutorialScript_ = tutorialObject_.GetComponent<tutorialScript>();
                }
                // Runs on every activation, including when the existing tutorial object is reused.
                tutorialScript_.initTutorial();
                CommonUIManager.Instance_.Avatar_.gameObject.SetActive(true);
            }
            else
            {
                playBadgeContainer_.SetActive(true);
                CommonUIManager.Instance_.AvatarManager_.IsEnableTouch = true;

                bool isApiEnd = false;
                bool isBannerLoadEnd = false;
                // The first callback marks the API as finished and the second starts the banner
                // download; activation continues only once both flags are set.
                ApiManager.Instance.HomeGethomeinfo(() => { isApiEnd = true; }, () => {
                    StartCoroutine(BannerLoad(() => { isBannerLoadEnd = true; }));
                });
                // If both callbacks already ran synchronously, no frame is yielded; otherwise it
                // waits at least one frame and then polls each frame.
                if (!isApiEnd || !isBannerLoadEnd)
                {
                    yield return null;
                    while (!isApiEnd || !isBannerLoadEnd)
                    {
                        yield return null;
                    }
                }

                // マーキー初期化
                string[] marqueeStrings = new string[1];
                marqueeStrings[0] = string.Empty;
                // The marquee starts with a single empty string.
                this.Marquee_.setMarqueeText(marqueeStrings, new Vector4(63.0f, 797.0f, 1174, 72), new Vector3(0.75f, 0.25f, 0.75f), 201.0f, 861.0f, Marquee.textType.Marquee, Marquee.textAline.Left, Marquee.actionType.FadeInFadeOut, 1, 10, 34);

                // Within this post-lesson branch, states up to and including TutorialHomeTop still
                // get the tutorial object and its initialization.
                if (DataManager.UserPreference.TutorialState <= TutorialData.tutorialStatusType.TutorialHomeTop)
                {
                    if (tutorialScript_ == null)
                    {
                        GameObject tutorialObject_ = Instantiate(Resources.Load("Prefab/tutorial/tutorialObject"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        tutorialObject_.transform.parent = this.transform;
                        tutorialScript_ = tutorialObject_.GetComponent<tutorialScript>();
                    }
                    tutorialScript_.initTutorial();
                }

                //Event/GetOpenEvent
                isApiEnd = false;
                // The isApiEnd flag is reused, so it is reset before this second request and
                // polled until its callback fires.
                ApiManager.Instance.EventGetopenevent(()  => { isApiEnd = true; });
                while (!isApiEnd)
                {
                    yield return null;
                }
                // Reads the open-event response that the request above stored in DataManager.
                this.SetEventJumpButton();
            }

            if (PluginPurchase.instance != null)
            {
                // The flag is raised before recovery starts; the loop below ends only when it is
                // cleared, so activation waits for purchase recovery to finish.
                DataManager.UnderPurchasing = true;

                purchase = gameObject.AddComponent<PurchaseSequencer>();
                purchase.PurchaseRecovery(null);
                while (DataManager.UnderPurchasing)
                {
                    yield return null;
                }

                // Refreshes the stone count in the header after any recovered purchase.
                CommonUIManager.Instance_.UserStatusHeader_.UpdateStone(null);
            }

            // Called for every tutorial state; SetElectionButton itself returns early for early
            // states.
            this.SetElectionButton();

            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            if (DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialLessonPart3)
            {
                // tutorialScript_ exists here because OnActivateStart creates it under the same
                // TutorialLessonPart3 condition.
                tutorialScript_.setTutorialHome02();
                // The flag is set before the script call so that the script's setup leaves the
                // voice playing.
                ScriptExecute.setupStopVoiceIgnore_ = true;
                GameManager.Instance_.ScriptEngineCall(AvatarBehaviourConst.Script_292,null);
                
            }

            // Relies on the home-info response already stored in DataManager; in the tutorial
            // branch this activation fetched none.
            StartLessonTime();
            myPageLeftTopContainer.SetUp(new EventDelegate(this.OnChangeHomeTypeClick), new EventDelegate(this.OnRoomButton));



            // Uses the same threshold as the non-tutorial branch of OnActivateStart, whose
            // home-info and banner data these calls read.
            if (DataManager.UserPreference.TutorialState >= TutorialData.tutorialStatusType.TutorialLessonPart3)
            {
                SetHomeInfomation();
                SetBanner();
            }
            else
            {
                playBadge_.gameObject.SetActive(false);
            }

            // If config 501 parses to zero or less, the news dialog is off for the run; for
            // example "0" clears firstAccess, while "1" or a value that fails to parse leaves it
            // set.
            MasterConfig config = FindData.GetMasterConfig(501);
            if(config != null)
            {
                int paramInt = 1;
                bool isParseSuccess = int.TryParse(config.Param, out paramInt);
                if(isParseSuccess && paramInt <= 0)
                {
                    firstAccess = false;
                }
            }

            // firstAccess is cleared whenever this block runs, even below TutorialEventAttention,
            // so those players do not get the news check later in the same run.
            if (!IsOpenDialogs() && firstAccess)
            {
                
                if (DataManager.UserPreference.TutorialState >= TutorialData.tutorialStatusType.TutorialEventAttention)
                { 
                    NewsInformationDialog.CheckImportantNews(() => { NewsInformationDialog.OpenDialog(); });
                }
                firstAccess = false;
            }

           

            // Awaited, so activation completes only after the card view is set up.
            yield return StartCoroutine(my2dCardViewObj.SetUpTask(this));
            yield break;
        }

        public override IEnumerator OnTransitionEnd()
        {
            #region change

            // The review popup is offered only when no dialog is open and the route checker
            // reports route 401 as completed.
            if (!IsOpenDialogs() && ReviewRouteChecker.Instance.CheckCompletedRoute(401))
            {
                ReviewRouteChecker.Instance.OpenReviewPopup(401, "MyPageTop");
            }
            yield break;
            #endregion

        }

        public void ShowCenterGirlBalloon()
        {
            myPageLeftTopContainer.ShowBalloon();
        }

        /// <summary>
        /// Random.Range with int arguments excludes its maximum, so count 7 yields an index from 0
        /// to 6, always valid for a seven-entry set.
        /// </summary>
        private int GetRandomNumber(int count)
        {
            return UnityEngine.Random.Range(0, count);
        }

        /// <summary>
        /// ユーザー情報
        /// </summary>
        private void SetHomeInfomation()
        {
           // Game time rather than the device clock picks the next music.
           DateTime date = DataManager.Instance.GetGameTime();

            // 次の曲を設定する。
            playType_ = nextMusic_.SetNextMusic(date);

            // 通知バッジを設定
            this.SetHomeBadge();

            // Re-initializes the header HP bar each time the home information is set.
            UserStatusHeader_.HpBar_.Initialize();
        }

        /// <summary>
        /// IsShowBadge returns a count, used as the badge number. The play badge is never flagged
        /// new. The mission badge shows the completed count and is marked new when any mission-open
        /// badge count is non-zero.
        /// </summary>
        private void SetHomeBadge()
        {
            // プレイボタンバッジのセット
            int count = BrowseUtility.IsShowBadge(BadgeCategory.PlayMusic);
            playBadge_.gameObject.SetActive(true);
            playBadge_.SetIconBadgeForNumber(false, count);

            // ミッションボタンバッジのセット
            count = BrowseUtility.IsShowBadge(BadgeCategory.MissionComplete);
            bool isNew = false;
            if (BrowseUtility.IsShowBadge(BadgeCategory.MissionOpen) != 0)
            {
                isNew = true;
            }
            missionBadge_.SetIconBadgeForNumber(isNew, count);

            // メニューバッジのセット
            Menu_.SetMenuBadge();
        }

        /// <summary>
        /// Each time band has seven background ids; the tutorial always uses the first entry of
        /// this morning set.
        /// </summary>
        private readonly int[] MorningBGSet_ = new int[] {
            1,
            3,
            15,
            20,
            27,
            42,
            155
        };

        private readonly int[] EveningBGSet_ = new int[] {
            12,
            16,
            21,
            28,
            43,
            81,
            156
        };

        private readonly int[] NightBGSet_ = new int[] {
            11,
            17,
            22,
            29,
            44,
            82,
            157
        };

        /// <summary>
        /// Morning runs over [05:00, 16:00), evening over [16:00, 19:00), and night covers
        /// everything else. For example, 03:30 falls in night and exactly 16:00 falls in evening.
        /// </summary>
        private readonly TimeSpan MorningStartTime_ = new TimeSpan(5, 0, 0);
        private readonly TimeSpan EveningStartTime_ = new TimeSpan(16, 0, 0);
        private readonly TimeSpan NightStartTime_ = new TimeSpan(19, 0, 0);

        /// <summary>
        /// Picks a random background id from the set for the time band, or the fixed tutorial id.
        /// It then requests the background and yields each frame until the change callback fires.
        /// </summary>
        private IEnumerator SetHomeBackGround(TimeSpan time,bool isTutorial = false)
        {
            bool isChange = false;

            int id = 0;

            if (!isTutorial)
            {
                if (MorningStartTime_ <= time && time < EveningStartTime_)
                {
                    id = MorningBGSet_[GetRandomNumber(MorningBGSet_.Length)];
                }
                else if (EveningStartTime_ <= time && time < NightStartTime_)
                {
                    id = EveningBGSet_[GetRandomNumber(EveningBGSet_.Length)];
                }
                else
                {
                    id = NightBGSet_[GetRandomNumber(NightBGSet_.Length)];
                }
            }else{
                id = MorningBGSet_[0];
            }

            // The callback only raises isChange; the loop below is what makes the coroutine wait
            // for the background swap.
            Background_.SetById(
                id,
                () => { isChange = true; },
                false);

            while (!isChange)
            {
                yield return null;
            }

        }

        #region バナー処理
        /// <summary>
        /// バナーの設定を表示
        /// </summary>
        private void SetBanner()
        {
            // バナーパネルの設定
            this.bannerSlidePanel_.SetUp();

            // Invoke実行させる理由：バナーパネルのボードを変更した際、ボードの位置を0.1秒だけ画面外の左右に表示するため、
            Invoke("BannerFadeAnimation", 0.5f);
        }

        /// <summary>
        /// バナーETCのフェードアニメーション
        /// </summary>
        private void BannerFadeAnimation()
        {
            // Tweens the container color to opaque white over 0.35 seconds. Since activation set
            // alpha to 0, this fades the banners in.
            DOTween.To(
                () => this.bannerFadeContainer_.color,
                (x) => this.bannerFadeContainer_.color = x,
                new Color(1.0f, 1.0f, 1.0f, 1.0f), 0.35f);
        }

        /// <summary>
        /// 端末の戻るボタン押下時
        /// </summary>
        public override void TouchBackButtonOnHard(GameManager.Displays display)
        {
            // Every hardware back press on this screen opens the quit popup, whatever display is
            // passed in.
            ApplicationQuitPopup dialog = DialogsManager.CreateDialog<ApplicationQuitPopup>(ApplicationQuitPopup.PREFAB_PATH, this.gameObject);
            dialog.OpenDialog();
        }
        #endregion

        #region TouchEvent
        public void TouchBanner_ToFormUnitDisplay()
        {
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.FormUnitTop, Color.black, false);
        }

        public void OnPlayButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            if (DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialLessonPart3)
            {
                // During the tutorial the step is logged first, and the transition happens in
                // OnPlayButton4tutorial when the logger calls back.
                tutorialScript.Logger4TutorialEvent(TutorialData.tutorialStatusType.LessonSelectMusic, OnPlayButton4tutorial);
            }
            else
            {
                // Flags the music-select transition as coming from the lesson-time entry before
                // the transition starts.
                GameManager.Instance_.isLessonTimeMusic = true;
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MusicSelectRotate, Color.black, true);
            }
        }

        public void OnPlayButton4tutorial()
        {
            

            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MusicSelectRotate, Color.black, true);
            
        }

        public void OnMissionButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MissionTop, Color.black, true);
        }

        private void OnRoomButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            string targetId = string.Empty;
            List<PlayerAvatarInfo> avatarInfoList = DataManager.PlayerData.AvatarList;
            // Finds the owned avatar whose AvatarId equals the shown avatar index. If none
            // matches, targetId stays empty, an error is logged, and the transition still happens.
            PlayerAvatarInfo avatarInfo = avatarInfoList.Find(obj => obj.AvatarInfo.AvatarId == EventManager2.Instance.ShowAvatarIndex);
            if (avatarInfo != null)
            {
                targetId = avatarInfo.AvatarInfo.PlayerAvatarId;
            }
            else
            {
                Log.Error("show avatar get failed.");
            }

            AvatarSceneManager.RefreshTargetAvatarData(targetId);
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.Avatar_Detail, Color.black, true);
        }

        private void OnChangeHomeTypeClick()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            // Toggles the home type, logs the new value, and reloads this same display so the
            // other home layout is built.
            HomeSetting.ToggleHomeType();
            HomeSetting.SendLog(HomeSetting.GetHomeType());
            // Marks the coming transition as targeting the current display.
            GameManager.Instance_.IsSameDisplayTransition = true;
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop, Color.black, true);
        }

        public void OnBannerClick()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            BannerSlideBoard centerBanner = this.bannerSlidePanel_.GetCenterSlideBoard();
            if (centerBanner != null)
            {
                // The link value "car" opens the reward dialog instead of navigating.
                if (centerBanner.linkURL_ == "car")
                {                    
                	RewardWindowDialog.OpenDialog();                    
                }
                else{
                    StringBuilder s = new StringBuilder(centerBanner.linkURL_);
                    // Removes the common prefix tag only within the first six characters, capped
                    // by the length so short links do not overrun. The remaining text is passed as
                    // the transition target.
                    s.Replace(TransitionUtility.CommonPrefixTag, string.Empty, 0, Math.Min(6, s.Length));
                    TransitionUtility util = new TransitionUtility();
                    util.TransitionDisplay(s.ToString());
                }
            }
        }
        
        public void OnNextMusicButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            // Stores the play type chosen for the next-music panel so the music list opens with
            // it.
            DataManager.PlayerData.LastSelectedMusicListPlayType = (int)playType_;
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MusicList, Color.black, true);
        }
        #endregion

        /// <summary>
        /// Downloads banner images one at a time, each waiting for its callback before the next;
        /// the returned bytes are not used here. An empty list invokes endCallback at once.
        /// </summary>
        private IEnumerator BannerLoad(Action endCallback)
        {
            foreach (BannerInfo banner in DataManager.ResponseHomeGethomeinfo.BannerList)
            {
                bool isApiEnd;
                void action(byte[] obj)
                {
                    isApiEnd = true;
                }

                // 画像の裏側にあるURLをセット
                isApiEnd = false;
                // The local function captures isApiEnd, so the download callback releases the wait
                // loop below.
                NetworkManager.Instance.Banner(banner.ImagePath, action);
                while (!isApiEnd)
                {
                    yield return null;
                }
            }

            endCallback?.Invoke();
        }

        /// <summary>
        /// If there is no open-event response, the button is left as it is. Otherwise it is shown
        /// only for an event with Id 1 or more whose start and reward-end dates enclose the game
        /// time, inclusive at both ends.
        /// </summary>
        private void SetEventJumpButton()
        {
            if (DataManager.ResponseEventGetopenevent != null)
            {
                DateTime date = DataManager.Instance.GetGameTime();

                if (DataManager.ResponseEventGetopenevent.ValdezoEvent != null
                    && DataManager.ResponseEventGetopenevent.ValdezoEvent.Id >= 1
                    && TimeUtility.GetDateTimeFromString(DataManager.ResponseEventGetopenevent.ValdezoEvent.StartDate) <= date
                    && TimeUtility.GetDateTimeFromString(DataManager.ResponseEventGetopenevent.ValdezoEvent.RewardEndDate) >= date)
                {
                    this.eventJumpButton_.gameObject.SetActive(true);
                    // The event texture is keyed by the player's AlterEventId and loaded with no
                    // callbacks.
                    eventJumpTextureCacher_.LoadTexture(
                        DataManager.PlayerData.EventInfo.AlterEventId.ToString(),
                        null,
                        null,
                        null);
                }
                else
                {
                    this.eventJumpButton_.gameObject.SetActive(false);
                }
            }


        }

        public void OnEventJumpButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            TransitionUtility transitionUtil = new TransitionUtility();
            // Navigation goes through TransitionUtility with the "event" target, the same path
            // banners use.
            transitionUtil.TransitionDisplay("event");
        }

        /// <summary>
        /// Only the first lesson-time entry is checked. The label is shown strictly between its
        /// start and end times; otherwise the object is left unchanged and no countdown starts.
        /// </summary>
        void StartLessonTime(){
            if (DataManager.ResponseHomeGethomeinfo.LessonTimeList == null)
            {
                return;
            }
            if (DataManager.ResponseHomeGethomeinfo.LessonTimeList.Count == 0)
            {
                return;
            }
            int count = 0;
            var data = DataManager.ResponseHomeGethomeinfo.LessonTimeList[count];

            var startDate = TimeUtility.GetUnixTimeToDateTime(data.StartTime);
            var endDate = TimeUtility.GetUnixTimeToDateTime(data.EndTime);
            DateTime now = DataManager.Instance.GetGameTime();

            if (startDate < now && now < endDate)
            {
                lessonTimeObj.gameObject.SetActive(true);
                // The localized title is formatted with the lesson-time name.
                lessonTimeTitle.text = string.Format(Localization.Get("LessonTime_Title"),data.Name);
                lessonTimeCountdownTime = StartCoroutine(countdownTime());

            }
        }

        void StopLessonTime(){
            if (lessonTimeCountdownTime != null)
            {
                StopCoroutine(lessonTimeCountdownTime);
            }
        }

        /// <summary>
        /// Each frame, writes the time left until the first lesson time's end. Hours come from
        /// TotalHours without padding, so 26h05m09s shows "26:05:09". At or past the end it shows
        /// "0:00:00".
        /// </summary>
        IEnumerator countdownTime(){
            int count = 0;
            DateTime endTime = TimeUtility.GetUnixTimeToDateTime(DataManager.ResponseHomeGethomeinfo.LessonTimeList[count].EndTime);
            while(true){
                var now = DataManager.Instance.GetGameTime();
                TimeSpan diffTime;
                // isSuspend stays true after the first pause, so from then on the total paused
                // device time is added to the game time.
                if (isSuspend)
                {
                    diffTime = endTime - now.Add(diffSeccond);
                }else{
                    diffTime = endTime - now;
                }
                // Shows zeros rather than a negative remainder once the end is reached.
                if (now >= endTime && !isSuspend)
                {
                    lessonTimeLabel.text = string.Format("{00}:{1:00}:{2:00}", 0, 0, 0);
                }else if (now.Add(diffSeccond) >= endTime && isSuspend)
                {
                    
                    lessonTimeLabel.text = string.Format("{00}:{1:00}:{2:00}", 0, 0, 0);
                }else{
                    lessonTimeLabel.text = string.Format("{00}:{1:00}:{2:00}", (int)diffTime.TotalHours, diffTime.Minutes, diffTime.Seconds);
                }
                yield return null;
            }
        }

        /// <summary>
        /// Returns without touching the button up to and including TutorialLessonPart3. Status 0
        /// hides it and 1 shows and sets it up. Any other value is logged as an error and leaves
        /// the button as it was.
        /// </summary>
        private void SetElectionButton()
        {
            if (DataManager.UserPreference.TutorialState <= TutorialData.tutorialStatusType.TutorialLessonPart3)
            {
                return;
            }
            if (DataManager.ResponseHomeGethomeinfo.WebPageButtonStatus == 0)
            {
                this.electionButton.gameObject.SetActive(false);
            }
            else if (DataManager.ResponseHomeGethomeinfo.WebPageButtonStatus == 1)
            {
                this.electionButton.gameObject.SetActive(true);
                this.electionButton.HomeLoginSetup();
            }
            else
            {
                Log.Error("総選挙の表示statusに不正な値が入ってきています。 : " + DataManager.ResponseHomeGethomeinfo.WebPageButtonStatus);
            }
        }

        /// <summary>
        /// Pause bookkeeping shared by OnApplicationPause and countdownTime: diffSeccond is the
        /// total paused time and beforeSuspendDiffSeccond is the running sum.
        /// </summary>
        bool isSuspend = false;
        DateTime suspendTime;
        TimeSpan diffSeccond;
        TimeSpan beforeSuspendDiffSeccond = TimeSpan.Zero;

        /// <summary>
        /// A pause stores the device time, and a resume adds the elapsed time to the total. For
        /// example, a 30 s pause then a 10 s pause give diffSeccond of 40 s. A resume with no
        /// earlier pause changes nothing.
        /// </summary>
        void OnApplicationPause(bool pauseStatus){
            Dbg.Info("MP OnApplicationPause start : " + pauseStatus);
            if(pauseStatus){//ゲーム終了時
                if (!isSuspend)
                {
                    suspendTime = DateTime.Now;
                }else{
                    // On a repeated pause too the device clock is stored, as the resume measures
                    // with it; the suspension time gathered so far stays in beforeSuspendDiffSeccond.
                    suspendTime = DateTime.Now;
                }
                // Set on every pause and cleared nowhere, so the countdown keeps applying the
                // offset.
                isSuspend = true;
                
            }else if (isSuspend){
                // The elapsed time is measured with the device clock at both ends, so a device
                // clock apart from the game time is not counted, then added to the previous total
                // so repeated pauses accumulate.
                diffSeccond = DateTime.Now - suspendTime;
                diffSeccond += beforeSuspendDiffSeccond;
                beforeSuspendDiffSeccond = diffSeccond;
            }
            Dbg.Info("MP OnApplicationPause end : " + pauseStatus);
        }
    }
}
