/*
 * Loads the content a dance scene needs. The camera manager is always set up first. At the MakeUp
 * performance level or above, Initialize also sets up the effect and background managers and each
 * asset bundle loader, as components on this GameObject. LoadInGameResources then runs as a
 * coroutine. It loads voice data if needed; below MakeUp it downloads only music and images.
 * Otherwise it collects every loader's bundle paths into one download, then loads model,
 * background, motion, camera, facial, effect and costume-skill content in a fixed order, setting
 * isSuccess_ on each finish or failure.
 */
using Valdezo.Data;
using Valdezo.Data.AvatarIdCharacterModelInfomationData;
using Valdezo.Debug;
using Valdezo.ModelAssetBundleLoader;
using Valdezo.ModelAssetBundleLoader.InGame;
using Valdezo.Scene.DanceScene.StageObject;
using Valdezo.Scene.InGame.Sound;
using Valdezo.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.ModelAssetBundleLoader.InGame.InGameFacialLoader;

namespace Valdezo.Scene.DanceScene.DanceSceneManager
{
    //WriteMemo:3Dオブジェクト(Model,Facial,BG)ロードを担当するクラスです
    // StageObject.StageManager経由でロードしているオブジェクトを呼ぶクラスのつもりです＜Manager
    [RequireComponent(typeof(StageManager))]
    public class InGame3DResourceLoadManager : MonoBehaviour
    {
        /// <summary>
        /// Cached in Awake. RequireComponent puts a StageManager on the same GameObject, and the
        /// cameras, transforms and resume controller used below are read from it.
        /// </summary>
        private StageManager stageManager_;
        public InGameCharacterModelLoader modelLoader_ { get; private set; }
        public DanceMotionLoader danceMotionLoader_ { get; private set; }
        public FacialLoader facialLoader_ { get; private set; }
        public StageFacialLoader stageFacialLoader_ { get; private set; }
        public CostumeSkillFacialLoader costumeSkillFacialLoader_ { get; private set; }
        public InGameModelEffectManager modelEffectManager_ { get; private set; }
        public InGameCameraManager cameraManager_ { get; private set; }
        public InGameBGManager bgManager_ { get; private set; }
        public InGameFacialScfriptableObjectLoader facialScriptableObjectLoader_ { get; private set; }
        public FacialForScriptableObjectLoader facialForScriptableObjectLoader_ { get; private set; }

        /// <summary>
        /// Looked up from the master avatar id during LoadInGameResources and passed to the
        /// loaders. InGame3DScriptSetterInitializer also reads it from here.
        /// </summary>
        public AvatarIdCharacterModelInfomation avatarIdCharacterInfomation_ { get; private set; }

        /// <summary>
        /// Written only by LoadInGameResources and endLoadResource. Callers read it once the
        /// loading coroutine has ended.
        /// </summary>
        public bool isSuccess_ { get; private set; }
        private void Awake()
        {
            stageManager_ = GetComponent<StageManager>();
        }
        /// <summary>
        /// Must run before LoadInGameResources. Below MakeUp it returns right after the camera
        /// manager is set up, so the other managers and all loaders stay null. In that case
        /// LoadInGameResources takes its music-only branch, which never touches them.
        /// </summary>
        public void Initialize(int optionPerformanceFlagValue, Action<string, AssetBundleLoadError> action, List<LoadResourceType> loadResourceTypeList)
        {
            GameObject go = this.gameObject;
            cameraManager_ = go.GetComponent<InGameCameraManager>();
            if (cameraManager_ == null)
            {
                cameraManager_ = go.AddComponent<InGameCameraManager>();
            }
            // Done before the performance check, so the camera manager exists in every mode.
            cameraManager_.Initialize(stageManager_.cameraParentTransform_, stageManager_.DanceResumeController_, stageManager_.targetCamera_, stageManager_.specialCamera_, stageManager_);
            if (optionPerformanceFlagValue < (int)OptionEnum.PerformanceLevel.MakeUp)
            {
                return;
            }
            modelEffectManager_ = go.GetComponent<InGameModelEffectManager>();
            if (modelEffectManager_ == null)
            {
                modelEffectManager_ = go.AddComponent<InGameModelEffectManager>();
            }
            modelEffectManager_.Initialize(go, stageManager_.transform);
            bgManager_ = go.GetComponent<InGameBGManager>();
            if (bgManager_ == null)
            {
                bgManager_ = go.AddComponent<InGameBGManager>();
            }
            modelEffectManager_ = go.GetComponent<InGameModelEffectManager>();
            if (modelEffectManager_ == null)
            {
                modelEffectManager_ = go.AddComponent<InGameModelEffectManager>();
            }
            // InitializeLoader calls InitializeLoader on cameraManager_, bgManager_ and
            // modelEffectManager_ directly, so all three must already be assigned here.
            InitializeLoader(action, loadResourceTypeList);
        }

