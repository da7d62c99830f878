/*
 * Runs a debug viewer for a character model, driven by combo boxes, buttons, a slider and a camera
 * that orbits the model. Awake adds and initializes the asset-bundle loader components, and the
 * Start coroutine then runs one chain: it fills the lists from CSV, master and player data,
 * downloads and loads the model, loads the facial controller and story motions, and builds
 * override controllers. Each selection writes an id into debugTuple_, and player items also write
 * into userTuple_; the selection then starts ReLoadCostumeObj, which rebuilds the model from those
 * ids. Update moves the camera from stick input and copies the body animator's layer 1 time into
 * the slider. The static costume ids and skill flags set here are read by RequestAvatarChange and
 * the static skill getters.
 */
namespace Valdezo.Scene._3DModelDebug
{
    using Valdezo;
    using Valdezo.Data;
    using Valdezo.Debug;
    using Valdezo.Parts;
    using Valdezo.Scene.DanceScene;
    using Valdezo.Scene.DanceScene.StageObject;
    using ModelAssetBundleLoader;
    using ModelAssetBundleLoader.AssetBundleLoader;
    using ModelAssetBundleLoader.AssetBundleLoader.StoryMotion;
    using ModelAssetBundleLoader.InGame;
    using ModelAssetBundleLoader.InGame.InGameCameraLoader;
    using ModelAssetBundleLoader.InGame.InGameFacialLoader;
    using ModelAssetBundleLoader.OutGame;
    using ModelAssetBundleLoader.OutGame.OutGameSRMotion;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using UniLinq;
    using UnityEngine;
    using UnitySampleAssets.CrossPlatformInput;
    using Utility;
    using AvatarModelInfomations = Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarModelInfomations;

    public class ModelParent : MonoBehaviour
    {
        /// <summary>
        /// Copied from debugTuple_ on each ReLoadCostumeObj. It is static so that
        /// GetLeftSkillCotumeId and GetRightSkillCostumeID can read the ids without an instance; it
        /// stays 0 until the first reload.
        /// </summary>
        public static int MasterHeadCostumeId_;

        public static int MasterBodyCostumeId_;

        public static int MasterShoeCostumeId_;

        public static int MasterAvatarId_;

        /// <summary>
        /// Flipped by OnChangeUsePlayerHeadCostumeSkill. RequestAvatarChange and the static skill
        /// getters read it to decide which part fills the left skill slot and which the right.
        /// </summary>
        public static bool IsPlayerHeadCostumeUseSkill_;

        public static bool IsPlayerBodyCostumeUseSkill_;

        public static bool IsPlayerShoeCostumeUseSkill_;

        /// <summary>
        /// The point the camera aims at and orbits around. Awake sets it to (0, 0.5, 0), the right
        /// stick moves it, and ReLoadCostumeObj moves it to the model's spine1 bone.
        /// </summary>
        public Vector3 lookAtPosition_ = new Vector3(0.0f, 2f, 0.0f);

        public Vector3 cameraWorldUp_ = Vector3.up;

        /// <summary>
        /// The angle, in degrees, by which world up is turned about the camera's forward axis each
        /// frame. PressCameraRotate switches it between 0 and 270.
        /// </summary>
        public float cameraUpRotation_ = 90f;

        public Transform cameraTransform_;

        private bool isPressedClose_;

        private bool isPressedAwway_;

        private OutGameFacialLoader outGameFacialLoader_;

        private StroyMotionLoader storyMotionLoader_;

        private BGLoader bgLoader_;

        /// <summary>
        /// Asset bundle entries for the story motions, read from StoryMotionContiner. Start
        /// downloads all of them before it builds the emotion and motion combos.
        /// </summary>
        public BaseAssetBundleStruct[] motionArray_;

        /// <summary>
        /// Taken from the loaded model's script setter after every load. Layer 1 of this animator
        /// drives the slider, the time text and the screenshot CSV.
        /// </summary>
        public Animator bodyAnimator_;

        public Animator shoeAnimator_;

        public Animator headAnimator_;

        public Animator facialAnimator_;

        /// <summary>
        /// Added to the facial animator's object with isStopUpdate_ set. Update advances it every
        /// frame while it exists, and LoadSRMotion clears the flag.
        /// </summary>
        public DanceStageObject danceStageObject_;

        private OutGameCharacterModelObjectLoader loader_;

        private StoryAnimationControllerLoader stroyAnimationControllerLoader_;

        private InGameCharacterModelLoader modelLoader_;

        private DanceMotionLoader danceMotionLoader_;

        private InGameMainCameraMotionLoader inGmaeMainCameraLoader_;

        private FacialLoader facialLoader_;

        private OutGameSRMotionLoader outGameSRMotionLoader_;

        private Dictionary<int, InGameInfomationContiner.InGameMusicInfomation>.Enumerator currentEnumerator_;

        /// <summary>
        /// Distance of the camera from lookAtPosition_. PressCloseButton keeps it at 1 or more;
        /// PressAwayButton has no upper bound.
        /// </summary>
        private float radious_ = 2.5f;

        /// <summary>
        /// Azimuth in radians around the y axis. Update keeps it within 0 to 2π, and it starts at
        /// π/2.
        /// </summary>
        private float thita_ = 1.570796f;

        /// <summary>
        /// Polar angle in radians, measured from the +y axis. The starting value π/2 puts the
        /// camera level with the look-at point.
        /// </summary>
        private float phi_ = 1.570796f;

        /// <summary>
        /// Motion ids taken from column 0 of the story motion CSV, one for each motion combo item
        /// after the placeholder. Its Count is the highest combo index the previous and next
        /// buttons reach.
        /// </summary>
        private List<int> motionIndexList_ = new List<int>();

        private int currentDanceMotionIndex_ = 1;

        /// <summary>
        /// The information dictionary's keys, in the order the BG combo items were added.
        /// </summary>
        private List<int> bgKeyList_ = new List<int>();

        /// <summary>
        /// One override controller for each group of story clips. A group holds as many clips as
        /// the base story controller has clips; StartStoryMotion picks the group as index / that
        /// count.
        /// </summary>
        public List<AnimatorOverrideController> overrideAnimatorControllerList_ = new List<AnimatorOverrideController>();

        /// <summary>
        /// The clip pairs behind each entry of overrideAnimatorControllerList_, at the same index,
        /// searched by StartStoryMotion to find the clip it plays.
        /// </summary>
        private List<List<AnimationClipPair>> overrideAnimationPairList_ = new List<List<AnimationClipPair>>();

        private List<ModelInfo> headModelInfoList_ = new List<ModelInfo>();

        private List<ComboBoxItem> headComboBoxItemList_ = new List<ComboBoxItem>();

        private List<ModelInfo> bodyModelInfoList_ = new List<ModelInfo>();

        private List<ComboBoxItem> bodyComboBoxItemList_ = new List<ComboBoxItem>();

        private List<ModelInfo> shoeModelInfoList_ = new List<ModelInfo>();

        private List<ComboBoxItem> shoeComboBoxItemList_ = new List<ComboBoxItem>();

        private List<ComboBoxItem> avatarComboBoxItemList_ = new List<ComboBoxItem>();

        private List<string> avatarNameList_ = new List<string>();

        private List<ComboBoxItem> motionComboBoxItemList_ = new List<ComboBoxItem>();

        private List<ComboBoxItem> emotionComboBoxItemList_ = new List<ComboBoxItem>();

        private List<ComboBoxItem> danceComboBoxItemList_ = new List<ComboBoxItem>();

        private List<InGameInfomationContiner.InGameMusicInfomation> musicInfoList_ = new List<InGameInfomationContiner.InGameMusicInfomation>();

        [SerializeField]
        private ComboBox headComboBox_;

        [SerializeField]
        private ComboBox bodyComboBox_;

        [SerializeField]
        private ComboBox shoeComboBox_;

        [SerializeField]
        private ComboBox motionComboBox_;

        [SerializeField]
        private ComboBox emotionComboBox_;

        [SerializeField]
        private ComboBox avatarComboBox_;

        [SerializeField]
        private ComboBox danceMotionComboBox_;

        [SerializeField]
        private ComboBox bgComboBox_;

        [SerializeField]
        private UnityEngine.UI.Slider slider_;

        [SerializeField]
        private UnityEngine.UI.InputField inputField_;

        [SerializeField]
        private UnityEngine.UI.Text textField_;

        [SerializeField]
        private ComboBox playerCostumeHeadComboBox_;

        [SerializeField]
        private ComboBox playerCostumeBodyComboBox_;

        [SerializeField]
        private ComboBox playerCostumeShoeComboBox_;

        /// <summary>
        /// Set by the story motion dictionary's load callback; Start polls it each frame.
        /// </summary>
        private bool isStoryCSVLoad_;

        /// <summary>
        /// Master ids of the avatar and its three costumes to load. Each selection changes one
        /// field and reloads the model from the whole tuple.
        /// </summary>
        private LoadModelIdTuple debugTuple_;

        /// <summary>
        /// The player's own avatar and costume ids as strings, which RequestAvatarChange sends. An
        /// empty string marks the uniform for that part.
        /// </summary>
        private DebugPlayerModelTuple userTuple_;

        [SerializeField]
        private ComboBox playerAvatarComboBox_;

        private List<ComboBoxItem> playerCostumeHeadComboBoxItemList_ = new List<ComboBoxItem>();

        private List<ComboBoxItem> playerCostumeBodyComboBoxItemList_ = new List<ComboBoxItem>();

        private List<ComboBoxItem> playerCostumeShoeComboBoxItemList_ = new List<ComboBoxItem>();

        private List<ComboBoxItem> playerAvatarComboBoxItemList_ = new List<ComboBoxItem>();

        private AnimationClip currentAnimationClip_;

        private readonly string ScreenShotSaveDirectoryName_ = "DebugScreenShot";

        /// <summary>
        /// True while the slider is dragged or a typed value is being applied. Update stops
        /// rewriting the slider then, and OnSliderValueChange seeks the animators only in that
        /// state.
        /// </summary>
        private bool isSliderPressed_;

        private bool isAnimationStop_;

        [SerializeField]
        private UILabel comboBoxVisibleLabel_;

        private bool comboBoxVisible_ = true;

