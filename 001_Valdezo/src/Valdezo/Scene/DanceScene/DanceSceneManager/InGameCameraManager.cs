/*
 * Drives the dance scene's cameras. It loads a main camera motion, a set of special camera motions
 * keyed by InGameCameraType, and depth-of-field animator controllers. It then switches rendering
 * between the normal dance camera and one shared special camera, keeping their post effects in
 * step. Calls must come in order: Initialize, InitializeLoader, SetUrlPath, the LoadInGameCamera
 * coroutine, InitializeFxPro, then InitializePostEffectParameter, because each one reads fields
 * the step before it fills in. ChangeSpecialCamera moves the special camera under the chosen
 * entry's object, starts its animator and hooks its converter's end callback to EndSpecialCamera,
 * which reports the end to the StageManager. Per-frame, resume, pause and reset calls fan out over
 * every stored animator, both DOF animators and the effect components on each camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Valdezo.ModelAssetBundleLoader;
using Valdezo.ModelAssetBundleLoader.InGame.InGameCameraLoader;
using Valdezo.ModelAssetBundleLoader.InGame;
using Valdezo.Data;
using Valdezo.Effect;
using Valdezo.Effect.CSVLoader;
using Valdezo.Utility;
using Valdezo.Scene.DanceScene.StageObject;
using AvatarIdCharacterModelInfomationData = Valdezo.Data.AvatarIdCharacterModelInfomationData;

namespace Valdezo.Scene.DanceScene.DanceSceneManager
{
    public class InGameCameraManager : MonoBehaviour
    {
        /// <summary>
        /// One loaded camera. It holds the object the camera rides on, the animator that plays its
        /// motion (which may be null), and the stage object whose timeProgress_ is reset and read
        /// when cameras switch.
        /// </summary>
        public class InGameCameraTuple
        {
            public GameObject gameObject_;
            public Animator animator_;
            public BaseStageObject baseStageObject_;
        }
        
        public Transform targetParentTransform_;
        public Transform specialCameraTransform_;
        public Camera specialCamera_;
        public Camera normalDanceCamera_;

        /// <summary>
        /// Filled by LoadMainCamera and LoadSpecialCamera; Initialize clears it.
        /// ChangeSpecialCamera only switches to types present here, and ResetCameras, StopCamera
        /// and RestAnimatorSpeedForResumeCamera walk every entry.
        /// </summary>
        public Dictionary<InGameCameraType, InGameCameraTuple> loadedCameraStructDictionary_ = new Dictionary<InGameCameraType, InGameCameraTuple>();

        /// <summary>
        /// Per camera type, the next-state info of each animator layer, captured by StartAnimator
        /// the first time that type starts and never overwritten afterwards.
        /// </summary>
        private Dictionary<InGameCameraType, AnimatorStateInfo[]> firstStateInfoDictionary_ = new Dictionary<InGameCameraType, AnimatorStateInfo[]>();
        
        /// <summary>
        /// Set by Initialize to the stage manager's costume-skill end handler. EndSpecialCamera
        /// invokes it only while an SR_Left or SR_Right camera is current.
        /// </summary>
        public System.Action endCostumeSkillCameraAction_ = null;

        public StageObject.StageManager stageManager_ {
            get;
            set;
        }

        /// <summary>
        /// The FxPro, DofManager and BloomManager fields below stay null until InitializeFxPro
        /// finds or adds them. Every later method null-checks them before use, so a device without
        /// DOF simply skips all post-effect work.
        /// </summary>
        private FxPro normalCameraFxPro_ = null;
        private FxPro specialCameraFxPro_ = null;
        private DofManager normalCameraDofManager_ = null;
        private DofManager specialCameraDofManager_ = null;

        private BloomManager normalCameraBloomManager_ = null;
        private BloomManager specialCameraBloomManager_ = null;

        /// <summary>
        /// Set by LoadDofController. It is true only when both the normal and the special DOF
        /// controllers arrived. InitializeFxPro and InitializePostEffectParameter use it to decide
        /// whether any post-effect components are kept.
        /// </summary>
        private bool isDofLoadSuccess_ = false;
        private bool isBloomLoadSuccess_ = false;
        
        public float leftSRMotionLength_ {
            get;
            private set;
        }
        public float rightSRMotionLength_ {
            get;
            private set;
        }

        public Transform dofTargetTransform_{
            get;
            set;
        }

        public Animator normalCameraAnimator_{
            get;
            private set;
        }

        public Animator specialCameraAnimator_ {
            get;
            private set;
        }
        
        private InGameSpecialCameraLoader specialCameraLoader_ = null;
        private InGameMainCameraMotionLoader inGameMainCameraLoader_ = null;
        private InGameDofControllerLoader dofControllerLoader_ = null;

        protected DanceResumeController danceResumeController_ = null;
        /// <summary>
        /// The type currently on screen. ChangeSpecialCamera reads this type's entry before
        /// replacing it, so the entry must exist in loadedCameraStructDictionary_ at that point.
        /// </summary>
        private InGameCameraType currentCameraType_;
        /// <summary>
        /// True from the moment ChangeSpecialCamera starts a non-main camera until EndSpecialCamera
        /// runs or the main camera is chosen again.
        /// </summary>
        private bool isPlaying_;

        /// <summary>
        /// Forwards the music, avatar and costume-skill asset names to the three loaders.
        /// InitializeLoader must have run first, because the loader fields are null until then.
        /// </summary>
        public void SetUrlPath(InGameInfomationContiner.InGameMusicInfomation infomation, AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarInfomation, string costumeLSkillAssetPartName, string costumeRSkillAssetPartName){
			dofControllerLoader_.SetUrlPath(infomation,avatarInfomation);
			inGameMainCameraLoader_.SetUrlPath(infomation,avatarInfomation);
			specialCameraLoader_.SetUrlPath(infomation, avatarInfomation, costumeLSkillAssetPartName, costumeRSkillAssetPartName);
		}

		/// <summary>
		/// Copies the special camera loader's paths into a new list, then appends the main camera
		/// and DOF controller paths. The result is ordered special, main, DOF, and the loaders' own
		/// lists are left unchanged.
		/// </summary>
		public List<string> GetPathList(){
			List<string> pathList = new List<string>(specialCameraLoader_.GetPathList());
            pathList.AddRange(inGameMainCameraLoader_.GetPathList());
            pathList.AddRange(dofControllerLoader_.GetPathList());
            return pathList;
		}

        /// <summary>
        /// Must run after LoadInGameCamera, because it branches on isDofLoadSuccess_. On success,
        /// it reuses any DofManager, FxPro and BloomManager already on each camera and adds those
        /// that are missing. It then points both DOF setups at dofTarget.
        /// </summary>
        public void InitializeFxPro(Transform dofTarget){
            //dofなし機種はスクリプトを削除して終了
            if(isDofLoadSuccess_  == false){
                // On failure, FxPro is removed from both cameras and the manager fields stay null.
                // SetMainCameraFxPro and SetSpecialCameraFxPro therefore return at once later.
                FxPro noFxPro = normalDanceCamera_.GetComponent<FxPro>();
                if(noFxPro != null)
                {
                    GameObject.Destroy(noFxPro);
                    noFxPro = null;
                }
                noFxPro = specialCamera_.GetComponent<FxPro>();
                if(noFxPro != null)
                {
                    GameObject.Destroy(noFxPro);
                    noFxPro = null;
                }
                return ;
            }


            // A newly added DofManager starts disabled. SetMainCameraFxPro or
            // SetSpecialCameraFxPro enables it only when the device and the post-effect setting
            // allow DOF.
            normalCameraDofManager_ = normalDanceCamera_.GetComponent<DofManager>();
            if(normalCameraDofManager_ == null)
            {
                normalCameraDofManager_ = normalDanceCamera_.gameObject.AddComponent<DofManager>();
                normalCameraDofManager_.enabled = false;

                if(normalCameraAnimator_ != null){
                    // The animator already holds the DOF controller from LoadDofController. Rebind
                    // makes it rebuild its bindings so they include the component just added.
                    normalCameraAnimator_.Rebind();
                }
            }
            specialCameraDofManager_ = specialCamera_.GetComponent<DofManager>();
            if(specialCameraDofManager_ == null)
            {
                specialCameraDofManager_ = specialCamera_.gameObject.AddComponent<DofManager>();
                specialCameraDofManager_.enabled = false;

                if(specialCameraAnimator_ != null){
                    specialCameraAnimator_.Rebind();
                }
            }

            dofTargetTransform_ = dofTarget;
            if(normalCameraDofManager_ != null){
                normalCameraDofManager_.target_ = dofTargetTransform_;
                normalCameraDofManager_.initTarget_ = dofTargetTransform_;
            }
            if(specialCameraDofManager_ != null){
                specialCameraDofManager_.target_ = dofTargetTransform_;
                specialCameraDofManager_.initTarget_ = dofTargetTransform_;
            }

            // Only a newly added FxPro goes through initFxPro. One already on the camera keeps its
            // settings, but either way its DOF target is replaced.
            normalCameraFxPro_ = normalDanceCamera_.GetComponent<FxPro>();
            if(normalCameraFxPro_ == null)
            {
                normalCameraFxPro_ = normalDanceCamera_.gameObject.AddComponent<FxPro>();
                initFxPro(normalCameraFxPro_);
            }
            normalCameraFxPro_.DOFParams.Target = dofTargetTransform_;

            specialCameraFxPro_ = specialCamera_.GetComponent<FxPro>();
            if(specialCameraFxPro_ == null)
            {
                specialCameraFxPro_ = specialCamera_.gameObject.AddComponent<FxPro>();
                initFxPro(specialCameraFxPro_);
            }
            specialCameraFxPro_.DOFParams.Target = dofTargetTransform_;

            // Bloom managers are added disabled and get their parameters in
            // InitializePostEffectParameter.
            normalCameraBloomManager_ = normalDanceCamera_.GetComponent<BloomManager>();
            if(normalCameraBloomManager_ == null)
            {
                normalCameraBloomManager_ = normalDanceCamera_.gameObject.AddComponent<BloomManager>();
                normalCameraBloomManager_.enabled = false;
            }
            specialCameraBloomManager_ = specialCamera_.GetComponent<BloomManager>();
            if(specialCameraBloomManager_ == null)
            {
                specialCameraBloomManager_ = specialCamera_.gameObject.AddComponent<BloomManager>();
                specialCameraBloomManager_.enabled = false;
            }
        }
        
        /// <summary>
        /// Sets every other FxPro effect to zero or off, with Fast quality. It calls Init(false)
        /// while bloom and DOF are switched on, sets fixed bloom values (intensity 1.5, softness
        /// 2.0, threshold 0.98), then turns bloom and DOF off again. A new FxPro therefore renders
        /// nothing until a Set*FxPro call re-enables it.
        /// </summary>
        private void initFxPro(FxPro target){
            if(target == null){
                return ;
            }

            target.BloomEnabled = true;
            target.DOFEnabled = true;
            target.ChromaticAberration = false;
            target.ChromaticAberrationOffset = 0;
            target.ChromaticAberrationPrecise = false;
            target.CloseTintStrength = 0;
            target.ColorEffectsEnabled = false;
            target.DesaturateDarksStrength = 0;
            target.DesaturateFarObjsStrength = 0;
            target.FarTintStrength = 0;
            target.FilmGrainIntensity = 0;
            target.FilmGrainTiling = 0;
            target.FogStrength = 0;
            target.LensCurvatureEnabled = false;
            target.LensCurvaturePrecise = false;
            target.LensDirtIntensity = 0;
            target.Quality = FxProNS.EffectsQuality.Fast;
            target.Init(false);  
            target.DOFParams.AutoFocus = false;
            target.BloomParams.BloomIntensity = 1.5f;
            target.BloomParams.BloomSoftness = 2.0f;
            target.BloomParams.BloomThreshold = 0.98f;
            target.BloomEnabled = false;
            target.DOFEnabled = false;
        }

        /// <summary>
        /// Must follow InitializeFxPro. If the bloom CSV failed or DOF did not load, both bloom
        /// managers are destroyed and nulled, so the bloom init calls below return immediately.
        /// </summary>
        public void InitializePostEffectParameter(){
            if(BloomInfomation.Instance_.isSuccessLoadCSV_ == false || isDofLoadSuccess_ == false)
            {
                if(normalCameraBloomManager_ != null){
                    Destroy(normalCameraBloomManager_);
                    normalCameraBloomManager_ = null;
                }
                if(specialCameraBloomManager_ != null){
                    Destroy(specialCameraBloomManager_);
                    specialCameraBloomManager_ = null;
                }
                isBloomLoadSuccess_ = false;
            }
            //Dof
            initDofParameter(DofInfomation.Instance_.resultInitParam_, DofInfomation.Instance_.resultList_, normalCameraDofManager_);
            initBloomParameter(BloomInfomation.Instance_.resultInitParam_, BloomInfomation.Instance_.resultList_, normalCameraBloomManager_);
            initDofParameter(DofInfomation.Instance_.resultInitParam_, new List<DofParameter>(), specialCameraDofManager_);
            initBloomParameter(BloomInfomation.Instance_.resultInitParam_, new List<BloomParameter>(), specialCameraBloomManager_);
        }

        /// <summary>
        /// Only bloom managers are advanced here, and only while enabled. DOF managers are not
        /// stepped by this method.
        /// </summary>
        public void ExecuteUpdate(float deltaTime){
            if(normalCameraBloomManager_ != null && normalCameraBloomManager_.enabled == true){
                normalCameraBloomManager_.ExecuteUpdate(deltaTime);
            }
            if(specialCameraBloomManager_ != null && specialCameraBloomManager_.enabled == true){
                specialCameraBloomManager_.ExecuteUpdate(deltaTime);
            }
        }

        /// <summary>
        /// Steps only the special camera's bloom and its DOF animator parameters, so only the
        /// special camera's effects move while this runs.
        /// </summary>
        public void ExecuteUpdateOnStartAnimation(float deltaTime){
            if(specialCameraBloomManager_ != null && specialCameraBloomManager_.enabled == true){
                specialCameraBloomManager_.ExecuteUpdate(deltaTime);
            }
            if(specialCameraDofManager_ != null && specialCameraDofManager_.enabled == true){
                specialCameraDofManager_.ExecuteAnimatorParameterUpdate(deltaTime);
            }
        }

        /// <summary>
        /// On resume, DOF managers are asked to replay their animation at resumeTime. Bloom
        /// managers only have their clock set to it.
        /// </summary>
        public void ExecuteResumeCameraManager(float resumeTime){
            if(normalCameraDofManager_ != null){
                normalCameraDofManager_.ExecuteResumeAnimation(resumeTime);
            }
            if(normalCameraBloomManager_ != null){
                normalCameraBloomManager_.currentTime_ = resumeTime;
            }
            if(specialCameraDofManager_ != null){
                specialCameraDofManager_.ExecuteResumeAnimation(resumeTime);
            }
            if(specialCameraBloomManager_ != null){
                specialCameraBloomManager_.currentTime_ = resumeTime;
            }
        }

        /// <summary>
        /// Moves only the bloom clocks. DofManager timing is reset elsewhere, by ResetCameras and
        /// ChangeSpecialCamera.
        /// </summary>
        public void SetCameraFxTime(float time){
            setSpecialCameraFxTime(time);
            setNormalCameraFxTime(time);
        }

        private void setSpecialCameraFxTime(float time){
            if(specialCameraBloomManager_ != null){
                specialCameraBloomManager_.currentTime_ = time;
            }
        }

        private void setNormalCameraFxTime(float time){
            if(normalCameraBloomManager_ != null){
                normalCameraBloomManager_.currentTime_ = time;
            }
        }

        /// <summary>
        /// Stores the parameters on target, then resolves each non-empty targetName_ to a Transform
        /// by a depth-first search under this object. Names that match nothing are skipped.
        /// Dictionary.Add throws on a key already present, so names must be unique in the list and
        /// not already in targetDictionary_.
        /// </summary>
        private void initDofParameter(DofParameter initParam, List<DofParameter> specificList, DofManager target){
            if(target == null){
                return ;
            }

            target.initParameter_ = initParam;
            target.specificParameterList_ = specificList;
            if(specificList != null && specificList.Count > 0 ){
                int count = specificList.Count;
                Transform searchTransform = transform;
                for(int index = 0; index < count; index++){
                    string targetName = specificList[index].targetName_;
                    if(string.IsNullOrEmpty(targetName) == false){
                        Transform findTransform = FindTransform(searchTransform,targetName);
                        if(findTransform != null){
                            target.targetDictionary_.Add(targetName,findTransform);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// First asks targetTransform for a direct child by name. On a miss, it recurses into each
        /// child in index order and returns the first hit. Example: with Root/Body/Head, searching
        /// Root for Head fails at Root's children, recurses into Body and finds Head there.
        /// </summary>
        private Transform FindTransform(Transform targetTransform, string searchName){
            Transform transform = targetTransform.FindChild(searchName);
            if(transform == null){
                for(int index = 0; index < targetTransform.childCount; index++){
                    transform = FindTransform(targetTransform.GetChild(index),searchName);
                    if(transform != null){
                        return transform;
                    }
                }
            }
            return transform;
        }

        /// <summary>
        /// Bloom needs no name lookup, so the parameters are only stored. An empty list leaves the
        /// manager with just initParam.
        /// </summary>
        private void initBloomParameter(BloomParameter initParam, List<BloomParameter> specificList, BloomManager target){
            if(target == null){
                return ;
            }

            target.initParameter_ = initParam;
            target.specificParameterList_ = specificList;
        }

        /// <summary>
        /// Turns the normal camera's post effects on or off according to value. Bit 1 of
        /// GetUsedPostEffect gates the DOF path and bit 4 gates the bloom path, each also requiring
        /// its manager and device support. FxPro stays enabled only if at least one path took
        /// value. Example: with useApp 4, bloom support and value true, DOF is switched off and
        /// depth is cleared, bloom turns on, and FxPro is enabled.
        /// </summary>
        private void SetMainCameraFxPro(bool value)
        {
            if(normalCameraFxPro_ == null){
                return ;
            }

            bool isActive = false;

            int useApp = Utility.Utility.GetUsedPostEffect();
            if((1 & useApp) > 0 && normalCameraDofManager_ != null && Utility.Utility.IsDofEnableDeviceModel() == true)
            {
                // The DOF path adds the depth flag without touching other flags, while the off
                // path below sets None and clears all of them.
                normalDanceCamera_.depthTextureMode |= DepthTextureMode.Depth;
                normalCameraFxPro_.DOFEnabled = value;

                normalCameraDofManager_.enabled = value;
                isActive = value;
            }else{
                normalDanceCamera_.depthTextureMode = DepthTextureMode.None;
                normalCameraFxPro_.DOFEnabled = false;
                normalCameraDofManager_.enabled = false;
            }

            if((4 & useApp) > 0 && normalCameraBloomManager_ != null && Utility.Utility.IsBloomEnableDeviceModel() == true)
            {
                normalCameraFxPro_.BloomEnabled = value;

                normalCameraBloomManager_.enabled = value;
                isActive = value;
            }
            else{
                normalCameraFxPro_.BloomEnabled = false;
                // Re-running Init(false) after bloom is switched off keeps FxPro in step with the
                // flags it now has.
                normalCameraFxPro_.Init(false);
                if(normalCameraBloomManager_ != null){
                    normalCameraBloomManager_.enabled = false;
                }
            }

            normalCameraFxPro_.enabled = isActive;

            // This block runs after both paths and overrides them. A negative value such as -1
            // passes both bit tests above, but still ends here with everything off.
            if(useApp <= 0)
            {
                // ポスエフェクト起動していないので、
                // Dofコンポーネントをオフにする
                normalDanceCamera_.depthTextureMode = DepthTextureMode.None;
                normalCameraFxPro_.enabled = false;
                normalCameraFxPro_.DOFEnabled = false;
                normalCameraFxPro_.BloomEnabled = false;
                normalCameraFxPro_.Init(false);

                if(normalCameraDofManager_ != null){
                    normalCameraDofManager_.enabled = false;
                }
                if(normalCameraBloomManager_ != null){
                    normalCameraBloomManager_.enabled = false;
                }
            }
        }

        /// <summary>
        /// Mirrors SetMainCameraFxPro for the special camera, with the same bit-1 DOF and bit-4
        /// bloom gates and the same final override when the setting is zero or less.
        /// </summary>
        private void SetSpecialCameraFxPro(bool value)
        {
            if(specialCameraFxPro_ == null){
                return ;
            }
            bool isActive = false;
            int useApp = Utility.Utility.GetUsedPostEffect();
            if((1 & useApp) > 0 && specialCameraDofManager_ != null && Utility.Utility.IsDofEnableDeviceModel() == true)
            {
                specialCamera_.depthTextureMode |= DepthTextureMode.Depth;
                specialCameraFxPro_.DOFEnabled = value;

                specialCameraDofManager_.enabled = value;
                isActive = value;
            }else{
                specialCamera_.depthTextureMode = DepthTextureMode.None;
                specialCameraFxPro_.DOFEnabled = false;
                if(specialCameraDofManager_ != null){
                    specialCameraDofManager_.enabled = false;
                }
            } 
            if((4 & useApp) > 0 && specialCameraBloomManager_ != null && Utility.Utility.IsBloomEnableDeviceModel() == true)
            {
                specialCameraFxPro_.BloomEnabled = value;
                
                specialCameraBloomManager_.enabled = value;
                isActive = value;
            }
            else{
                specialCameraFxPro_.BloomEnabled = false;
                specialCameraFxPro_.Init(false);
                if(specialCameraBloomManager_ != null){
                    specialCameraBloomManager_.enabled = false;
                }
            }

            specialCameraFxPro_.enabled = isActive;

            // Applies to negative settings as well, so any value that is not positive leaves the
            // special camera with no depth texture and every effect off.
            if(useApp <= 0)
            {
                // ポスエフェクト起動していないので、
                // Dofコンポーネントをオフにする
                specialCamera_.depthTextureMode = DepthTextureMode.None;
                specialCameraFxPro_.enabled = false;
                specialCameraFxPro_.DOFEnabled = false;
                specialCameraFxPro_.BloomEnabled = false;
                specialCameraFxPro_.Init(false);

                if(specialCameraDofManager_ != null){
                    specialCameraDofManager_.enabled = false;
                }
                if(specialCameraBloomManager_ != null){
                    specialCameraBloomManager_.enabled = false;
                }
            }
        }

        /// <summary>
        /// Stores the scene references and clears previously loaded cameras. It reads
        /// stageManager.OnCameraCostumeSkillMotionEnd, so stageManager must not be null.
        /// </summary>
        public void Initialize(Transform targetParentTransform, DanceResumeController resumeController, Camera normalCamera, Camera spCamera, StageObject.StageManager stageManager){
            targetParentTransform_ = targetParentTransform;
			danceResumeController_ = resumeController;
            normalDanceCamera_ = normalCamera;
            specialCamera_ = spCamera;
            specialCameraTransform_ = specialCamera_.transform;
			loadedCameraStructDictionary_.Clear();
            stageManager_ = stageManager;

            endCostumeSkillCameraAction_ = stageManager_.OnCameraCostumeSkillMotionEnd;
        }

        /// <summary>
        /// Each loader is added to this GameObject once and reused on later calls. All three are
        /// re-initialized every time with the same error callback and resource type list.
        /// </summary>
        public void InitializeLoader(System.Action<string, Valdezo.Utility.AssetBundleLoadError> action,List<LoadResourceType> loadResourceTypeList){
            GameObject selfObject = gameObject;
            if(specialCameraLoader_ == null){
                specialCameraLoader_ = selfObject.AddComponent<InGameSpecialCameraLoader>();
            }
            specialCameraLoader_.Initialize(action, loadResourceTypeList);
            if(inGameMainCameraLoader_ == null){
                inGameMainCameraLoader_ = selfObject.AddComponent<InGameMainCameraMotionLoader>();
            }
            inGameMainCameraLoader_.Initialize(action, loadResourceTypeList);
            if(dofControllerLoader_ == null){
                dofControllerLoader_ = selfObject.AddComponent<InGameDofControllerLoader>();
            }
            dofControllerLoader_.Initialize(action, loadResourceTypeList);
        }

        /// <summary>
        /// Runs the three loads one after another, each waiting for the previous one. An error in
        /// the main camera load ends only that step, and the special cameras and DOF controllers
        /// still load.
        /// </summary>
        public IEnumerator LoadInGameCamera(InGameInfomationContiner.InGameMusicInfomation inGameInfo, InGamePrepareData inGamePrepareData, AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarInfomation){
            yield return StartCoroutine(LoadMainCamera(inGameInfo,avatarInfomation));
            yield return StartCoroutine(LoadSpecialCamera(inGameInfo, inGamePrepareData, avatarInfomation));
            yield return StartCoroutine(LoadDofController(inGameInfo));
        }

        /// <summary>
        /// The normal DOF controller is required. The special one counts only if the normal one
        /// succeeded. Example: if normal arrives but special does not, the normal animator still
        /// gets its controller, but isDofLoadSuccess_ ends false and InitializeFxPro removes FxPro
        /// from both cameras.
        /// </summary>
        private IEnumerator LoadDofController(InGameInfomationContiner.InGameMusicInfomation inGameInfo){
            yield return StartCoroutine(dofControllerLoader_.LoadDofController(inGameInfo));

            if(dofControllerLoader_.normalCameraResultController_ != null){
                GameObject normalCameraObject = normalDanceCamera_.gameObject;
                normalCameraAnimator_ = normalCameraObject.GetComponent<Animator>();
                if(normalCameraAnimator_ == null){
                    normalCameraAnimator_ = normalCameraObject.AddComponent<Animator>();
                }
                normalCameraAnimator_.runtimeAnimatorController = dofControllerLoader_.normalCameraResultController_;
                isDofLoadSuccess_ = true;
            }
            else{
                isDofLoadSuccess_ = false;
            }

            if(isDofLoadSuccess_ == true && dofControllerLoader_.specialCameraResultController_ != null)
            {
                GameObject specialCameraObject = specialCamera_.gameObject;
                specialCameraAnimator_ = specialCameraObject.GetComponent<Animator>();
                if(specialCameraAnimator_ == null){
                    specialCameraAnimator_ = specialCameraObject.AddComponent<Animator>();
                }
                specialCameraAnimator_.runtimeAnimatorController = dofControllerLoader_.specialCameraResultController_;
            }
            else{
                isDofLoadSuccess_ = false;
            }
        }
        
        /// <summary>
        /// Applies a bias to a camera. When isSetTransform is true, the bias rotation is multiplied
        /// onto the current local rotation and the bias position is added to the local position.
        /// Example: local position (0,1,0) with position_ (0,0.5,-2) becomes (0,1.5,-2). The FOV
        /// add and multiply are always copied to the converter.
        /// </summary>
        public void SetCameraInitTransfomr(InGameCameraBiasList.InGameCameraBiasStruct value, Transform target, MayaCameraConverter targetMayaCamera, bool isSetTransform){
            if(isSetTransform)
            {
                Quaternion rot = Quaternion.Euler(value.eulerAngle_);
                Quaternion targetRot = target.localRotation;
                target.localRotation = targetRot * rot;
				Vector3 targetPos = target.localPosition;
                targetPos += value.position_;
                target.localPosition = targetPos;
            }
            targetMayaCamera.fovBias_ = value.fovAdd_;
            targetMayaCamera.FovMultipleBias = value.fovMultiple_;
		}

        /// <summary>
        /// On a load error nothing is stored, so no MainCamera entry exists. An existing entry is
        /// updated in place instead of being replaced, so references to the tuple stay valid.
        /// </summary>
        private IEnumerator LoadMainCamera(InGameInfomationContiner.InGameMusicInfomation inGameInfo, AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarInfomation){
            yield return StartCoroutine(inGameMainCameraLoader_.LoadCameraObject(inGameInfo, avatarInfomation));
			if(inGameMainCameraLoader_.GetError() != AssetBundleLoadError.NoError){
				yield break;
			}
            if(loadedCameraStructDictionary_.ContainsKey(InGameCameraType.MainCamera) == false){
                InGameCameraTuple added = new InGameCameraTuple();
                added.gameObject_ = inGameMainCameraLoader_.resultGameObject_;
                added.animator_ = inGameMainCameraLoader_.resultAnimator_;
                loadedCameraStructDictionary_.Add(InGameCameraType.MainCamera, added);
            }else{
                InGameCameraTuple temp = loadedCameraStructDictionary_[InGameCameraType.MainCamera];
                temp.gameObject_ = inGameMainCameraLoader_.resultGameObject_;
                temp.animator_ = inGameMainCameraLoader_.resultAnimator_;
            }

            CameraStageObject cameraStageObj = null;
            // Two setups follow. With an animator, the motion object is placed under
            // targetParentTransform_ and drives the normal camera through the resume controller.
            // Without one, the normal camera is placed inside the loaded object and all of its own
            // updates are switched off.
            if(inGameMainCameraLoader_.resultAnimator_ != null){
                danceResumeController_.cameraAnimator_ = inGameMainCameraLoader_.resultAnimator_;
				danceResumeController_.cameraAnimator_.runtimeAnimatorController = inGameMainCameraLoader_.resultAnimatorController_;
				inGameMainCameraLoader_.resultGameObject_.transform.SetParent(targetParentTransform_, false);

                CameraScriptSetter cameraScriptSetter = new CameraScriptSetter();
                cameraScriptSetter.SetScript(normalDanceCamera_.gameObject, inGameMainCameraLoader_.resultGameObject_);

                cameraStageObj = inGameMainCameraLoader_.resultGameObject_.GetComponent<CameraStageObject>();
                if(cameraStageObj == null){
                    cameraStageObj = inGameMainCameraLoader_.resultGameObject_.AddComponent<CameraStageObject>();
                }
                cameraStageObj.isSetTimeProgress_ = false;

                MayaCameraConverter cameraConverter = inGameMainCameraLoader_.resultGameObject_.GetComponent<MayaCameraConverter>();
                cameraConverter.endMainCameraMotionAction_ = stageManager_.OnCameraDanceMotionEnded;

                InGameCameraBiasList bias = new InGameCameraBiasList();
                bias.LoadCameraBias(inGameInfo.assetName_, avatarInfomation.avatarAssetName_);
                // The bias loads asynchronously. This polls once per frame until it completes, and
                // applies the bias only if loading succeeded.
                while(bias.isLoadCompleted_ == false){
                    yield return null;
                }
                if(bias.isLoadSuccess_){
                    SetCameraInitTransfomr(bias.resultStruct_, normalDanceCamera_.transform, cameraConverter, true);
                }
            }else{
                // Passing true keeps the loaded object's world pose. The normal camera then sits
                // at its origin, turned 180 degrees about Y.
                inGameMainCameraLoader_.resultGameObject_.transform.SetParent(transform, true);
                normalDanceCamera_.gameObject.transform.SetParent(inGameMainCameraLoader_.resultGameObject_.transform, false);
                normalDanceCamera_.gameObject.transform.localPosition = Vector3.zero;
                normalDanceCamera_.gameObject.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);

                cameraStageObj = inGameMainCameraLoader_.resultGameObject_.GetComponent<CameraStageObject>();
                if(cameraStageObj == null){
                    cameraStageObj = inGameMainCameraLoader_.resultGameObject_.AddComponent<CameraStageObject>();
                }
                cameraStageObj.isStopUpdate_ = true;
                cameraStageObj.isSetTimeProgress_ = false;
                cameraStageObj.enabled = false;

                // The stored animator is replaced with whatever Animator sits on the stage object,
                // which may be null here. ResetCameras, StopCamera and
                // RestAnimatorSpeedForResumeCamera skip an entry whose animator_ is null.
                loadedCameraStructDictionary_[InGameCameraType.MainCamera].animator_ = cameraStageObj.GetComponent<Animator>();

                MayaCameraConverter cameraConverter = inGameMainCameraLoader_.resultGameObject_.GetComponent<MayaCameraConverter>();
                if(cameraConverter == null){
                    cameraConverter = inGameMainCameraLoader_.resultGameObject_.AddComponent<MayaCameraConverter>();
                }
                cameraConverter.enabled = false;
                
                InGameCameraBiasList bias = new InGameCameraBiasList();
                bias.LoadCameraBias(inGameInfo.assetName_, avatarInfomation.avatarAssetName_);
                while(bias.isLoadCompleted_ == false){
                    yield return null;
                }
                if(bias.isLoadSuccess_){
                    SetCameraInitTransfomr(bias.resultStruct_, normalDanceCamera_.transform, cameraConverter, true);
                }
            }
            // Both setups store their stage object, so ResetCameras and ChangeSpecialCamera can
            // rely on it. Within LoadInGameCamera the special cameras load after this step, so the
            // StagePreview switch fires only when such an entry already remained from an earlier
            // load.
            loadedCameraStructDictionary_[InGameCameraType.MainCamera].baseStageObject_ = cameraStageObj;
            if(loadedCameraStructDictionary_.ContainsKey(InGameCameraType.StagePreview) == true){
                ChangeSpecialCamera(InGameCameraType.StagePreview);
            }
        }

        /// <summary>
        /// Every loaded special camera gets its animator if one was returned, a DanceStageObject
        /// with time progress off, a parent of targetParentTransform_, and a disabled
        /// MayaCameraConverter bound to specialCamera_. New types are added and known types are
        /// updated in place.
        /// </summary>
        private IEnumerator LoadSpecialCamera(InGameInfomationContiner.InGameMusicInfomation inGameInfo,  InGamePrepareData inGamePrepareData, AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarInfomation){
            yield return StartCoroutine(specialCameraLoader_.LoadInGameSpecialCamera(inGameInfo, inGamePrepareData, avatarInfomation));
			if(specialCameraLoader_.GetError() != AssetBundleLoadError.NoError){
				yield break;
			}
            // specialCamera_ is a single shared camera. Only the first entry moves it by the
            // avatar's position offset, so the offset is not added once per entry. Example: with
            // three entries, the offset is added once, but all three converters receive the FOV
            // bias.
            bool isSpecialCameraBiasSet = false;
            foreach(var keyValuePair in specialCameraLoader_.resultGameObjectDictionary_)
            {
                if(loadedCameraStructDictionary_.ContainsKey(keyValuePair.Key) == false){
                    InGameCameraTuple added = new InGameCameraTuple();
                    added.gameObject_ = keyValuePair.Value;
                    if(specialCameraLoader_.resultAnimatorDictionary_.ContainsKey(keyValuePair.Key)){
                        added.animator_ = specialCameraLoader_.resultAnimatorDictionary_[keyValuePair.Key];
                    }
                    DanceStageObject danceStageObj = keyValuePair.Value.GetComponent<DanceStageObject>();
                    if(danceStageObj == null){
                        danceStageObj = keyValuePair.Value.AddComponent<DanceStageObject>();
                    }
                    danceStageObj.isSetTimeProgress_ = false;
                    added.baseStageObject_ = danceStageObj;
                    loadedCameraStructDictionary_.Add(keyValuePair.Key, added);
                    keyValuePair.Value.transform.SetParent(targetParentTransform_, false);
                    MayaCameraConverter converter = keyValuePair.Value.GetComponent<MayaCameraConverter>();
                    if(converter == null){
                        converter = keyValuePair.Value.AddComponent<MayaCameraConverter>();
                    }
                    converter.Initialize(specialCamera_);
                    converter.enabled = false;
                    // The bias takes the avatar's in-game camera position and FOV values, with
                    // zero rotation.
                    InGameCameraBiasList.InGameCameraBiasStruct targetStruct = new  InGameCameraBiasList.InGameCameraBiasStruct(
                        new Vector3(avatarInfomation.inGameCameraPositionX_,  avatarInfomation.inGameCameraPositionY_ ,  avatarInfomation.inGameCameraPositionZ_), 
                        new Vector3(0, 0, 0), 
                        avatarInfomation.inGameCameraFovBias_, 
                        avatarInfomation.inGameCameraFovMultiple_
                    );
                    SetCameraInitTransfomr(targetStruct, specialCamera_.transform, converter, isSpecialCameraBiasSet == false);
                    isSpecialCameraBiasSet = true;
                    
                }else{
                    InGameCameraTuple temp = loadedCameraStructDictionary_[keyValuePair.Key];
					temp.gameObject_ = keyValuePair.Value;
                    if(specialCameraLoader_.resultAnimatorDictionary_.ContainsKey(keyValuePair.Key)){
                        temp.animator_ = specialCameraLoader_.resultAnimatorDictionary_[keyValuePair.Key];
                    }

                    DanceStageObject danceStageObj = keyValuePair.Value.GetComponent<DanceStageObject>();
                    if(danceStageObj == null){
                        danceStageObj = keyValuePair.Value.AddComponent<DanceStageObject>();
                    }
                    danceStageObj.isSetTimeProgress_ = false;
                    temp.baseStageObject_ = danceStageObj;

					keyValuePair.Value.transform.SetParent(targetParentTransform_, false);
                    MayaCameraConverter converter = keyValuePair.Value.GetComponent<MayaCameraConverter>();
                    if(converter == null){
                        converter = keyValuePair.Value.AddComponent<MayaCameraConverter>();
                    }
                    converter.Initialize(specialCamera_);
                    converter.enabled = false;
                    InGameCameraBiasList.InGameCameraBiasStruct targetStruct = new  InGameCameraBiasList.InGameCameraBiasStruct(
                        new Vector3(avatarInfomation.inGameCameraPositionX_,  avatarInfomation.inGameCameraPositionY_ ,  avatarInfomation.inGameCameraPositionZ_), 
                        new Vector3(0, 0, 0), 
                        avatarInfomation.inGameCameraFovBias_, 
                        avatarInfomation.inGameCameraFovMultiple_
                    );
                    SetCameraInitTransfomr(targetStruct, specialCamera_.transform, converter, isSpecialCameraBiasSet == false);
                    isSpecialCameraBiasSet = true;
                }
            }
            // The container is unloaded only after every object and animator has been taken from
            // the loader's dictionaries.
            specialCameraLoader_.UnloadAssetBundleContiner();
        }

        private bool IsGameEndCameraType(InGameCameraType cameraType){
            bool result = (cameraType == InGameCameraType.Clear ||
                cameraType == InGameCameraType.FullClear || 
                cameraType == InGameCameraType.GameOver);
            return result;
        }

        /// <summary>
        /// Runs when the current special camera's converter reports the end of its motion. It
        /// dispatches by type: SR_Left or SR_Right goes to the costume-skill action, Clear,
        /// FullClear and GameOver go to the stage manager's game-end handler, and StagePreview goes
        /// to onEndStagePreview_ when set. In every case playback is marked as finished.
        /// </summary>
        private void EndSpecialCamera(){
            if(endCostumeSkillCameraAction_ != null &&
                (currentCameraType_ == InGameCameraType.SR_Left || currentCameraType_ == InGameCameraType.SR_Right)){
                endCostumeSkillCameraAction_();
            }
            else if(IsGameEndCameraType(currentCameraType_) == true){
                stageManager_.OnCameraGameEndMotionEnd();
            }else if(currentCameraType_ == InGameCameraType.StagePreview && stageManager_.onEndStagePreview_ != null)
            {
                stageManager_.onEndStagePreview_();
            }
            isPlaying_ = false;

        }

        /// <summary>
        /// Returns true for SR_Left, SR_Right and StagePreview, and false for every other type.
        /// </summary>
        private bool IsReassinedCamera(InGameCameraType cameraType){
            if(cameraType == InGameCameraType.SR_Left || cameraType == InGameCameraType.SR_Right || cameraType == InGameCameraType.StagePreview){
                return true;
            }
            return false;
        }

        /// <summary>
        /// Every loaded camera is rewound by trigger and its progress is set to zero. Each entry
        /// must have a stage object; an entry without an animator is not triggered.
        /// </summary>
        public void ResetCameras()
        {            
            foreach(var keyValuePair in loadedCameraStructDictionary_)
            {
                if(keyValuePair.Value.animator_ != null){
                    keyValuePair.Value.animator_.SetTrigger("ReStart");
                }
                keyValuePair.Value.baseStageObject_.timeProgress_ = 0;
            }
            if(normalCameraAnimator_ != null)
            {
                normalCameraAnimator_.SetTrigger("ReStart");
            }
            if(normalCameraDofManager_ != null)
            {
                normalCameraDofManager_.timeProgress_ = 0;
            }
            if(specialCameraAnimator_ != null)
            {
                specialCameraAnimator_.SetTrigger("ReStart");
            }
            if(specialCameraDofManager_ != null)
            {
                specialCameraDofManager_.timeProgress_ = 0;
            }
        }

        public bool isPlayingSpecialCameraAnimation(){
            return isPlaying_;
        }

        /// <summary>
        /// Does nothing for a type that was never loaded. Otherwise the current camera's end
        /// callback is detached first, so a camera being left cannot call EndSpecialCamera. A
        /// special camera being left is also rewound with ReStart and its progress is zeroed,
        /// together with the special DOF animator.
        /// </summary>
        public void ChangeSpecialCamera(InGameCameraType cameraType){
            if(loadedCameraStructDictionary_.ContainsKey(cameraType) == false){
                return ;
            }
            GameObject currentCameraObject = loadedCameraStructDictionary_[currentCameraType_].gameObject_;
            MayaCameraConverter currentConverter = currentCameraObject.GetComponent<MayaCameraConverter>();
            currentConverter.endCameraMotionAction_ = null;
            if(currentCameraType_ != InGameCameraType.MainCamera){
                loadedCameraStructDictionary_[currentCameraType_].animator_.SetTrigger("ReStart");
                loadedCameraStructDictionary_[currentCameraType_].baseStageObject_.timeProgress_ = 0;

                if(specialCameraAnimator_ != null)
                {
                    specialCameraAnimator_.SetTrigger("ReStart");
                }
                if(specialCameraDofManager_ != null)
                {
                    specialCameraDofManager_.timeProgress_ = 0;
                }
            }

            currentCameraType_ = cameraType;

            GameObject targetCameraObject = loadedCameraStructDictionary_[currentCameraType_].gameObject_;
            MayaCameraConverter targetConverter = targetCameraObject.GetComponent<MayaCameraConverter>(); 
            // Bloom clocks are moved to the incoming camera's progress. A special camera rewound
            // above therefore contributes zero when it is chosen again.
            SetCameraFxTime(loadedCameraStructDictionary_[currentCameraType_].baseStageObject_.timeProgress_);
            if(currentCameraType_ == InGameCameraType.MainCamera){
                isPlaying_ = false;
                normalDanceCamera_.enabled = true;
                specialCamera_.enabled = false;

                // The special camera's effects are switched off before the main camera's are
                // switched on, so the main camera ends up with the active set.
                SetSpecialCameraFxPro(false);
                SetMainCameraFxPro(true);
                if(normalCameraAnimator_ != null){
                    normalCameraAnimator_.SetTrigger("Start");
                }
            }else{
                isPlaying_ = true;
                if(targetConverter != null){
                    targetConverter.enabled = true;
                    targetConverter.endCameraMotionAction_ = EndSpecialCamera;
                }

                // Passing false keeps the special camera's local pose, including the bias offset
                // from LoadSpecialCamera, relative to each camera object it is moved under.
                specialCameraTransform_.SetParent(targetCameraObject.transform, false);
                normalDanceCamera_.enabled = false;
                specialCamera_.enabled = true;

                StartAnimator(cameraType);

                SetMainCameraFxPro(false);
                SetSpecialCameraFxPro(true);
                // StagePreview re-runs FxPro.Init after the effect flags are set.
                if(cameraType == InGameCameraType.StagePreview && specialCameraFxPro_ != null){
                    specialCameraFxPro_.Init(false);
                }
            }             
        }

        /// <summary>
        /// Speed 0 freezes every stored animator and both DOF animators in place without changing
        /// their state.
        /// </summary>
        public void StopCamera(){
            foreach(var keyValuePair in loadedCameraStructDictionary_)
            {
                if(keyValuePair.Value.animator_ != null){
                    keyValuePair.Value.animator_.speed = 0;
                }
            }
            if(normalCameraAnimator_ != null){
                normalCameraAnimator_.speed = 0;
            }
            if(specialCameraAnimator_ != null){
                specialCameraAnimator_.speed = 0;
            }
        }

        /// <summary>
        /// Sets each speed back to exactly 1, whatever it was before StopCamera.
        /// </summary>
        public void RestAnimatorSpeedForResumeCamera(){
            foreach(var keyValuePair in loadedCameraStructDictionary_)
            {
                if(keyValuePair.Value.animator_ != null){
                    keyValuePair.Value.animator_.speed = 1;
                }
            }
            if(normalCameraAnimator_ != null){
                normalCameraAnimator_.speed = 1;
            }
            if(specialCameraAnimator_ != null){
                specialCameraAnimator_.speed = 1;
            }
        }
        
        /// <summary>
        /// The entry's animator must not be null, because Start is triggered on it directly. The
        /// per-layer next-state info is recorded only on this type's first start. After that, Start
        /// also goes to the normal DOF animator for MainCamera, or to the special DOF animator for
        /// any other type.
        /// </summary>
        private void StartAnimator(InGameCameraType cameraType){
            if(loadedCameraStructDictionary_.ContainsKey(cameraType) == true){
                Animator targetAnimator = loadedCameraStructDictionary_[cameraType].animator_;
                targetAnimator.SetTrigger("Start");
                if(firstStateInfoDictionary_.ContainsKey(cameraType) == false){
                    int layerCount = targetAnimator.layerCount;
                    AnimatorStateInfo[] infoArray = new AnimatorStateInfo[layerCount];
                    for(int layerIndex = 0; layerIndex < layerCount; layerIndex++){
                        AnimatorStateInfo animatorState = targetAnimator.GetNextAnimatorStateInfo(layerIndex);
                        infoArray[layerIndex] = animatorState;
                    }
                    firstStateInfoDictionary_.Add(cameraType, infoArray);
                }
            }else{
                Debug.Log.Error("not found SpecialCamera Type: " + cameraType);
            }

            if(cameraType == InGameCameraType.MainCamera && normalCameraAnimator_ != null){
                normalCameraAnimator_.SetTrigger("Start");
            }
            else if(specialCameraAnimator_ != null){
                specialCameraAnimator_.SetTrigger("Start");
            }
        }
    }
}
