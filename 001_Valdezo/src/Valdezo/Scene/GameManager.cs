/*
 * Runs every screen change in the app from one persistent MonoBehaviour singleton. It maps each
 * Displays value to a Scenes value through DisplayStatusDic_, and each Scenes value to a Unity
 * scene name. A slide or fade request first runs OnTransitionStart. A coroutine then deactivates
 * the current DisplayBase, loads the Empty scene and then the target scene when the two displays
 * belong to different scenes, plays the avatar event script, activates the target and calls
 * OnTransitionEnd, which commits CurrentDisplay_ and CurrentScene_ and pushes them onto a rolling
 * history. IsTransition_ and runTransCoroutine_ make the slide and fade entry points refuse new
 * requests while one runs, whereas LoadSceneDisplay stops any running transition and loads
 * directly; scenes register their manager and DisplayBase objects back through
 * RegistSceneManagerRef and RegistDisplayRef.
 */
namespace Valdezo.Scene
{
    using Valdezo.AvatarRenderTexture;
    using Valdezo.Avatar;
    using Valdezo.Card;
    using Valdezo.Common;
    using Valdezo.Data;
    using Valdezo.Data.AvatarIdCharacterModelInfomationData;
    using Valdezo.Debug;
    using Valdezo.Effect.CSVLoader;
    using Valdezo.EventScript;
    using Valdezo.External.Fox;
    using Valdezo.ModelAssetBundleLoader.AssetBundleLoader.StoryMotion;
    using Valdezo.ModelAssetBundleLoader.InGame;
    using Valdezo.ModelAssetBundleLoader.InGame.InGameFacialLoader;
    using Valdezo.ModelAssetBundleLoader.InGame.InGameStageEffect;
    using Valdezo.ModelAssetBundleLoader.OutGame;
    using Valdezo.ModelAssetBundleLoader.OutGame.DressUpAfter;
    using Valdezo.ModelAssetBundleLoader.OutGame.OutGameCameraObjectLoader;
    using Valdezo.Network;
    using Valdezo.Network.MasterData;
    using Valdezo.Utility;
    using Valdezo.Scene.CommonUI;
    using Valdezo.Scene.HomeDialog;
    using DG.Tweening;
    using Plugins;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using Valdezo.Scene.Review;
    using Valdezo.Scene.MusicSelect;

    /// <summary>
    /// Game manager.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// Keys passed to addExtraData: the transition key holds the name of the lifecycle step
        /// that is running, or "no" between steps, and the event-script key holds "loading" or
        /// "no".
        /// </summary>
        private static readonly string SMAET_BEAT_KEY_TRANSITION = "transition";
        private static readonly string SMAET_BEAT_KEY_EVENTSCRIPT = "eventScriptEnable";
        /// <summary>
        /// Scenes that count as one play session in IsPreviousSceneGamePlay; a run of these at the
        /// newest end of the history that contains GameResult makes it return true.
        /// </summary>
        private static readonly List<Scenes> GameScenes = new List<Scenes>() { 
        Scenes.InGamePlay, 
        Scenes.GameResult, 
        Scenes.InGameResult, 
        Scenes.PrepareInGame 
        ,Scenes.MusicSelectRotate 
    };
        /// <summary>
        /// RoomScenes and RoomDisplays together filter the history walk in IsPreviousSceneRoom; an
        /// entry must match both lists for the walk to continue.
        /// </summary>
        private static readonly List<Scenes> RoomScenes = new List<Scenes>() { Scenes.Avatar };
        private static readonly List<Displays> RoomDisplays = new List<Displays>() { Displays.Avatar_Detail };

        /// <summary>
        /// 前のシーンのデータ
        /// </summary>
        [System.Serializable]
        private class TransitionStack
        {
            /// <summary>
            /// One history entry, pairing the scene and display reached by a committed transition;
            /// AddSceneStack creates them and the two IsPrevious methods read them newest first.
            /// </summary>
            public TransitionStack(Scenes scene, Displays display)
            {
                this.scene = scene;
                this.display = display;
            }

            [ReadOnly]
            public Scenes scene;

            [ReadOnly]
            public Displays display;
        }

        /// <summary>
        /// Displays.
        /// </summary>
        public enum Displays : int
        {
            /// <summary>
            /// None marks the absence of a display: OneAgoDisplay_ at startup, a cleared
            /// tryTransitionDisplay and a cleared saved settings display all use it.
            /// </summary>
            None                                        = -1,
            FirstDownload                               = 0,

            TitleTop                                    = 1,
            MusicSelect                                 = 2,
            InGameSetting                               = 3,
            InGamePlay                                  = 4,
            InGameReplay                                = 5,
            InGameDebugPlay                             = 6,
            InGameDebugAuto                             = 7,
            ProfileSelf                                 = 8,
            ProfileOther                                = 9,
            ShopTop                                     = 10,
            ShopStoneList                               = 11,
            PayGachaTop                                 = 12,
            TicketGachaTop                              = 13,
            FreeGachaTop                                = 14,
            InvitationCenter                            = 15,
            GachaAnimation                              = 16,
            PayGachaResult                              = 17,
            FreeGachaResult                             = 18,
            TicketGachaResult                           = 19,
            InvitationCenterResult                      = 20,
            TutorialInvitationCenter                    = 21,
            TutorialInvitationCenterResult              = 22,
            TutorialGachaAnimation                      = 23,
            TutorialGachaResult                         = 24,
            MissionTop                                  = 25,
            PrepareInGameSelectGuest                    = 26,
            PrepareInGameSelectCenterGirl               = 27,
            PrepareInGameSelectUnit                     = 28,
            LoginBonus                                  = 29,
            GameResult1                                 = 30,
            GameResult2                                 = 31,
            NewRecord                                   = 32,
            Favorability                                = 33,
            FavorabilityVoice                           = 34,
            TotalRankingEachMusic                       = 35,
            MusicList                                   = 36,
            TapTimingSettingSelecter                    = 37,
            TapTimingSettingDemo                        = 38,
            TapTimingSettingMain                        = 39,
            OldMenu                                     = 40,

            /// <summary>
            /// A display is not tied to a scene by its number; the scene that owns a display comes
            /// only from its DisplayStatus.scenes_ in DisplayStatusDic_.
            /// </summary>
            Avatar_List                                 = 210,
            Avatar_Detail                               = 211,
            Avatar_MensHeart                            = 212,
            Avatar_DressUp                              = 213,
            Avatar_Episode                              = 214,
            Avatar_EpisodeList                          = 215,
            Avatar_Secret                               = 216,
            Avatar_SecretChallenge                      = 217,
            Avatar_VoiceLibrary                         = 218,
            Avatar_Replay                               = 219,
            Avatar_Replay_MusicSelect                   = 220,
            Avatar_Makeover                             = 221,
            Avatar_DressUpAfter                         = 222,



            MyPageTop                                   = 500,
            GirlsTop                                    = 501,
            GirlsLessonBaseSelect                       = 502,
            GirlsLessonInfo                             = 503,
            GirlsLessonMaterialSelect                   = 504,
            GirlsLessonAnimation                        = 505,
            GirlsLessonResult                           = 506,
            GirlsAdvanceBaseSelect                      = 507,
            GirlsAdvanceInfo                            = 508,
            GirlsAdvanceMaterialSelect                  = 509,
            GirlsAdvanceAnimation                       = 510,
            GirlsAdvanceResult                          = 511,
            GirlsGraduationSelect                       = 512,
            GirlsGirlList                               = 513,
            GirlsGirlDetail                             = 514,

            FriendTop                                   = 600,
            FriendList                                  = 601,
            ZeroFriendList                              = 602,
            FriendRequestList                           = 603,
            WaitOfApprovalList                          = 604,
            FriendSearchTop                             = 605,
            FriendNameSearchResultList                  = 606,
            MessageTop                                  = 607,
            ZeroFriendMessage                           = 608,
            FriendInvite                                = 609,

            GiftTop                                     = 610,
            GiftLog                                     = 611,   

            TheaterTop                                  = 700,
            TheaterMain                                 = 701,
            TheaterDebug                                = 702,

            TheaterList                                 = 703,

            FormUnitTop                                 = 900,
            FormUnitSelectGirl                          = 901,
            FormUnitChangeCostume                       = 902,
            FormUnitChangeOrder                         = 903,

            CostumeTop                                  = 950,
            CostumePowerUpBaseSelect                    = 951,
            CostumePowerUpInfo                          = 952,
            CostumePowerUpMaterialSelect                = 953,
            CostumePowerUpAnimation                     = 954,
            CostumePowerUpResult                        = 955,
            CostumeSellSelect                           = 956,
            CostumeCostumeList                          = 957,
            CostumeDetailList                           = 958,
            CostumeExceedLimitBaseSelect                = 959,
            CostumeExceedLimitInfo                      = 960,
            CostumeExceedLimitAnimation                 = 961,
            CostumeExceedLimitResult                    = 962,
            CostumeMiracleSenceList                     = 963,

            IntroduceAnimationTop                       = 1000,
            IntroduceAnimationCard                      = 1001,
            IntroduceAnimationCostume                   = 1002,
            RegionalTounamentPreview                    = 1003,
            IntroduceAnimationAvatar                    = 1004,

            EventTop                                    = 1100,
            EventPrize                                  = 1101,
            EventRoulette                               = 1102,
            EventInGame                                 = 1103,
            EventAddGetting                             = 1104,
            EventStory                                  = 1105,

            ModelPreview                                = 1106,

            PreTitleSceneDisplay                        = 1107,

            LanrorioLogoDisplay                            = 1108,

            TutorialMovieSceneDisplay                   = 1109,

            EventGhostTop                               = 1110,
            EventGhostPrize                             = 1111,
            EventGhostStory                             = 1112,
            EventGhostRoulette                          = 1113,
            EventGhostRanking                           = 1114,
            EventGhostChallengeResult                   = 1115,
            EventGhostChallengeResultEnd                = 1116,
            EventGhostDoubleUpSelect                    = 1117,
            EventGhostHoldPoint                         = 1118,
            EventGhostShowChallengeStage                = 1119,
            EventGhostMatchingFinish                    = 1120,

            EventSoulTop                                = 1121,
            EventSoulPrize                              = 1122,
            EventSoulStory                              = 1123,
            EventSoulRanking                            = 1124,

            MusicSelectRotate                           = 2000,

            EventMarathonRanking                        = 2001,

            CampaignAct                                 = 2002,

            MusicVideo                                  = 2003,

            MVCenterGirlSelect                          = 2004,
            MVCostumeSelect                             = 2005
        }

        /// <summary>
        /// Scenes.
        /// </summary>
        public enum Scenes : int
        {
            /// <summary>
            /// None is the previous-scene value at startup and has no entry in ScenesNameDic, so
            /// GetSceneName returns an empty string for it; Empty names the blank scene loaded
            /// between two real scenes so the old one's objects are unloaded first.
            /// </summary>
            None                    = -2,
            Empty                   = -1,
            /// <summary>
            /// FirstDownload is 0, the default of this enum, so CurrentScene_ reads FirstDownload
            /// until something assigns it; LoadSceneDisplayCoroutine therefore skips
            /// ChangeSceneSetting during the startup load.
            /// </summary>
            FirstDownload           = 0,