        /// <summary>
        /// The clip pair of the story motion now playing. It is null until StartStoryMotion finds a
        /// match, and the screenshot CSV is written only when it is set.
        /// </summary>
        private AnimationClipPair playAnimationClipPair_;

        /// <summary>
        /// Set by StartStoryMotion. Until the slider reaches sliderEnbleValue_ (0.1), changes to
        /// the slider only test this flag and touch neither the text nor the animators.
        /// </summary>
        private bool isAffectSliderEnbleValue_;

        private float sliderEnbleValue_ = 0.1f;

        /// <summary>
        /// Set by the OnValueChanged toggle and passed to bgLoader_ when a stage is loaded.
        /// </summary>
        private Difficulty difType_;

        /// <summary>
        /// Set by the AvatarSetcostume callback, which RequestAvatarChange waits for.
        /// </summary>
        private bool isEndHttp_;

        /// <summary>
        /// The entry behind one combo item: its display name, its master costume or avatar id, its
        /// rarity for CSV rows, and for player-owned entries the player's own id string.
        /// </summary>
        public struct ModelInfo
        {
            public string name_;

            public CostumeStatus.Rarity rarity_;

            public int id_;

            public string userId_;
        }

        /// <summary>
        /// Player-owned ids kept as strings, in the form RequestAvatarChange sends them to the
        /// server.
        /// </summary>
        public struct DebugPlayerModelTuple
        {
            public string avatarId_;

            public string headId_;

            public string bodyId_;

            public string shoeId_;
        }

        /// <summary>
        /// Adds each in-game loader component to this object only when its field is null. It
        /// initializes every loader with the same callback on every call, so a repeat call reuses
        /// the components and only re-initializes them.
        /// </summary>
        private void InitializeLoader(Action<string, AssetBundleLoadError> action)
        {
            var parent = gameObject;

            if (danceMotionLoader_ == null)
            {
                danceMotionLoader_ = parent.AddComponent<DanceMotionLoader>();
            }

            danceMotionLoader_.Initialize(action, null);

            if (inGmaeMainCameraLoader_ == null)
            {
                inGmaeMainCameraLoader_ = parent.AddComponent<InGameMainCameraMotionLoader>();
            }

            inGmaeMainCameraLoader_.Initialize(action, null);

            if (facialLoader_ == null)
            {
                facialLoader_ = parent.AddComponent<FacialLoader>();
            }

            facialLoader_.Initialize(action, null);

            if (bgLoader_ == null)
            {
                bgLoader_ = parent.AddComponent<BGLoader>();
            }

            bgLoader_.Initialize(action, null);

            if (modelLoader_ == null)
            {
                modelLoader_ = parent.AddComponent<InGameCharacterModelLoader>();
            }

            modelLoader_.Initialize(action, null);

            if (outGameSRMotionLoader_ == null)
            {
                outGameSRMotionLoader_ = parent.AddComponent<OutGameSRMotionLoader>();
            }

            outGameSRMotionLoader_.Initialize(action, null);
        }

        void Awake()
        {
            //かならず存在するアバターIdを保持
            debugTuple_.masterAvatarId_ = DataManager.PlayerData.AvatarId;
            // An avatar id of 0 or less means no avatar is equipped, so the first owned avatar is
            // used instead. AvatarList must then hold at least one entry.
            if (debugTuple_.masterAvatarId_ <= 0)
            {
                debugTuple_ = LoadModelIdTuple.CreateLoadModelInfoTuple(DataManager.PlayerData.AvatarList[0].AvatarInfo.PlayerAvatarId, null);
                userTuple_.avatarId_ = DataManager.PlayerData.AvatarList[0].AvatarInfo.PlayerAvatarId;
            }
            else
            {
                debugTuple_ = LoadModelIdTuple.CreateLoadModelInfoTuple(DataManager.PlayerData.PlayerAvatarId, null);
                userTuple_.avatarId_ = DataManager.PlayerData.PlayerAvatarId;
            }

            // アニメーションコントローラー
            stroyAnimationControllerLoader_ = GetComponent<StoryAnimationControllerLoader>();
            // Reuses a controller loader already on this object and adds one only when none is
            // found.
            if (stroyAnimationControllerLoader_ == null) stroyAnimationControllerLoader_ = gameObject.AddComponent<StoryAnimationControllerLoader>();

            //カメラ画内位置の初期設定
            lookAtPosition_ = new Vector3(0, 0.5f, 0);
            // Aims the camera before anything is loaded; from then on Update re-aims it every
            // frame.
            cameraTransform_.LookAt(lookAtPosition_);

            //ロード
            if (loader_ == null) loader_ = gameObject.AddComponent<OutGameCharacterModelObjectLoader>();
            loader_.Initialize(null, null);

            //表情
            if (outGameFacialLoader_ == null) outGameFacialLoader_ = gameObject.AddComponent<OutGameFacialLoader>();
            outGameFacialLoader_.Initialize(null, null);

            //InGameモデルLoaderとダンスモーションLoaderの初期化
            InitializeLoader(null);


            //sliderの値が変わると、アニメーターの自動更新を行わない
            slider_.onValueChanged.AddListener(OnSliderValueChange);
        }

        /// <summary>
        /// Loads everything in a fixed order: the BG list, the costume and player lists, the music
        /// list and dance combo, the model download and load, the facial controller, the combo
        /// items, the story CSV and motion bundles, and finally the emotion and motion combos. Each
        /// step waits for the one before, because later steps read animators and loader results
        /// that the earlier steps fill in.
        /// </summary>
        private IEnumerator Start()
        {
            //BG情報の取得
            yield return StartCoroutine(InGameInfomationContiner.Instance.LoadInGameInfomation());
            // SetBGCombBox walks the information dictionary, so it must run after
            // LoadInGameInfomation has filled it.
            SetBGCombBox();
            //head, body, shoeのオブジェクトを作る
            var columns = Singleton<CsvFile>.Instance.GetMotionClomuns();   //motion.csv情報からmodelを取得
            CreateLists(columns, DataManager.MasterData.MasterCostume);     //costume.csv情報からmodelを取得
            CreatePlayerDataCoboBox();
            CreatePlayerAvatarComboBox();


            yield return StartCoroutine(InGameInfomationContiner.Instance.LoadInGameInfomation());      //musicInfomationの初期化
            var musicIdCount = InGameInfomationContiner.Instance.GetMusicInfomationCount();

            danceComboBoxItemList_ = new List<ComboBoxItem>();

            // Starts at music index 1, so index 0 is never listed. Only entries that have a dance
            // object name become combo items.
            for (int musicIndex = 1; musicIndex < musicIdCount; musicIndex++)
            {
                var info = InGameInfomationContiner.Instance.GetMusicInfomation(musicIndex);   //CSV情報はそのまま

                //ダンスモーションを持つ情報だけ２回目を実行する
                if (string.IsNullOrEmpty(info.danceGameObjectName_))
                {
                    continue;
                }
                musicInfoList_.Add(info);

                ComboBoxItem temp = new ComboBoxItem(info.assetName_);
                danceComboBoxItemList_.Add(temp);
            }

            danceMotionComboBox_.AddItems(danceComboBoxItemList_.ToArray());

            // Turns a combo index into a music index by adding 1, and 1 more from 3 upward, so
            // music index 3 is skipped. For example combo 0 → 1, 1 → 2, 2 → 4, 3 → 5.
            danceMotionComboBox_.OnSelectionChanged += (int danceIndex) =>
            {
                //Danceモーションは3以外を使用する
                danceIndex++;
                currentDanceMotionIndex_ = danceIndex;
                if (currentDanceMotionIndex_ >= 3)
                {
                    currentDanceMotionIndex_++;
                    danceIndex++;
                }
                StartCoroutine(LoadDanceMotion(danceIndex));

            };


            //ここから、ロード
            var avatarInfomation = AvatarModelInfomations.Instance.GetCharacterModelInfomation(debugTuple_.masterAvatarId_);

            //モデル
            yield return StartCoroutine(loader_.SetModelLoadPathList(debugTuple_, avatarInfomation));
            // Download reports completion only through its callback. The callback sets this flag,
            // and the loop below polls it once a frame.
            bool isCheackEnd = false;
            Singleton<AssetDownloadManager>.Instance.Download(
              () => { isCheackEnd = true; },
              DownloadShow.Minimal,
              DownloadType.Asset,
              false,
              default(DownloadGage),
              loader_.GetPathList().ConvertAll(AssetBundleURLConst.Instatnce.GetAssetBundleUrlPart).ToArray());

            while (!isCheackEnd)
            {
                yield return null;
            }

            // LoadModelObject is started without a yield. The two loops below wait for the
            // loader's isReady_ and then the script setter's IsReady before the setter's animators
            // are read.
            StartCoroutine(loader_.LoadModelObject(debugTuple_, gameObject));

            while (!loader_.isReady_)
            {
                yield return null;
            }

            while (!loader_.scriptSetter_.IsReady)
            {
                yield return null;
            }

            // 候補表示用
            CreateAvatarComboBoxList();     //アバタ候補リストを最優先で構築
            // The avatar items come from the avatar model information dictionary. Each one changes
            // only the master avatar id.
            avatarComboBox_.AddItems(avatarComboBoxItemList_.ToArray());

            //表情
            yield return StartCoroutine(outGameFacialLoader_.LoadOutGameFacial(AvatarModelInfomations.Instance.GetCharacterModelInfomation(debugTuple_.masterAvatarId_)));

            var facialController = outGameFacialLoader_.resultFacialController_;

            facialAnimator_ = loader_.scriptSetter_.headCharacterModelInfoSetter_.facialAnimator_;
            // The stage object goes on the facial animator's object, with isStopUpdate_ set until
            // LoadSRMotion clears it.
            danceStageObject_ = facialAnimator_.gameObject.AddComponent<DanceStageObject>();
            danceStageObject_.isStopUpdate_ = true;
            facialAnimator_.runtimeAnimatorController = facialController;


            //animatorゲット
            bodyAnimator_ = loader_.scriptSetter_.bodyInfoSetter_.targetAnimator_;
            // These animators are replaced on every reload, so they are read again in
            // ReLoadCostumeObj.
            headAnimator_ = loader_.scriptSetter_.headCharacterModelInfoSetter_.targetAnimator_;
            shoeAnimator_ = loader_.scriptSetter_.shoeInfoSetter_.targetAnimator_;

            // 以降は候補リストを作る
            headComboBox_.AddItems(headComboBoxItemList_.ToArray());
            bodyComboBox_.AddItems(bodyComboBoxItemList_.ToArray());
            shoeComboBox_.AddItems(shoeComboBoxItemList_.ToArray());
            playerCostumeHeadComboBox_.AddItems(playerCostumeHeadComboBoxItemList_.ToArray());
            playerCostumeBodyComboBox_.AddItems(playerCostumeBodyComboBoxItemList_.ToArray());
            playerCostumeShoeComboBox_.AddItems(playerCostumeShoeComboBoxItemList_.ToArray());
            playerAvatarComboBox_.AddItems(playerAvatarComboBoxItemList_.ToArray());

            // Loading the story dictionary is callback-based. Its bundle paths are needed before the
            // download below.
            StoryMotionContiner.Instance.LoadStroyMotionDictionary(() => { isStoryCSVLoad_ = true; });
            while (!isStoryCSVLoad_)
            {
                yield return null;
            }

            // Read only after the callback flag is set, because the array comes from the
            // dictionary that was just loaded.
            motionArray_ = StoryMotionContiner.Instance.GetAssetBundleStructArray();
            var urlList = motionArray_.Select(x => AssetBundleURLConst.Instatnce.GetAssetBundleUrlPart(x.urlPart_)).ToArray();


            isCheackEnd = false;
            Singleton<AssetDownloadManager>.Instance.Download(
               () => { isCheackEnd = true; },
               DownloadShow.Minimal,
               DownloadType.Asset,
               false,
               default(DownloadGage),
               urlList);

            while (!isCheackEnd)
            {
                yield return null;
            }

            // The base story controller must be loaded before SetMotionComboBox, whose override
            // controllers are built on top of it and split into groups by its clip count.
            SetEmotionComboBox();
            stroyAnimationControllerLoader_.Initialize(null, null);
            yield return StartCoroutine(stroyAnimationControllerLoader_.LoadStoryAnimatorController());
            yield return StartCoroutine(SetMotionComboBox());
        }

