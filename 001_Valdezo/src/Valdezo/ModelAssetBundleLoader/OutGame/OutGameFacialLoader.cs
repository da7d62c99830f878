/*
 * Loads one avatar's facial animator controller from its own asset bundle. Bundle path and asset
 * name are built from the avatar id, padded to three digits, and the avatar asset name. SetUrlPath
 * stores the path so GetPathList can report it. LoadOutGameFacial releases the previously loaded
 * bundle before loading the new one. Load failures go to errorAction_, and isReady_ marks
 * completion.
 */
using UnityEngine;
using Valdezo.Data.AvatarIdCharacterModelInfomationData;
using Valdezo.Utility;
using System.Collections.Generic;
using System.Collections;
using Valdezo.Data;
using Valdezo.ModelAssetBundleLoader.AssetBundleLoader;

namespace Valdezo.ModelAssetBundleLoader.OutGame
{
    public class OutGameFacialLoader : AbstructAssetBundleLoaderBehavior
    {
        public RuntimeAnimatorController resultFacialController_ { get; private set; }
        public string assetBundleUrl_ { get; private set; }

        /// <summary>
        /// アセットパスの設定文字列の設定
        /// </summary>
        /// <param name="avatarIdInfomation"></param>
        public void SetUrlPath(AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            assetBundleUrl_ = GetAssetString(avatarIdInfomation);
        }

        /// <summary>
        /// アセットパスの取得
        /// </summary>
        /// <returns></returns>
        public override List<string> GetPathList()
        {
            List<string> assetBundlePathList = new List<string>();
            // With no path set, an empty list is returned rather than a list holding an empty
            // string.
            if (!string.IsNullOrEmpty(assetBundleUrl_))
            {
                assetBundlePathList.Add(assetBundleUrl_);
            }

            return assetBundlePathList;
        }

        /// <summary>
        /// The base teardown runs first, then the container is unloaded and the controller
        /// reference dropped.
        /// </summary>
        public override void OnDestoryMonobehaviour()
        {
            base.OnDestoryMonobehaviour();
            UnloadAssetBundleContiner();
            resultFacialController_ = null;
        }

        public IEnumerator LoadOutGameFacial(AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            //Onlineで使用されていた前のキャラクターはアンロード
            baseAssetBundleLoader_.UnloadAssetBundleContiner();

            isReady_ = false;
            string assetName = GetAssetString(avatarIdInfomation);
            BaseAssetBundleStruct tempAssetBundleStruct = new BaseAssetBundleStruct
            {
                urlPart_ = assetName
            };

            //AssetBundleファイルのLoadを行います
            yield return StartCoroutine(baseAssetBundleLoader_.LoadAssetBundle(tempAssetBundleStruct));
            // A failed bundle load ends here with isReady_ still false.
            if (baseAssetBundleLoader_.loadError_ != AssetBundleLoadError.Success)
            {
                if (errorAction_ != null) errorAction_("load fail: " + assetName, AssetBundleLoadError.Other);
                yield break;
            }
            // Waits one frame after the bundle load before reading assets from it.
            yield return null;

            // The asset name is the bundle path without its "FacialMotion/" folder.
            resultFacialController_ = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<RuntimeAnimatorController>(GetAssetBundleNameString(avatarIdInfomation));
            if (resultFacialController_ == null)
            {
                Debug.Log.Error("AnimatorController is NULL");
                // A missing controller is reported but still falls through to isReady_ = true, so
                // callers must check resultFacialController_ for null.
                if (errorAction_ != null) errorAction_("load fail: " + assetName, AssetBundleLoadError.Other);
            }

            isReady_ = true;
        }

        public override void UnloadAssetBundleContiner()
        {
            base.UnloadAssetBundleContiner();
        }

        /// <summary>
        /// Example: avatarId_ 7 with asset name "abc" gives "FacialMotion/007_abc_facial_all". The
        /// format "000" pads to three digits but does not cut, so 1234 stays "1234".
        /// </summary>
        public static string GetAssetString(AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            string assetString = "";
            assetString += "FacialMotion/";

            assetString += avatarIdInfomation.avatarId_.ToString("000");
            assetString += "_";
            assetString += avatarIdInfomation.avatarAssetName_;
            assetString += "_facial_all";

            return assetString;
        }

        protected string GetAssetBundleNameString(AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            string assetString = "";

            assetString += avatarIdInfomation.avatarId_.ToString("000");
            assetString += "_";
            assetString += avatarIdInfomation.avatarAssetName_;
            assetString += "_facial_all";

            return assetString;
        }

    }
}