            Title                   = 1,
            Home                    = 2,
            InGamePrepare           = 3,
            InGamePlay              = 4,
            InGameReplay            = 5,
            InGameDebugPlay         = 6,
            InGameDebugAuto         = 7,
            Costume                 = 8,
            Profile                 = 9,
            Shop                    = 10,
            Gacha                   = 11,
            Friend                  = 12,
            Gift                    = 13,
            Mission                 = 14,
            PrepareInGame           = 15,
            Theater                 = 16,
            TheaterUIScene          = 17,
            FormUnit                = 18,
            GameResult              = 19,
            InGameResult            = 20,
            LoginBonus              = 21,
            IntroduceAnimation      = 22,
            TounamentPreview        = 23,
            TapTimingSetting        = 24,
            GF_Event                = 25,
            GF_EventResult          = 26,
            GF_EventGhost           = 27,
            GF_EventGhostResult     = 28,
            GF_EventGhostRanking    = 29,
            GF_EventSoul            = 30,
            GF_EventSoulRanking     = 31,            

            Avatar                  = 200,
            ModelDebug              = 201,

            PreTitleScene           = 202,

            TutorialMovieScene      = 203,

            MusicSelectRotate       = 2000,

            Girls                   = 2001,

            GF_EventMarathonRanking = 2002,
            CampaignActScene        = 2003,

            MusicVideo              = 2004,
            PrepareMusicVideo       = 2005
        }

        /// <summary>
        /// トランジションタイプ
        /// </summary>
        public enum TransitionType : int
        {
            None = -1,

            // スライド
            Slide = 0,

            // フェード
            Fade = 1,

            // スライド+フェード
            SlideFade = 2
        }

        /// <summary>
        /// 画面表示状態管理
        /// </summary>
        private Dictionary<Displays, DisplayStatus> displayStatusDic_ = new Dictionary<Displays, DisplayStatus>();
        /// <summary>
        /// Filled once in Awake from DisplayStatusConst. Every transition reads both the current
        /// and the target display here, so a display missing from it makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        public Dictionary<Displays, DisplayStatus> DisplayStatusDic_ { get { return displayStatusDic_; } }

        /// <summary>
        /// Display参照保持用辞書
        /// </summary>
        private Dictionary<Displays, DisplayBase> displayRefDic_ = new Dictionary<Displays, DisplayBase>();
        /// <summary>
        /// Holds the live DisplayBase of each display in the loaded scene; entries come from
        /// RegistDisplayRef and are destroyed and cleared whenever a different scene is loaded.
        /// </summary>
        public Dictionary<Displays, DisplayBase> DisplayRefDic_
        {
            get { return displayRefDic_; }
        }
        /// <summary>
        /// 遷移中かどう
        /// </summary>
        public bool IsTransition_ { get; private set; }

        /// <summary>
        /// 同じシーン内での遷移か否か
        /// </summary>
        public bool IsSameDisplayTransition { set; get; }

        /// <summary>
        /// バックキー処理中か否か(At touch back key in this frame.)
        /// </summary>
        public bool IsInProcessBackKey { get; private set; }

        /// <summary>
        /// Awake済みか否か
        /// </summary>
        private bool isAlreadyAwake = false;

        /// <summary>
        /// 遷移BGMのコルーチンのインスタンス
        /// </summary>
        private IEnumerator runTransCoroutine_ = null;

        /// <summary>
        /// シーン名Dictionary
        /// </summary>
        private readonly Dictionary<Scenes, string> ScenesNameDic = new Dictionary<Scenes, string>()
    {
        {Scenes.Empty,              "Empty"                         },
        {Scenes.FirstDownload,      "FirstDownloadScene"            },

        {Scenes.Title,              "TitleScene"                    },
        {Scenes.Home,               "HomeScene"                     },
        {Scenes.Girls,              "GirlsScene"                    },
        {Scenes.InGamePrepare,      "MenuScene"                     },
        {Scenes.InGamePlay,         "InGameScene"                   },
        {Scenes.InGameReplay,       "InGameReplayScene"             },
        {Scenes.InGameDebugPlay,    "InGameDebugScene"              },
        {Scenes.InGameDebugAuto,    "InGameDebugAutoScene"          },
        {Scenes.Costume,            "CostumeScene"                  },
        {Scenes.Profile,            "ProfileScene"                  },
        {Scenes.Shop,               "ShopScene"                     },
        {Scenes.Gacha,              "GachaScene"                    },
        {Scenes.Friend,             "FriendScene"                   },
        {Scenes.Gift,               "GiftScene"                     },
        {Scenes.Mission,            "MissionScene"                  },
        {Scenes.PrepareInGame,      "PrepareInGameScene"            },
        {Scenes.Theater,            "TheaterScene"                  },
        {Scenes.TheaterUIScene,     "TheaterUIScene"                },
        {Scenes.FormUnit,           "FormUnitScene"                 },
        {Scenes.GameResult,         "GameResultScene"               },
        {Scenes.InGameResult,       "ResultInGameScene_Hiroi"       },
        {Scenes.Avatar,             "AvatarScene"                   },
        {Scenes.ModelDebug,         "3DModelDebugScene"             },
        {Scenes.LoginBonus,         "LoginBonusScene"               },
        {Scenes.IntroduceAnimation, "IntroduceAnimationScene"       },
        {Scenes.TounamentPreview,   "TournamentPreviewScene"        },
        {Scenes.GF_Event,           "EventScene"                    },
        {Scenes.GF_EventResult,     "EventResultScene"              },
        {Scenes.GF_EventGhost,           "EventGhostScene"               },
        {Scenes.GF_EventGhostResult,     "EventGhostResultScene"         },
        {Scenes.GF_EventGhostRanking,     "EventGhostRankingScene"         },
        {Scenes.GF_EventSoul,       "EventSoulScene"                  },
        {Scenes.GF_EventSoulRanking, "EventSoulRankingScene"          },
        {Scenes.TapTimingSetting,   "TapTimingSettingScene"         },
        {Scenes.PreTitleScene,      "PreTitleScene"                 },
        {Scenes.TutorialMovieScene, "TutorialMovieScene"            },
        {Scenes.MusicSelectRotate,  "MusicSelectScene"            },
        {Scenes.GF_EventMarathonRanking, "EventMarathonRankingScene"},
        {Scenes.CampaignActScene, "CampaignActScene"},
        {Scenes.MusicVideo,         "MusicVideoScene"                 },
        {Scenes.PrepareMusicVideo,  "PrepareMusicVideoScene"          }
    };

        /// <summary>
        /// 遷移スタックリスト　キャパ50でローリング
        /// </summary>
        [SerializeField][ReadOnly]
        private List<TransitionStack> TransitionStackList = new List<TransitionStack>();

        /// <summary>
        /// 呼び忘れがあった場合の予備
        /// </summary>
        public Displays tryTransitionDisplay = Displays.None;

        /// <summary>
        /// Backing field for Instance_, set in Awake, so a GameManager placed in a scene also
        /// becomes the instance.
        /// </summary>
        static GameManager instance_ = null;

        /// <summary>
        /// 現在のシーンの状態
        /// </summary>
        public Scenes CurrentScene_ { get; private set; }

        /// <summary>
        /// 一個前のシーン
        /// </summary>
        public Scenes OneAgoScene_ { get; private set; }

        /// <summary>
        /// 現在の表示の状態
        /// </summary>
        public Displays CurrentDisplay_ { get; private set; }

        /// <summary>
        /// 一個前の表示
        /// </summary>
        public Displays OneAgoDisplay_ { get; private set; }

        /// <summary>
        /// Manager component of the loaded scene, set by RegistSceneManagerRef and destroyed by
        /// DestroySceneRef before another scene loads.
        /// </summary>
        public ValdezoSceneManagerBase CurrentSceneManagerRef_ { get; private set; }

        /// <summary>
        /// Cleared in OnTransitionStart at the beginning of every slide or fade transition.
        /// </summary>
        public GameObjectReference gameObjectReference = new GameObjectReference();

        /// <summary>
        /// EventScriptが動作中か否か
        /// </summary>
        [NonSerialized]
        public bool isEventScriptActive = false;

        /// <summary>
        /// OnTransitionEndのEventScript待機中か否か
        /// </summary>
        private bool isTransitionEndWaitEventScriptActive;

        /// <summary>
        /// Its SendStartSession is called each time the app resumes from pause.
        /// </summary>
        private ValdezoFoxWrapper foxWrapper_ = new ValdezoFoxWrapper();

        /// <summary>
        /// Creates the manager on first access when none exists. If an unregistered GameManager is
        /// already in the scene, nothing is created and the getter returns instance_ as it stands
        /// until that object's Awake sets it.
        /// </summary>
        public static GameManager Instance_
        {
            get
            {
                CreateInstance();

                return instance_;
            }
        }

        /// <summary>
        /// Set by callers before a music-select transition; SetLessonTimeMusic reads it once and
        /// always resets it to false.
        /// </summary>
        public bool isLessonTimeMusic { get; set;}

        /// <summary>
        /// Create instance if it not exits.
        /// </summary>
        public static void CreateInstance()
        {
            // The Unity Object cast to bool is true when a GameManager is already present, in
            // which case nothing is created and that object's own Awake registers itself.
            if (instance_ != null || (bool)FindObjectOfType(typeof(GameManager)) == true)
            {
                return;
            }

            GameObject obj = new GameObject("GameManager");
            // The name becomes the type's full name, Valdezo.Scene.GameManager, replacing the one
            // given to the constructor.
            obj.name = typeof(GameManager).ToString();
            instance_ = obj.AddComponent<GameManager>();
            // Awake is also called here directly; the isAlreadyAwake guard keeps the setup from
            // running a second time when Unity has already run it on AddComponent.
            instance_.Awake();
        }

        void Awake()
        {
            // The history is reset on every entry, before the guard, so a repeated Awake also
            // empties it.
            TransitionStackList = new List<TransitionStack>();
            if (isAlreadyAwake)
            {

                return;
            }
            isAlreadyAwake = true;

            instance_ = this;
            // Keeps the manager, and with it the display dictionaries and history, across every
            // LoadSceneAsync call in the transition coroutines.
            DontDestroyOnLoad(this);

            // The polling loops in the coroutines advance once per frame, so this rate also sets
            // how often they check their flags.
            Application.targetFrameRate = 60;

            isLessonTimeMusic = false;

            IsSameDisplayTransition = false;
            // A masterTextureLimit of 0 makes Unity use full-resolution textures; any reduced
            // setting is put back to 0.
            if (QualitySettings.masterTextureLimit > 0)
            {
                QualitySettings.masterTextureLimit = 0;
            }
            // DOTween starts with recycling off, safe mode on and only errors logged, before any
            // show, hide or curtain tween is created.
            DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

            // 一度だけParse
            // 画面状態の辞書
            displayStatusDic_ = DisplayStatusConst.displayStatucDic_;

            // UI生成
            CommonUIManager.CreateInstance();
            // These singletons are prepared once, after the common UI exists, before any
            // transition can use them.
            AvatarBehaviourManager.Instance.SetUp();
            ScriptCharacter.Instance.Dummy();
            ScriptEffect.Instance.InitializeLoader();

            // The route checker later receives each target display name from OnTransitionStart
            // through PassedDisplay.
            ReviewRouteChecker.Instance.SetUp();
        }