        /// <summary>
        /// Each step is awaited with yield return StartCoroutine, so the steps run strictly one
        /// after another. The batch download inside downLoad3DResources finishes before any loader
        /// loads from it.
        /// </summary>
        public IEnumerator LoadInGameResources(int musicResourceID, int optionPerformanceFlagValue, Valdezo.ModelAssetBundleLoader.InGame.InGameInfomationContiner.InGameMusicInfomation inGameInfo,
                                               List<LoadResourceType> loadResourceTypeList)
        {
            // CSVとボイスデータが正しく取れるかチェック
            if (!Scene.InGame.Sound.PlayVoiceDirector.Instatnce.isInitialize_)
            {
                // A null list means load every resource type; otherwise voice data is fetched only
                // when CardVoive is listed. The whole block is skipped once PlayVoiceDirector
                // reports it is initialized.
                if (loadResourceTypeList == null || loadResourceTypeList.IndexOf(LoadResourceType.CardVoive) >= 0)
                {
                    yield return StartCoroutine(loadPlayVoiceResource());
                }
            }

            // Below MakeUp no 3D content is loaded: music and in-game images are downloaded,
            // sounds are stopped and the special camera is disabled.
            if (optionPerformanceFlagValue < (int)OptionEnum.PerformanceLevel.MakeUp)
            {
                // 楽曲だけDLはここでやって終わり
                yield return StartCoroutine(loadMusicOnly(musicResourceID));
                endLoadResource();
                isSuccess_ = true;
                yield break;
            }

            // 3Dオブジェクトを取りに行く
            bool isError = false;
            // isError is captured by the lambda and checked right after this call, so a failure is
            // caught here only if the callback fires during CreateLoadModelInfoTuple.
            LoadModelIdTuple loadModelTuple = LoadModelIdTuple.CreateLoadModelInfoTuple(DataManager.InGamePrepareData, () =>
            {
                Log.Error("Model(Avatar)Load is Failed");
                isError = true;
            });

            if (isError)
            {
                isSuccess_ = false;
                yield break;
            }
            // チュートリアルの場合は、衣装IDを固定で読み込む
            if (DataManager.UserPreference.TutorialState < Define.TutorialState.CharaEditComp)
            {
                loadModelTuple.headCostumeMasterId_ = 200000101;
                loadModelTuple.bodyCostumeMasterId_ = 200000102;
                loadModelTuple.shoeCostumeMasterId_ = 200000103;
            }

            avatarIdCharacterInfomation_ = AvatarModelInfomations.Instance.GetCharacterModelInfomation(loadModelTuple.masterAvatarId_);
            //ここから3Dの資産を取る
            yield return StartCoroutine(downLoad3DResources(musicResourceID, inGameInfo, loadModelTuple, avatarIdCharacterInfomation_, loadResourceTypeList));
            // Registers this id's .acb and .awb cue files with the sound dictionary after they
            // have been downloaded.
            SoundDictionary.SoundResourceDictionary.Instance_.AddSoundDictionary(GetMusicResourcePath(musicResourceID));
            yield return StartCoroutine(modelLoader_.LoadModelObject(loadModelTuple, stageManager_.charaTrans_.gameObject));
            // Either a recorded bundle error or a false isSuccess_ on the model loader stops the
            // whole load with isSuccess_ false.
            if (modelLoader_.GetError() != AssetBundleLoadError.None || !modelLoader_.isSuccess_)
            {
                isSuccess_ = false;
                yield break;
            }
            // loadBGAndShadow only logs and returns when the background fails, so the result is
            // checked again here to stop the sequence.
            yield return StartCoroutine(loadBGAndShadow(inGameInfo));
            if (!bgManager_.IsLoadSuccess())
            {
                isSuccess_ = false;
                yield break;
            }
            yield return StartCoroutine(danceMotionLoader_.LoadDanceObject(inGameInfo, DataManager.InGamePrepareData, avatarIdCharacterInfomation_));
            yield return StartCoroutine(cameraManager_.LoadInGameCamera(inGameInfo, DataManager.InGamePrepareData, avatarIdCharacterInfomation_));
            yield return StartCoroutine(facialForScriptableObjectLoader_.LoadInGameFacial(inGameInfo,avatarIdCharacterInfomation_));
         

            yield return StartCoroutine(facialScriptableObjectLoader_.LoadInGameFacial(inGameInfo));

            // The older facial loader runs only when the two scriptable-object facial loads above
            // did not yield both a controller and a base layer. Those loads must therefore come
            // before this check.
            if (!IsUseFacialLayerScriptableObject())
            {
                yield return StartCoroutine(facialLoader_.LoadInGameFacial(inGameInfo, avatarIdCharacterInfomation_));
            }
       
            yield return StartCoroutine(modelEffectManager_.LoadEffect(DataManager.InGamePrepareData));
            modelEffectManager_.SetEffectStageRenderValue(false);
            yield return StartCoroutine(stageFacialLoader_.LoadStageFacial(avatarIdCharacterInfomation_));
            yield return StartCoroutine(costumeSkillFacialLoader_.LoadCostumeSkillFacial(DataManager.InGamePrepareData, inGameInfo, avatarIdCharacterInfomation_));
     

         
            isSuccess_ = true;

        }
        #region ロードスクリプト
        /// <summary>
        /// Gives the background manager both stage cameras before loading. The shadow information
        /// is looked up by the loaded background's name, so it is fetched only after a successful
        /// background load.
        /// </summary>
        private IEnumerator loadBGAndShadow(InGameInfomationContiner.InGameMusicInfomation inGameInfo)
        {
            bgManager_.danceCamera_ = stageManager_.targetCamera_;

            bgManager_.specialCamera_ = stageManager_.specialCamera_;

            yield return StartCoroutine(bgManager_.LoadBGObject(inGameInfo));
            if (!bgManager_.IsLoadSuccess())
            {
                Dbg.Error("BgLoadError...");
                yield break;
            }
            yield return StartCoroutine(Valdezo.ModelAssetBundleLoader.InGame.StageShadowInfomation.StageShadowInfoGetter.Instance_.LoadStageShadowInfomation(bgManager_.GetBGName()));



        }
        /// <summary>
        /// Each loader first builds its bundle path list from the music info and avatar model info.
        /// The lists are merged into one array, placed after the music cue files (and optionally
        /// the in-game images), and sent to AssetDownloadManager as a single download.
        /// </summary>
        IEnumerator downLoad3DResources(int musicResourceID, InGameInfomationContiner.InGameMusicInfomation ingameInfomation, LoadModelIdTuple loadModelTuple,
              AvatarIdCharacterModelInfomation avatarIdmodelInfomation, List<LoadResourceType> loadResourceTypeList)
        {
            modelLoader_.avatarIdModelInfomation_ = avatarIdmodelInfomation;
            // Awaited as a coroutine, so the model loader's path list is filled before GetPathList
            // is read below.
            yield return StartCoroutine(modelLoader_.SetModelLoadPathList(loadModelTuple, avatarIdmodelInfomation));

            danceMotionLoader_.SetUrlPath(ingameInfomation, DataManager.InGamePrepareData, avatarIdmodelInfomation);

            Difficulty targetDifficulty = DifficultyConverter.ConvertDifficultyFromInt(DataManager.InGamePrepareData.Difficulty_);
            bgManager_.SetBgAssetBundlePath(ingameInfomation, targetDifficulty);
            // Reads the left and right costume skill part names from danceMotionLoader_ after its
            // SetUrlPath call above.
            cameraManager_.SetUrlPath(ingameInfomation, avatarIdmodelInfomation,danceMotionLoader_.leftCostumeSkillPartName_,danceMotionLoader_.rightCostumeSkillPartName_);
            facialLoader_.SetUrlPath(ingameInfomation, avatarIdmodelInfomation);
            modelEffectManager_.SetUrlPath();
            stageFacialLoader_.SetUrlPath(avatarIdmodelInfomation);
            facialForScriptableObjectLoader_.SetUrlPath(ingameInfomation,avatarIdmodelInfomation);
            facialScriptableObjectLoader_.SetUrlPath(ingameInfomation);

            bool isCheackEnd = false;
            string[] resultPathArray = null;
   

            // The facial type decides whose paths are bundled. ContainAll leaves out both
            // scriptable-object facial loaders, UseFacialLayerScriptableObject leaves out
            // facialLoader_, and any other value includes every loader.
            if (ingameInfomation.facialType_ == (int)InGameFacialEnum.InGameFacialLoadType.ContainAll)
            {
                resultPathArray = ConcateStringList(modelLoader_.GetPathList(), danceMotionLoader_.GetPathList(), bgManager_.GetPathList(),
               cameraManager_.GetPathList(), facialLoader_.GetPathList(), modelEffectManager_.GetPathList(), stageFacialLoader_.GetPathList());

            }
            else if (ingameInfomation.facialType_ == (int)InGameFacialEnum.InGameFacialLoadType.UseFacialLayerScriptableObject)
            {
                resultPathArray = ConcateStringList(modelLoader_.GetPathList(), danceMotionLoader_.GetPathList(), bgManager_.GetPathList(),
                cameraManager_.GetPathList(), modelEffectManager_.GetPathList(), stageFacialLoader_.GetPathList(),facialForScriptableObjectLoader_.GetPathList(),facialScriptableObjectLoader_.GetPathList());
            }
            else
            {
                resultPathArray = ConcateStringList(modelLoader_.GetPathList(), danceMotionLoader_.GetPathList(), bgManager_.GetPathList(),
              cameraManager_.GetPathList(), facialLoader_.GetPathList(), modelEffectManager_.GetPathList(), stageFacialLoader_.GetPathList(),facialForScriptableObjectLoader_.GetPathList(),facialScriptableObjectLoader_.GetPathList());
            }

            List<string> musicResourceList = GetMusicResourcePath(musicResourceID);
            // With a null list or CardIllustration listed, the in-game image paths are downloaded
            // too.
            if (loadResourceTypeList == null || loadResourceTypeList.IndexOf(LoadResourceType.CardIllustration) >= 0 || loadResourceTypeList.IndexOf(LoadResourceType.CardIllustration) >= 0)
            {
                musicResourceList.AddRange(Utility.Utility.GetInGameUseImagePathList());

            }

            // ConcateStringList returns null when no loader has a path, and the download then
            // holds only the music and image paths. Otherwise those paths, which have no asb
            // prefix, come first and the prefixed bundle paths follow.
            if (resultPathArray == null)
            {
                resultPathArray = musicResourceList.ToArray();
            }
            else
            {
                musicResourceList.AddRange(resultPathArray);
                resultPathArray = musicResourceList.ToArray();
            }

            // The completion callback sets isCheackEnd, and the loop below yields one frame at a
            // time until it is set.
            Singleton<AssetDownloadManager>.Instance.Download(() =>
            {
                isCheackEnd = true;
            },
              DownloadShow.Full, DownloadType.Asset, false, null, resultPathArray);
            while (!isCheackEnd)
            {
                yield return null;
            }
            isCheackEnd = false;


        }