        private void CreateAvatarComboBoxList()
        {
            // Adds one item for each avatar model entry. Selecting it changes only debugTuple_,
            // not userTuple_, so it does not change what RequestAvatarChange sends.
            var enumerator = AvatarModelInfomations.Instance.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ModelInfo temp = new ModelInfo();
                temp.id_ = enumerator.Current.Value.avatarId_;
                temp.name_ = enumerator.Current.Value.avatarAssetName_;
                var comboBoxItem = new ComboBoxItem(temp.name_);
                var avatarName = comboBoxItem.Caption;
                // temp is a new local on each pass of the loop, so each handler keeps its own id.
                comboBoxItem.OnSelect += () => {
                    this.debugTuple_.masterAvatarId_ = temp.id_;
                    StartCoroutine(ReLoadCostumeObj());
                };
                this.avatarNameList_.Add(avatarName);
                this.avatarComboBoxItemList_.Add(comboBoxItem);
            }
        }


        /// <summary>
        /// Loads the dance controller and avatar and the facial controller for one music index. It
        /// gives all three part animators the same controller and avatar and fires their Start
        /// trigger. It then unloads both loaders' bundle containers, after the assets have been
        /// assigned.
        /// </summary>
        private IEnumerator LoadDanceMotion(int index)
        {
            var avatarInfomation = AvatarModelInfomations.Instance.GetCharacterModelInfomation(debugTuple_.masterAvatarId_);
            danceMotionLoader_.SetUrlPath(InGameInfomationContiner.Instance.GetMusicInfomation(index), null, avatarInfomation);
            yield return StartCoroutine(danceMotionLoader_.LoadDanceObject(InGameInfomationContiner.Instance.GetMusicInfomation(index), null, avatarInfomation));
            yield return StartCoroutine(facialLoader_.LoadInGameFacial(InGameInfomationContiner.Instance.GetMusicInfomation(index), AvatarModelInfomations.Instance.GetCharacterModelInfomation(debugTuple_.masterAvatarId_)));  //表情objをロードする
            headAnimator_.runtimeAnimatorController = danceMotionLoader_.resultAnimatorController_;
            headAnimator_.avatar = danceMotionLoader_.resultAvatar_;
            bodyAnimator_.runtimeAnimatorController = danceMotionLoader_.resultAnimatorController_;
            bodyAnimator_.avatar = danceMotionLoader_.resultAvatar_;
            shoeAnimator_.runtimeAnimatorController = danceMotionLoader_.resultAnimatorController_;
            shoeAnimator_.avatar = danceMotionLoader_.resultAvatar_;
            facialAnimator_.runtimeAnimatorController = facialLoader_.resultFacialController_;
            headAnimator_.SetTrigger("Start");
            bodyAnimator_.SetTrigger("Start");
            shoeAnimator_.SetTrigger("Start");

            danceMotionLoader_.UnloadAssetBundleContiner();
            facialLoader_.UnloadAssetBundleContiner();
        }

        // Update is called once per frame
        void Update()
        {
            // Advanced by hand with the frame time, since the object is set up in Start and
            // ReLoadCostumeObj with isStopUpdate_ on.
            if (danceStageObject_ != null)
            {
                danceStageObject_.ExecuteAnimatorParameterUpdate(Time.deltaTime);
            }

            //注視点を移動
            float stickRLookHorizontal = 0;
            // At full tilt the right stick moves the look-at point 0.25 units per second, in the
            // direction opposite to the stick.
            stickRLookHorizontal = CrossPlatformInputManager.GetAxis("stickRLookAtHorizontal");
            lookAtPosition_ -= Vector3.right * stickRLookHorizontal * Time.deltaTime * 0.25f;

            float stickRLookVertical = 0;
            stickRLookVertical = CrossPlatformInputManager.GetAxis("stickRLookAtVertical");
            lookAtPosition_ -= Vector3.up * stickRLookVertical * Time.deltaTime * 0.25f;

            // World up is rebuilt from Vector3.up every frame, then turned cameraUpRotation_
            // degrees about the camera's forward axis. At 270 the view is rolled a quarter turn;
            // at 0 it is upright.
            cameraWorldUp_ = Vector3.up;
            cameraWorldUp_ = Quaternion.AngleAxis(cameraUpRotation_, cameraTransform_.forward) * cameraWorldUp_;
            cameraTransform_.LookAt(lookAtPosition_, cameraWorldUp_);

            //カメラを水平移動
            var stickLMoveHorizontal = CrossPlatformInputManager.GetAxis("stickLMoveHorizontal");
            var addHorizontal = stickLMoveHorizontal * Time.deltaTime;
            // At full tilt the left stick turns thita_ one radian per second. Going below 0 wraps
            // to 2π and going past 2π wraps to 0; for example −0.01 becomes 6.283.
            thita_ += addHorizontal;
            if (addHorizontal < 0f)
            {
                thita_ = thita_ < 0.0f ? 2.0f * Mathf.PI : thita_;
            }
            else
            {
                thita_ = thita_ > 2.0f * Mathf.PI ? 0.0f : thita_;
            }

            // The vertical axis is read into the same variable, added to phi_, and wrapped in the
            // same way.
            stickLMoveHorizontal = CrossPlatformInputManager.GetAxis("stickLMoveVertical");
            var stickLMoveVertical = stickLMoveHorizontal * Time.deltaTime;
            phi_ += stickLMoveVertical;
            if (stickLMoveVertical < 0f)
            {
                phi_ = phi_ < 0.0f ? 2.0f * Mathf.PI : phi_;
            }
            else
            {
                phi_ = phi_ > 2.0f * Mathf.PI ? 0.0f : phi_;
            }

            //カメラを移動させてみる
            var t_x = radious_ * Mathf.Sin(phi_) * Mathf.Cos(thita_) + lookAtPosition_.x;
            var t_y = (radious_ * Mathf.Cos(phi_)) + lookAtPosition_.y;
            var t_z = radious_ * Mathf.Sin(phi_) * Mathf.Sin(thita_) + lookAtPosition_.z;

            // localPosition is set, so the orbit lies in the space of the camera's parent.
            cameraTransform_.localPosition = new Vector3(t_x, t_y, t_z);

            if (bodyAnimator_ != null)
            {
                // Skipped while dragging, so the slider stays where the user left it.
                if (isSliderPressed_ == false)
                {
                    // Layer 1 is the layer story motions are cross-faded on. normalizedTime ×
                    // length gives seconds: 0.5 of a 4 s state shows "2.00 / 4.00 Frame: 60.00F",
                    // the seconds multiplied by 30.
                    var currentAnimationInfo = bodyAnimator_.GetCurrentAnimatorStateInfo(1);

                    slider_.maxValue = currentAnimationInfo.length;
                    slider_.value = currentAnimationInfo.normalizedTime * currentAnimationInfo.length;
                    textField_.text = slider_.value.ToString("F2") + " / " + slider_.maxValue.ToString("F2") + " Frame: " + (slider_.value * 30).ToString("F2") + "F";
                }
            }
        }

