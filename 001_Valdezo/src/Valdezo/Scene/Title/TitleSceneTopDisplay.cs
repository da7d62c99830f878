/*
 * Runs the title screen: on showing it prepares labels, the tutorial helper, the effect level CSV,
 * push tags, title BGM and any campaign banner or music whose period contains the current time.
 * Tapping start either opens a notice web view or, after 0.2 seconds, makes the boot connection if
 * game time is still zero, optionally downloads assets, and then starts twelve loaders at once.
 * Each loader's callback sets its own flag and calls CheckStoryAndAvatarReady, which proceeds only
 * once, when all are set, to log in, fetch the profile, sync voice data, download cards and
 * finally route by tutorial progress or login bonus.
 */
#define SYSLOG_INFO

namespace Valdezo.Scene.Title
{
    using Valdezo;
    using Valdezo.AvatarRenderTexture;
    using Valdezo.Common;
    using Valdezo.CSwing;
    using Valdezo.Data;
    using Valdezo.Dialog;
    using Valdezo.Dialog.Title.ClearUserData;
    using Valdezo.EventScript;
    using Valdezo.External.Fox;
    using Valdezo.ModelAssetBundleLoader.AssetBundleLoader.StoryMotion;
    using Valdezo.ModelAssetBundleLoader.InGame.InGameFacialLoader;
    using Valdezo.ModelAssetBundleLoader.InGame.InGameStageEffect;
    using Valdezo.ModelAssetBundleLoader.OutGame;
    using Valdezo.ModelAssetBundleLoader.OutGame.DressUpAfter;
    using Valdezo.Scene;
    using Valdezo.Scene.CommonUI;
    using Valdezo.Scene.IntroduceAnimation;
    using Valdezo.Scene.tutorial;
    using Valdezo.Utility;
    using Dialog.Title;
    using Effect.CSVLoader;
    using SoundDictionary;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// タイトル画面のコンテンツ表示・処理を管理するクラス
    /// </summary>
    public class TitleSceneTopDisplay : DisplayBase
    {
        // **************************************************
        // UIパーツ
        // **************************************************

        /// <summary>
        /// 次のシーンへ遷移するボタン
        /// </summary>
        [SerializeField]
        private UIButton nextSceneButton_;

        // ***********************
        // ロード管理変数
        // ***********************

        private bool isEndStoryCSVLoading_ = false;                           // ストーリーCSV読み込み終了フラグ
        /// <summary>
        /// Each of these flags is set by exactly one loader callback in PrepareVariousAssets, and
        /// CheckStoryAndAvatarReady needs all of them plus isCompleteACBDic_ before moving on;
        /// nothing in this class sets them back to false.
        /// </summary>
        private bool isEndColiderCSVLoading_ = false;                         // コライダーCSV読み込み終了フラグ
        private bool isEndAvatarInfomationLoading_ = false;                   // アバター情報読み込み終了フラグ
        private bool isEndGachaCameraCSVLoading_ = false;                     // ガチャカメラと情報CSV読み込み終了フラグ
        private bool isEndSRMotionCSVLoading_ = false;                        // SRモーションCSVの読み込み終了フラグ
        private bool isEndSwingBoneListLoading_ = false;                      // ゆれものCSVの読み込み終了フラグ
        private bool isEndCSVFilesInitialize_ = false;                        // 各csvの初期化終了フラグ
        private bool isEndDressUpAfterLimitAngle_ = false;                    // 着せ替え後限界角度の取得
        private bool isEndDressUpAfterStageInfo_ = false;                     // 着せ替え後ステージ情報
        private bool isEndDofEnableInfomationLoading_ = false;                // DoFなし情報の読み込み
        private bool isEndExtraEffectInfomationLoading_ = false;              // ステージ追加エフェクト情報の読み込み

        [SerializeField] private UIPanel dialogYard_;

        private Valdezo.Dialog.SimpleWebViewDialog simpleWebViewDialog_;

        /// <summary>
        /// ストーリーとアバターが準備完了しているか.
        /// </summary>
        private bool storyAvatarCsvStateFlag_ = false;

        /// <summary>
        /// チュートリアルを実行するもの
        /// </summary>
        [SerializeField]
        private GameObject tutorialObject_;

        /// <summary>
        /// Either assigned in the inspector or taken from the tutorial prefab that OnActivateStart
        /// instantiates; OnActivateComplete and PressedButton call it unguarded when the tutorial
        /// is not cleared, so it must be set by then.
        /// </summary>
        [SerializeField]
        private tutorialScript tutorialScript_;

        /// <summary>
        /// キャッシュ削除ボタン
        /// </summary>
        [SerializeField]
        private GameObject cacheClearGO_;

        /// <summary>
        /// サウンド辞書の作成完了フラグ.
        /// </summary>
        private bool isCompleteACBDic_ = false;

        /// <summary>
        /// Filled in OnActivateStart with the invite code formatted through the TitlePlayerId
        /// localization string; left untouched when the label is unassigned or the code is empty.
        /// </summary>
        [SerializeField]
        private UILabel playerIdLabel_;

        /// <summary>キャンペーンTOPの画像</summary>
        [SerializeField]
        private UITexture titleTexture_;
        /// <summary>
        /// Loaded with the banner of the campaign whose period contains now; on a successful load
        /// it is shown in place of titleTexture_, and OnDeactivateComplete swaps the two back.
        /// </summary>
        [SerializeField]
        private UITextureCacher campaignTitleTexture_;
        [SerializeField]
        private UILabel debugTime;
        [SerializeField]
        private UILabel versionMessage_;

