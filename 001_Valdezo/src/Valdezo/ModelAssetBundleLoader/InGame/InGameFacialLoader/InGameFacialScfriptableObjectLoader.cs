/*
 * Loads three facial layer assets for a music track from one facial bundle. SetUrlPath stores the
 * bundle path and GetPathList exposes it. If the bundle file is already on the device,
 * LoadInGameFacial loads it and pulls out the base, mouth and eye layers, deserializing each one.
 * isReady_ is cleared at the start and set again only when loading finishes or the file is absent,
 * and teardown empties each layer's element list before dropping the references.
 */
using UnityEngine;
using System.Collections;
using Valdezo.ModelAssetBundleLoader.AssetBundleLoader;
using System.Collections.Generic;

using Valdezo.Utility;
using System.IO;
using Valdezo.Scene.DanceScene.StageObject;
using Valdezo.Debug;

namespace Valdezo.ModelAssetBundleLoader.InGame.InGameFacialLoader
{
    public class InGameFacialScfriptableObjectLoader : AbstructAssetBundleLoaderBehavior
    {

        public InGameFacialLayer baseFacialLayer_ { get; private set; } //タイミング0

        public InGameFacialLayer mouthFacialLayer_ { get; private set; } //タイミング1

        public InGameFacialLayer eyeFacialLayer_ { get; private set; } //タイミング2
        private string facialAssetBundleUrl_ = string.Empty;
        //==================================================

        private void clearFacialLayer(InGameFacialLayer target)
        {
            // Accepts a null layer or a null list, since the layers stay null when loading was
            // skipped or failed.
            if (target == null)
            {
                return;
            }

            if (target.elemetList_ != null)
            {
                target.elemetList_.Clear();
            }
        }

        public override void OnDestoryMonobehaviour()
        {
            clearFacialLayer(baseFacialLayer_);
            baseFacialLayer_ = null;

            clearFacialLayer(mouthFacialLayer_);
            mouthFacialLayer_ = null;

            clearFacialLayer(eyeFacialLayer_);
            eyeFacialLayer_ = null;


            base.OnDestoryMonobehaviour();

        }

        public void SetUrlPath(InGameInfomationContiner.InGameMusicInfomation info)
        {
            // Unlike FacialLoader, the path is set without checking the resource type list.
            facialAssetBundleUrl_ = GetAssetString(info);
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

        //ロードするパスの生成
        protected string GetAssetString(InGameInfomationContiner.InGameMusicInfomation info)
        {
            string result = "DanceFacial/";
            // Example: music asset name M gives DanceFacial/M_Facial, and the layer assets inside
            // that bundle are then named M_Facial_00 to M_Facial_02.
            result += info.assetName_ + "_Facial";
            return result;
        }

        protected string GetAssetBundleNameString(InGameInfomationContiner.InGameMusicInfomation info)
        {
            return info.assetName_ + "_Facial";
        }

        public IEnumerator LoadInGameFacial(InGameInfomationContiner.InGameMusicInfomation info)
        {
            isReady_ = false;

            string pathPart = "asb/" + AssetBundleURLConst.Instatnce.AssetBundleVersion + "/" + facialAssetBundleUrl_ + AssetBundleURLConst.Instatnce.AssetBundleExtension;
            string localPath = FileUtility.GetPersistentDataPath() + "/ast/" + AssetBundleURLConst.Instatnce.GetAssetBundleDeviceStr() + "/" + pathPart;

            bool isFileExist = File.Exists(localPath);
            // With no local file the layers stay null and the loader still reports ready.
            if (isFileExist == false)
            {
                isReady_ = true;
                yield break;
            }

            BaseAssetBundleStruct tempAssetBundleStruct = new BaseAssetBundleStruct();
            tempAssetBundleStruct.urlPart_ = facialAssetBundleUrl_;
            //Face AssetBundleロード.
            yield return StartCoroutine(baseAssetBundleLoader_.LoadAssetBundle(tempAssetBundleStruct, false));

            // A load error returns quietly, with no error callback, and isReady_ stays false.
            if (baseAssetBundleLoader_.loadError_ != AssetBundleLoadError.NoError)
            {
                yield break;
            }

            string assetName = GetAssetBundleNameString(info);
            // Each returned layer is used at once, so all three layer assets must exist in the
            // bundle; they are read in index order 0, 1, 2.
            baseFacialLayer_ = getFacialLayerFromAssetBundle(baseAssetBundleLoader_, 0, assetName);
            baseFacialLayer_.DeserializeList();

            mouthFacialLayer_ = getFacialLayerFromAssetBundle(baseAssetBundleLoader_, 1, assetName);
            mouthFacialLayer_.DeserializeList();

            eyeFacialLayer_ = getFacialLayerFromAssetBundle(baseAssetBundleLoader_, 2, assetName);
            eyeFacialLayer_.DeserializeList();

            isReady_ = true;
        }

        private InGameFacialLayer getFacialLayerFromAssetBundle(BaseAssetBundleLoader targetLoader, int layerIndex, string targetName)
        {
            InGameFacialLayer target = null;

            // The index is zero-padded to two digits, so index 1 with name M_Facial looks up
            // M_Facial_01; a missing asset is logged and null is returned.
            string searchName = targetName + "_" + layerIndex.ToString("00");
            target = targetLoader.assetBundleContainer_.GetAsset<InGameFacialLayer>(searchName);

            if (target == null)
            {
                Log.Error("targetInGameFacialLayerList is NULL: " + searchName);
            }
            return target;
        }
    }
}