        /// <summary>
        /// Saves two PNGs of the camera view under the persistent data path in
        /// DebugScreenShot/&lt;avatar asset name&gt;_&lt;server time&gt;/. When a story motion has
        /// played, it also saves a one-line CSV with the camera, clip and costume data next to
        /// them.
        /// </summary>
        public void PressSaveScreenShotButton()
        {
            //保存用のフォルダがないなら作成
            if (!Directory.Exists(FileUtility.GetPersistentDataPath() + "/" + ScreenShotSaveDirectoryName_))
            {
                Directory.CreateDirectory(FileUtility.GetPersistentDataPath() + "/" + ScreenShotSaveDirectoryName_);
            }

            //保存用のフォルダ名（本当のパス)
            var savePath = new StringBuilder(FileUtility.GetPersistentDataPath() + "/" + ScreenShotSaveDirectoryName_);

            //フォルダ名以下のディレクトリ名
            var avatarInfomation = AvatarModelInfomations.Instance.GetCharacterModelInfomation(debugTuple_.masterAvatarId_);
            var directoryName = avatarInfomation.avatarAssetName_ + "_" + DataManager.PlayerData.ServerTime;

            // If the folder already exists, Time.time is added to its name, so a second capture at
            // the same server time gets its own folder.
            if (Directory.Exists(savePath.ToString() + "/" + directoryName))
            {
                directoryName = directoryName + "_" + Time.time.ToString();
                Directory.CreateDirectory(savePath.ToString() + "/" + directoryName);
            }
            else
            {
                Directory.CreateDirectory(savePath.ToString() + "/" + directoryName);
            }

            // savePath becomes folder/name; SaveUITextureImage adds .png and _RGB.png to it.
            savePath.Append("/");
            savePath.Append(directoryName);
            savePath.Append("/");
            savePath.Append(directoryName);


            SaveUITextureImage(savePath.ToString());

            // The builder is emptied here and reused for the CSV text.
            savePath.Length = 0;
            var stateInfo = bodyAnimator_.GetCurrentAnimatorStateInfo(1);

            // With no story motion played there is no clip name, so the CSV is skipped. The images
            // are already saved by this point.
            if (playAnimationClipPair_ == null) return;

            CreateCSVLine(cameraTransform_.GetComponent<Camera>(), cameraTransform_.up, lookAtPosition_, playAnimationClipPair_.overrideClip.name,
             stateInfo, debugTuple_.masterAvatarId_, debugTuple_.headCostumeMasterId_, debugTuple_.bodyCostumeMasterId_, debugTuple_.shoeCostumeMasterId_, savePath);



            // The CSV is named after the folder, so it shares its base name with the two images.
            var sw = new System.IO.StreamWriter(FileUtility.GetPersistentDataPath() + "/" + ScreenShotSaveDirectoryName_ + "/" +directoryName + "/" + directoryName + ".csv");
            using (sw)
            {
                sw.Write(savePath.ToString());
            }
        }

        /// <summary>
        /// Appends one comma-separated row with no trailing newline, 17 values in all: camera local
        /// position x, y and z; field of view; camera up x, y and z; look-at x, y and z; clip name;
        /// normalized time; state length; then the avatar, head, body and shoe ids.
        /// </summary>
        private void CreateCSVLine(Camera targetCamera, Vector3 cameraUp, Vector3 lookAtPosition, string overrideClipName, AnimatorStateInfo stateInfo,
            int avatarId, int headCostumeId, int bodyCostumeId, int shoeCostumeId, StringBuilder sb)
        {
            sb.Append(targetCamera.transform.localPosition.x);
            sb.Append(",");
            sb.Append(targetCamera.transform.localPosition.y);
            sb.Append(",");
            sb.Append(targetCamera.transform.localPosition.z);
            sb.Append(",");

            sb.Append(targetCamera.fieldOfView);
            sb.Append(",");

            sb.Append(cameraUp.x);
            sb.Append(",");
            sb.Append(cameraUp.y);
            sb.Append(",");
            sb.Append(cameraUp.z);
            sb.Append(",");

            sb.Append(lookAtPosition.x);
            sb.Append(",");
            sb.Append(lookAtPosition.y);
            sb.Append(",");
            sb.Append(lookAtPosition.z);
            sb.Append(",");

            sb.Append(overrideClipName);
            sb.Append(",");
            sb.Append(stateInfo.normalizedTime);
            sb.Append(",");
            sb.Append(stateInfo.length);
            sb.Append(",");

            sb.Append(avatarId);
            sb.Append(",");
            sb.Append(headCostumeId);
            sb.Append(",");
            sb.Append(bodyCostumeId);
            sb.Append(",");
            sb.Append(shoeCostumeId);
        }

        public void PressCameraRotate()
        {
            // Switches between 0 and 270 degrees: 260 or more goes to 0, anything lower goes to
            // 270. From the starting 90 the first press gives 270.
            if (cameraUpRotation_ >= 260)
            {
                cameraUpRotation_ = 0;
            }
            else
            {
                cameraUpRotation_ = 270;
            }
        }

        public void PressChangeComboBox()
        {
            // Hides or shows the eight main combos by scaling their RectTransform to zero or one,
            // so the objects stay active. The player costume and player avatar combos are left as
            // they are.
            comboBoxVisible_ = !comboBoxVisible_;

            if (comboBoxVisible_)
            {
                comboBoxVisibleLabel_.text = "VisibleChange\nComboBox";
                SetComboBoxRectTransformScale(Vector3.one, danceMotionComboBox_);
                SetComboBoxRectTransformScale(Vector3.one, emotionComboBox_);
                SetComboBoxRectTransformScale(Vector3.one, headComboBox_);
                SetComboBoxRectTransformScale(Vector3.one, motionComboBox_);
                SetComboBoxRectTransformScale(Vector3.one, shoeComboBox_);
                SetComboBoxRectTransformScale(Vector3.one, bgComboBox_);
                SetComboBoxRectTransformScale(Vector3.one, bodyComboBox_);
                SetComboBoxRectTransformScale(Vector3.one, avatarComboBox_);
            }
            else
            {
                comboBoxVisibleLabel_.text = "InvisibleChange\nComboBox";
                SetComboBoxRectTransformScale(Vector3.zero, danceMotionComboBox_);
                SetComboBoxRectTransformScale(Vector3.zero, emotionComboBox_);
                SetComboBoxRectTransformScale(Vector3.zero, headComboBox_);
                SetComboBoxRectTransformScale(Vector3.zero, motionComboBox_);
                SetComboBoxRectTransformScale(Vector3.zero, shoeComboBox_);
                SetComboBoxRectTransformScale(Vector3.zero, bgComboBox_);
                SetComboBoxRectTransformScale(Vector3.zero, bodyComboBox_);
                SetComboBoxRectTransformScale(Vector3.zero, avatarComboBox_);

            }
        }


        /// <summary>
        /// Parses the typed seconds and applies them as if the slider had been dragged.
        /// isSliderPressed_ is set around the call so that OnSliderValueChange seeks the animators;
        /// text that does not parse is logged and changes nothing.
        /// </summary>
        public void InputSliderValue()
        {
            try
            {
                slider_.value = float.Parse(inputField_.text);
                isSliderPressed_ = true;
                OnSliderValueChange(slider_.value);
                isSliderPressed_ = false;
            }
            catch (Exception e)
            {
                Log.Exception(e);
            }
        }

        private void SetComboBoxRectTransformScale(Vector3 scale, ComboBox target)
        {
            // A combo with no RectTransform is logged and left unscaled, and the other combos are
            // still handled.
            var rectTransform = target.GetComponent<RectTransform>();
            if (rectTransform == null)
            {
                Log.Error("RectTransform is not");
                return;
            }

            rectTransform.localScale = scale;
        }

        /// <summary>
        /// Steps back one motion. Combo index 0 is the placeholder and plays nothing, and going
        /// below 0 wraps to motionIndexList_.Count, the last motion. Combo index i plays story
        /// motion i − 1, so going from 2 to 1 plays motion 0.
        /// </summary>
        public void PressPreMotion()
        {
            currentMotinoIndex_--;
            currentMotinoIndex_ = currentMotinoIndex_ >= 0 ? currentMotinoIndex_ : motionIndexList_.Count;
            if (currentMotinoIndex_ != 0)
            {
                StartStoryMotion(currentMotinoIndex_ - 1);
            }
            motionComboBox_.SelectedIndex = currentMotinoIndex_;
        }

        public void PressNextMotion()
        {
            currentMotinoIndex_++;
            // Going past the last motion wraps to index 1, the first motion. The combo holds one
            // extra placeholder item at 0, so its last index is motionIndexList_.Count.
            currentMotinoIndex_ = currentMotinoIndex_ <= motionIndexList_.Count ? currentMotinoIndex_ : 1;
            if (currentMotinoIndex_ != 0)
            {
                StartStoryMotion(currentMotinoIndex_ - 1);
            }
            motionComboBox_.SelectedIndex = currentMotinoIndex_;
        }

        public void PressCloseButton()
        {
            // Shrinks the orbit by 10 × deltaTime on each call, with a floor of 1.
            radious_ -= 10 * Time.deltaTime;
            radious_ = radious_ < 1f ? 1f : radious_;
        }

        public void PressAwayButton()
        {
            // Grows the orbit by the same step, with no upper limit.
            radious_ += 10 * Time.deltaTime;
        }