        /// <summary>スクリプトデバックボタン</summary>
        [SerializeField]
        private UILabel scriptDebugButton_;

        /// <summary>返済関連のリンクボタン</summary>
        [SerializeField]
        private UIButton repaymentButton;

        // **************************************************
        // プロパティ
        // **************************************************

        /// <summary>
        /// この Display の Display enum
        /// </summary>
        protected override GameManager.Displays Displays_ { get { return GameManager.Displays.TitleTop; } }

        // **************************************************
        // 関数
        // **************************************************

        // ***********************
        // オーバーライド関数
        // ***********************
        /// <summary>
        /// このディスプレイを Hide するときに呼び出される
        /// 内部で Display の アウトロ演出のコルーチンを処理する
        /// </summary>
        /// <returns>なし</returns>
        public override IEnumerator OnDeactivateStart()
        {
            // Re-arms the one-shot guard so that the next time this display is shown,
            // CheckStoryAndAvatarReady can again start the transition to home.
            storyAvatarCsvStateFlag_ = false;
            // The render texture camera's viewport is reset to the full screen, (0,0) to (1,1) in
            // normalized coordinates, only when both the camera manager and its camera exist.
            if (AvatarRenderTextureManager.Instance.avatarCameraManger_ != null && AvatarRenderTextureManager.Instance.avatarCameraManger_.renderTexCamera_ != null)
            {
                AvatarRenderTextureManager.Instance.avatarCameraManger_.renderTexCamera_.rect = new Rect(0, 0, 1, 1);
            }

            // Hides the script debug label both by disabling it and by zeroing its alpha;
            // OnActivateStart repeats the same pair.
            scriptDebugButton_.enabled = false;
            scriptDebugButton_.alpha = 0;
            // The tutorial helper only exists when it was assigned or instantiated, so it is
            // checked before being told to finish.
            if (tutorialScript_ != null)
            {
                tutorialScript_.tutorialFin();
            }

            yield break;
        }

        /// <summary>
        /// このディスプレイを Hide した後に呼び出される
        /// </summary>
        /// <returns>なし</returns>
        public override IEnumerator OnDeactivateComplete()
        {
            // Restores the default title image so a campaign banner shown by CheckCampaign does
            // not remain on the next visit.
            campaignTitleTexture_.gameObject.SetActive(false);
            titleTexture_.gameObject.SetActive(true);

            // Voice browse history is cleared and the center girl flag fixed before saving, so
            // both changes reach storage in one Save call.
            DataManager.UserPreference.BrowseHistory.Voice.Clear();

            BrowseUtility.FixCenterGirlFlag();
            UserPreferenceUtility.Save(DataManager.UserPreference);

            // Registers the Tutorial sound set only while the tutorial is not cleared.
            if (!DataManager.UserPreference.TutorialClearFlag)
            {
                SoundResourceDictionary.Instance_.AddSoundDictionary("Tutorial");
            }

            yield break;
        }

        /// <summary>
        /// このディスプレイを Show するときに呼び出される
        /// 内部で Display の イントロ演出のコルーチンを処理する
        /// </summary>
        /// <returns>なし</returns>
        public override IEnumerator OnActivateStart()
        {
            scriptDebugButton_.enabled = false;
            scriptDebugButton_.alpha = 0;
            MainSoundManager.Instance_.ForceStopAllDuringDLBGMObject();
            // The repayment button is shown whenever the title response carries a non-empty notice
            // start date; nothing here hides it again when the date is empty.
            if (!string.IsNullOrEmpty(DataManager.ResponseManageTitle.NoticeStartDate))
            {
                repaymentButton.gameObject.SetActive(true);
            }

            // The tutorial prefab is loaded from Resources only when the tutorial is unfinished
            // and no object is assigned yet, so showing the display again does not create a second
            // copy.
            if (!DataManager.UserPreference.TutorialClearFlag
            && tutorialObject_ == null)
            {
                tutorialObject_ = GameObject.Instantiate(Resources.Load("Prefab/tutorial/tutorialObject"), Vector3.zero, Quaternion.identity) as GameObject;

                // Assigning transform.parent keeps the world scale, so localScale is reset to one
                // to make the prefab follow the parent's scale.
                tutorialObject_.transform.parent = transform;
                tutorialObject_.transform.localScale = Vector3.one;
                tutorialScript_ = tutorialObject_.GetComponent<tutorialScript>();
            }

            // The cache clear button appears once the stored tutorial state has reached
            // TutorialCompleteScreen1; the enum values compare by their underlying order.
            if (DataManager.UserPreference.TutorialState >= TutorialData.tutorialStatusType.TutorialCompleteScreen1
            && cacheClearGO_ != null)
            {
                cacheClearGO_.SetActive(true);
            }

            // The localization string is used as a format pattern with the invite code as its only
            // argument, so its {0} placeholder is replaced by that code.
            if (playerIdLabel_ != null && !string.IsNullOrEmpty(DataManager.UserPreference.InviteCode))
            {
                playerIdLabel_.text = string.Format(Localization.Get("TitlePlayerId"), DataManager.UserPreference.InviteCode);
            }

            SoundResourceDictionary.Instance_.AddTitleAcb();

            // The effect level CSV is awaited before this coroutine ends, because GetEffectLevel,
            // called from OnActivateComplete when EffectLevel is zero, searches that CSV's rows.
            yield return StartCoroutine(CsvFile.Instance.LoadAndroidEffectLevelCpkCsv());
            AvatarParent.isCheackHash_ = true;

            yield break;
        }

