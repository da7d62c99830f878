/*
 * Loads the in-game special cameras from asset bundles, instantiates each camera prefab and
 * attaches its animator controller. These are the stage preview camera, the clear, full-combo,
 * game-over and stage-clear cameras, and the left and right costume-skill cameras. A caller runs
 * Initialize first, which creates seven bundle loaders. SetUrlPath then builds every bundle path
 * into fields, and the LoadInGameSpecialCamera coroutine loads the cameras one at a time, each on
 * a fixed loader slot. Results go into two public dictionaries keyed by camera type, and
 * OnDestoryMonobehaviour unloads the bundles and destroys the instances.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Utility;
using Valdezo.Data;
using AvatarIdCharacterModelInfomationData = Valdezo.Data.AvatarIdCharacterModelInfomationData;

namespace Valdezo.ModelAssetBundleLoader.InGame.InGameCameraLoader
{
    public class InGameSpecialCameraLoader : ModelAssetBundleLoader.AssetBundleLoader.AbstructAssetBundleLoaderBehavior
    {
        /// <summary>
        /// Prefix shared by the stage, clear, full-combo, game-over and stage-clear bundle paths.
        /// The name constants after it are also the prefab names looked up inside those bundles.
        /// </summary>
        readonly string StageCameraAssetNamePart_ = "Camera/InGame/Stage/";
        readonly string ClearCameraAssetName_ = "GF_clear_camera";
        readonly string FullComboCameraAssetName_ = "GF_fullcombo_camera";
        readonly string GameOverCameraAssetName_ = "GF_gameover_camera";
        readonly string StageClearCameraAssetName_ = "GF_stageclear_camera";
        /// <summary>
        /// Prefix for the costume-skill camera bundles, which sit under a different folder from the
        /// stage cameras.
        /// </summary>
        readonly string CostumeSkillCameraAssetNamePart_ = "Camera/InGame/Costume/";

        /// <summary>
        /// Bundle paths built by SetUrlPath. Each stays null until then, and both GetPathList and
        /// the load coroutines read them.
        /// </summary>
        string stageCameraAssetBundleUrl_;
        string clearCameraAssetBundle_Url_;
        string fullcomboCameraAssetBundleUrl_;
        string gameOverCameraAssetBundleUrl_;
        string stageClearCameraAssetBundleUrl_;
        string skillRCameraAssetBundleUrl_;
        string skillLCameraAssetBundleUrl_;
        /// <summary>
        /// The costume skill name part, reused as the stem of the prefab and controller names
        /// inside the skill bundle. It is empty when that side has no skill.
        /// </summary>
        string skillRCameraAssetName_;
        string skillLCameraAssetName_;

        /// <summary>
        /// One loader per camera, created by Initialize. Slots 0–3 serve clear, full-combo,
        /// game-over and stage-clear, slot 4 serves the stage camera, and slots 5 and 6 serve the
        /// left and right skill cameras.
        /// </summary>
        List<ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader> loaderList_ = new List<ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader>();

        /// <summary>
        /// The instantiated camera for each type. Reloading a type destroys the earlier instance
        /// first, so each key holds at most one live object.
        /// </summary>
        public Dictionary<InGameCameraType, GameObject> resultGameObjectDictionary_ = new Dictionary<InGameCameraType, GameObject>();
        /// <summary>
        /// The Animator found on each instance; its controller is set from the same bundle the
        /// prefab came from.
        /// </summary>
        public Dictionary<InGameCameraType, Animator> resultAnimatorDictionary_ = new Dictionary<InGameCameraType, Animator>();

        /// <summary>
        /// Collects the bundle paths that will be needed. A path is listed only when SetUrlPath has
        /// filled it and its resource type passes isContainLoadReousrce, so the list is empty if
        /// this runs before SetUrlPath.
        /// </summary>
        public override List<string> GetPathList()
        {
            List<string> tempList = new List<string>();

            if (!string.IsNullOrEmpty(stageCameraAssetBundleUrl_) && isContainLoadReousrce(LoadResourceType.StartWaitMotion))
                tempList.Add(stageCameraAssetBundleUrl_);
            if (!string.IsNullOrEmpty(clearCameraAssetBundle_Url_) && isContainLoadReousrce(LoadResourceType.NormalClearMotion))
                tempList.Add(clearCameraAssetBundle_Url_);
            if (!string.IsNullOrEmpty(fullcomboCameraAssetBundleUrl_) && isContainLoadReousrce(LoadResourceType.FullComboClearMotion))
                tempList.Add(fullcomboCameraAssetBundleUrl_);
            if (!string.IsNullOrEmpty(gameOverCameraAssetBundleUrl_) && isContainLoadReousrce(LoadResourceType.GameOverMotion))
                tempList.Add(gameOverCameraAssetBundleUrl_);
            // The stage-clear camera is gated by the same NormalClearMotion type as the clear
            // camera, so both are listed or neither is.
            if (!string.IsNullOrEmpty(stageClearCameraAssetBundleUrl_) && isContainLoadReousrce(LoadResourceType.NormalClearMotion))
                tempList.Add(stageClearCameraAssetBundleUrl_);
            if (!string.IsNullOrEmpty(skillRCameraAssetBundleUrl_) && isContainLoadReousrce(LoadResourceType.SRCostumeMotionR))
                tempList.Add(skillRCameraAssetBundleUrl_);
            if (!string.IsNullOrEmpty(skillLCameraAssetBundleUrl_) && isContainLoadReousrce(LoadResourceType.SRCostumeMotionL))
                tempList.Add(skillLCameraAssetBundleUrl_);
            return tempList;
        }

        /// <summary>
        /// Must run before GetPathList and LoadInGameSpecialCamera, which read the fields filled
        /// here. An empty skill part clears that side's path, so its skill camera is skipped later.
        /// </summary>
        public void SetUrlPath(InGameInfomationContiner.InGameMusicInfomation infomation, AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarInfomation, string costumeLSkillAssetPartName, string costumeRSkillAssetPartName)
        {
            SetStageCameraAssetBundleUrl(infomation);
            SetClearCameraAssetBundleUrl();
            SetFullComboCameraAssetBundleUrl(avatarInfomation);
            SetStageClearCameraAssetBundleUrl();
            SetGameOverCameraAssetBundleUrl();
            SetSkillLCameraAssetBundleUrl(costumeLSkillAssetPartName, avatarInfomation);
            SetSkillRCameraAssetBundleUrl(costumeRSkillAssetPartName, avatarInfomation);
        }

        void SetStageCameraAssetBundleUrl(InGameInfomationContiner.InGameMusicInfomation infomation)
        {
            // For example, a stageAssetName_ of "st01" gives "Camera/InGame/Stage/st01_camera",
            // the same stem that GetStageCameraObjectName uses for the prefab.
            stageCameraAssetBundleUrl_ = StageCameraAssetNamePart_ + infomation.stageAssetName_ + "_camera";
        }

        void SetClearCameraAssetBundleUrl()
        {
            clearCameraAssetBundle_Url_ = StageCameraAssetNamePart_ + ClearCameraAssetName_;
        }

        void SetFullComboCameraAssetBundleUrl(AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarInfomation)
        {
            // The suffix from GetCameraTypePreffix depends on the avatar, so the full-combo bundle
            // can differ per avatar, while the clear, game-over and stage-clear bundles use fixed
            // names.
            fullcomboCameraAssetBundleUrl_ = StageCameraAssetNamePart_ + FullComboCameraAssetName_ + AssetBundlePathUtility.GetCameraTypePreffix(avatarInfomation, AssetBundleCameraType.FullComboClear);
        }

        void SetStageClearCameraAssetBundleUrl()
        {
            stageClearCameraAssetBundleUrl_ = StageCameraAssetNamePart_ + StageClearCameraAssetName_;
        }

        void SetGameOverCameraAssetBundleUrl()
        {
            gameOverCameraAssetBundleUrl_ = StageCameraAssetNamePart_ + GameOverCameraAssetName_;
        }

        void SetSkillLCameraAssetBundleUrl(string costumeSkillAssetPartName, AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarInfomation)
        {
            if (!string.IsNullOrEmpty(costumeSkillAssetPartName))
            {
                // For example, a part name "abc" gives "Camera/InGame/Costume/abc_Camera" followed
                // by the avatar's Other-type suffix.
                skillLCameraAssetBundleUrl_ = CostumeSkillCameraAssetNamePart_ + costumeSkillAssetPartName + "_Camera" + AssetBundlePathUtility.GetCameraTypePreffix(avatarInfomation, AssetBundleCameraType.Other);
                skillLCameraAssetName_ = costumeSkillAssetPartName;
            }
            else
            {
                // Empty values mark the side as unused: GetPathList drops it and
                // LoadInGameSpecialCamera never starts its load.
                skillLCameraAssetBundleUrl_ = string.Empty;
                skillLCameraAssetName_ = string.Empty;
            }
        }

        void SetSkillRCameraAssetBundleUrl(string costumeSkillAssetPartName, AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarInfomation)
        {
            if (!string.IsNullOrEmpty(costumeSkillAssetPartName))
            {
                skillRCameraAssetBundleUrl_ = CostumeSkillCameraAssetNamePart_ + costumeSkillAssetPartName + "_Camera" + AssetBundlePathUtility.GetCameraTypePreffix(avatarInfomation, AssetBundleCameraType.Other);
                skillRCameraAssetName_ = costumeSkillAssetPartName;
            }
            else
            {
                skillRCameraAssetBundleUrl_ = string.Empty;
                skillRCameraAssetName_ = string.Empty;
            }
        }

        /// <summary>
        /// Unloads each loader's bundle and drops the loaders before the base teardown, then
        /// destroys every camera instance still held in the result dictionary.
        /// </summary>
        public override void OnDestoryMonobehaviour()
        {
            for (int i = 0, max = loaderList_.Count; i < max; i++)
            {
                loaderList_[i].UnloadAssetBundleContiner();
                loaderList_[i] = null;
            }
            loaderList_.Clear();

            base.OnDestoryMonobehaviour();

            if (resultGameObjectDictionary_ != null)
            {
                foreach (var keyValue in resultGameObjectDictionary_)
                {
                    Destroy(keyValue.Value);
                }
                resultGameObjectDictionary_.Clear();
            }
        }

        public override void Initialize(System.Action<string, AssetBundleLoadError> errorAction, List<LoadResourceType> loadResourceTypeList = null)
        {
            base.Initialize(errorAction, loadResourceTypeList);

            // Seven loaders, one for each fixed slot 0–6 used by LoadInGameSpecialCamera. Because
            // the list is appended to, loaderList_[i] names the loader just added only when the
            // list was empty on entry, as after construction or OnDestoryMonobehaviour.
            for (int i = 0; i < 7; i++)
            {
                loaderList_.Add(new ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader(errorAction));
                loaderList_[i].Initialize();
            }
        }

        /// <summary>
        /// Loads the cameras in sequence, each waiting for the previous one to finish. A failure
        /// ends only that camera's coroutine, so later cameras still load. Initialize and
        /// SetUrlPath must have run first, and inGamePrepareData is not read here.
        /// </summary>
        public IEnumerator LoadInGameSpecialCamera(InGameInfomationContiner.InGameMusicInfomation inGameInfo, InGamePrepareData inGamePrepareData, AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarInfo)
        {
            yield return StartCoroutine(LoadNotStageCamera(InGameCameraType.Clear, 0, avatarInfo));
            yield return StartCoroutine(LoadNotStageCamera(InGameCameraType.FullClear, 1, avatarInfo));
            yield return StartCoroutine(LoadNotStageCamera(InGameCameraType.GameOver, 2, avatarInfo));
            yield return StartCoroutine(LoadNotStageCamera(InGameCameraType.StageClear, 3, avatarInfo));
            // The stage camera's prefab and controller names are built from inGameInfo's stage
            // name, which should match the name SetUrlPath used for the bundle path.
            yield return StartCoroutine(LoadStageCamera(inGameInfo.stageAssetName_, 4, avatarInfo));
            // A skill camera starts only when SetUrlPath gave its side a non-empty skill part.
            if (!string.IsNullOrEmpty(skillLCameraAssetBundleUrl_))
                yield return StartCoroutine(LoadCostumeSkillCamera(InGameCameraType.SR_Left, avatarInfo, skillLCameraAssetName_, 5));
            if (!string.IsNullOrEmpty(skillRCameraAssetBundleUrl_))
                yield return StartCoroutine(LoadCostumeSkillCamera(InGameCameraType.SR_Right, avatarInfo, skillRCameraAssetName_, 6));
        }

        /// <summary>
        /// Follows the same flow as the other camera loaders, but picks the bundle path by side and
        /// builds the prefab and controller names from the skill name plus the avatar suffix.
        /// </summary>
        IEnumerator LoadCostumeSkillCamera(InGameCameraType cameraType, AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarInfomation, string costumeSkillCameraAssetName, int loaderIndex)
        {
            // Stops quietly when there is no skill name or the side's resource type is not
            // requested.
            if (string.IsNullOrEmpty(costumeSkillCameraAssetName) || !isContainLoadReousrce(ChangeCameraTypeToLoadResource(cameraType)))
                yield break;

            // Removing an existing entry first keeps the Dictionary.Add calls below from throwing
            // on a duplicate key and keeps the old instance from being left behind.
            if (resultGameObjectDictionary_.ContainsKey(cameraType))
            {
                GameObject existGameObj = resultGameObjectDictionary_[cameraType];
                Debug.Log.Warning("Exists Specical Camera! Delete Old SpecialCamera: " + existGameObj.name);
                resultGameObjectDictionary_.Remove(cameraType);
                resultAnimatorDictionary_.Remove(cameraType);
                Destroy(existGameObj);
            }

            ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader currentLoader = loaderList_[loaderIndex];

            BaseAssetBundleStruct tempStruct = new BaseAssetBundleStruct();

            if (cameraType == InGameCameraType.SR_Left)
                tempStruct.urlPart_ = skillLCameraAssetBundleUrl_;
            else if (cameraType == InGameCameraType.SR_Right)
                tempStruct.urlPart_ = skillRCameraAssetBundleUrl_;

            // Reached when cameraType is neither skill side or the path was cleared. The failure
            // is reported through errorAction_ before stopping.
            if (string.IsNullOrEmpty(tempStruct.urlPart_))
            {
                if (errorAction_ != null)
                    errorAction_("CostumeSkill Camera Load Failed", AssetBundleLoadError.Other);
                yield break;
            }

            yield return StartCoroutine(currentLoader.LoadAssetBundle(tempStruct));

            if (currentLoader.loadError_ != AssetBundleLoadError.None)
            {
                if (errorAction_ != null)
                    errorAction_("CostumeSkill Camera Load Failed", AssetBundleLoadError.Other);
                yield break;
            }

            // For a skill name "abc", the prefab is "abc_cam" plus the suffix, and the controller
            // is "abc_Camera_Controller" plus the same suffix.
            string gameObjectName = costumeSkillCameraAssetName + "_cam" + AssetBundlePathUtility.GetCameraTypePreffix(avatarInfomation, AssetBundleCameraType.Other);
            GameObject loadedGameObject = currentLoader.assetBundleContainer_.GetAsset<GameObject>(gameObjectName);
            if (loadedGameObject == null)
            {
                Debug.Log.Error("CostumeSkill Camera Load Failed: " + gameObjectName);
                if (errorAction_ != null)
                    errorAction_("CostumeSkill Camera Load Failed: " + gameObjectName, AssetBundleLoadError.Other);
                yield break;
            }

            // The scene object is a copy made with Instantiate, separate from the asset kept in
            // the loader's container.
            GameObject resultGameObject = GameObject.Instantiate(loadedGameObject) as GameObject;
            resultGameObjectDictionary_.Add(cameraType, resultGameObject);
            Animator resultAnimator = resultGameObject.GetComponent<Animator>();
            resultAnimatorDictionary_.Add(cameraType, resultAnimator);

            // アニメータのロード
            string controllerName = costumeSkillCameraAssetName + "_Camera_Controller" + AssetBundlePathUtility.GetCameraTypePreffix(avatarInfomation, AssetBundleCameraType.Other);
            RuntimeAnimatorController controller = loaderList_[loaderIndex].assetBundleContainer_.GetAsset<RuntimeAnimatorController>(controllerName);
            resultAnimator.runtimeAnimatorController = controller;
        }

        /// <summary>
        /// Loads the stage preview camera, gated by StartWaitMotion. On a bundle error or a missing
        /// prefab it returns without calling errorAction_, so StagePreview is simply absent from
        /// both dictionaries.
        /// </summary>
        IEnumerator LoadStageCamera(string stageAssetName, int loaderIndex, AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarInfomation)
        {
            if (!isContainLoadReousrce(ChangeCameraTypeToLoadResource(InGameCameraType.StagePreview)))
                yield break;

            if (resultGameObjectDictionary_.ContainsKey(InGameCameraType.StagePreview))
            {
                GameObject existGameObj = resultGameObjectDictionary_[InGameCameraType.StagePreview];
                Debug.Log.Warning("Exists Specical Camera! Delete Old SpecialCamera: " + existGameObj.name);
                resultGameObjectDictionary_.Remove(InGameCameraType.StagePreview);
                resultAnimatorDictionary_.Remove(InGameCameraType.StagePreview);
                Destroy(existGameObj);
            }

            BaseAssetBundleStruct tempStruct = new BaseAssetBundleStruct();
            tempStruct.urlPart_ = stageCameraAssetBundleUrl_;

            // Waits for this slot's loader to finish before reading its error state and its
            // container.
            yield return StartCoroutine(loaderList_[loaderIndex].LoadAssetBundle(tempStruct));

            if (loaderList_[loaderIndex].loadError_ != AssetBundleLoadError.None)
                yield break;

            string gameObjectName = GetStageCameraObjectName(stageAssetName);
            GameObject loadedGameObject = loaderList_[loaderIndex].assetBundleContainer_.GetAsset<GameObject>(gameObjectName);
            if (loadedGameObject == null)
            {
                Debug.Log.Error("StageCamera Load Fail: " + gameObjectName);
                yield break;
            }

            GameObject resultGameObject = GameObject.Instantiate(loadedGameObject) as GameObject;
            resultGameObjectDictionary_.Add(InGameCameraType.StagePreview, resultGameObject);
            Animator resultAnimator = resultGameObject.GetComponent<Animator>();
            resultAnimatorDictionary_.Add(InGameCameraType.StagePreview, resultAnimator);

            // アニメータのロード
            string controllerName = stageAssetName + "_Camera_Controller";
            // The controller name uses the bare stage name with no avatar suffix, so "st01" gives
            // "st01_Camera_Controller".
            RuntimeAnimatorController controller = loaderList_[loaderIndex].assetBundleContainer_.GetAsset<RuntimeAnimatorController>(controllerName);
            resultAnimator.runtimeAnimatorController = controller;
        }

        string GetStageCameraObjectName(string stageAssetName)
        {
            return stageAssetName + "_camera";
        }

        /// <summary>
        /// Loads one of the clear, full-combo, game-over or stage-clear cameras. The bundle path
        /// comes from GetNotStageCameraAssetBundleUrl, and the prefab and controller names come
        /// from the numeric value of cameraType.
        /// </summary>
        IEnumerator LoadNotStageCamera(InGameCameraType cameraType, int loaderIndex, AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarInfomation)
        {
            if (!isContainLoadReousrce(ChangeCameraTypeToLoadResource(cameraType)))
                yield break;

            if (resultGameObjectDictionary_.ContainsKey(cameraType))
            {
                GameObject existGameObj = resultGameObjectDictionary_[cameraType];
                Debug.Log.Warning("Exists Specical Camera! Delete Old SpecialCamera: " + existGameObj.name);
                resultGameObjectDictionary_.Remove(cameraType);
                resultAnimatorDictionary_.Remove(cameraType);
                Destroy(existGameObj);
            }

            BaseAssetBundleStruct tempStruct = new BaseAssetBundleStruct();
            tempStruct.urlPart_ = GetNotStageCameraAssetBundleUrl(cameraType);

            yield return StartCoroutine(loaderList_[loaderIndex].LoadAssetBundle(tempStruct));

            // A failed bundle load is reported through errorAction_, and the camera type is left
            // out of the dictionaries.
            if (loaderList_[loaderIndex].loadError_ != AssetBundleLoadError.None)
            {
                if (errorAction_ != null)
                    errorAction_("SpecialCameraLoad Error", AssetBundleLoadError.Other);
                yield break;
            }

            // The cast passes the enum's numeric value, which GetNotStageGameObjectName and
            // GetNotStageAnimatorControllerAssetName compare against 4 to 7.
            string gameObjectName = GetNotStageGameObjectName((int)cameraType, avatarInfomation);
            GameObject loadedGameObject = loaderList_[loaderIndex].assetBundleContainer_.GetAsset<GameObject>(gameObjectName);
            if (loadedGameObject == null)
            {
                Debug.Log.Error("Special Camera Load Error \n name: " + gameObjectName);
                if (errorAction_ != null)
                    errorAction_("SpecialCameraLoad Error name: " + gameObjectName, AssetBundleLoadError.Other);
                yield break;
            }

            GameObject resultGameObject = GameObject.Instantiate(loadedGameObject) as GameObject;
            resultGameObjectDictionary_.Add(cameraType, resultGameObject);
            Animator resultAnimator = resultGameObject.GetComponent<Animator>();
            resultAnimatorDictionary_.Add(cameraType, resultAnimator);

            // アニメータのロード
            string controllerName = GetNotStageAnimatorControllerAssetName((int)cameraType);
            RuntimeAnimatorController controller = loaderList_[loaderIndex].assetBundleContainer_.GetAsset<RuntimeAnimatorController>(controllerName);
            resultAnimator.runtimeAnimatorController = controller;
        }

        /// <summary>
        /// Maps the numeric camera value 4–7 to a prefab name, and any other value to an empty
        /// name. Only the full-combo name carries the avatar suffix, matching its bundle path.
        /// </summary>
        string GetNotStageGameObjectName(int index, AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarInfomation)
        {
            if (index == 4) // clear
                return ClearCameraAssetName_;
            else if (index == 5) // fullcombo
                return FullComboCameraAssetName_ + AssetBundlePathUtility.GetCameraTypePreffix(avatarInfomation, AssetBundleCameraType.FullComboClear);
            else if (index == 6) // gameover
                return GameOverCameraAssetName_;
            else if (index == 7) // stageclear
                return StageClearCameraAssetName_;
            else
                return string.Empty;
        }

        /// <summary>
        /// Controller names are fixed strings for the same four values and stay the same for every
        /// avatar, even where the prefab name does not.
        /// </summary>
        string GetNotStageAnimatorControllerAssetName(int index)
        {
            if (index == 4) // clear
                return "GF_clear_Camera_Controller";
            else if (index == 5) // fullcombo
                return "GF_fullcombo_Camera_Controller";
            else if (index == 6) // gameover
                return "GF_gameover_Camera_Controller";
            else if (index == 7) // stageclear
                return "GF_stageclear_Camera_Controller";
            else
                return string.Empty;
        }


        /// <summary>
        /// Returns the path SetUrlPath filled for the four non-stage types. Any other type is
        /// logged and gives an empty path.
        /// </summary>
        string GetNotStageCameraAssetBundleUrl(InGameCameraType cameraType)
        {
            if (cameraType == InGameCameraType.Clear)
                return clearCameraAssetBundle_Url_;
            else if (cameraType == InGameCameraType.FullClear)
                return fullcomboCameraAssetBundleUrl_;
            else if (cameraType == InGameCameraType.GameOver)
                return gameOverCameraAssetBundleUrl_;
            else if (cameraType == InGameCameraType.StageClear)
                return stageClearCameraAssetBundleUrl_;
            else
            {
                Debug.Log.Error("UnExpected cameraType: " + cameraType);
                return string.Empty;
            }
        }

        /// <summary>
        /// Maps a camera type to the resource type that gates its load. Clear and stage clear share
        /// NormalClearMotion, and any unlisted type gives LoadResourceType.None.
        /// </summary>
        LoadResourceType ChangeCameraTypeToLoadResource(InGameCameraType target)
        {
            if (target == InGameCameraType.Clear)
                return LoadResourceType.NormalClearMotion;
            else if (target == InGameCameraType.FullClear)
                return LoadResourceType.FullComboClearMotion;
            else if (target == InGameCameraType.GameOver)
                return LoadResourceType.GameOverMotion;
            else if (target == InGameCameraType.SR_Left)
                return LoadResourceType.SRCostumeMotionL;
            else if (target == InGameCameraType.SR_Right)
                return LoadResourceType.SRCostumeMotionR;
            if (target == InGameCameraType.StageClear)
                return LoadResourceType.NormalClearMotion;
            else if (target == InGameCameraType.StagePreview)
                return LoadResourceType.StartWaitMotion;
            else
                return LoadResourceType.None;
        }
    }
}