        /// <summary>
        /// Tears down the current model: head, body, shoes, accessories, the loader and any
        /// OutGameCharacterScriptSetter. It then loads the debugTuple_ model with a new loader, the
        /// same way Start does, and reloads the facial controller. Finally it centres the camera on
        /// spine1 and gives the animators the base story controller.
        /// </summary>
        public IEnumerator ReLoadCostumeObj()
        {
            Destroy(loader_.scriptSetter_.headObject_);
            Destroy(loader_.scriptSetter_.bodyObject_);
            Destroy(loader_.scriptSetter_.shoesObject_);

            foreach (var obj in loader_.acceList_)
            {
                Destroy(obj);
            }
            loader_.acceList_.Clear();

            // A new loader component takes the place of the old one, so each load starts from a
            // newly initialized loader.
            Destroy(loader_);
            loader_ = gameObject.AddComponent<OutGameCharacterModelObjectLoader>();
            loader_.Initialize(null, null);
            var scriptSetter = gameObject.GetComponent<OutGameCharacterScriptSetter>();
            if (scriptSetter != null)
            {
                Destroy(scriptSetter);
            }

            var avatarInfomation = AvatarModelInfomations.Instance.GetCharacterModelInfomation(debugTuple_.masterAvatarId_);

            yield return StartCoroutine(loader_.SetModelLoadPathList(debugTuple_, avatarInfomation));

            // The static ids are copied before the download, so the skill getters see the new
            // selection even while the model is still loading.
            MasterHeadCostumeId_ = debugTuple_.headCostumeMasterId_;
            MasterBodyCostumeId_ = debugTuple_.bodyCostumeMasterId_;
            MasterShoeCostumeId_ = debugTuple_.shoeCostumeMasterId_;
            MasterAvatarId_ = debugTuple_.masterAvatarId_;

            bool isCheackEnd = false;
            Singleton<AssetDownloadManager>.Instance.Download(
              () => { isCheackEnd = true; },
              DownloadShow.Minimal,
              DownloadType.Asset,
              false,
              default(DownloadGage),
              loader_.GetPathList().ConvertAll(AssetBundleURLConst.Instatnce.GetAssetBundleUrlPart).ToArray());

            while (!isCheackEnd)
            {
                yield return null;
            }

            StartCoroutine(loader_.LoadModelObject(debugTuple_, gameObject));

            while (!loader_.isReady_)
            {
                yield return null;
            }

            // The previous facial bundle container is unloaded before the facial controller for
            // the chosen avatar is loaded.
            outGameFacialLoader_.UnloadAssetBundleContiner();
            yield return StartCoroutine(outGameFacialLoader_.LoadOutGameFacial(AvatarModelInfomations.Instance.GetCharacterModelInfomation(debugTuple_.masterAvatarId_)));

            while (!loader_.scriptSetter_.IsReady)
            {
                yield return null;
            }

            // Looks for a bone named spine1 under the head model's root. When it is found, the
            // angles go back to π/2, so the camera faces the bone at the same height from
            // radious_.
            var hipsTransform = loader_.scriptSetter_.headCharacterModelInfoSetter_.FindTransform(loader_.scriptSetter_.headCharacterModelInfoSetter_.model_00Transform_, "spine1");

            if (hipsTransform != null)
            {
                lookAtPosition_ = hipsTransform.transform.position;
                thita_ = 1.570796f;
                phi_ = 1.570796f;
            }
            else
            {
                Log.Warning("not found spine1");
            }


            // −1 matches no group, so the next StartStoryMotion always assigns its override
            // controller to the new animators.
            currentOverrideControllerIndex_ = -1;

            //animatorゲット
            bodyAnimator_ = loader_.scriptSetter_.bodyInfoSetter_.targetAnimator_;
            headAnimator_ = loader_.scriptSetter_.headCharacterModelInfoSetter_.targetAnimator_;
            shoeAnimator_ = loader_.scriptSetter_.shoeInfoSetter_.targetAnimator_;

            var facialAnimator = loader_.scriptSetter_.headCharacterModelInfoSetter_.facialAnimator_;
            facialAnimator_ = facialAnimator;
            // The new facial object gets its own stage object, again with updates stopped.
            danceStageObject_ = facialAnimator.gameObject.AddComponent<DanceStageObject>();
            danceStageObject_.isStopUpdate_ = true;

            // The animators go back to the base story controller. A story motion plays again only
            // after StartStoryMotion or LoadSRMotion.
            headAnimator_.runtimeAnimatorController = stroyAnimationControllerLoader_.resultAnimatorController_;
            bodyAnimator_.runtimeAnimatorController = stroyAnimationControllerLoader_.resultAnimatorController_;
            shoeAnimator_.runtimeAnimatorController = stroyAnimationControllerLoader_.resultAnimatorController_;
            facialAnimator_.runtimeAnimatorController = outGameFacialLoader_.resultFacialController_;
        }

        private void CreateLists(List<string[]> columns, List<MasterCostume> costumeList)
        {
            // The motion CSV rows are added before the master costumes, so CSV entries come first
            // in each part's combo.
            CreateLists(columns);
            CreateLists(costumeList);
        }