        /// <summary>
        /// このディスプレイを Show した後に呼び出される
        /// </summary>
        /// <returns>なし</returns>
        public override IEnumerator OnActivateComplete()
        {
            // Points the tutorial finger at the child named ButtonStart; this relies on
            // tutorialScript_, which OnActivateStart sets for an unfinished tutorial from the
            // prefab's component.
            if (!DataManager.UserPreference.TutorialClearFlag)
            {
                tutorialScript_.fingerEffect(tutorialScript.fingerSituationType.PUSH_START, this.transform.Find("ButtonStart").transform);
            }

            // An EffectLevel of zero is treated as unset: the device level is looked up once,
            // stored, and converted into the performance mode setting; any nonzero value is left
            // as it is.
            if (DataManager.UserPreference.EffectLevel == 0)
            {
                int effectLv = GetEffectLevel();
                DataManager.UserPreference.EffectLevel = effectLv;
                SettingUtility.ChangeSettingData(SettingPair.Set(SettingType.ModeSelect, (int)SettingUtility.ConvertSettingPerformanceType((EffectLevel)effectLv)));
            }

            // Push tags are sent at most once each, as InitializeGrowthPushTags tracks with saved
            // flags.
            InitializeGrowthPushTags();

            Singleton<AssetDownloadManager>.Instance.SetForAvatarHash();

            // The title BGM is started only when no cue is playing or a different cue is playing,
            // so an already playing bgm_001_title continues without restarting.
            string currentBgmCueName = MainSoundManager.Instance_.GetTheBGMCueName();
            Valdezo.Debug.Log.Debug("<color=orange> currentBgmCueName = </color>" + currentBgmCueName);
            if (string.IsNullOrEmpty(currentBgmCueName) || (!string.IsNullOrEmpty(currentBgmCueName) && currentBgmCueName != "bgm_001_title"))
            {
                PlayNormalBgm();
            }

            // CheckCampaign runs after the normal BGM choice, so campaign music, when present and
            // playable, replaces it.
            CheckCampaign();
            yield break;
        }

        /// <summary>
        /// 端末のハードバックを利用した際に表示する処理
        /// </summary>
        /// <param name="display">表示しているディスプレイ</param>
        public override void TouchBackButtonOnHard(GameManager.Displays display)
        {
            // Any hardware back press on this display, whatever display value is passed in, opens
            // the quit popup under this GameObject.
            Valdezo.Dialog.ApplicationQuitPopup quitPop = DialogsManager.CreateDialog<ApplicationQuitPopup>(ApplicationQuitPopup.PREFAB_PATH, base.gameObject);
            quitPop.OpenDialog(null, null, true);
        }

        // ***********************
        // その他関数
        // ***********************

        /// <summary>
        /// チュートリアルの状態に応じてダウンロードを行い、各アセットの準備を開始する
        /// </summary>
        private void CheckAfterTutorialDownloadFiles()
        {
            // With the tutorial cleared, all assets are downloaded before preparation and the
            // download completion flag is saved first; an unfinished tutorial skips the download
            // and binds PrepareVariousAssets directly.
            if (DataManager.UserPreference.TutorialClearFlag)
            {
                Singleton<AssetDownloadManager>.Instance.SetMultiBind(
                    () =>
                    {
                        AssetDownloadManager.Instance.Download(
                            () =>
                            {
                                DataManager.UserPreference.TutorialDownloadCompletedFlag = true;
                                UserPreferenceUtility.Save(DataManager.UserPreference);
                                PrepareVariousAssets();
                            },
                            DownloadShow.Full,
                            DownloadType.All,
                            false,
                            null,
                            new string[] { "1" }
                        );
                    }
                );
            }
            else
            {
                Singleton<AssetDownloadManager>.Instance.SetMultiBind(PrepareVariousAssets);
            }
        }