        void Start()
        {
            // Runs after Awake. IsTransition_ is left true so slide and fade requests are refused
            // until the first load ends, when LoadSceneDisplayCoroutine clears it.
            Dbg.Info("************** GameManager Start(Version: " + DeviceUtility.AppVersion + ") **************", null);

            MasterDataUsedStringDictionary tempMasterData = MasterDataUsedStringDictionary.Instance;
            ParseMasterData parser = new ParseMasterData();

            string path = FileUtility.GetPersistentDataPath();
            bool flag = FileUtility.IsFileExists(string.Empty);

            // 強制的に日本語
            Localization.language = "Japanese";

            // タップ関連を制御
            IsTransition_ = true;

            IsInProcessBackKey = false;

            //プリタイトルシーンへ
            LoadSceneDisplay(
                Displays.LanrorioLogoDisplay,
                false,
                () =>
                {
                    // CurrentScene_ was still the default FirstDownload during the load, so the
                    // coroutine skipped ChangeSceneSetting; the starting state is set here
                    // instead, with None for both previous values.
                    CurrentScene_ = Scenes.PreTitleScene;
                    OneAgoScene_ = Scenes.None;
                    CurrentDisplay_ = Displays.LanrorioLogoDisplay;
                    OneAgoDisplay_ = Displays.None;
                    // リストに積む
                    AddSceneStack(CurrentScene_, CurrentDisplay_);
                }
            );
        }

        void Update()
        {
            // IsInProcessBackKey is true only during the frame in which Escape was released, so
            // other components can see that the back key is being handled.
            IsInProcessBackKey = false;

            // In Unity the Android back button also reports KeyCode.Escape.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                IsInProcessBackKey = true;

                // ポップアップ表示中は戻るボタン無効
                if (CommonUIManager.Instance_.PopUp_.IsShow())
                {
                    return;
                }

                // ダウンロード中は戻るボタン無効
                if (CommonUIManager.Instance_.Spinner_.IsActive() == false &&
                    AssetDownloadManager.GetDownloadStatus() == AssetDownloadStatus.Idle)
                {
                    // While MenuState_ is false the press only plays the menu animation; otherwise
                    // a dialog that accepts the press takes priority, and only then may the menu
                    // dialog or the current display handle it.
                    if (CommonUIManager.Instance_.Menu_.MenuState_ == false)
                    {
                        CommonUIManager.Instance_.Menu_.PlayMenuAnimation();
                    }
                    else if (CommonUIManager.Instance_.DialogsManager_.TouchBackButtonOnHard())
                    {
                        // ダイアログが表示中はそれの処理を優先する
                    }
                    else
                    {
                        // チュートリアル中はタイトル以外で backキー 無効
                        if (TutorialTable.TutorialState.AbleBackKey <= DataManager.UserPreference.TutorialState
                         || CurrentScene_ == Scenes.Title
                         || CurrentScene_ == Scenes.PreTitleScene)
                        {
                            // MenuDialog表示中はMenuDialogを閉じる
                            if (CommonUIManager.Instance_.GetComponentInParent<MenuDialogController>().MenuDialog_ != null)
                            {
                                // An open menu dialog is closed instead of leaving the current
                                // display.
                                CommonUIManager.Instance_.GetComponentInParent<MenuDialogController>().CloseMenuDialog();
                            }
                            else if (DisplayRefDic_.ContainsKey(CurrentDisplay_))
                            {
                                // 戻るボタン押下時処理
                                DisplayBase instance = DisplayRefDic_[CurrentDisplay_];
                                // The display decides where to go back to and receives
                                // OneAgoDisplay_; a display with no registered DisplayBase ignores
                                // the press.
                                instance.TouchBackButtonOnHard(OneAgoDisplay_);
                            }

                        }
                    }
                }
                // The keyboard tracking below is skipped in the frame that handled the back key.
                return;
            }

            // Keyboard visibility and the active state of the UIInput keyboard are tracked
            // separately, and a change in either one applies the transparent system bars again.
            if (TouchScreenKeyboard.visible != lastKeyBoardVisible)
            {
                this.ChangeKeybordVisiblity();
            }

            lastKeyBoardVisible = TouchScreenKeyboard.visible;

            // mKeyboard may be null when no input field has opened a keyboard; that counts as
            // inactive.
            TouchScreenKeyboard instanceKeyboard = UIInput.mKeyboard;
            bool lCurrentKeyboardActive = false;

            if (instanceKeyboard != null)
            {
                lCurrentKeyboardActive = instanceKeyboard.active;
            }

            if (lCurrentKeyboardActive != lastKeyBoardActive)
            {
                this.ChangeKeybordVisiblity();
            }

