/*
 * Loads the facial animator controller for a music track and avatar from an asset bundle.
 * SetUrlPath fixes the bundle path up front, and GetPathList exposes it. LoadInGameFacial then
 * loads the avatar's normal head bundle through a second loader, loads the facial bundle, and
 * takes the controller out under the name from GetAssetBundleNameString. Finally it releases the
 * head bundle. The two virtual name builders let a subclass point at another bundle layout, and
 * Initialize must run first because it creates the head loader.
 */
using UnityEngine;
using System.Collections;
using Valdezo.ModelAssetBundleLoader.AssetBundleLoader;
using Valdezo.Debug;

using System.Collections.Generic;
using Valdezo.Utility;
using System.IO;

using Valdezo.Data.AvatarIdCharacterModelInfomationData;

namespace Valdezo.ModelAssetBundleLoader.InGame.InGameFacialLoader
{
    public class FacialLoader : AbstructAssetBundleLoaderBehavior
    {

        public RuntimeAnimatorController resultFacialController_ { get; protected set; }
        protected BaseAssetBundleLoader headModelAssetBundleLoader_;

        /// <summary>
        /// Stays empty until SetUrlPath runs with MainFacialAnimatorController in the resource type
        /// list; while it is empty, GetPathList returns no entries.
        /// </summary>
        protected string facialAssetBundleUrl_ = string.Empty;

        //==================================================

        public void SetUrlPath(InGameInfomationContiner.InGameMusicInfomation info, AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            if (isContainLoadReousrce(LoadResourceType.MainFacialAnimatorController))
            {
                facialAssetBundleUrl_ = GetAssetString(info, avatarIdInfomation);
            }
        }

        //ロードするパスのリストを返却
        public override List<string> GetPathList()
        {
            List<string> pathList = new List<string>();
            if (!string.IsNullOrEmpty(facialAssetBundleUrl_))
            {
                pathList.Add(facialAssetBundleUrl_);
            }
            return pathList;
        }

        public override void Initialize(System.Action<string, AssetBundleLoadError> errorAction, List<LoadResourceType> loadResourceTypeList = null)
        {
            base.Initialize(errorAction, loadResourceTypeList);
            // The head bundle gets its own loader so it can be unloaded separately from the facial
            // bundle held by baseAssetBundleLoader_.
            headModelAssetBundleLoader_ = new BaseAssetBundleLoader(errorAction_);
        }

        public override void OnDestoryMonobehaviour()
        {
            base.OnDestoryMonobehaviour();

            resultFacialController_ = null;
        }

        public IEnumerator LoadInGameFacial(InGameInfomationContiner.InGameMusicInfomation info,AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            if (!isContainLoadReousrce(LoadResourceType.MainFacialAnimatorController))
            {
                yield break;
            }

            // Only a bundle already stored on the device is used; its path is persistent data,
            // /ast/, the device string, /asb/, the version, the facial path and the extension, in
            // that order.
            string pathPart = "asb/" + AssetBundleURLConst.Instatnce.AssetBundleVersion + "/" + facialAssetBundleUrl_ + AssetBundleURLConst.Instatnce.AssetBundleExtension;
            string localPath = FileUtility.GetPersistentDataPath() + "/ast/" + AssetBundleURLConst.Instatnce.GetAssetBundleDeviceStr() + "/" + pathPart;
            

            bool isFileExist = File.Exists(localPath);
            // Without the local file the loader reports ready and returns, leaving
            // resultFacialController_ null with no error callback.
            if (isFileExist == false)
            {
                isReady_ = true;
                yield break;
            }

            //通常ヘッドオブジェクトロード
            yield return StartCoroutine(LoadBaseHeadObjectModel(avatarIdInfomation));

            // Failures here and on the facial bundle send the same fixed message and return
            // without setting isReady_ to true.
            if (headModelAssetBundleLoader_.loadError_ != AssetBundleLoadError.NoError)
            {
                if (errorAction_ != null)
                {
                    errorAction_("Dance Facial LoadError: ", AssetBundleLoadError.Other);
                }
                yield break;
            }

            isReady_ = false;

            BaseAssetBundleStruct tempAssetBundleStruct = new BaseAssetBundleStruct();
            tempAssetBundleStruct.urlPart_ = facialAssetBundleUrl_;
            //Facial AssetBundleロード
            yield return StartCoroutine(baseAssetBundleLoader_.LoadAssetBundle(tempAssetBundleStruct, false));

            if (baseAssetBundleLoader_.loadError_ != AssetBundleLoadError.NoError)
            {
                if (errorAction_ != null)
                {
                    errorAction_("Dance Facial LoadError: ", AssetBundleLoadError.Other);
                }
                yield break;
            }

            // A missing controller is reported but does not stop the run, so the head bundle is
            // still unloaded and isReady_ still becomes true.
            resultFacialController_ = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<RuntimeAnimatorController>(GetAssetBundleNameString(info,avatarIdInfomation));
            if (resultFacialController_ == null)
            {
                Log.Error("AnimatorController is NULL");

                if (errorAction_ != null)
                {
                    errorAction_("Dance Facial LoadError: ", AssetBundleLoadError.Other);
                }
            }

            //必要な読は終わたった
            headModelAssetBundleLoader_.UnloadAssetBundleContiner();

            isReady_ = true;
        }

        public override void UnloadAssetBundleContiner()
        {
            // The head loader is null until Initialize runs, hence the check before unloading it.
            if (headModelAssetBundleLoader_ != null)
            {
                headModelAssetBundleLoader_.UnloadAssetBundleContiner();
            }
            base.UnloadAssetBundleContiner();
        }

        //ロードするパスの生成
        protected virtual string GetAssetString(InGameInfomationContiner.InGameMusicInfomation info,AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            string result = "DanceFacial/";
            result += avatarIdInfomation.avatarId_.ToString("000") + "_" + avatarIdInfomation.avatarAssetName_ + "/";
            // Example: music asset name M, avatar id 7 and asset name Ab give
            // DanceFacial/007_Ab/M_Facial_007_Ab; GetAssetBundleNameString returns its last
            // segment, M_Facial_007_Ab.
            result += info.assetName_ + "_Facial_" + avatarIdInfomation.avatarId_.ToString("000") + "_" + avatarIdInfomation.avatarAssetName_;
            return result;
        }

        protected virtual string GetAssetBundleNameString(InGameInfomationContiner.InGameMusicInfomation info, AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            return info.assetName_ + "_Facial_" + avatarIdInfomation.avatarId_.ToString("000") + "_" + avatarIdInfomation.avatarAssetName_;
        }


        IEnumerator LoadBaseHeadObjectModel(AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            string assetName = AssetBundleURLConst.Instatnce.GetNormalHeadAssetBundleName(avatarIdInfomation);

            BaseAssetBundleStruct tempAssetBundleStruct = new BaseAssetBundleStruct();
            tempAssetBundleStruct.urlPart_ = assetName;
            yield return StartCoroutine(headModelAssetBundleLoader_.LoadAssetBundle(tempAssetBundleStruct, false));
            if (headModelAssetBundleLoader_.loadError_ != AssetBundleLoadError.NoError)
            {
                yield break;
            }
            // Every asset in the head bundle is loaded before the facial bundle is requested; on a
            // load error this step is skipped and the caller reports the error.
            headModelAssetBundleLoader_.assetBundleContainer_.AssetBundle.LoadAllAssets();
        }
    }
}