        /// <summary>
        /// Starts all twelve loaders without waiting for any of them; they may finish in any order,
        /// and whichever callback completes last lets CheckStoryAndAvatarReady go on.
        /// </summary>
        public void PrepareVariousAssets()
        {
            // ダウンロード完了後、処理に時間がかかるのでここで開始
            CommonUIManager.Instance_.Spinner_.Active();

            // The CSV loader runs as a coroutine on this display, so it stops if this GameObject
            // is deactivated before it finishes, leaving isEndCSVFilesInitialize_ false.
            StartCoroutine(CsvFile.Instance.LoadCpkCsvWithoutAndroidEffect(
                () =>
                {
                    // CsvFile読み込み終了
                    isEndCSVFilesInitialize_ = true;

                    // ストーリー、アバター読み込みが完了していたらシーン遷移
                    CheckStoryAndAvatarReady();
                }));

            // ストーリーモーション情報初期化
            Valdezo.ModelAssetBundleLoader.AssetBundleLoader.StoryMotion.StoryMotionContiner.Instance.Initialize();

            // ストーリーモーションCSV読み込み
            Valdezo.ModelAssetBundleLoader.AssetBundleLoader.StoryMotion.StoryMotionContiner.Instance.LoadStroyMotionDictionary(
                () =>
                {
                    // ストーリーCSV読み込み終了
                    isEndStoryCSVLoading_ = true;

                    // ストーリー、アバター読み込みが完了していたらシーン遷移
                    CheckStoryAndAvatarReady();
                });

            // コライダー情報初期化
            Valdezo.Data.AvatarIdCharacterModelInfomationData.ModelColiderInfomations.Instance.Initialize(
                () =>     // コライダー読み込み終了
                {
                    // Like every loader callback here, it sets only its own flag and then
                    // re-checks all of them, so the order of completion does not matter.
                    isEndColiderCSVLoading_ = true;

                    // ストーリー、アバター読み込みが完了していたらシーン遷移
                    CheckStoryAndAvatarReady();
                });

            // アバターID情報初期化
            Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarModelInfomations.Instance.LoadAvatarIdModelInfomationList(
                () =>
                {
                    // アバター情報読み込み終了
                    isEndAvatarInfomationLoading_ = true;

                    // ストーリー、アバター読み込みが完了していたらシーン遷移
                    CheckStoryAndAvatarReady();
                });

            // ガチャカメラ、情報初期化
            Valdezo.ModelAssetBundleLoader.OutGame.OutGameCameraObjectLoader.OutGameCameraInfomationContiner.Instance.LoadOutGameCameraInfomations(
                () =>
                {
                    // ガチャカメラ初期化終了
                    isEndGachaCameraCSVLoading_ = true;

                    // ストーリー、アバター読み込みが完了していたらシーン遷移
                    CheckStoryAndAvatarReady();
                });

            // SRモーション初期化
            CostumeSkillAssetBundleInfomationLoader.Instance.Initialize();
            // Initialize is called right before the facial information load, the same
            // initialize-then-load pair used for story motions above.
            CostumeSkillAssetBundleInfomationLoader.Instance.LoadCostumeSkillFacialInfomation(
                () =>
                {
                    // SRモーション初期化終了
                    isEndSRMotionCSVLoading_ = true;

                    // ストーリー、アバター読み込みが完了していたらシーン遷移
                    CheckStoryAndAvatarReady();
                });

            // ゆれものCSV初期化
            CSwingCsv.LoadSwingBoneList(
                () =>
                {
                    // ゆれものCSV初期化終了
                    isEndSwingBoneListLoading_ = true;

                    // ストーリー、アバター読み込みが完了していたらシーン遷移
                    CheckStoryAndAvatarReady();
                });

            // 着せ替え後ステージ情報初期化
            DressUpAfterStageInfo.Instance_.LoadDressUpAfterStageInfo(
                () =>
                {
                    // 着せ替え後ステージ情報初期化終了
                    isEndDressUpAfterStageInfo_ = true;

                    // ストーリー、アバター読み込みが完了していたらシーン遷移
                    CheckStoryAndAvatarReady();
                });

            // 着せ替え後限界角度初期化
            LimitAngleInfomation.Instance_.LoadDressUpAfterAngleLimit(
                () =>
                {
                    // 着せ替え後限界角度初期化終了
                    isEndDressUpAfterLimitAngle_ = true;

                    // ストーリー、アバター読み込みが完了していたらシーン遷移
                    CheckStoryAndAvatarReady();
                });

            // DoFなし情報の読み込み
            DofDisableBloomEableInfomation.Instance_.LoadDofDisableInfomation(
                () =>
                {
                    // DoFなし情報初期化終了
                    isEndDofEnableInfomationLoading_ = true;

                    // ストーリー、アバター読み込みが完了していたらシーン遷移
                    CheckStoryAndAvatarReady();
                });

            // ステージ追加エフェクト情報の読み込み
            InGameExtraEffectInfomationGetter.Instance.LoadExtraEffectInfo(
                () =>
                {
                    // ステージ追加エフェクト情報初期化終了
                    isEndExtraEffectInfomationLoading_ = true;

                    // ストーリー、アバター読み込みが完了していたらシーン遷移
                    CheckStoryAndAvatarReady();
                });

            // The sound dictionary is the twelfth dependency; its flag is isCompleteACBDic_ rather
            // than an isEnd name, but CheckStoryAndAvatarReady requires it just the same.
            SoundResourceDictionary.Instance_.DictionaryCreate(() =>
            {
                isCompleteACBDic_ = true;
                CheckStoryAndAvatarReady();
            });
        }

        /// <summary>
        /// ストーリー、アバター読み込みが完了していたらシーン遷移する
        /// </summary>
        private void CheckStoryAndAvatarReady()
        {
            // Once the transition has started, later callbacks return here, so the login chain
            // runs once per activation even if a loader reports completion again.
            if (storyAvatarCsvStateFlag_)
            {
                return;
            }

            // All twelve flags must be true; for example, if eleven loaders have finished and only
            // the swing bone list is pending, this stays false until that callback sets its flag
            // and calls again.
            if (isEndStoryCSVLoading_ &&// ストーリー、アバター読み込みが完了していた
               isEndColiderCSVLoading_ &&
               isEndAvatarInfomationLoading_ &&
               isEndGachaCameraCSVLoading_ &&
               isEndSRMotionCSVLoading_ &&
               isEndSwingBoneListLoading_ &&
               isEndCSVFilesInitialize_ &&
               isEndDressUpAfterLimitAngle_ &&
               isEndDressUpAfterStageInfo_ &&
               isEndDofEnableInfomationLoading_ &&
               isEndExtraEffectInfomationLoading_ &&
               isCompleteACBDic_
               )
            {
                // The guard is set before any further work, so a call arriving during the steps
                // below returns at once.
                storyAvatarCsvStateFlag_ = true;

                // ロードが終わったらスピナーを止める
                CommonUIManager.Instance_.Spinner_.Deactive();

                //マスターデータダウンロードが完了したらそのフラグをfalseにする
                DataManager.UserPreference.ReDownloadFlag = false;
                // Clearing ReDownloadFlag and saving happen only after every loader has finished.
                UserPreferenceUtility.Save(DataManager.UserPreference);

                StartTransitionToHome();
            }
        }