        /// <summary>
        /// Downloads voice data through an InGameVoiceDownLoader added to the stage object. It then
        /// fetches the end-info CSV for the player's master avatar and rebuilds PlayVoiceDirector
        /// from it with the avatar, difficulty, parsed end info and the deck's card ids.
        /// </summary>
        IEnumerator loadPlayVoiceResource()
        {
            GameObject go = stageManager_.gameObject;
            bool isCSVLoadEnd = false;
            InGameVoiceDownLoader voiceDownLoader = go.AddComponent<InGameVoiceDownLoader>();
            yield return StartCoroutine(voiceDownLoader.DownLoadVoice());
            PlayerAvatarInfo tempAvatarInfo = FindData.GetPlayerAvatarInfo(DataManager.InGamePrepareData.PlayerAvatarId_);
            //イン/ゲームのEndInfo.csvは、avatar_masterのAvatar_idのキャラだけ抜き出しているcsvを使用するので、
            Singleton<AssetDownloadManager>.Instance.GetCSVFile(
                (x) =>
                {
                    string csvString = ConvertUtility.ConvertByteToStringEncode(x);

                    List<string[]> resultArray = CsvUtility.CsvToList(csvString);
                    List<Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation> resultEndInfomationList = Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation.GetAllGameEndInfomationTypeList(resultArray);
                    // Existing voice data is released first so the director is initialized only
                    // from this CSV.
                    Scene.InGame.Sound.PlayVoiceDirector.Instatnce.ReleaseData();
                    List<string> masterIdList = DataManager.InGamePrepareData.DeckInfo_.PlayerCardIdList;
                    Scene.InGame.Sound.PlayVoiceDirector.Instatnce.Initialize(tempAvatarInfo, DifficultyConverter.ConvertDifficultyFromInt(DataManager.InGamePrepareData.Difficulty_), resultEndInfomationList, masterIdList);
                    isCSVLoadEnd = true;
                },
                () =>
                {
                    // On failure the flag is still set so the wait below ends, but
                    // PlayVoiceDirector is not initialized here.
                    isCSVLoadEnd = true;
                }, CSVFormat.InGameEndInfomation, tempAvatarInfo.MasterAvatar.Avatar_id.ToString("000"));
            while (!isCSVLoadEnd)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Used only for the low-performance branch. It sends the in-game image list plus the two
        /// music cue files as one download request, waits for the callback, then registers the cue
        /// files with the sound dictionary.
        /// </summary>
        IEnumerator loadMusicOnly(int musicResourceID)
        {
            // 楽曲以外必要DLリソースリストはUtilityから貰う。
            var ingameResourceListMusicOnly = Utility.Utility.GetInGameUseImagePathList();
            // もう一つは楽曲のパス
            ingameResourceListMusicOnly.AddRange(GetMusicResourcePath(musicResourceID));
            string[] musicOnlyPath = ingameResourceListMusicOnly.ToArray();

            bool musicDLEnd = false;

            Singleton<AssetDownloadManager>.Instance.Download(
                () => { musicDLEnd = true; }, Utility.DownloadShow.Full,
                Utility.DownloadType.Asset, false, null, musicOnlyPath);
            while (!musicDLEnd)
            {
                yield return null;
            }
            SoundDictionary.SoundResourceDictionary.Instance_.AddSoundDictionary(GetMusicResourcePath(musicResourceID));
        }

        /// <summary>
        /// The three managers are initialized in place. Each loader is looked up or added on this
        /// GameObject, and every one receives the same error callback and resource type list.
        /// </summary>
        private void InitializeLoader(Action<string, AssetBundleLoadError> action, List<LoadResourceType> loadResourceTypeList)
        {
            GameObject go = this.gameObject;
            cameraManager_.InitializeLoader(action, loadResourceTypeList);
            bgManager_.InitializeLoader(action, loadResourceTypeList);
            modelEffectManager_.InitializeLoader(action, loadResourceTypeList);
            danceMotionLoader_ = initializeLoader<DanceMotionLoader>(danceMotionLoader_, go, action, loadResourceTypeList);
            facialLoader_ = initializeLoader<FacialLoader>(facialLoader_, go, action, loadResourceTypeList);
            modelLoader_ = initializeLoader<InGameCharacterModelLoader>(modelLoader_, go, action, loadResourceTypeList);
            costumeSkillFacialLoader_ = initializeLoader<CostumeSkillFacialLoader>(costumeSkillFacialLoader_, go, action, loadResourceTypeList);
            stageFacialLoader_ = initializeLoader<StageFacialLoader>(stageFacialLoader_, go, action, loadResourceTypeList);

            //AddしないといけないLoaderはここ
            facialScriptableObjectLoader_ = initializeLoader<InGameFacialScfriptableObjectLoader>(facialScriptableObjectLoader_, go, action, loadResourceTypeList);
            facialForScriptableObjectLoader_ = initializeLoader<FacialForScriptableObjectLoader>(facialForScriptableObjectLoader_, go, action, loadResourceTypeList);
            //ここまで
        }
        #endregion
        #region 内部関数
        /// <summary>
        /// True only when the scriptable-object facial loads produced both a facial controller and
        /// a base layer. It reads both loaders, which Initialize creates only at MakeUp or above,
        /// and is meaningful after LoadInGameResources has run those loads.
        /// </summary>
        public bool IsUseFacialLayerScriptableObject()
        {
            return facialForScriptableObjectLoader_.resultFacialController_ != null && facialScriptableObjectLoader_.baseFacialLayer_ != null;
        }
        /// <summary>
        /// Reuses a component of type T already on addTarget, or adds one, then initializes it. The
        /// incoming target value is replaced by this lookup.
        /// </summary>
        private T initializeLoader<T>(T target, GameObject addTarget, Action<string, AssetBundleLoadError> action, List<LoadResourceType> loadResourceTypeList)
          where T : Valdezo.ModelAssetBundleLoader.AssetBundleLoader.AbstructAssetBundleLoaderBehavior
        {
            target = addTarget.GetComponent<T>();
            if (target == null)
            {
                target = addTarget.AddComponent<T>();
            }
            target.Initialize(action, loadResourceTypeList);
            return target;
        }
        /// <summary>
        /// Builds the two cue file names from the id padded to four digits, so id 12 gives
        /// IGM_0012.acb and IGM_0012.awb. A new list is returned on each call, so callers may
        /// append to it.
        /// </summary>
        private List<string> GetMusicResourcePath(int musicResourceId)
        {
            List<string> result = new List<string>();
            result.Add("IGM_" + musicResourceId.ToString("0000") + ".acb");
            result.Add("IGM_" + musicResourceId.ToString("0000") + ".awb");

            return result;
        }
        /// <summary>
        /// Flattens the lists into one array, turning each entry into "asb/" + bundle version + "/"
        /// + entry + bundle extension. The first pass sums Count to size the array and the second
        /// fills it in order; lists of 2 and 1 paths give 3 entries. Returns null when every list
        /// is empty.
        /// </summary>
        private string[] ConcateStringList(params List<string>[] arg)
        {
            int length = 0;
            int loopLength = arg.Length;
   
            for (int i = 0; i < loopLength; i++)
            {
                length += arg[i].Count;
            }
            if (length <= 0)
            {
                return null;
            }

            string[] resultArray = new string[length];

            int counter = 0;
            for (int i = 0; i < loopLength; i++)
            {
                int innerLength = arg[i].Count;
                for (int j = 0; j < innerLength; j++)
                {
                    resultArray[counter] = "asb/" + AssetBundleURLConst.Instatnce.AssetBundleVersion + "/" + arg[i][j] + AssetBundleURLConst.Instatnce.AssetBundleExtension;
                    counter++;
                }
            }

            return resultArray;

        }

        /// <summary>
        /// Finishes the music-only branch: stops all sounds through MainSoundManager, marks success
        /// and disables the special camera.
        /// </summary>
        private void endLoadResource()
        {
            MainSoundManager.Instance_.NotPauseCancelForceStopAll();
            MainSoundManager.Instance_.ForceStopAllDuringDLBGMObject();
            isSuccess_ = true;
            stageManager_.specialCamera_.enabled = false;
        }
        #endregion

    }
}