        /// <summary>
        /// Each row yields up to three entries, each made of rarity, id and name: head from columns
        /// 1–3, body from 6–8 and shoe from 11–13. Each part has its own try, so a bad id or a
        /// short row drops only that part and is logged as a warning.
        /// </summary>
        private void CreateLists(List<string[]> columns)
        {
            foreach (var column in columns)
            {
                try
                {
                    var temp = new ModelInfo();

                    temp.id_ = int.Parse(column[2]);
                    temp.name_ = column[3];
                    temp.rarity_ = GetRarity(column[1]);

                    headModelInfoList_.Add(temp);
                    ComboBoxItem comboBoxHeadItem = new ComboBoxItem(temp.name_);

                    comboBoxHeadItem.OnSelect += () =>
                    {
                        debugTuple_.headCostumeMasterId_ = temp.id_;
                        StartCoroutine(ReLoadCostumeObj());
                    };
                    headComboBoxItemList_.Add(comboBoxHeadItem);
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }

                try
                {
                    var temp = new ModelInfo();
                    temp.id_ = int.Parse(column[7]);
                    temp.name_ = column[8];
                    temp.rarity_ = GetRarity(column[6]);

                    bodyModelInfoList_.Add(temp);
                    ComboBoxItem comboBoxBodyItem = new ComboBoxItem(temp.name_);
                    comboBoxBodyItem.OnSelect += () =>
                    {
                        debugTuple_.bodyCostumeMasterId_ = temp.id_;
                        StartCoroutine(ReLoadCostumeObj());
                    };

                    bodyComboBoxItemList_.Add(comboBoxBodyItem);
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }

                try
                {
                    var temp = new ModelInfo();
                    temp.id_ = int.Parse(column[12]);
                    temp.name_ = column[13];
                    temp.rarity_ = GetRarity(column[11]);

                    shoeModelInfoList_.Add(temp);
                    ComboBoxItem comboBoxShoeItem = new ComboBoxItem(temp.name_);
                    comboBoxShoeItem.OnSelect += () =>
                    {
                        debugTuple_.shoeCostumeMasterId_ = temp.id_;
                        StartCoroutine(ReLoadCostumeObj());
                    };
                    shoeComboBoxItemList_.Add(comboBoxShoeItem);
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
            }
        }

        private void CreateLists(List<MasterCostume> masterCostumeList)
        {
            // Each item is labelled as name, newline, rarity and id. A costume goes into the list
            // that matches its Position; one that matches no position is skipped.
            foreach (var masterCostume in masterCostumeList)
            {
                var temp = new ModelInfo();
                temp.name_ = masterCostume.Name + "\n" + RarityConverter.ConvertRarityFromInt(masterCostume.Rarity) + ": " + masterCostume.Costume_id;

                temp.id_ = masterCostume.Costume_id;

                if (masterCostume.Position == CostumePositionConverter.ConvertCostumePositionToInt(CostumePosition.HEAD))
                {
                    headModelInfoList_.Add(temp);
                    ComboBoxItem comboBoxHeadItem = new ComboBoxItem(temp.name_);

                    comboBoxHeadItem.OnSelect += () =>
                    {
                        debugTuple_.headCostumeMasterId_ = temp.id_;
                        StartCoroutine(ReLoadCostumeObj());
                    };
                    headComboBoxItemList_.Add(comboBoxHeadItem);
                }

                if (masterCostume.Position == CostumePositionConverter.ConvertCostumePositionToInt(CostumePosition.BODY))
                {
                    bodyModelInfoList_.Add(temp);
                    ComboBoxItem comboBoxBodyItem = new ComboBoxItem(temp.name_);
                    comboBoxBodyItem.OnSelect += () =>
                    {
                        debugTuple_.bodyCostumeMasterId_ = temp.id_;
                        StartCoroutine(ReLoadCostumeObj());
                    };

                    bodyComboBoxItemList_.Add(comboBoxBodyItem);
                }

                if (masterCostume.Position == CostumePositionConverter.ConvertCostumePositionToInt(CostumePosition.LEG))
                {
                    shoeModelInfoList_.Add(temp);
                    ComboBoxItem comboBoxShoeItem = new ComboBoxItem(temp.name_);
                    comboBoxShoeItem.OnSelect += () =>
                    {
                        debugTuple_.shoeCostumeMasterId_ = temp.id_;
                        StartCoroutine(ReLoadCostumeObj());
                    };
                    shoeComboBoxItemList_.Add(comboBoxShoeItem);
                }
            }
        }

        /// <summary>
        /// The group whose override controller is on the animators. It starts at 0, the group
        /// CreateOverrideControlerrList assigns first.
        /// </summary>
        int currentOverrideControllerIndex_ = 0;

        /// <summary>
        /// The motion combo index, where 0 is the placeholder; the story motion index is this value
        /// minus 1.
        /// </summary>
        int currentMotinoIndex_;

        /// <summary>
        /// Splits a story motion index into a group and a slot. With 10 base clips, index 23 gives
        /// group 2 and slot 3. The controller changes only when the group changes. All three
        /// animators then cross-fade over 0.05 to the base clip's state name on layer 1, and the
        /// group's override supplies the story clip.
        /// </summary>
        private void StartStoryMotion(int index)
        {
            int overrideControllerIndex = index / StoryAnimationControllerLoader.animationClipList_.Count;
            int currentMotionIndex = index % StoryAnimationControllerLoader.animationClipList_.Count;

            // An index past the last built group is logged and changes nothing.
            if (overrideAnimatorControllerList_.Count <= overrideControllerIndex)
            {
                Log.Error("over overrideControllerCount: " + overrideControllerIndex);
                return;
            }

            //ランタイムコントローラー上書き
            AnimatorOverrideController overrideController = overrideAnimatorControllerList_[overrideControllerIndex];
            if (this.currentOverrideControllerIndex_ != overrideControllerIndex)
            {
                headAnimator_.runtimeAnimatorController = overrideController;
                bodyAnimator_.runtimeAnimatorController = overrideController;
                shoeAnimator_.runtimeAnimatorController = overrideController;
                this.currentOverrideControllerIndex_ = overrideControllerIndex;
            }

            //アニメーションクリップ取得
            var originalName = StoryAnimationControllerLoader.animationClipList_[currentMotionIndex].name;
            var clipPairList = overrideAnimationPairList_[overrideControllerIndex];

            // Cleared first, so it stays null when no pair in the group has this base clip with an
            // override clip.
            playAnimationClipPair_ = null;
            Log.Debug("originalName: " + originalName);
            foreach (var clipPairs in clipPairList)
            {
                if (originalName == clipPairs.originalClip.name && clipPairs.overrideClip != null)
                {
                    playAnimationClipPair_ = clipPairs;
                    Log.Debug("clipPairList override: " + clipPairs.overrideClip.name);
                    break;
                }
            }

            // Speed goes back to 1 because OnPointerDown sets it to 0 while the slider is dragged.
            headAnimator_.speed = 1f;
            bodyAnimator_.speed = 1f;
            shoeAnimator_.speed = 1f;

            headAnimator_.CrossFade(originalName, 0.05f, 1);
            bodyAnimator_.CrossFade(originalName, 0.05f, 1);
            shoeAnimator_.CrossFade(originalName, 0.05f, 1);

            slider_.maxValue = playAnimationClipPair_.overrideClip.length;
            slider_.value = 0;

            isAffectSliderEnbleValue_ = true;
        }

        /// <summary>
        /// Handles slider changes, including the call from InputSliderValue. A maximum of 0 or less
        /// means there is no length yet, so the change is ignored. While the StartStoryMotion guard
        /// is on, a change only clears it once the value reaches 0.1. Otherwise the text is
        /// updated, and while isSliderPressed_ is set each animator replays its layer-1 state from
        /// value / max; for example 1.5 of 3 seeks to 0.5.
        /// </summary>
        public void OnSliderValueChange(float value)
        {
            if (slider_.maxValue <= 0)
            {
                return;
            }

            if (isAffectSliderEnbleValue_)
            {
                if (slider_.value >= sliderEnbleValue_)
                {
                    isAffectSliderEnbleValue_ = false;
                }
            }
            else
            {
                if (bodyAnimator_ != null)
                {
                    var currentAnimationInfo = bodyAnimator_.GetCurrentAnimatorStateInfo(1);
                    if (isSliderPressed_)
                    {
                        bodyAnimator_.Play(currentAnimationInfo.fullPathHash, 1, value / slider_.maxValue);
                    }

                    textField_.text = value.ToString("F2") + "/" + slider_.maxValue.ToString("F2") + " Frame: " + (slider_.value * 30).ToString("F2") + "F";
                }

                if (headAnimator_ != null)
                {
                    var currentAnimationInfo = headAnimator_.GetCurrentAnimatorStateInfo(1);
                    if (isSliderPressed_)
                    {
                        headAnimator_.Play(currentAnimationInfo.fullPathHash, 1, value / slider_.maxValue);
                    }
                }

                if (shoeAnimator_ != null)
                {
                    var currentAnimationInfo = shoeAnimator_.GetCurrentAnimatorStateInfo(1);
                    if (isSliderPressed_)
                    {
                        shoeAnimator_.Play(currentAnimationInfo.fullPathHash, 1, value / slider_.maxValue);
                    }
                }
            }
        }

        /// <summary>
        /// Cuts targetClipList into groups the size of originalAnimationClipList, which must not be
        /// empty. It builds one override controller per group on the base story controller, pairing
        /// each clip with the base clip at position clipCounter modulo the group size. It runs
        /// Count / size + 1 times, so 25 clips over 10 base clips give groups of 10, 10 and 5, and
        /// 20 clips give 10, 10 and an empty third group.
        /// </summary>
        private void CreateOverrideControlerrList(List<AnimationClip> originalAnimationClipList, List<AnimationClip> targetClipList, RuntimeAnimatorController originalController)
        {
            int clipCounter = 0;
            var devisionTimes = targetClipList.Count / originalAnimationClipList.Count;
            for (int controllerCont = 0; controllerCont <= devisionTimes; controllerCont++)
            {
                var clipPairList = new List<AnimationClipPair>();
                var tempController = new AnimatorOverrideController();

                for (; clipCounter < targetClipList.Count; clipCounter++)
                {
                    // Ends this group at its size. clipCounter carries over, so the next group
                    // starts where this one stopped.
                    if (originalAnimationClipList.Count * (controllerCont + 1) <= clipCounter) break;
                    AnimationClipPair originalPair = new AnimationClipPair();
                    originalPair.originalClip = originalAnimationClipList[clipCounter % originalAnimationClipList.Count];
                    originalPair.overrideClip = targetClipList[clipCounter];
                    clipPairList.Add(originalPair);
                }

                // The pair list is stored at the same index as its controller, which
                // StartStoryMotion relies on.
                overrideAnimationPairList_.Add(clipPairList.ToList());
                tempController.runtimeAnimatorController = stroyAnimationControllerLoader_.resultAnimatorController_;
                tempController.clips = clipPairList.ToArray();
                overrideAnimatorControllerList_.Add(tempController);
            }


            headAnimator_.runtimeAnimatorController = stroyAnimationControllerLoader_.resultAnimatorController_;
            bodyAnimator_.runtimeAnimatorController = stroyAnimationControllerLoader_.resultAnimatorController_;
            shoeAnimator_.runtimeAnimatorController = stroyAnimationControllerLoader_.resultAnimatorController_;

            //最初のオーバーライドコントローラを割り当てておく(それ単体だとスタートが動かないので)
            headAnimator_.runtimeAnimatorController = overrideAnimatorControllerList_[0];
            headAnimator_.avatar = StroyMotionLoader.motionAvatar_;

            bodyAnimator_.runtimeAnimatorController = overrideAnimatorControllerList_[0];
            bodyAnimator_.avatar = StroyMotionLoader.motionAvatar_;

            shoeAnimator_.runtimeAnimatorController = overrideAnimatorControllerList_[0];
            shoeAnimator_.avatar = StroyMotionLoader.motionAvatar_;
        }

        private IEnumerator SetMotionComboBox()
        {
            // Combo index 0 is the placeholder and is ignored. Any other index i plays story
            // motion i − 1.
            motionComboBox_.OnSelectionChanged += (int index) =>
            {
                if (index != 0)
                {
                    currentMotinoIndex_ = index;
                    StartStoryMotion(index - 1);
                }
            };

            if (storyMotionLoader_ == null)
            {
                storyMotionLoader_ = gameObject.AddComponent<StroyMotionLoader>();
                storyMotionLoader_.Initialize(null, null);
            }
            // The placeholder goes in first, at index 0, which shifts every motion item by one.
            ComboBoxItem boxItem0 = new ComboBoxItem("motion");
            motionComboBoxItemList_.Add(boxItem0);

            var loadMotionList = new List<int>();
            List<string[]> clomuns = null;
            yield return StartCoroutine(Singleton<AssetDownloadManager>.Instance.GetCSVFileAsync(
             (x) =>
             {
                 var result = ConvertUtility.ConvertByteToStringEncode(x);
                 clomuns = CsvUtility.CsvToList(result);

                 foreach (var clomun in clomuns)
                 {
                     // Rows whose column 1 contains SR are not loaded as story motions.
                     if (clomun[1].Contains("SR")) continue;
                     loadMotionList.Add(int.Parse(clomun[0]));
                 }
             },
             null,
             CSVFormat.StoryMotion,
             string.Empty,
             0));

            storyMotionLoader_.Initialize(null, null);
            yield return StartCoroutine(storyMotionLoader_.LoadStoryMotion(loadMotionList));



            // Both maps are keyed by column 2, the clip name. Dictionary.Add throws if two rows
            // have the same clip name.
            var motionCsvNameDictionary = new Dictionary<string, string>();
            var motionCsvMotionIndexDictionary = new Dictionary<string, int>();
            foreach (var clomun in clomuns)
            {
                motionCsvNameDictionary.Add(clomun[2], clomun[3]);
                motionCsvMotionIndexDictionary.Add(clomun[2], int.Parse(clomun[0]));
            }

            for (int i = 0; i < storyMotionLoader_.resutlAnimationClipList.Count; i++)
            {
                ComboBoxItem boxItem = null;
                // A loaded clip with no CSV row is logged and skipped. No item or motion id is
                // added for it.
                if (motionCsvNameDictionary.ContainsKey(storyMotionLoader_.resutlAnimationClipList[i].name))
                {
                    boxItem = new ComboBoxItem(motionCsvNameDictionary[storyMotionLoader_.resutlAnimationClipList[i].name]);
                    motionIndexList_.Add(motionCsvMotionIndexDictionary[storyMotionLoader_.resutlAnimationClipList[i].name]);
                }
                else
                {
                    Log.Error("unknown name: " + storyMotionLoader_.resutlAnimationClipList[i].name);
                    continue;
                }

                motionComboBoxItemList_.Add(boxItem);
            }
            motionComboBox_.AddItems(motionComboBoxItemList_.ToArray());

            //ストーリーアニメーションコントローラーの作成
            var dataList = StoryAnimationControllerLoader.animationClipList_;
            CreateOverrideControlerrList(dataList, storyMotionLoader_.resutlAnimationClipList, stroyAnimationControllerLoader_.resultAnimatorController_);


        }

        /// <summary>
        /// Adds one item for each facial CSV row, labelled with column 2. Selecting index i plays
        /// the state named in column 1 of row i on layer 0 of the current facial animator.
        /// </summary>
        private void SetEmotionComboBox()
        {
            var columns = Singleton<CsvFile>.Instance.GetFacialClomuns();

            for (int i = 0; i < columns.Count; i++)
            {
                ComboBoxItem temp = new ComboBoxItem(columns[i][2]);
                emotionComboBoxItemList_.Add(temp);
            }
            emotionComboBox_.AddItems(emotionComboBoxItemList_.ToArray());

            emotionComboBox_.OnSelectionChanged += (int index) =>
            {
                facialAnimator_.Play(columns[index][1], 0);
            };

        }

        /// <summary>
        /// "R" and "SR" map to their rarity; any other text, including an empty one, gives None.
        /// </summary>
        private CostumeStatus.Rarity GetRarity(string value)
        {
            if (value == "R")
            {
                return CostumeStatus.Rarity.R;
            }
            else if (value == "SR")
            {
                return CostumeStatus.Rarity.SR;
            }
            else
            {
                return CostumeStatus.Rarity.None;
            }
        }

        /// <summary>
        /// Adds one item per information dictionary entry, labelled with stageAssetName_, and keeps
        /// the keys in bgKeyList_. On a selection the enumerator is moved stageIndex + 1 times to
        /// reach that entry, so index 0 moves once, to the first entry; its key is then loaded.
        /// </summary>
        private void SetBGCombBox()
        {
            var comboBoxItemList = new List<ComboBoxItem>();
            var enumerator = InGameInfomationContiner.Instance.infomationDictionaryEnumerator_;

            while (enumerator.MoveNext())
            {
                bgKeyList_.Add(enumerator.Current.Key);
                ComboBoxItem temp = new ComboBoxItem(enumerator.Current.Value.stageAssetName_);
                comboBoxItemList.Add(temp);
            }

            bgComboBox_.AddItems(comboBoxItemList.ToArray());

            bgComboBox_.OnSelectionChanged += delegate (int stageIndex)
            {
                var bgEnumerator = InGameInfomationContiner.Instance.infomationDictionaryEnumerator_;

                for (int i = 0; i <= stageIndex; i++)
                    bgEnumerator.MoveNext();

                StartCoroutine(LoadBGObject(bgEnumerator.Current.Key));
            };
        }

        private GameObject bgObject_;
        private bool isExport_ = false;

        /// <summary>
        /// Destroys the current BG first, so an entry with no stage name or a failed load leaves no
        /// BG shown. A stage that loads is given this object's layer.
        /// </summary>
        private IEnumerator LoadBGObject(int index)
        {
            if (bgObject_ != null)
            {
                Destroy(bgObject_);
                bgObject_ = null;
            }

            var info = InGameInfomationContiner.Instance.GetMusicInfomation(index);

            if (string.IsNullOrEmpty(info.stageAssetName_))
            {
                yield break;
            }

            bgLoader_.SetModelPath(info, difType_);
            yield return StartCoroutine(bgLoader_.LoadStageBGObject(info));
            if (bgLoader_.GetError() != AssetBundleLoadError.None)
            {
                yield break;
            }
            bgObject_ = bgLoader_.resultGameObject_;
            NGUITools.SetLayer(bgObject_, gameObject.layer);
        }

        public void OnValueChanged(bool togleValue)
        {
            // On selects Expert and off selects Normal. The change applies to the next BG load; a
            // BG already shown is not reloaded.
            isExport_ = togleValue;

            if (isExport_)
            {
                difType_ = Difficulty.Expert;
            }
            else
            {
                difType_ = Difficulty.Normal;
            }
        }



        /// <summary>
        /// Ends a drag, so Update copies the animator time into the slider again. Speeds go back to
        /// 1 only when isAnimationStop_ is set.
        /// </summary>
        public void OnPointerUp()
        {
            isSliderPressed_ = false;
            if (headAnimator_ != null && isAnimationStop_)
            {
                headAnimator_.speed = 1f;
            }

            if (bodyAnimator_ != null && isAnimationStop_)
            {
                bodyAnimator_.speed = 1f;
            }

            if (shoeAnimator_ != null && isAnimationStop_)
            {
                shoeAnimator_.speed = 1f;
            }
        }

        /// <summary>
        /// Starts a drag. All three animators are held at speed 0, so only slider seeks move them,
        /// and Update stops rewriting the slider.
        /// </summary>
        public void OnPointerDown()
        {
            isSliderPressed_ = true;

            if (headAnimator_ != null)
            {
                headAnimator_.speed = 0f;
            }

            if (bodyAnimator_ != null)
            {
                bodyAnimator_.speed = 0f;
            }

            if (shoeAnimator_ != null)
            {
                shoeAnimator_.speed = 0f;
            }
        }

        /// <summary>
        /// UIに表示されてる画像を保存する関数
        /// </summary>
        /// <param name="path">保存先のパス</param>
        private void SaveUITextureImage(string path)
        {
            var camera = cameraTransform_.GetComponent<Camera>();
            // The image is rendered at 4096 × 2304 into a temporary render texture with a 16-bit
            // depth buffer, whatever the screen size.
            int width = 4096;
            int height = 2304;

            Texture2D com = new Texture2D(width, height, TextureFormat.ARGB32, false); //αテクスチャの取得は見送り
            Texture2D rgb = new Texture2D(width, height, TextureFormat.RGB24, false);

            RenderTexture temporaryRenderTexture = RenderTexture.GetTemporary(width, height, 16);
            Rect textureSize = new Rect(0, 0, width, height);
            RenderTexture previousRenderTexture = RenderTexture.active;
            // ReadPixels copies from RenderTexture.active, so the temporary texture is made active
            // and the camera's target before the render.
            RenderTexture.active = temporaryRenderTexture;
            camera.targetTexture = temporaryRenderTexture;

            camera.Render();
            com.ReadPixels(textureSize, 0, 0);
            com.Apply();

            // The same pixels are read into the RGB24 texture as well, so the two files differ
            // only in format: name.png and name_RGB.png.
            rgb.ReadPixels(textureSize, 0, 0);
            rgb.Apply();

            byte[] pngData = com.EncodeToPNG();
            FileUtility.WriteAllBytes(path + ".png", pngData, true);

            pngData = rgb.EncodeToPNG();
            FileUtility.WriteAllBytes(path + "_RGB.png", pngData, true);
            // The readback textures are destroyed here, once their PNG bytes are on disk.
            Destroy(com);
            Destroy(rgb);

            //後片付け
            camera.targetTexture = null;
            // The camera target is cleared and the previous render texture made active again before
            // release, so the camera renders to the screen again and nothing points to the released one.
            RenderTexture.active = previousRenderTexture;
            RenderTexture.ReleaseTemporary(temporaryRenderTexture);
        }


        /// <summary>
        /// アニメーションをロードする
        /// </summary>
        /// <returns>The out game s r motion coroutine.</returns>
        public IEnumerator LoadSRMotion(LoadModelIdTuple targetTuple, CostumePosition position)
        {
            //上書き対象となるモーションを読み込む
            var avatarInfomation = AvatarModelInfomations.Instance.GetCharacterModelInfomation(targetTuple.masterAvatarId_);

            // Only the costume id for the given position is used; any other position loads nothing
            // before the error check.
            if (position == CostumePosition.HEAD)
            {
                yield return StartCoroutine(outGameSRMotionLoader_.LoadCostumeSkillMotion(targetTuple.headCostumeMasterId_, avatarInfomation));
            }
            else if (position == CostumePosition.BODY)
            {
                yield return StartCoroutine(outGameSRMotionLoader_.LoadCostumeSkillMotion(targetTuple.bodyCostumeMasterId_, avatarInfomation));
            }
            else if (position == CostumePosition.LEG)
            {
                yield return StartCoroutine(outGameSRMotionLoader_.LoadCostumeSkillMotion(targetTuple.shoeCostumeMasterId_, avatarInfomation));
            }


            // On a load error the facial and part animators are left unchanged.
            if (outGameSRMotionLoader_.GetError() != AssetBundleLoadError.None)
            {
                yield break;
            }
            Log.Debug("outGameSRMotionLoader_ motion: " + outGameSRMotionLoader_.targetSR_MotionClip_.name);

            //表情のアニメーションをセットする
            facialAnimator_.runtimeAnimatorController = outGameSRMotionLoader_.resultFacialController_;
            facialAnimator_.SetTrigger("Start");

            //使用するアニメーションに上書きする
            //Head
            {
                // Each part first gets group 0's controller. A new override controller built on it
                // then swaps group 0's first override clip for the SR clip.
                AnimatorOverrideController overideController = null;
                headAnimator_.runtimeAnimatorController = overrideAnimatorControllerList_[0];

                CreateOverrideController(out overideController, overrideAnimatorControllerList_[0].clips[0].overrideClip, outGameSRMotionLoader_.targetSR_MotionClip_, headAnimator_.runtimeAnimatorController);

                headAnimator_.runtimeAnimatorController = overideController;
            }

            //Body
            {
                AnimatorOverrideController overideController = null;
                bodyAnimator_.runtimeAnimatorController = overrideAnimatorControllerList_[0];

                CreateOverrideController(out overideController, overrideAnimatorControllerList_[0].clips[0].overrideClip, outGameSRMotionLoader_.targetSR_MotionClip_, bodyAnimator_.runtimeAnimatorController);

                bodyAnimator_.runtimeAnimatorController = overideController;
            }

            //shoe
            {
                AnimatorOverrideController overideController = null;
                shoeAnimator_.runtimeAnimatorController = overrideAnimatorControllerList_[0];

                CreateOverrideController(out overideController, overrideAnimatorControllerList_[0].clips[0].overrideClip, outGameSRMotionLoader_.targetSR_MotionClip_, shoeAnimator_.runtimeAnimatorController);

                shoeAnimator_.runtimeAnimatorController = overideController;
            }

            // Clears isStopUpdate_ on the stage object that Update advances each frame.
            danceStageObject_.isStopUpdate_ = false;
        }

        //オーバーライドコントローラーを作成する
        private void CreateOverrideController(out AnimatorOverrideController resultOverrideController,
            AnimationClip originalClip, AnimationClip targetClip, RuntimeAnimatorController targetController)
        {
            resultOverrideController = new AnimatorOverrideController();
            // There is only one pair, so only originalClip is replaced, and the other clips of
            // targetController play as before.
            var resultClip = new AnimationClipPair[1];
            resultClip[0] = new AnimationClipPair();
            resultClip[0].originalClip = originalClip;
            resultClip[0].overrideClip = targetClip;

            resultOverrideController.runtimeAnimatorController = targetController;
            resultOverrideController.clips = resultClip;
        }


        /// <summary>
        /// ユーザーが装着しているアバターのブロックスキルを発動させるか
        /// </summary>
        public void OnChangeUsePlayerHeadCostumeSkill()
        {
            // Flips the flag and loads the head SR motion for debugTuple_. The load starts in
            // either branch, whatever the flag's new value and whether the costume found for
            // userTuple_.headId_ has a skill.
            IsPlayerHeadCostumeUseSkill_ = !IsPlayerHeadCostumeUseSkill_;

            var temp = FindData.GetPlayerCostumeInfo(userTuple_.headId_);
            if (temp != null && temp.MasterBlowSkill != null)
            {
                StartCoroutine(LoadSRMotion(debugTuple_, CostumePosition.HEAD));
            }
            else
            {
                StartCoroutine(LoadSRMotion(debugTuple_, CostumePosition.HEAD));
            }
        }

        /// <summary>
        /// ユーザーが装着しているアバターのブロックスキルを発動させるか
        /// </summary>
        public void OnChangeUsePlayerBodyCostumeSkill()
        {
            // Works like the head toggle, but for the body costume and its flag.
            IsPlayerBodyCostumeUseSkill_ = !IsPlayerBodyCostumeUseSkill_;

            var temp = FindData.GetPlayerCostumeInfo(userTuple_.bodyId_);
            if (temp != null && temp.MasterBlowSkill != null)
            {
                StartCoroutine(LoadSRMotion(debugTuple_, CostumePosition.BODY));
            }
            else
            {
                StartCoroutine(LoadSRMotion(debugTuple_, CostumePosition.BODY));
            }
        }

        /// <summary>
        /// ユーザーが装着しているアバターのブロックスキルを発動させるか
        /// </summary>
        public void OnChangeUsePlayerShoeCostumeSkill()
        {
            // Works like the head toggle, but for the shoe costume, loaded through the LEG
            // position.
            IsPlayerShoeCostumeUseSkill_ = !IsPlayerShoeCostumeUseSkill_;

            var temp = FindData.GetPlayerCostumeInfo(userTuple_.shoeId_);
            if (temp != null && temp.MasterBlowSkill != null)
            {
                StartCoroutine(LoadSRMotion(debugTuple_, CostumePosition.LEG));
            }
            else
            {
                StartCoroutine(LoadSRMotion(debugTuple_, CostumePosition.LEG));
            }
        }

        /// <summary>
        /// Each player combo starts with a uniform item, followed by one item for each owned
        /// costume that has master data, placed by its Position. Selecting an item sets both the
        /// master id in debugTuple_ and the player costume id in userTuple_, then reloads the
        /// model.
        /// </summary>
        private void CreatePlayerDataCoboBox()
        {
            //ユニフォーム用のUIコンボボックスを作る

            AddUniformBoxItem(CostumePosition.HEAD);
            AddUniformBoxItem(CostumePosition.BODY);
            AddUniformBoxItem(CostumePosition.LEG);

            var playerCostumList = DataManager.PlayerData.CostumeList;

            foreach (var costume in playerCostumList)
            {
                if (costume.MasterCostume == null)
                {
                    continue;
                }

                var masterData = costume.MasterCostume;

                var modelInfo = new ModelInfo();
                modelInfo.name_ = masterData.Name + "\n" + RarityConverter.ConvertRarityFromInt(masterData.Rarity) + ": " + masterData.Costume_id;
                modelInfo.id_ = masterData.Costume_id;
                modelInfo.userId_ = costume.CostumeInfo.PlayerCostumeId;
                // modelInfo is a new struct on each pass, so each handler keeps its own ids.
                ComboBoxItem comboBoxItem = new ComboBoxItem(modelInfo.name_);

                if (masterData.Position == CostumePositionConverter.ConvertCostumePositionToInt(CostumePosition.HEAD))
                {
                    comboBoxItem.OnSelect += () =>
                    {
                        debugTuple_.headCostumeMasterId_ = modelInfo.id_;
                        userTuple_.headId_ = modelInfo.userId_;
                        StartCoroutine(ReLoadCostumeObj());
                    };
                    playerCostumeHeadComboBoxItemList_.Add(comboBoxItem);
                }
                else if (masterData.Position == CostumePositionConverter.ConvertCostumePositionToInt(CostumePosition.BODY))
                {
                    comboBoxItem.OnSelect += () =>
                    {
                        debugTuple_.bodyCostumeMasterId_ = modelInfo.id_;
                        userTuple_.bodyId_ = modelInfo.userId_;
                        StartCoroutine(ReLoadCostumeObj());
                    };
                    playerCostumeBodyComboBoxItemList_.Add(comboBoxItem);
                }
                else if (masterData.Position == CostumePositionConverter.ConvertCostumePositionToInt(CostumePosition.LEG))
                {
                    comboBoxItem.OnSelect += () =>
                    {
                        debugTuple_.shoeCostumeMasterId_ = modelInfo.id_;
                        userTuple_.shoeId_ = modelInfo.userId_;
                        StartCoroutine(ReLoadCostumeObj());
                    };
                    playerCostumeShoeComboBoxItemList_.Add(comboBoxItem);
                }
            }
        }

        private void AddUniformBoxItem(CostumePosition position)
        {
            // The uniform item clears the part: master id 0 and an empty player id, which
            // RequestAvatarChange then sends.
            var comboBoxItem = new ComboBoxItem("uniform");

            if (position == CostumePosition.HEAD)
            {
                comboBoxItem.OnSelect += () =>
                {
                    debugTuple_.headCostumeMasterId_ = 0;
                    userTuple_.headId_ = string.Empty;
                    StartCoroutine(ReLoadCostumeObj());
                };
                playerCostumeHeadComboBoxItemList_.Add(comboBoxItem);
            }
            else if (position == CostumePosition.BODY)
            {
                comboBoxItem.OnSelect += () =>
                {
                    debugTuple_.bodyCostumeMasterId_ = 0;
                    userTuple_.bodyId_ = string.Empty;
                    StartCoroutine(ReLoadCostumeObj());
                };
                playerCostumeBodyComboBoxItemList_.Add(comboBoxItem);
            }
            else if (position == CostumePosition.LEG)
            {
                comboBoxItem.OnSelect += () =>
                {
                    debugTuple_.shoeCostumeMasterId_ = 0;
                    userTuple_.shoeId_ = string.Empty;
                    StartCoroutine(ReLoadCostumeObj());
                };
                playerCostumeShoeComboBoxItemList_.Add(comboBoxItem);
            }
        }

        /// <summary>
        /// One item per owned avatar. Unlike the master avatar items, these also record the player
        /// avatar id, which RequestAvatarChange sends.
        /// </summary>
        private void CreatePlayerAvatarComboBox()
        {
            var playerAvatarList = DataManager.PlayerData.AvatarList;

            foreach (var avatar in playerAvatarList)
            {
                var masterData = avatar.MasterAvatar;
                var modelInfo = new ModelInfo();
                modelInfo.name_ = masterData.Name;
                modelInfo.userId_ = avatar.AvatarInfo.PlayerAvatarId;
                modelInfo.id_ = masterData.Avatar_id;
                ComboBoxItem comboBoxItem = new ComboBoxItem(modelInfo.name_);

                comboBoxItem.OnSelect += () =>
                {
                    debugTuple_.masterAvatarId_ = modelInfo.id_;
                    userTuple_.avatarId_ = modelInfo.userId_;
                    StartCoroutine(ReLoadCostumeObj());
                };
                playerAvatarComboBoxItemList_.Add(comboBoxItem);
            }
        }

        /// <summary>
        /// Waits for HomeLogin, then builds the request from userTuple_ and writes the avatar and
        /// skill costume ids into InGamePrepareData. It sends AvatarSetcostume, waits until its
        /// callback sets isEndHttp_, and then fades to music select.
        /// </summary>
        public IEnumerator RequestAvatarChange()
        {
            bool isHomeLoginEnd = false;
            Singleton<ApiManager>.Instance.HomeLogin(() => { isHomeLoginEnd = true; });

            while (!isHomeLoginEnd)
            {
                yield return null;
            }

            //debugTupleGameに適応させる
            var param = new RequestAvatarSetcostume();

            param.PlayerAvatarId = userTuple_.avatarId_;
            param.HeadPlayerCostumeId = userTuple_.headId_;
            param.BodyPlayerCostumeId = userTuple_.bodyId_;
            param.FootPlayerCostumeId = userTuple_.shoeId_;

            // The prepare data is written before the request is sent, from the same userTuple_
            // values.
            DataManager.InGamePrepareData.PlayerAvatarId_ = userTuple_.avatarId_;

            var isLeftFull = false;

            // The first enabled part, in the order head, body, shoe, goes to the left slot and a
            // later one to the right slot (with all three, the shoe).
            if (IsPlayerHeadCostumeUseSkill_)
            {
                DataManager.InGamePrepareData.LeftPlayerCostumeId_ = userTuple_.headId_;
                isLeftFull = true;
            }
            if (IsPlayerBodyCostumeUseSkill_)
            {
                if (isLeftFull)
                {
                    DataManager.InGamePrepareData.RightPlayerCostumeId_ = userTuple_.bodyId_;
                }
                else
                {
                    DataManager.InGamePrepareData.LeftPlayerCostumeId_ = userTuple_.bodyId_;
                    isLeftFull = true;
                }
            }
            if (IsPlayerShoeCostumeUseSkill_)
            {
                if (isLeftFull)
                {
                    DataManager.InGamePrepareData.RightPlayerCostumeId_ = userTuple_.shoeId_;
                }
                else
                {
                    DataManager.InGamePrepareData.LeftPlayerCostumeId_ = userTuple_.shoeId_;
                    isLeftFull = true;
                }
            }

            Singleton<ApiManager>.Instance.AvatarSetcostume(param, () => { isEndHttp_ = true; });

            while (!isEndHttp_)
            {
                yield return null;
            }

            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MusicSelect, Color.black, false, null);
        }