        /// <summary>
        /// シーン遷移を開始する
        /// </summary>
        private void StartTransitionToHome()
        {
            // Each server step starts only in the previous one's success callback: home login,
            // then profile, then voice library diff, then card download, then tutorial routing.
            Singleton<ApiManager>.Instance.HomeLogin(
                () =>
                {
                    Singleton<ApiManager>.Instance.ProfileGet(
                        () =>
                        {
                            //ホーム画面へ
                            // サーバから受け取った情報分のカードデータダウンロード
                            CommonUIManager.Instance_.AvatarManager_.avatarVoiceLibraryManager.SearchAndSaveDiffData(() => { 
                                // tutorialAction runs only after the card download reports back
                                // through its callback.
                                CardCheckAndDownload(() => tutorialAction());
                            });
                        });
                });
        }

        /// <summary>
        /// カードのダウンロード
        /// </summary>
        private void CardCheckAndDownload(Action callback)
        {
            // A new downloader component is added to this GameObject on each call.
            GameObjectDownLoader downLoad = base.gameObject.AddComponent<GameObjectDownLoader>();

            List<int> cardList = new List<int>();
            cardList.Clear();
            // Card ids are collected in CardList order, one per owned card, so repeated ids are
            // passed on as they are.
            for (int i = 0; DataManager.PlayerData.CardList.Count > i; ++i)
            {
                cardList.Add(DataManager.PlayerData.CardList[i].CardInfo.CardId);
            }

            downLoad.Initialize(cardList, true, true);
            downLoad.Execute(callback, DownloadShow.Full);
        }
        /// <summary>
        /// チュートリアルの進捗によってシーン遷移を行う
        /// </summary>
        private void tutorialAction()
        {
            // 既にクリア済みなのにチュートリアルが残っている状態になっているとアプリが起動しない不具合のため、不具合外すように修正
            if (DataManager.UserPreference.TutorialClearFlag && DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialCompleteScreen1
                || !DataManager.UserPreference.TutorialClearFlag && DataManager.UserPreference.TutorialState >= TutorialData.tutorialStatusType.TutorialCompleteScreen1)
            {
                // A clear flag that contradicts the stored step is normalised to the present
                // event step with the flag off; the TutorialClose branch below then finishes it.
                DataManager.UserPreference.TutorialState = TutorialData.tutorialStatusType.TutorialPresentEvent;
                DataManager.UserPreference.TutorialClearFlag = false;
                UserPreferenceUtility.Save(DataManager.UserPreference);
            }

            // Tutorial branches are tested in ascending order of stage, so the first threshold the
            // stored state is below picks the step; a cleared tutorial goes straight to login
            // bonus handling.
            if (!DataManager.UserPreference.TutorialClearFlag)
            {
                if (DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.FirstGachaStart)
                {
                    EventManager2.Instance.StartScript(EventManager2.EventType.Tutorial, -1, 1, null, GameManager.Displays.None);
                }
                else if (DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.GirlsGachaStart)
                {
                    // If an avatar already exists, the state advances to GirlsGachaStart in memory
                    // only, without saving, and tutorialAction runs again to pick a later branch;
                    // with no avatars the tutorial script continues toward
                    // TutorialInvitationCenter.
                    if (DataManager.PlayerData.AvatarList.Count != 0)
                    {
                        DataManager.UserPreference.TutorialState = TutorialData.tutorialStatusType.GirlsGachaStart;
                        tutorialAction();
                    }
                    else
                    {
                        EventManager2.Instance.StartScript(EventManager2.EventType.Tutorial, -1, 5, null, GameManager.Displays.TutorialInvitationCenter);
                    }
                }
                else if (DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialCenterGirlsStart)
                {
                    //ガチャはTutorialCenterGirlsStart
                    EventManager2.Instance.SetTutorialSelectedAvatarId(DataManager.PlayerData.AvatarList[0].AvatarInfo.AvatarId);
                    // The selected avatar set just above is the first entry of AvatarList, so that
                    // list must be non-empty when this stage is reached.
                    EventManager2.Instance.StartScript(EventManager2.EventType.Tutorial, -1, 10, null, GameManager.Displays.TutorialGachaAnimation);
                }
                else if (DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialMovieScene)
                {
                    // Between TutorialCenterGirlsStart and TutorialMovieScene the player resumes
                    // at the my page top display.
                    GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop, Color.black, false);
                }
                else if (DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.PeformanceLessonDescriptionStart)
                {
                    // The state jumps to PeformanceLessonDescriptionStart and is saved before the
                    // fade, so a restart after this point lands in a later branch.
                    DataManager.UserPreference.TutorialState = TutorialData.tutorialStatusType.PeformanceLessonDescriptionStart;
                    UserPreferenceUtility.Save(DataManager.UserPreference);
                    GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TutorialMovieSceneDisplay, Color.black, false);
                }
                else if (DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialPresentEvent)
                {
                    // The server is told the new status first; local state and the save change
                    // only in the success callback, followed by the tutorial script and the
                    // tutorial log.
                    RequestTutorialSetstatus req = new RequestTutorialSetstatus();
                    req.Status = (int)TutorialData.tutorialStatusType.TutorialPresentEvent;
                    Singleton<ApiManager>.Instance.TutorialSetstatus(
                        req,
                        () =>
                        {
                            DataManager.UserPreference.TutorialState = TutorialData.tutorialStatusType.TutorialPresentEvent;
                            UserPreferenceUtility.Save(DataManager.UserPreference);

                            EventManager2.Instance.StartScript(EventManager2.EventType.Tutorial, -1, 30, null, GameManager.Displays.MyPageTop);
                            LogManager.Instance.SendTutorialLog();
                        }
                    );
                }
                else
                {
                    // The close request runs asynchronously; CheckAfterLoginBonusDisplay below is
                    // called right away, not from its callback, so the cleared flag and logs are
                    // written whenever the server answers.
                    Singleton<ApiManager>.Instance.TutorialClose(
                        () =>
                        {
                            DataManager.UserPreference.TutorialClearFlag = true;
                            DataManager.UserPreference.TutorialState = TutorialData.tutorialStatusType.TutorialFinished;
                            UserPreferenceUtility.Save(DataManager.UserPreference);
                            LogManager.Instance.SendTutorialLog();
                            PushControl.ValdezoTrackEvent(PushControl.ValdezoTrackEventTag.TutorialClear, string.Empty);
                            ValdezoFoxWrapper wrapper = new ValdezoFoxWrapper();
                            wrapper.SendLtvTutorialComplete();
                        });
                    CheckAfterLoginBonusDisplay();
                }
            }
            else
            {
                CheckAfterLoginBonusDisplay();
            }
        }

        /// <summary>
        /// ログインボーナス演出を挟むかの判断.
        /// </summary>
        private void CheckAfterLoginBonusDisplay()
        {
            // Already shown campaign login animations are removed from the list first, so only
            // remaining entries decide whether CampaignAct is shown.
            Valdezo.Utility.Utility.ExecuteDeleteAlreadyShowCampaingLoginAnimation(DataManager.ResponseHomeLogin.LoginAnimationList);

            if (DataManager.ResponseHomeLogin.LoginAnimationList != null && DataManager.ResponseHomeLogin.LoginAnimationList.Count > 0)
            {
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.CampaignAct, Color.black, true);
            }
            else
            {
                // The default target is the my page top; it becomes the introduction animation
                // when NewIntroduceJudgement returns a positive count.
                GameManager.Displays GotoDisplay = GameManager.Displays.MyPageTop;
                if (IntroduceJudgement.NewIntroduceJudgement() > 0)
                {
                    GotoDisplay = GameManager.Displays.IntroduceAnimationTop;
                }

                // The first callback fades straight to the target; the second stores the target in
                // LoginBonusPrepareData and fades to the login bonus display instead.
                DataChecker.CheckLoginBonus(
                    () =>
                    {
                        GameManager.Instance_.FadeTransitionDisplay(GotoDisplay, Color.black, true);
                    },
                    () =>
                    {
                        DataManager.LoginBonusPrepareData.GoToDisplay_ = GotoDisplay;
                        GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.LoginBonus, Color.black, true);
                    });
            }
        }

        //ここから個別コールバック群

        /// <summary>
        /// 返済ボタンを押したときの処理.
        /// </summary>
        public void OnTapRepaymentButton()
        {
            // A zero GameTime triggers the boot connection before the popup opens; otherwise the
            // popup opens directly.
            if (DataManager.GameTime == 0)
            {
                Singleton<ApiManager>.Instance.ConnectionOnBoot(
                    () =>
                    {
                        OpenRepaymentPopup();
                    });
            }
            else
            {
                OpenRepaymentPopup();
            }
        }

        /// <summary>
        /// 返済ポップアップを開く.
        /// </summary>
        private void OpenRepaymentPopup()
        {
            // With an invite code, purchase info is requested with the player's user token and the
            // popup opens with true only after that call succeeds; without one, no request is made
            // and it opens with false.
            if (!string.IsNullOrEmpty(DataManager.UserPreference.InviteCode))
            {
                RequestPurchaseGetinfo req = new RequestPurchaseGetinfo();
                req.UserToken = DataManager.PlayerData.UserToken;

                Singleton<ApiManager>.Instance.PurchaseGetInfo(
                req,
                () =>
                {
                    var repaymentPopup = Valdezo.Dialog.DialogsManager.CreateDialog<RepaymentPopup>("Prefab/Dialog/Dialogs/HomeDialog/RepaymentPopup");
                    repaymentPopup.OpenPopup(() => { return; }, true);
                });
            }
            else
            {
                var repaymentPopup = Valdezo.Dialog.DialogsManager.CreateDialog<RepaymentPopup>("Prefab/Dialog/Dialogs/HomeDialog/RepaymentPopup");
                repaymentPopup.OpenPopup(() => { return; }, false);
            }
        }

        /// <summary>
        /// キャッシュクリアボタンを押したときの処理
        /// </summary>
        public void OnClickClearCache()
        {
            var clearCacheConfirmation = Valdezo.Dialog.DialogsManager.CreateDialog<ClearCacheConfirmation>(ClearCacheConfirmation.PREFAB_PATH);
            clearCacheConfirmation.OpenDialog(null, null, true);
        }

        /// <summary>
        /// ユーザデータクリアボタンを押したときの処理
        /// </summary>
        public void OnClickClearUserData()
        {
            // Same pattern as the cache clear handler, using the user data confirmation prefab.
            var clearCacheConfirmation = Valdezo.Dialog.DialogsManager.CreateDialog<ClearUserDataConfirmation>(ClearUserDataConfirmation.PREFAB_PATH);
            clearCacheConfirmation.OpenDialog(null, null, true);
        }

        /// <summary>
        /// CampaignTopDataからバナー or  動画が存在してたら(期間内だったら)ダウンロード or 再生する
        /// </summary>
        private void CheckCampaign()
        {
            // No campaign is shown before the tutorial reaches TutorialCompleteScreen1.
            if (DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialCompleteScreen1)
            {
                return;
            }

            int campaingCount = DataManager.MasterData.MasterCampaignTop.Count;
            if (campaingCount > 0)
            {
                //１番目のキャンペーンしかトップでは表示できない
                DateTime now = DateTime.Now;
                MasterCampaignTop campaignInTheSession = null;

                //セッションの中にキャンペーンが存在するのか
                for (int i = 0; i < campaingCount; i++)
                {
                    //マスターのCampaignが今のセッションかどうかを調べて今やっていたら終了
                    MasterCampaignTop work = DataManager.MasterData.MasterCampaignTop[i];
                    // Periods are half-open in local time: a campaign ending at 18:00 matches at
                    // 17:59:59 but not at 18:00. The first match in master order wins and later
                    // ones are ignored.
                    if (work.Start_date <= now && now < work.End_date)
                    {
                        campaignInTheSession = work;
                        break;
                    }
                }

                // The banner and music work both run inside the download manager's bind callback,
                // using the campaign captured here.
                if (campaignInTheSession != null)
                {
                    //アセットバンドル「キャンペーンバナー」があったら
                    Singleton<AssetDownloadManager>.Instance.SetMultiBind(() =>
                    {
                        //バナーがあったら
                        if (!string.IsNullOrEmpty(campaignInTheSession.Top_image_path))
                        {
                            // The campaign id, as text, and the image path are passed with two
                            // callbacks; the first swaps the banner in for the default title
                            // image.
                            campaignTitleTexture_.LoadTexture((key) =>
                            {
                                campaignTitleTexture_.gameObject.SetActive(true);
                                titleTexture_.gameObject.SetActive(false);

                                //フラグ初期化
                                if (BrowseUtility.IsNew(campaignInTheSession.Campaign_top_id, Browse.CampaignTitleCheck))
                                {
                                    // Each AddHistory runs only when IsNew reports the id as new
                                    // for that browse kind, so repeated successful loads add
                                    // nothing.
                                    BrowseUtility.AddHistory(campaignInTheSession.Campaign_top_id, Browse.CampaignTitleCheck);
                                }

                                //過去に見たキャンペーンにIdがあったら
                                if (BrowseUtility.IsNew(campaignInTheSession.Campaign_top_id, Browse.CampaignTitle))
                                {
                                    BrowseUtility.AddHistory(campaignInTheSession.Campaign_top_id, Browse.CampaignTitle);
                                }
                                return;
                            }, () =>
                            {
                                //失敗 Or すでにバージョンナンバーが同じ
                                if (BrowseUtility.IsNew(campaignInTheSession.Campaign_top_id, Browse.CampaignTitleCheck))
                                {
                                    // On failure at most one history is added: CampaignTitleCheck
                                    // if new, otherwise CampaignTitle if new, so the second kind
                                    // is only reached on a later failure.
                                    BrowseUtility.AddHistory(campaignInTheSession.Campaign_top_id, Browse.CampaignTitleCheck);
                                }
                                else if (BrowseUtility.IsNew(campaignInTheSession.Campaign_top_id, Browse.CampaignTitle))
                                {
                                    BrowseUtility.AddHistory(campaignInTheSession.Campaign_top_id, Browse.CampaignTitle);
                                }
                                return;

                            }, campaignInTheSession.Campaign_top_id.ToString(), campaignInTheSession.Top_image_path);
                        }

                        //音楽がサーバに存在すれば試すな...
                        //サーバから音楽が存在してて再生できたらreturn
                        if (!string.IsNullOrEmpty(campaignInTheSession.Top_music_path))
                        {
                            // Music is tried apart from the banner: the current BGM stops, the
                            // campaign's sound set is registered, and a PlayBGM result of zero
                            // falls back to the title BGM.
                            MainSoundManager.Instance_.StopBGM(0);
                            SoundResourceDictionary.Instance_.AddSoundDictionary(campaignInTheSession.Top_music_path);
                            if (MainSoundManager.Instance_.PlayBGM(campaignInTheSession.Top_music_path, 0.005f) == 0)
                            {
                                //再生できなかったらノーマルBGM再生
                                PlayNormalBgm();
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// 通常BGMを再生する.
        /// </summary>
        private void PlayNormalBgm()
        {
            // OnActivateComplete compares the current cue against this same name to avoid
            // restarting it.
            MainSoundManager.Instance_.PlayBGM("bgm_001_title", 0.005f);
        }

        /// <summary>
        /// 初期値タグが送っていなければ
        /// 送りアプリ起動時にタグ設定をする.
        /// </summary>
        private void InitializeGrowthPushTags()
        {
            // Each of the three tags is sent at most once, guarded by its HaveSent flag; the
            // message tag sends 1 when the option flag is 1, otherwise 0.
            if (!DataManager.UserPreference.HaveSentMessageTag)
            {
                PushControl.ValdezoSetTag(PushControl.ValdezoTag.Message, DataManager.UserPreference.OptionMessageNotificationFlag == 1 ? "1" : "0");
                DataManager.UserPreference.HaveSentMessageTag = true;
            }

            // キャンペーンはデフォルトでtrueなので
            // TRUEならプッシュトークンタグを送る
            // すでに送信済みであれば２回目以降は送らない
            if (!DataManager.UserPreference.HaveSentCampaignTag)
            {
                // Default TRUE
                DataManager.UserPreference.OptionCampaignNotificationFlag = 1;
                // Because the campaign option is forced to 1 just above, the first campaign tag
                // sent is always 1.
                PushControl.ValdezoSetTag(PushControl.ValdezoTag.Campaign, DataManager.UserPreference.OptionCampaignNotificationFlag == 1 ? "1" : "0");
                DataManager.UserPreference.HaveSentCampaignTag = true;
            }

            if (!DataManager.UserPreference.HaveSentLevelTag)
            {
                // The level tag carries the level at the moment it is first sent; later calls here
                // do not update it.
                PushControl.ValdezoSetTag(PushControl.ValdezoTag.Level, DataManager.PlayerData.PlayerInfo.Level.ToString());
                DataManager.UserPreference.HaveSentLevelTag = true;
            }

            // Saved on every call, even when no tag was sent.
            UserPreferenceUtility.Save(DataManager.UserPreference);
        }

        /// <summary>
        /// 「Tap To Touch」ボタンにバインドする
        /// </summary>
        public void PressedButton()
        {
            // 連打できてたから無効にするために追加確認
            if (this.nextSceneButton_.enabled == false)
            {
                // A disabled button means a tap already went through, so further taps do nothing.
                return;
            }

            Dbg.Info("TitleSceneTopDisplay.PressedButton", null);

            //お知らせリンク
            if (!string.IsNullOrEmpty(DataManager.ResponseManageTitle.NoticeUrl))
            {
                // While a notice URL exists, each tap opens the notice web view and returns
                // without disabling the button or moving on.
                DialogsManager.CreateDialog<SimpleWebViewDialog>(
                    "Prefab/Dialog/Dialogs/SimpleWebViewDialog").OpenDialog(DataManager.ResponseManageTitle.NoticeUrl, null, null, null, true);

                return;
            }

            // From here the tap commits: the button stays disabled and the spinner runs until
            // loading ends in CheckStoryAndAvatarReady.
            this.nextSceneButton_.enabled = false;
            CommonUIManager.Instance_.Spinner_.Active();

            // スリープ無効
            // 参考: https://docs.unity3d.com/ScriptReference/Screen-sleepTimeout.html
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            // チュートリアルのままの場合
            if (!DataManager.UserPreference.TutorialClearFlag)
            {
                // tutorialFin is called unguarded here, so tutorialScript_ must already be set for
                // an unfinished tutorial.
                tutorialScript_.tutorialFin();
            }

            // The sound plays first, then Invoke calls ApiCallConnectionOnBoot by name after 0.2
            // seconds; renaming that method without updating the string stops the transition.
            MainSoundManager.Instance_.PlayStaticSE("se_078_ok_grand");

            // 0.2秒後に遷移する
            Invoke("ApiCallConnectionOnBoot", 0.2f);
        }

        /// <summary>
        /// 処理低減レベル取得メソッド
        /// </summary>
        /// <returns>処理低減レベル</returns>
        private int GetEffectLevel()
        {
            // Rows are matched on their first column, first against the device model across all
            // rows, then against the graphics device name; the second column is parsed as the
            // level.
            List<string[]> effectLevelCsv = CsvFile.Instance.GetAndroidEffectLevelCsv();
            foreach (string[] strArray in effectLevelCsv)
            {
                if (strArray[0].Equals(SystemInfo.deviceModel))
                {
                    // int.Parse throws if the second column is not an integer. Example: a row
                    // holding this device model and 2 returns 2 before any graphics name is
                    // checked.
                    return int.Parse(strArray[1]);
                }
            }

            foreach (string[] strArray in effectLevelCsv)
            {
                if (strArray[0].Equals(SystemInfo.graphicsDeviceName))
                {
                    return int.Parse(strArray[1]);
                }
            }
            // With no matching row, or an empty CSV, the level defaults to EffectLevel.High.
            return (int)EffectLevel.High;
        }

        /// <summary>
        /// GameTime取得後に各サイバステージ報酬等の更新を行う
        /// </summary>
        private void ApiCallConnectionOnBoot()
        {
            // A zero GameTime makes the boot connection run first, so
            // CheckAfterTutorialDownloadFiles starts only after that call has called back or when
            // GameTime was already nonzero.
            if (DataManager.GameTime == 0)
            {
                Singleton<ApiManager>.Instance.ConnectionOnBoot(
                    () =>
                    {
                        CheckAfterTutorialDownloadFiles();
                    });
            }
            else
            {
                CheckAfterTutorialDownloadFiles();
            }
        }
    }
}