            lastKeyBoardActive = lCurrentKeyboardActive;
        }

        /// <summary>
        /// Values from the previous frame, used for the change checks in Update; both start false.
        /// </summary>
        private bool lastKeyBoardActive;
        private bool lastKeyBoardVisible;

        private void ChangeKeybordVisiblity()
        {
            ValdezoPlugin.TransparentBars();
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            Dbg.Info("OnApplicationPause start : " + pauseStatus, null);

            // Both actions run only on resume (pauseStatus false); pausing only logs.
            if (!pauseStatus)
            {
                ValdezoPlugin.TransparentBars();
            }

            if (!pauseStatus)
            {
                this.foxWrapper_.SendStartSession();
            }

            Dbg.Info("OnApplicationPause end : " + pauseStatus, null);
        }

        //ここに前のシーンのデータの改修を入れる
        private void AddSceneStack(Scenes scene, Displays dispaly)
        {
            // The history is capped at 50. With 50 entries, adding one drops index 0, the oldest,
            // so the count stays 50 and the newest is always last.
            if (TransitionStackList.Count >= 50)
            { //バッファ50でローリングされていくリスト
                TransitionStackList.RemoveAt(0);
            }
            TransitionStackList.Add(new TransitionStack(scene, dispaly));
        }

        //直前の遷移がゲームリザルトを経由したか否か
        public bool IsPreviousSceneGamePlay()
        {
            if (TransitionStackList == null)
            {
                Log.Error("TransitionStackList is null.");
                return false;
            }

            // The list is reversed in place so the walk runs newest first, then reversed back
            // before returning. Example: oldest to newest Home, PrepareInGame, InGamePlay,
            // GameResult, MusicSelectRotate walks MusicSelectRotate, GameResult (ret becomes
            // true), InGamePlay, PrepareInGame, then stops at Home, so the result is true.
            TransitionStackList.Reverse();
            bool ret = false;
            foreach (var scene in TransitionStackList)
            {
                if (scene == null)
                {
                    Log.Error("TransitionStack of TransitionStackList is null.");
                    return false;
                }
                // The walk stops at the first scene outside GameScenes, so a GameResult older than
                // that point is not counted.
                if (GameScenes.Contains(scene.scene) == false)
                {
                    break;
                }
                else
                {
                    if (scene.scene == Scenes.GameResult)
                    {
                        ret = true;
                    }
                }
            }
            TransitionStackList.Reverse();

            return ret;
        }

        /// <summary>
        /// リストからRoomSceneを取得する
        /// (リスト.reverseメソッド対応済み)
        /// </summary>
        public bool IsPreviousSceneRoom()
        {
            if (TransitionStackList == null)
            {
                Log.Error("TransitionStackList is null.");
                return false;
            }
            // This is the same newest-first walk as IsPreviousSceneGamePlay. An entry continues
            // the run only if its scene is Avatar and its display Avatar_Detail, so any entry that
            // passes both checks also sets ret; the result is true exactly when the newest entry
            // is Avatar with Avatar_Detail.
            TransitionStackList.Reverse();
            bool ret = false;
            foreach (var scene in TransitionStackList)
            {
                if (scene == null)
                {
                    Log.Error("TransitionStack of TransitionStackList is null.");
                    return false;
                }
                if (RoomScenes.Contains(scene.scene) == false)
                {
                    break;
                }
                else if (RoomDisplays.Contains(scene.display) == false)
                {
                    break;
                }
                else if (scene.scene == Scenes.Avatar && scene.display == Displays.Avatar_Detail)
                {
                    ret = true;
                }
            }
            TransitionStackList.Reverse();

            return ret;
        }

        private void ChangeSceneSetting(Displays targetDisplay)
        {
            // Scenes are derived from the displays through DisplayStatusDic_, and the previous
            // values shift down before the target is stored. Example: going from MusicSelect to
            // InGamePlay, OneAgoDisplay_ becomes MusicSelect and CurrentDisplay_ becomes
            // InGamePlay, and the scenes follow the scenes_ of those two entries.
            OneAgoScene_ = displayStatusDic_[CurrentDisplay_].scenes_;
            CurrentScene_ = displayStatusDic_[targetDisplay].scenes_;

            OneAgoDisplay_ = CurrentDisplay_;
            CurrentDisplay_ = targetDisplay;

            // PreTitleScene時とFirstDownloadは送らない
            if (CurrentScene_ != Scenes.PreTitleScene && CurrentScene_ != Scenes.FirstDownload)
            {
                // ログ送信
                Hashtable hash = new Hashtable();
                // An "access" log is sent with the display name as path. tutorial_flag is 0 with
                // step 0 once the tutorial is cleared; otherwise it is 1 and step holds the
                // numeric tutorial state.
                hash["path"] = targetDisplay.ToString();

                if (DataManager.UserPreference.TutorialClearFlag)
                {
                    // チュートリアル突破済みの場合
                    hash["tutorial_flag"] = 0;
                    hash["step"] = 0;
                }
                else
                {
                    // チュートリアル未突破の場合
                    hash["tutorial_flag"] = 1;
                    hash["step"] = (int)DataManager.UserPreference.TutorialState;
                }

                LogManager.Instance.SetLog("access", hash);
                LogManager.Instance.Send();
            }

            // リスト.reverseメソッド対応済み↓
            AddSceneStack(CurrentScene_, CurrentDisplay_);
        }

        IEnumerator DisplayBaseSelect(Displays target_display)
        {
            // The selector is a temporary component on this object. It receives the target status
            // and the status of CurrentDisplay_, which is still the display being left because
            // ChangeSceneSetting runs later in OnTransitionEnd, and it is destroyed once its
            // coroutine finishes.
            DisplayBaseObjectSelector component = this.gameObject.AddComponent<DisplayBaseObjectSelector>();

            // Display切り替えによって変更する object を選択
            yield return StartCoroutine(component.DisplaySelectionSetting(displayStatusDic_[target_display], displayStatusDic_[CurrentDisplay_]));

            // DisplayBaseObjectSelector init 完了したのでコンポネント delete
            Destroy(component);
        }

        /// <summary>
        /// アバターとEventScript表示切り替え処理
        /// </summary>
        /// <param name='targetAvatarId'>
        /// 遷移先アバターID
        /// </param>
        /// <param name='complete'>
        /// 完了時に実行するアクション
        /// </param>
        public void ChangeAvatar(int targetAvatarId, System.Action complete = null)
        {
            // Delegates to the common UI's avatar manager; complete is passed through unchanged
            // and may be null.
            CommonUIManager.Instance_.AvatarManager_.ChangeAvatar(targetAvatarId, complete);
        }

        /// <summary>
        /// アバター切り替え処理キャンセル
        /// </summary>
        public void CancelChangeAvatar()
        {
            // Called from OnTransitionStart so that a pending avatar change does not complete on
            // the next display.
            CommonUIManager.Instance_.AvatarManager_.CancelChangeAvatar();
        }

        /// <summary>
        /// アバターとEventScript表示切り替え処理
        /// </summary>
        /// <param name='targetAvatarId'>
        /// 遷移先アバターID
        /// </param>
        /// <param name='complete'>
        /// 完了時に実行するアクション
        /// </param>
        public void ChangeAvatar(int targetAvatarId, int headCostumeId, int bodyCostumeId, int footCostumeId, System.Action complete = null)
        {
            // Unlike the id-only overload, this runs ShowAvatar as a coroutine on this manager,
            // with explicit head, body and foot costume ids and true for the release argument.
            StartCoroutine(
                EventManager2.Instance.ShowAvatar(targetAvatarId, headCostumeId, bodyCostumeId, footCostumeId, true, complete)
            );
        }

        public void ChangeAvatarCameraType(ScriptCharacter.CameraType cmrType)
        {
            // Changes only the camera type; the camera mode and offset stay as
            // EventScriptCoroutine last set them.
            ScriptCharacter.Instance.SetCameraType(cmrType);
        }

        /// <summary>
        /// EventScript初期化
        /// </summary>
        void EventScriptPreviousInitialize()
        {
            // Runs before every EventScriptCoroutine started by OnEventScriptCoroutine, so the
            // avatar is shown from a blank, untouchable state.
            CommonUIManager.Instance_.AvatarManager_.AvatarTouchInitialize();
            CommonUIManager.Instance_.AvatarManager_.SetAvatarTouchEnable(false);
            CommonUIManager.Instance_.AvatarManager_.WaitModeStop();

            ScriptCharacter.Instance.SetInvisible();
            CommonUIManager.Instance_.Avatar_.Clear();
        }

        IEnumerator EventScriptCoroutine(Displays target, System.Action endAction = null)
        {
            // targetStatus supplies avatarSetting (camera type, offset, initShow) for the display
            // being entered.
            DisplayStatus targetStatus = DisplayStatusDic_[target];
            // For a display with a 3D avatar, the id comes first from AvatarBehaviourAnalyze's
            // callback, then from a random pick when that gives 0 or less, and is then replaced
            // for the profile, costume and result displays below.
            if (CommonUIManager.Instance_.AvatarManager_.Is3dAvatarShow(DisplayStatusDic_, target))
            {
                int targetAvatarId = 0;
                // アバター演出に必要な条件を取得
                yield return StartCoroutine(
                    CommonUIManager.Instance_.AvatarManager_.AvatarBehaviourAnalyze(
                    target,
                    targetStatus,
                    (int obj) =>
                    {
                        targetAvatarId = obj;
                    }
                    )
                );

                // アバターIDの指定が無ければランダムに取ってくる
                if (targetAvatarId <= 0)
                {
                    // The id stays 0 if the callback never runs, so a missing answer also leads to
                    // a random id.
                    targetAvatarId = AvatarBehaviourManager.Instance.GetAvatarIdRandom();
                }

                CommonUIManager.Instance_.Avatar_.gameObject.SetActive(true);
                ScriptCharacter.Instance.CmrMode = ScriptCharacter.CameraMode.Menu;
                ScriptCharacter.Instance.SetCameraType(targetStatus.avatarSetting.cameraType);
                ScriptCharacter.Instance.HorizontalOffset = targetStatus.avatarSetting.offset;
                // アバターの演出を強制終了する
                ScriptExecute.ForceEnd = true;
                // avatarRelease stays true except on the result displays, where false is passed to
                // ShowAvatar.
                bool avatarRelease = true;

                // When initShow is off, no avatar is shown and the base avatar object is released
                // with -1 instead.
                if (targetStatus.avatarSetting.initShow)
                {
                    bool assignCostume = false;
                    int headId = 0;
                    int bodyId = 0;
                    int footId = 0;

                    // プルプロフィールコスチューム指定
                    if (target == Displays.ProfileSelf)
                    {
                        // On the player's own profile, the id of the standard player avatar
                        // replaces whatever was chosen above.
                        PlayerAvatarInfo playerAvatarInfo = AvatarBehaviourManager.Instance.GetPlayerAvatarInfoStandard();
                        targetAvatarId = playerAvatarInfo.AvatarInfo.AvatarId;
                    }
                    // コスチューム選択画面のコスチュームはランダム
                    else if (target == Displays.CostumeTop)
                    {
                        // CostumeTop always takes a fresh random id, discarding the analyzed one.
                        targetAvatarId = AvatarBehaviourManager.Instance.GetAvatarIdRandom();
                    }
                    // リザルト画面時のアバターの処理
                    else if (target == Displays.GameResult1 ||
                             target == Displays.GameResult2 ||
                             target == Displays.NewRecord ||
                             target == Displays.EventAddGetting ||
                             target == Displays.EventGhostHoldPoint ||
                             target == Displays.EventGhostChallengeResultEnd ||
                             target == Displays.EventGhostDoubleUpSelect)
                    {
                        // de-susdk・NativeTaskManager.InMainThread系で　ReleaseAvatarObjectToGameManager　検知しない　ことにした
                        AvatarParentManager.isCheackHash_ = false;
                        // On result displays the avatar is found by the PlayerAvatarId stored in
                        // the game result; if none matches, the earlier id is kept. Costumes are
                        // assigned explicitly, and the hash check switched off above is switched
                        // back on after ShowAvatar.
                        avatarRelease = false;
                        assignCostume = true;

                        PlayerAvatarInfo avatarInfo =
                            DataManager.PlayerData.AvatarList.Find(obj => obj.AvatarInfo.PlayerAvatarId == DataManager.InGameResultData.PlayerAvatarId_);

                        if (avatarInfo != null)
                        {
                            targetAvatarId = avatarInfo.AvatarInfo.AvatarId;
                        }
                        // チュートリアル中はディフォルトのコスチュームで上書き
                        // PowerUpはスキップされているので、所持していないコスチュームを自動選択させている為
                        if (DataManager.UserPreference.TutorialState < TutorialTable.TutorialState.EVENT_TUTORIAL_END)
                        {
                            // Before EVENT_TUTORIAL_END the three costume ids are fixed constants;
                            // the ToString and int.Parse round trip returns the same numbers.
                            int defaultHeadId = 200000101;
                            headId = int.Parse(defaultHeadId.ToString());
                            int defaultBodyId = 200000102;
                            bodyId = int.Parse(defaultBodyId.ToString());
                            int defaultFootId = 200000103;
                            footId = int.Parse(defaultFootId.ToString());
                        }
                        else
                        {
                            // After the tutorial the ids come from the deck used in the game. A
                            // null deck gives 0 for all three, a null player costume id leaves
                            // that part at 0, and an id with no matching costume gives -1 from
                            // GetCostumeId.
                            DeckInfo deckInfo = DataManager.InGameResultData.PlayerDeckInfo_;
                            if (deckInfo == null)
                            {
                                headId = 0;
                                bodyId = 0;
                                footId = 0;
                            }
                            else
                            {
                                if (deckInfo.HeadPlayerCostumeId != null)
                                {
                                    headId = GetCostumeId(deckInfo.HeadPlayerCostumeId);
                                }
                                if (deckInfo.BodyPlayerCostumeId != null)
                                {
                                    bodyId = GetCostumeId(deckInfo.BodyPlayerCostumeId);
                                }
                                if (deckInfo.FootPlayerCostumeId != null)
                                {
                                    footId = GetCostumeId(deckInfo.FootPlayerCostumeId);
                                }
                            }
                        }
                    }

                    // コスチューム指定が無ければアバターIDだけ指定する
                    if (assignCostume == false)
                    {
                        // Without assigned costumes only the avatar id is passed; with them, the
                        // three costume ids and avatarRelease are passed too.
                        yield return StartCoroutine(
                            EventManager2.Instance.ShowAvatar(targetAvatarId)
                  );
                    }
                    else
                    {
                        yield return StartCoroutine(
                            EventManager2.Instance.ShowAvatar(targetAvatarId, headId, bodyId, footId, avatarRelease)
                        );
                    }
                    // de-susdk・NativeTaskManager.InMainThread系で　ReleaseAvatarObjectToGameManager　検知しない　ことにした
                    AvatarParentManager.isCheackHash_ = true;
                }
                // それ以外でアバター表示OFFのシーンだった場合ベースのアバターオブジェクトを破棄する
                else
                {
                    // Releases the base avatar object for a display that uses the avatar area but
                    // has initShow off.
                    AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject(-1);
                }
            }
            else
            {
                // A display with no 3D avatar hides the avatar UI and releases the base avatar
                // object.
                CommonUIManager.Instance_.Avatar_.gameObject.SetActive(false);
                AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject(-1);
            }

            // In every branch the marquee is turned off and AvatarStart runs before endAction,
            // which OnEventScriptCoroutine uses to clear isEventScriptActive.
            CommonUIManager.Instance_.Marquee_.setActivate(false);
            CommonUIManager.Instance_.AvatarManager_.AvatarStart();

            if (endAction != null)
            {
                endAction();
            }
        }

        /// <summary>
        /// 設定されたコスチュームIDを返す。（見つからなかったら-1)
        /// </summary>
        int GetCostumeId(string id)
        {
            // Looks up the player's costume record by its player costume id string; a missing
            // record gives -1.
            PlayerCostumeInfo info = FindData.GetPlayerCostumeInfo(id);
            if (info != null)
            {
                return info.CostumeInfo.CostumeId;
            }

            return -1;
        }

        /// <summary>
        /// トランジション開始時の処理
        /// </summary>
        bool OnTransitionStart(Displays current, Displays target)
        {
            //　呼び忘れチェック
            tryTransitionDisplay = target;

            /**** 遷移時の共通の処理 ****/

            DisplayBase currentRef = DisplayRefDic_[current];
            // 遷移前チェック処理呼び出し
            if (!currentRef.CheckBeforeTransition(target))
            {
                // tryTransitionDisplay is already set when this veto runs, so a refused transition
                // leaves it holding the target, and the caller then returns without starting a
                // coroutine. The current display must be registered in DisplayRefDic_, or the
                // lookup above throws.
                return false;
            }

            // アバタービヘイビアの再生状態を初期化
            CommonUIManager.Instance_.AvatarManager_.AvatarBehaviourPlayManagerInitialize();

            // アバターのキャンセル
            CancelChangeAvatar();

            // シナリオを初期化する
            EventManager2.Instance.Cancel();

            // UIのボタン制御
            gameObjectReference.Clear();

            //遷移先シーンで縦画面固定にする/ならない制御
            LockScreenRotation(target);

            // Enum.GetName returns null for a value with no named member. Both names are recorded
            // as extra data, and the target name goes to the route checker.
            string currentDisplayName = Enum.GetName(typeof(Displays), CurrentDisplay_);

            string targetDisplayName = Enum.GetName(typeof(Displays), target);

            SmartBeat.SmartBeat.addExtraData("DisplayStartPrev", currentDisplayName);
            SmartBeat.SmartBeat.addExtraData("DisplayStart", targetDisplayName);
            ReviewRouteChecker.Instance.PassedDisplay(targetDisplayName);

            // True is returned only after the avatar, scenario, button references and rotation
            // lock have been reset for the target.
            return true;
        }

        /// <summary>
        /// トランジション終了時の処理
        /// </summary>
        void OnTransitionEnd(Displays targetDisplay)
        {
            // Clearing the pending target marks the transition as finished. ChangeSceneSetting
            // then commits the new current display, sends the access log and pushes the history.
            tryTransitionDisplay = Displays.None;

            // 時間がかかってもいいようにここにもってきた
            ChangeSceneSetting(targetDisplay);

            // The wait is started, not awaited. The transition's callback can run while it still
            // waits for an event script, and isTransitionEndWaitEventScriptActive makes the next
            // OnDeactivateStart wait for it.
            StartCoroutine(OnTransitionEndWaitEventScript());

            /**** 遷移時の共通の処理 ****/
            DataManager.UnderPurchasing = false;
        }

        /// <summary>
        /// 縦画面固定
        /// </summary>
        private void LockScreenRotation(Displays target)
        {
            // Only the four in-game play displays lock rotation; every other target unlocks it, so
            // leaving a play display always releases the lock.
            switch (target)
            {
                case Displays.InGamePlay:
                case Displays.InGameReplay:
                case Displays.InGameDebugPlay:
                case Displays.InGameDebugAuto:
                    ScreenMisc.LockScreenRotate(true);
                    break;
                default:
                    ScreenMisc.LockScreenRotate(false);
                    break;
            }
        }

        IEnumerator OnTransitionEndWaitEventScript()
        {
            // The flag lets OnDeactivateStart of the next transition wait until this coroutine has
            // finished.
            this.isTransitionEndWaitEventScriptActive = true;

            // OnTransitionEnd処理中にEventScriptがActiveになる場合があるのでその対応
            if (this.isEventScriptActive == true)
            {
                // Polls once per frame while an event script is still running, for example on
                // MyPageTop, where OnEventScriptCoroutine does not wait for it.
                do
                {
                    yield return null;
                } while (this.isEventScriptActive == true);
            }

            CommonUIManager.Instance_.AvatarManager_.AvatarBehaviourPlayStart();

            CommonUIManager.Instance_.Avatar_.InitializeDirection();

            // CurrentDisplay_ is the target by now, because OnTransitionEnd ran ChangeSceneSetting
            // before starting this coroutine.
            yield return StartCoroutine(OnAvatarLoadEnded(DisplayRefDic_[CurrentDisplay_]));
            this.isTransitionEndWaitEventScriptActive = false;
        }

        public void ScriptEndCallback(int scriptId, Displays targetDisplay)
        {
            // A script end for a display that is no longer current is dropped, so a late callback
            // cannot reach a display the user has already left.
            if (CurrentDisplay_ == targetDisplay)
            {
                DisplayBase instance = DisplayRefDic_[CurrentDisplay_];
                instance.OnScriptEnd(scriptId);
            }
        }

        public void ScriptEngineCall(int scriptId, System.Action endAction = null)
        {
            // Ids of 0 or less are ignored, and endAction is then never called.
            if (scriptId <= 0)
            {
                return;
            }

            // The play data pairs the script id with the avatar index EventManager2 currently
            // shows; endAction is stored as its playEndCallBack.
            AvatarBehaviourPlayData data = new AvatarBehaviourPlayData(scriptId, EventManager2.Instance.ShowAvatarIndex);
            data.playEndCallBack = endAction;

            PlayScript(data);
        }

        public void PlayScript(AvatarBehaviourPlayData playData)
        {
            CommonUIManager.Instance_.AvatarManager_.PlayScript(playData);
        }

        IEnumerator OnEventScriptCoroutine(Displays target, System.Action endAction = null)
        {
            Dbg.Info("OnEventScriptCoroutine start", null);
            // 基本のEventScript再生処理
            SmartBeat.SmartBeat.addExtraData(GameManager.SMAET_BEAT_KEY_EVENTSCRIPT, "loading");

            // isEventScriptActive stays true from here until EventScriptCoroutine's end action
            // clears it.
            this.isEventScriptActive = true;

            EventScriptPreviousInitialize();

            // EventScriptCoroutine is started separately rather than yielded, so its end is seen
            // only through the flag; endAction runs before the flag is cleared.
            StartCoroutine(EventScriptCoroutine(target, () =>
                                {
                                    if (endAction != null)
                                    {
                                        endAction();
                                    }

                                    this.isEventScriptActive = false;
                                }
            ));

            // マイページ以外ではシナリオが終わるのを待つ
            if (target != Displays.MyPageTop)
            {
                // このコルーチンが終わるとタップ操作の制御はとれるので
                // DisplayでこのOnTransitionEndCoroutineが呼ばれてる間
                // タップ操作を起こさないでシナリオが終わるのを待つ
                while (this.isEventScriptActive == true)
                {
                    // On MyPageTop the transition goes on at once while the script runs; the later
                    // waits in OnTransitionEndWaitEventScript and OnDeactivateStart pick up the
                    // flag that is still true.
                    yield return null;
                }
            }

            // The key is reset to "no" even on MyPageTop, where the script may still be running.
            SmartBeat.SmartBeat.addExtraData(GameManager.SMAET_BEAT_KEY_EVENTSCRIPT, "no");
            Dbg.Info("OnEventScriptCoroutine end", null);
        }

        /// <summary>
        /// 遷移終了時の処理
        /// </summary>
        IEnumerator OnActivateStart(DisplayBase targetRef)
        {
            // OnActivateStart, OnActivateComplete, OnDeactivateStart and OnDeactivateComplete each
            // wrap the DisplayBase step of the same name with start and end logs, and set the
            // transition key to the step's name while it runs.
            Dbg.Info("OnActivateStart start", null);

            SmartBeat.SmartBeat.addExtraData(GameManager.SMAET_BEAT_KEY_TRANSITION, "OnActivateStart");
            yield return StartCoroutine(targetRef.OnActivateStart());

            SmartBeat.SmartBeat.addExtraData(GameManager.SMAET_BEAT_KEY_TRANSITION, "no");

            Dbg.Info("OnActivateStart end", null);
        }

        /// <summary>
        /// 遷移終了時の処理
        /// </summary>
        IEnumerator OnActivateComplete(DisplayBase targetRef)
        {

            Dbg.Info("OnActivateComplete start", null);

            SmartBeat.SmartBeat.addExtraData(GameManager.SMAET_BEAT_KEY_TRANSITION, "OnActivateComplete");
            yield return StartCoroutine(targetRef.OnActivateComplete());

            SmartBeat.SmartBeat.addExtraData(GameManager.SMAET_BEAT_KEY_TRANSITION, "no");

            Dbg.Info("OnActivateComplete end", null);
        }

        /// <summary>
        /// 遷移終了前処理
        /// </summary>
        IEnumerator OnDeactivateStart(DisplayBase targetRef)
        {
            Dbg.Info("OnDeactivateStart start", null);

            SmartBeat.SmartBeat.addExtraData(GameManager.SMAET_BEAT_KEY_TRANSITION, "OnDeactiveStart");

            // OnTransitionEnd処理中にEventScriptがActiveになる場合があるのでその対応
            if (this.isEventScriptActive == true || this.isTransitionEndWaitEventScriptActive == true)
            {
                // Deactivation waits until both the event script and the previous
                // OnTransitionEndWaitEventScript have finished, so a display is not torn down
                // while its entry work is still running.
                do
                {
                    yield return null;
                } while (this.isEventScriptActive == true || this.isTransitionEndWaitEventScriptActive == true);
            }

            // CancelInvoke()対策
            yield return StartCoroutine(targetRef.OnDeactivateStart());

            // iTween.Stop()対策
            int i = 0;
            // Stops the iTween animations still registered. iTween.Stop(target) can remove several
            // entries at once, so the index only advances when the count did not shrink. Example:
            // with tweens A on X, B on Y and C on X, if Stop(X) at i=0 removes A and C, the count
            // drops from 3 to 1, i stays 0 and next finds B. Entries without a target are skipped,
            // and the list is cleared at the end either way.
            while (i < iTween.tweens.Count)
            {
                var currentTween = iTween.tweens[i];
                var target = (GameObject)currentTween["target"];

                if (target != null)
                {
                    int countBeforeStop = iTween.tweens.Count;
                    iTween.Stop(target);
                    if (iTween.tweens.Count < countBeforeStop)
                    {
                        continue;
                    }
                }

                i++;
            }
            iTween.tweens.Clear();

            SmartBeat.SmartBeat.addExtraData(GameManager.SMAET_BEAT_KEY_TRANSITION, "no");
            Dbg.Info("OnDeactivateStart end", null);
        }

        /// <summary>
        /// 遷移終了時処理
        /// </summary>
        IEnumerator OnDeactivateComplete(DisplayBase targetRef)
        {
            Dbg.Info("OnDeactivateComplete start", null);

            SmartBeat.SmartBeat.addExtraData(GameManager.SMAET_BEAT_KEY_TRANSITION, "OnDeactivateComplete");
            yield return StartCoroutine(targetRef.OnDeactivateComplete());

            SmartBeat.SmartBeat.addExtraData(GameManager.SMAET_BEAT_KEY_TRANSITION, "no");
            Dbg.Info("OnDeactivateComplete end", null);
        }

        IEnumerator OnAvatarLoadEnded(DisplayBase targetRef)
        {
            // Called only from OnTransitionEndWaitEventScript, after the avatar behaviour has
            // started for the new display.
            yield return StartCoroutine(targetRef.OnAvatarLoadEnded());
        }

        /// <summary>
        /// シーン遷移処理
        /// </summary>
        /// <param name='targetDisplay'>
        /// 遷移先ディスプレイ
        /// </param>
        /// <param name='callBack'>
        /// 完了時に実行するアクション
        /// </param>
        public void SlideTransitionDisplay(Displays targetDisplay, Action callBack = null)
        {
            // Requests are refused while any transition runs. Both guards are cleared together in
            // the completion callback, after callBack, so a transition requested from inside
            // callBack is also refused.
            if (IsTransition_)
            {
                return;
            }

            if (runTransCoroutine_ != null)
            {
                return;
            }

            // トランジション開始時はコモン処理のUIを画面全体に広げる
            CommonUIManager.Instance_.Panel_.cachedGameObject.SetActive(true);
            CommonUIManager.Instance_.Menu_.PlayMenuAnimation(true);

            // A request for the current display returns here, after the panel was enabled and the
            // menu animation started; unlike FadeTransitionDisplay, IsSameDisplayTransition is not
            // consulted.
            if (CurrentDisplay_ == targetDisplay)
            {
                return;
            }

            // OnTransitionStart runs against the requested target before CommndeerTransition may
            // replace it, so the veto, the rotation lock and the recorded names all use the
            // requested display.
            if (!OnTransitionStart(CurrentDisplay_, targetDisplay))
            {
                return;
            }

            // The log shows the requested target; any redirected target is used from the next line
            // on.
            Dbg.Info("SlideTransitionDisplay. current:" +
                        CurrentDisplay_ + ", target:" + targetDisplay, null);

            // CommodeerTranstion
            targetDisplay = GameManangerTransitionCommndeer.CommndeerTransition(CurrentDisplay_, targetDisplay);

            // The modal blocks input for the whole transition and is deactivated in the completion
            // callback before callBack runs.
            CommonUIManager.Instance_.Modal_.Activate();
            IsTransition_ = true;

            // The two coroutines differ in whether the Unity scene is swapped: displays of the
            // same scene keep their DisplayBase objects, while the others go through the Empty
            // scene.
            if (IsSameScene(CurrentDisplay_, targetDisplay))
            {
                // runTransCoroutine_ holds the iterator so that LoadSceneDisplayCoroutine can stop
                // it.
                runTransCoroutine_ = SlideTransitionSameSceneDisplay(
                    CurrentDisplay_,
                    targetDisplay,
                    () =>
                    {
                        CommonUIManager.Instance_.Modal_.Deactivate();
                        if (callBack != null)
                        {
                            callBack();
                        }
                        IsTransition_ = false;
                        runTransCoroutine_ = null;
                    }
                );
            }
            else
            {
                runTransCoroutine_ = SlideTransitionDiffSceneDisplay(
                    CurrentDisplay_,
                    targetDisplay,
                    () =>
                    {
                        CommonUIManager.Instance_.Modal_.Deactivate();
                        if (callBack != null)
                        {
                            callBack();
                        }
                        IsTransition_ = false;
                        runTransCoroutine_ = null;
                    }
                );
            }
            StartCoroutine(runTransCoroutine_);
        }

        IEnumerator SlideTransitionSameSceneDisplay(Displays current, Displays target, Action callback)
        {
            // 画面遷移関連の初期化
            DisplayBase currentRef = DisplayRefDic_[current];
            // Both DisplayBase objects live in the loaded scene, so the target can be looked up
            // before anything is deactivated.
            DisplayBase targetRef = DisplayRefDic_[target];
            DisplayStatus currentStatus = DisplayStatusDic_[current];
            DisplayStatus targetStatus = DisplayStatusDic_[target];

            // アニメーション初期化
            Tweener hide = CommonUIManager.Instance_.HideAnimation(currentStatus, targetStatus);

            // シーン終了時の処理
            yield return StartCoroutine(OnDeactivateStart(currentRef));

            // Hideアニメーションが終わるのを待つ
            if (hide != null && hide.IsPlaying())
            {
                yield return hide.WaitForCompletion();
            }
            // The current display is switched off only after its deactivation step and the hide
            // tween have finished.
            currentRef.SetActive(false);

            // 吹き出しを閉じる
            CommonUIManager.Instance_.Marquee_.setActivate(false);
            EventManager2.Instance.SecondMarquee_ = null;

            yield return StartCoroutine(OnDeactivateComplete(currentRef));
            // OnDeactivateCompleteAfter is a plain call made once the coroutine step has fully
            // finished.
            currentRef.OnDeactivateCompleteAfter();

            // EventScript再生
            yield return StartCoroutine(
                                OnEventScriptCoroutine(target)
            );

            // Voices from the previous display are stopped before the target's activation begins.
            MainSoundManager.Instance_.StopAllVoice();
            targetRef.OnActivateStartBefore();

            // シーン開始時処理
            yield return StartCoroutine(OnActivateStart(targetRef));
            // In this same-scene path the selector runs before the target is activated; the other
            // paths activate the target first.
            yield return StartCoroutine(DisplayBaseSelect(target));
            targetRef.SetActive(true);

            // Showアニメーション初期化
            Tweener show = CommonUIManager.Instance_.ShowAnimation(currentStatus, targetStatus);

            yield return StartCoroutine(OnActivateComplete(targetRef));

            // Showアニメーションが終わるのを待つ
            if (show != null && show.IsPlaying())
            {
                yield return show.WaitForCompletion();
            }

            // Menu動作完了待ち
            yield return StartCoroutine(CommonUIManager.Instance_.Menu_.WaitUntilEndAnimation());

            // 遷移終了時の処理
            OnTransitionEnd(target);
            // OnTransitionEnd commits the new display before the DisplayBase's own OnTransitionEnd
            // runs; here the menu wait comes after the show tween, unlike the scene-change path.
            yield return StartCoroutine(targetRef.OnTransitionEnd());

            // callback is the closure from SlideTransitionDisplay that deactivates the modal and
            // clears both guards; it is not null-checked here.
            callback();
        }

        IEnumerator SlideTransitionDiffSceneDisplay(Displays current, Displays target, Action callback)
        {
            // 画面遷移関連の初期化
            DisplayBase currentRef = DisplayRefDic_[current];
            // Only the current DisplayBase is taken now; the target's belongs to a scene not yet
            // loaded.
            DisplayStatus currentStatus = DisplayStatusDic_[current];
            DisplayStatus targetStatus = DisplayStatusDic_[target];

            // アニメーション初期化
            Tweener hide = CommonUIManager.Instance_.HideAnimation(currentStatus, targetStatus);

            // シーン終了時の処理
            yield return StartCoroutine(OnDeactivateStart(currentRef));

            // Menu動作完了待ち
            yield return StartCoroutine(CommonUIManager.Instance_.Menu_.WaitUntilEndAnimation());

            // Hideアニメーションが終わるのを待つ
            if (hide != null && hide.IsPlaying())
            {
                // In this path the menu animation is awaited before the hide tween, not after the
                // show tween.
                yield return hide.WaitForCompletion();
            }
            currentRef.SetActive(false);

            // 吹き出しを閉じる
            CommonUIManager.Instance_.Marquee_.setActivate(false);
            EventManager2.Instance.SecondMarquee_ = null;

            yield return StartCoroutine(OnDeactivateComplete(currentRef));
            currentRef.OnDeactivateCompleteAfter();

            // currentRef is dropped before the DisplayBase objects are destroyed below.
            currentRef = null;

            // シーン入れ替え描画
            DestroySceneAndDisplayRef();

            // clear all resource from scene manager ,not DontDestroyOnLoad
            AsyncOperation asyncEmpty = SceneManager.LoadSceneAsync(ScenesNameDic[Scenes.Empty]);
            // Loading the Empty scene first unloads the old scene's objects, while this manager
            // survives through DontDestroyOnLoad; GC.Collect then runs before the target scene is
            // loaded.
            while (!asyncEmpty.isDone)
            {
                yield return null;
            }
            GC.Collect();

            // ターゲットとなるシーンを指定する
            AsyncOperation asyncNext = SceneManager.LoadSceneAsync(ScenesNameDic[targetStatus.scenes_]);
            // targetStatus.scenes_ must have an entry in ScenesNameDic, or the indexer throws.
            while (!asyncNext.isDone)
            {
                yield return null;
            }

            // EventScript再生
            yield return StartCoroutine(
                                OnEventScriptCoroutine(target)
                        );

            // DisplayRefDic_ was emptied above, so the newly loaded scene must have registered the
            // target through RegistDisplayRef before this lookup; otherwise it throws
            // KeyNotFoundException.
            DisplayBase targetRef = DisplayRefDic_[target];

            MainSoundManager.Instance_.StopAllVoice();
            targetRef.OnActivateStartBefore();

            // シーン開始時処理
            yield return StartCoroutine(OnActivateStart(targetRef));
            targetRef.SetActive(true);

            yield return StartCoroutine(DisplayBaseSelect(target));

            // Showアニメーション初期化
            Tweener show = CommonUIManager.Instance_.ShowAnimation(currentStatus, targetStatus);

            // ShowAnimation above still received the status captured for the display that was
            // left.
            yield return StartCoroutine(OnActivateComplete(targetRef));

            // Showアニメーションが終わるのを待つ
            if (show != null && show.IsPlaying())
            {
                yield return show.WaitForCompletion();
            }

            // 遷移終了時の処理
            OnTransitionEnd(target);
            yield return StartCoroutine(targetRef.OnTransitionEnd());

            callback();
        }

        public void FadeTransitionDisplay(Displays targetDisplay)
        {
            // Black fade with no slide tween and no callback.
            FadeTransitionDisplay(targetDisplay, Color.black);
        }

        /// <summary>
        /// シーン遷移処理
        /// </summary>
        /// <param name='targetDisplay'>
        /// 遷移先ディスプレイ
        /// </param>
        /// <param name='color'>
        /// フェード色
        /// </param>
        /// <param name='callBack'>
        /// 完了時に実行するアクション
        /// </param>
        public void FadeTransitionDisplay(Displays targetDisplay, Color color, bool isSlideAnimation = false, Action callBack = null)
        {
            if (IsTransition_)
            {
                return;
            }

            if (runTransCoroutine_ != null)
            {
                return;
            }

            // トランジション開始時はコモン処理のUIを画面全体に広げる
            CommonUIManager.Instance_.Panel_.cachedGameObject.SetActive(true);
            CommonUIManager.Instance_.Menu_.PlayMenuAnimation(true);

            // IsSameDisplayTransition allows one fade to the current display. The flag is consumed
            // here, so the next request needs it set again.
            if (IsSameDisplayTransition == false)
            {
                if (CurrentDisplay_ == targetDisplay)
                {
                    return;
                }
            }
            else
            {
                IsSameDisplayTransition = false;
            }

            // Like the slide path, the veto and start work use the requested target before
            // CommndeerTransition may replace it.
            if (!OnTransitionStart(CurrentDisplay_, targetDisplay))
            {
                return;
            }

            Dbg.Info("FadeTransitionDisplay. current:" +
                        CurrentDisplay_ + ", target:" + targetDisplay, null);

            // CommodeerTranstion
            targetDisplay = GameManangerTransitionCommndeer.CommndeerTransition(CurrentDisplay_, targetDisplay);

            CommonUIManager.Instance_.Modal_.Activate();
            IsTransition_ = true;

            if (IsSameScene(CurrentDisplay_, targetDisplay))
            {
                runTransCoroutine_ = FadeTransitionSameSceneDisplay(
                    CurrentDisplay_,
                    targetDisplay,
                    color,
                    isSlideAnimation,
                    () =>
                    {
                        CommonUIManager.Instance_.Modal_.Deactivate();
                        if (callBack != null)
                        {
                            callBack();
                        }
                        IsTransition_ = false;
                        runTransCoroutine_ = null;
                    }
                );
            }
            else
            {
                runTransCoroutine_ = FadeTransitionDiffSceneDisplay(
                    CurrentDisplay_,
                    targetDisplay,
                    color,
                    isSlideAnimation,
                    () =>
                    {
                        CommonUIManager.Instance_.Modal_.Deactivate();
                        if (callBack != null)
                        {
                            callBack();
                        }
                        IsTransition_ = false;
                        runTransCoroutine_ = null;
                    }
                );
            }
            StartCoroutine(runTransCoroutine_);
        }

        IEnumerator FadeTransitionSameSceneDisplay(
            Displays current,
            Displays target,
            Color color,
            bool isSlideAnimation,
            Action callback
        )
        {
            // 画面遷移関連の初期化
            DisplayBase currentRef = DisplayRefDic_[current];
            DisplayBase targetRef = DisplayRefDic_[target];
            DisplayStatus currentStatus = DisplayStatusDic_[current];
            DisplayStatus targetStatus = DisplayStatusDic_[target];

            // アニメーション初期化
            Tween fadeOut = CommonUIManager.Instance_.Curtain_.FadeOutAnimation(color);
            // The curtain fade-out starts at once. With isSlideAnimation the slide hide tween runs
            // alongside it; otherwise the common UI is hidden instantly.
            Tween hide = null;
            if (isSlideAnimation)
            {
                hide = CommonUIManager.Instance_.HideAnimation(currentStatus, targetStatus);
            }
            else
            {
                CommonUIManager.Instance_.Hide();
            }

            // シーン終了時の処理
            yield return StartCoroutine(OnDeactivateStart(currentRef));

            // Menu動作完了待ち
            yield return StartCoroutine(CommonUIManager.Instance_.Menu_.WaitUntilEndAnimation());

            // フェードアウトが終わるのを待つ
            yield return fadeOut.WaitForCompletion();
            // Hideアニメーションが終わるのを待つ
            if (hide != null && hide.IsPlaying())
            {
                yield return hide.WaitForCompletion();
            }
            // The display is switched off only after the fade-out and any hide tween have
            // completed, so the change happens behind the curtain.
            currentRef.SetActive(false);

            // 吹き出しを閉じる
            CommonUIManager.Instance_.Marquee_.setActivate(false);
            EventManager2.Instance.SecondMarquee_ = null;

            // アバターを閉じる
            CommonUIManager.Instance_.Avatar_.Hide();

            yield return StartCoroutine(OnDeactivateComplete(currentRef));
            currentRef.OnDeactivateCompleteAfter();

            // EventScript再生
            yield return StartCoroutine(
                                OnEventScriptCoroutine(target)
            );

            MainSoundManager.Instance_.StopAllVoice();
            targetRef.OnActivateStartBefore();

            // シーン開始時処理
            yield return StartCoroutine(OnActivateStart(targetRef));
            targetRef.SetActive(true);

            // Unlike the slide same-scene path, the target is activated before the selector runs.
            yield return StartCoroutine(DisplayBaseSelect(target));
            // アニメーション初期化
            Tween fadeIn = CommonUIManager.Instance_.Curtain_.FadeInAnimation(color);
            // The fade-in mirrors the fade-out: with isSlideAnimation a show tween plays,
            // otherwise Show applies the target status at once.
            Tween show = null;
            if (isSlideAnimation)
            {
                show = CommonUIManager.Instance_.ShowAnimation(currentStatus, targetStatus);
            }
            else
            {
                // 画面終了時の初期化
                CommonUIManager.Instance_.Show(targetStatus);
            }

            // OnActivateComplete runs while the curtain is lifting; the fade-in and the show tween
            // are awaited afterwards.
            yield return StartCoroutine(OnActivateComplete(targetRef));

            // フェードインが終わるのを待つ
            if (fadeIn != null)
            {
                yield return fadeIn.WaitForCompletion();
            }
            // Showアニメーションが終わるのを待つ
            if (show != null && show.IsPlaying())
            {
                yield return show.WaitForCompletion();
            }

            // 遷移終了時の処理
            OnTransitionEnd(target);
            yield return StartCoroutine(targetRef.OnTransitionEnd());

            callback();
        }

        IEnumerator FadeTransitionDiffSceneDisplay(
            Displays current,
            Displays target,
            Color color,
            bool isSlideAnimation,
            Action callback
        )
        {
            // 画面遷移関連の初期化
            DisplayBase currentRef = DisplayRefDic_[current];
            DisplayStatus currentStatus = DisplayStatusDic_[current];
            DisplayStatus targetStatus = DisplayStatusDic_[target];

            // アニメーション初期化
            Tween fadeOut = CommonUIManager.Instance_.Curtain_.FadeOutAnimation(color);
            Tween hide = null;
            if (isSlideAnimation)
            {
                hide = CommonUIManager.Instance_.HideAnimation(currentStatus, targetStatus);
            }
            else
            {
                CommonUIManager.Instance_.Hide();
            }

            // シーン終了時の処理
            yield return StartCoroutine(OnDeactivateStart(currentRef));

            // フェードアウトが終わるのを待つ
            yield return fadeOut.WaitForCompletion();

            // Menu動作完了待ち
            yield return StartCoroutine(CommonUIManager.Instance_.Menu_.WaitUntilEndAnimation());

            // Hideアニメーションが終わるのを待つ
            if (hide != null && hide.IsPlaying())
            {
                yield return hide.WaitForCompletion();
            }

            // Only for MusicSelectRotate, the stage daily list is requested while the old display
            // is still active, and the coroutine waits for the callback, which also applies
            // SetLessonTimeMusic. If the callback never arrives, this transition never goes past
            // this point.
            if (target == Displays.MusicSelectRotate)
            {
                //　APIコールバック最後まで待たないと　次の　曲データが欠ける　その他データも正常取得出来てない
                bool isApiCallStageDailylist = false;

                ApiManager.Instance.StageDailylist(() => {
                    isApiCallStageDailylist = true;

                    SetLessonTimeMusic();
                });

                while (isApiCallStageDailylist == false)
                {
                    yield return null;
                }
            }

            currentRef.SetActive(false);

            // 吹き出しを閉じる
            CommonUIManager.Instance_.Marquee_.setActivate(false);
            EventManager2.Instance.SecondMarquee_ = null;

            // アバターを閉じる
            CommonUIManager.Instance_.Avatar_.Hide();

            yield return StartCoroutine(OnDeactivateComplete(currentRef));
            currentRef.OnDeactivateCompleteAfter();

            currentRef = null;

            // シーン入れ替え描画
            DestroySceneAndDisplayRef();

            // clear all resource from scene manager ,not DontDestroyOnLoad
            AsyncOperation asyncEmpty = SceneManager.LoadSceneAsync(ScenesNameDic[Scenes.Empty]);
            while (!asyncEmpty.isDone)
            {
                yield return null;
            }
            GC.Collect();

            // ターゲットとなるシーンを指定する
            AsyncOperation asyncNext = SceneManager.LoadSceneAsync(ScenesNameDic[targetStatus.scenes_]);
            while (!asyncNext.isDone)
            {
                yield return null;
            }

            // EventScript再生
            yield return StartCoroutine(
                                OnEventScriptCoroutine(target)
            );

            // Runs after the event script and before the target activates, and reopens the
            // settings dialog when this target is the display saved for it.
            TransitionForceSettingDisplay(target);

            MainSoundManager.Instance_.StopAllVoice();

            // The target is looked up only now, after the new scene has registered its displays.
            DisplayBase targetRef = DisplayRefDic_[target];
            targetRef.OnActivateStartBefore();

            // シーン開始時処理
            yield return StartCoroutine(OnActivateStart(targetRef));
            targetRef.SetActive(true);

            yield return StartCoroutine(DisplayBaseSelect(target));

            // アニメーション初期化
            Tween fadeIn = CommonUIManager.Instance_.Curtain_.FadeInAnimation(color);
            Tween show = null;
            if (isSlideAnimation)
            {
                show = CommonUIManager.Instance_.ShowAnimation(currentStatus, targetStatus);
            }
            else
            {
                // 画面終了時の初期化
                CommonUIManager.Instance_.Show(targetStatus);
            }

            yield return StartCoroutine(OnActivateComplete(targetRef));

            // フェードインが終わるのを待つ
            if (fadeIn != null)
            {
                yield return fadeIn.WaitForCompletion();
            }
            // Showアニメーションが終わるのを待つ
            if (show != null && show.IsPlaying())
            {
                yield return show.WaitForCompletion();
            }

            // 遷移終了時の処理
            OnTransitionEnd(target);
            yield return StartCoroutine(targetRef.OnTransitionEnd());

            callback();
        }

        /// <summary>
        /// シーン遷移処理
        /// </summary>
        /// <param name='target'>
        /// 遷移先ディスプレイ
        /// </param>
        /// <param name='isMaintenance'>
        /// メンテナンスタイトルへの遷移処理か否か
        /// </param>
        /// <param name='callback'>
        /// 完了時に実行するアクション
        /// </param>
        public void LoadSceneDisplay(Displays target, bool isMaintenance, Action callback = null)
        {
            // Runs whatever IsTransition_ holds, unlike the slide and fade entry points; the
            // coroutine's part up to its first yield has already run when the log line is written.
            StartCoroutine(LoadSceneDisplayCoroutine(target, isMaintenance, callback));

            Dbg.Info("LoadSceneDisplay. current:" +
                         CurrentScene_ + ", target:" + target, null);
        }

        IEnumerator LoadSceneDisplayCoroutine(Displays target, bool isMaintenance, Action callback = null)
        {
            // The guards are set here, so slide and fade requests are refused until this load
            // ends.
            IsSameDisplayTransition = false;
            IsTransition_ = true;
            CommonUIManager.Instance_.Modal_.Activate();

            // A running slide or fade is stopped, so its completion callback never runs; this
            // coroutine clears the guards itself at the end.
            if (runTransCoroutine_ != null)
            {
                StopCoroutine(runTransCoroutine_);  // 通常遷移済なら止めとく
                runTransCoroutine_ = null;
            }

            // メンテンスへの遷移はアニメーションする
            if (isMaintenance)
            {
                // Only a maintenance load fades to black before switching; a normal load switches
                // behind the modal without a fade.
                yield return CommonUIManager.Instance_.Curtain_.FadeOutAnimation(Color.black).WaitForCompletion();
            }

            // The scene is reloaded only when the active scene's name differs from the target's;
            // otherwise the registered DisplayBase objects are kept and reused.
            MainSoundManager.Instance_.StopAllVoice();

            // 画面遷移関連の初期化
            DisplayStatus targetStatus = DisplayStatusDic_[target];

            // ターゲットとなるシーンを指定する
            if (SceneManager.GetActiveScene().name != GetSceneName(targetStatus.scenes_))
            {
                // 全てのシーンのrefを破棄する
                DestroySceneAndDisplayRef();

                // clear all resource from scene manager ,not DontDestroyOnLoad
                AsyncOperation asyncEmpty = SceneManager.LoadSceneAsync(ScenesNameDic[Scenes.Empty]);
                while (!asyncEmpty.isDone)
                {
                    yield return null;
                }
                GC.Collect();

                AsyncOperation asyncNext = SceneManager.LoadSceneAsync(ScenesNameDic[targetStatus.scenes_]);
                while (!asyncNext.isDone)
                {
                    yield return null;
                }
            }

            // シーン表示
            CommonUIManager.Instance_.Hide();
            // When no scene was loaded, the target must already be registered by the current
            // scene.
            DisplayBase targetRef = DisplayRefDic_[target];
            targetRef.OnActivateStartBefore();

            // シーン開始時処理
            yield return StartCoroutine(OnActivateStart(targetRef));
            targetRef.SetActive(true);

            // 画面終了時の初期化
            CommonUIManager.Instance_.Show(targetStatus);

            yield return StartCoroutine(OnActivateComplete(targetRef));

            // This path does not call OnTransitionEnd, so the pending target is cleared here
            // directly.
            tryTransitionDisplay = Displays.None;

            // Episodeはタイトルからなので前回画面とは連結しない
            if (CurrentScene_ != Scenes.PreTitleScene && CurrentScene_ != Scenes.FirstDownload)
            {
                // While CurrentScene_ is PreTitleScene or FirstDownload, as during the startup
                // load, the current display and scene are not updated here; Start's callback sets
                // them itself.
                ChangeSceneSetting(target);
            }

            // メンテナンス演出を行う
            if (isMaintenance)
            {
                // Avatar関連の初期化
                MainSoundManager.Instance_.NotPauseCancelForceStopAll();
                // The maintenance path stops all sound, hides the common UI, marquee and avatar
                // again after activation, then starts a black fade-in that is not awaited.
                CommonUIManager.Instance_.Hide();

                // 吹き出しを閉じる
                CommonUIManager.Instance_.Marquee_.setActivate(false);
                EventManager2.Instance.SecondMarquee_ = null;

                // アバターを閉じる
                CommonUIManager.Instance_.Avatar_.Hide();

                // フェードインする
                CommonUIManager.Instance_.Curtain_.FadeInAnimation(Color.black);
            }

            yield return StartCoroutine(targetRef.OnTransitionEnd());

            // 遷移完了時処理
            if (callback != null)
            {
                callback();
            }
            // The history is emptied after the callback, so it is empty after any direct load,
            // including entries pushed by ChangeSceneSetting above or by the callback; both
            // IsPrevious methods then return false.
            TransitionStackList.Clear();

            // フラグ解除
            CommonUIManager.Instance_.Modal_.Deactivate();
            // The guards are cleared last, after the callback and the modal.
            IsTransition_ = false;
            runTransCoroutine_ = null;
        }

        /// <summary>
        /// シーンと表示参照部を破棄する
        /// </summary>
        void DestroySceneAndDisplayRef()
        {
            // The scene manager goes first, then every display; this runs before each scene swap.
            DestroySceneRef();
            DestroyDisplayRef();
        }

        void DestroySceneRef()
        {
            if (CurrentSceneManagerRef_ == null)
            {
                return;
            }

            // Destroy removes the component at the end of the frame, but the reference is nulled
            // right away, so a second call returns early.
            Destroy(CurrentSceneManagerRef_);
            CurrentSceneManagerRef_ = null;

            // Card voice library data is cleared, with false, whenever a scene manager is torn
            // down.
            CardVoiceLibraryManager.Instance.ClearData(false);
        }

        void DestroyDisplayRef()
        {
            if (DisplayRefDic_ == null)
            {
                return;
            }

            // Only the DisplayBase components are destroyed, not their GameObjects; entries that
            // are already null are skipped.
            foreach (var display in DisplayRefDic_)
            {
                if (display.Value != null)
                {
                    Destroy(display.Value);
                }
            }

            DisplayRefDic_.Clear();
        }

        /// <summary>
        /// 遷移元と遷移先が同じシーン内での遷移か否かを返す
        /// </summary>
        /// <returns><c>true</c> if this instance is same scene the specified comparisonBase comparison; otherwise, <c>false</c>.</returns>
        /// <param name="comparisonBase">Comparison base.(遷移元)</param>
        /// <param name="comparison">Comparison.(遷移先)</param>
        public bool IsSameScene(Displays comparisonBase, Displays comparison)
        {
            // Both displays must be in displayStatusDic_. The result compares their scenes_ only,
            // so any two displays mapped to one scene count as the same scene.
            DisplayStatus status = displayStatusDic_[comparisonBase];

            return status.scenes_ == displayStatusDic_[comparison].scenes_;
        }

        public bool RegistSceneManagerRef(ValdezoSceneManagerBase sceneManagerRef)
        {
            // A null reference is rejected and the current one kept; any other value replaces the
            // current reference without destroying it.
            if (sceneManagerRef == null)
            {
                return false;
            }

            CurrentSceneManagerRef_ = sceneManagerRef;

            return true;
        }

        /// <summary>
        /// DisplayInstanceの登録
        /// 既に同じDisplayがあった場合は失敗
        /// </summary>
        public bool RegistDisplayRef(Displays displays, DisplayBase displayBase)
        {
            // The first registration of a display wins until DestroyDisplayRef clears the
            // dictionary; a second one for the same key returns false and is not stored.
            if (DisplayRefDic_.ContainsKey(displays))
            {
                return false;
            }

            DisplayRefDic_.Add(displays, displayBase);

            return true;
        }

        /// <summary>
        /// シーン名を返す
        /// </summary>
        /// <param name="scenes">Scenes</param>
        public string GetSceneName(Scenes scenes)
        {
            // Unknown scenes, such as Scenes.None, give an empty string, which
            // LoadSceneDisplayCoroutine compares with the active scene name.
            if (!ScenesNameDic.ContainsKey(scenes))
            {
                return string.Empty;
            }

            return ScenesNameDic[scenes];
        }

        private void TransitionForceSettingDisplay(Displays targetDisplay)
        {
            // One-shot: when the target is the display saved in AgoOpenSettingsDisplay_, the saved
            // value is cleared before the settings dialog is reopened with the AfterTapTimingScene
            // process, so the next visit does not reopen it.
            if (targetDisplay == DataManager.SettingsBetweenDisplaysData.AgoOpenSettingsDisplay_)
            {
                DataManager.SettingsBetweenDisplaysData.AgoOpenSettingsDisplay_ = Displays.None;
                CommonUIManager.Instance_.MenuDialogController_.OpenMenuDialog(
                        HomeDialog.HomeDialogDisplay.SettingsTop,
                        null,
                        null,
                        new HomeDialog.SpesialProcessInTargetDisplay[] { HomeDialog.SpesialProcessInTargetDisplay.AfterTapTimingScene }
                );
            }
        }

        #region Initialize
        public IEnumerator InitializeCSVDictionarys(Action endAction)
        {
            // Loaders run strictly one after another: each is started, the coroutine polls once
            // per frame for the flag set by its callback, and the flag is reset before the next
            // loader. A loader whose callback never runs stops the chain there, and endAction is
            // called only after the last one.
            bool isEndCSVLoading = false;

            // StoryMotionContiner is initialized before its dictionary load; the costume skill
            // loader below is handled the same way.
            StoryMotionContiner.Instance.Initialize();
            StoryMotionContiner.Instance.LoadStroyMotionDictionary(() => { isEndCSVLoading = true; });
            while (!isEndCSVLoading) { yield return null; }

            isEndCSVLoading = false;
            ModelColiderInfomations.Instance.Initialize(() => { isEndCSVLoading = true; });
            while (!isEndCSVLoading) { yield return null; }

            isEndCSVLoading = false;
            AvatarModelInfomations.Instance.LoadAvatarIdModelInfomationList(() => { isEndCSVLoading = true; });
            while (!isEndCSVLoading) { yield return null; }

            isEndCSVLoading = false;
            OutGameCameraInfomationContiner.Instance.LoadOutGameCameraInfomations(() => { isEndCSVLoading = true; });
            while (!isEndCSVLoading) { yield return null; }

            isEndCSVLoading = false;
            CostumeSkillAssetBundleInfomationLoader.Instance.Initialize();
            CostumeSkillAssetBundleInfomationLoader.Instance.LoadCostumeSkillFacialInfomation(() => { isEndCSVLoading = true; });
            while (!isEndCSVLoading) { yield return null; }

            isEndCSVLoading = false;
            DofDisableBloomEableInfomation.Instance_.LoadDofDisableInfomation(() => { isEndCSVLoading = true; });
            while (!isEndCSVLoading) { yield return null; }

            // These two loaders are coroutines and are awaited directly rather than through the
            // flag.
            yield return StartCoroutine(InGameInfomationContiner.Instance.LoadInGameInfomation());

            yield return StartCoroutine(CsvFile.Instance.LoadCpkCsv());

            // The sound dictionary uses its own flag; isEndCSVLoading is reset again before the
            // next CSV loader.
            bool isEndSoudDictionaryCreate = false;
            SoundDictionary.SoundResourceDictionary.Instance_.DictionaryCreate(() => { isEndSoudDictionaryCreate = true; });
            while (!isEndSoudDictionaryCreate) { yield return null; }

            isEndCSVLoading = false;
            DressUpAfterStageInfo.Instance_.LoadDressUpAfterStageInfo(() => { isEndCSVLoading = true; });
            while (!isEndCSVLoading) { yield return null; }

            isEndCSVLoading = false;
            LimitAngleInfomation.Instance_.LoadDressUpAfterAngleLimit(() => { isEndCSVLoading = true; });
            while (!isEndCSVLoading) { yield return null; }


            isEndCSVLoading = false;
            InGameExtraEffectInfomationGetter.Instance.LoadExtraEffectInfo(() => { isEndCSVLoading = true; });
            while (!isEndCSVLoading) { yield return null; }

            if (endAction != null)
            {
                endAction();
            }
        }
        #endregion
        /// <summary>
        /// Checks only the first entry of LessonTimeList against the game time; a null or empty
        /// list means no lesson time. The bounds are exclusive: for a window from 10:00 to 11:00, a
        /// game time of exactly 10:00 or 11:00 returns false and 10:30 returns true.
        /// </summary>
        private bool IsNowLessonTime(){
            if(DataManager.ResponseStageDailylist.LessonTimeList == null){ return false; }
            if(DataManager.ResponseStageDailylist.LessonTimeList.Count == 0){ return false; }
            int lessonTimeIndex = 0;
            LessonTimeInfo lessonTimeData = DataManager.ResponseStageDailylist.LessonTimeList[lessonTimeIndex];
            DateTime startTime = TimeUtility.GetUnixTimeToDateTime( lessonTimeData.StartTime );
            DateTime endTime = TimeUtility.GetUnixTimeToDateTime( lessonTimeData.EndTime );
            DateTime presentTime = DataManager.Instance.GetGameTime();
            if( startTime < presentTime && presentTime < endTime ){
                return true;
            }else{
                return false;
            }
        }

        /// <summary>
        /// Called from the stage daily list callback in FadeTransitionDiffSceneDisplay. With lesson
        /// time on and isLessonTimeMusic set, the set from GetMaximumLessonTimeMusicSet is
        /// preselected. Its difficulty is MASTER when the first master music entry with the same id
        /// has Difficulty_reward_set_type 2, and 0 otherwise, including when no entry matches.
        /// isLessonTimeMusic is reset in every case, so each request applies to one music-select
        /// entry.
        /// </summary>
        private void SetLessonTimeMusic(){
            //レッスンタイム判定中且つレッスンタイム必要専用楽曲へ移動する時
            if( IsNowLessonTime() && isLessonTimeMusic == true ){
                MusicSet musicSet = FindData.GetMaximumLessonTimeMusicSet();
                if( musicSet != null ){
                    int difficulty = 0;
                    foreach(var mML in DataManager.MasterData.MasterMusic){
                        if(mML.Music_id == musicSet.music_id){
                            //マスタ上、指定の楽曲は選択難易度を変更出来る特殊楽曲でしたらば
                            if( mML.Difficulty_reward_set_type == 2 ){
                                difficulty = (int)Difficulty.MASTER;
                            }
                            break;
                        }
                    }
                    MusicSelectScene.SetSelectedMusic(musicSet.music_id, difficulty, (PlayType)musicSet.type, true);
                }
            }
            isLessonTimeMusic = false;
        }

    }
}