        /// <summary>
        /// Returns the first part, in the order head, body, shoe, whose flag is on and whose master
        /// id is positive. With none it returns the head id, which may be 0. For example, head off
        /// and body on with id 12 gives 12.
        /// </summary>
        public static int GetLeftSkillCotumeId()
        {
            if (IsPlayerHeadCostumeUseSkill_ && MasterHeadCostumeId_ > 0)
            {
                return MasterHeadCostumeId_;
            }
            else if (IsPlayerBodyCostumeUseSkill_ && MasterBodyCostumeId_ > 0)
            {
                return MasterBodyCostumeId_;
            }
            else if (IsPlayerShoeCostumeUseSkill_ && MasterShoeCostumeId_ > 0)
            {
                return MasterShoeCostumeId_;
            }
            return MasterHeadCostumeId_;
        }

        /// <summary>
        /// Head enabled with a positive id gives the body id; otherwise body enabled with a
        /// positive id gives the shoe id; otherwise the body id. For example, head on (5) with body
        /// 7 gives 7.
        /// </summary>
        public static int GetRightSkillCostumeID()
        {
            if (IsPlayerHeadCostumeUseSkill_ && MasterHeadCostumeId_ > 0)
            {
                return MasterBodyCostumeId_;
            }
            else if (IsPlayerBodyCostumeUseSkill_ && MasterBodyCostumeId_ > 0)
            {
                return MasterShoeCostumeId_;
            }
            return MasterBodyCostumeId_;
        }
    }
}
