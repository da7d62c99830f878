/*
 * Loads a costume-skill facial animator controller for one avatar. The int overload turns a master
 * costume id into an asset name part through CostumeSkillAssetBundleInfomationLoader and hands it
 * to the string overload. The string overload loads the bundle at GetAssetString's path and takes
 * the controller named by the path's last segment. An empty name part skips loading and leaves
 * resultFacialController_ unchanged. GetAssetBundleUrlParString builds the same path without
 * loading anything.
 */
using UnityEngine;
using System.Collections;
using Valdezo.Data.AvatarIdCharacterModelInfomationData;
using Valdezo.Utility;
using Valdezo.Debug;
using System;
using System.Collections.Generic;
using Valdezo.ModelAssetBundleLoader.InGame.InGameFacialLoader;
using Valdezo.ModelAssetBundleLoader.AssetBundleLoader;

namespace Valdezo.ModelAssetBundleLoader.OutGame.OutGameSRMotion
{
    public class OutGameSRFacialLoader : AbstructAssetBundleLoaderBehavior
    {
        public RuntimeAnimatorController resultFacialController_ { get; private set; }

        /// <summary>
        /// SRMotionFacialのロード
        /// </summary>
        /// <returns></returns>
        public IEnumerator LoadSRFacial(int masterCostumeId, AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            // An id with no name part does nothing, with no log and no error callback.
            string costumeSkillFacial = CostumeSkillAssetBundleInfomationLoader.Instance.GetCostumeSkillAssetNamePart(masterCostumeId);
            if (!String.IsNullOrEmpty(costumeSkillFacial))
            {
                // Waits for the string overload to finish, so the controller is set or the error
                // reported when this coroutine ends.
                yield return StartCoroutine(LoadSRFacial(costumeSkillFacial, avatarIdInfomation));
            }
        }

        /// <summary>
        /// SRMotionFacialのロード
        /// </summary>
        /// <returns></returns>
        public IEnumerator LoadSRFacial(string srMotionName, AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            if (!String.IsNullOrEmpty(srMotionName))
            {
                var costumeSKillFacialLeft_A = srMotionName;
                // Uses the inherited baseAssetBundleLoader_, whose loadError_ is read straight
                // after the load to decide success.
                yield return StartCoroutine(loadCostumeSkillFacial(costumeSKillFacialLeft_A, avatarIdInfomation));
                if (baseAssetBundleLoader_.loadError_ != AssetBundleLoadError.Success)
                {
                    Debug.Log.Error("load fail: " + costumeSKillFacialLeft_A);
                    // Failure is both logged and passed to errorAction_, and
                    // resultFacialController_ keeps its earlier value.
                    if (errorAction_ != null) errorAction_("load fail: " + costumeSKillFacialLeft_A, AssetBundleLoadError.Other);
                    yield break;
                }
                // Example: part "sk01", avatarId_ 12 and asset name "abc" give
                // "sk01_Facial_012_abc", which is the last segment of the bundle path.
                string assetName = costumeSKillFacialLeft_A + "_Facial_" + avatarIdInfomation.avatarId_.ToString("000") + "_" + avatarIdInfomation.avatarAssetName_;
                resultFacialController_ = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<RuntimeAnimatorController>(assetName);
            }
        }

        private IEnumerator loadCostumeSkillFacial(string costumeSkillFacialString, AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            BaseAssetBundleStruct baseStruct = new BaseAssetBundleStruct
            {
                urlPart_ = GetAssetString(costumeSkillFacialString, avatarIdInfomation)
            };
            yield return StartCoroutine(baseAssetBundleLoader_.LoadAssetBundle(baseStruct));
        }

        /// <summary>
        /// Example: part "sk01", avatarId_ 12 and name "abc" give
        /// "DanceFacial/012_abc/sk01_Facial_012_abc".
        /// </summary>
        protected static string GetAssetString(string costumeFacialString, AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            string assetString = "";
            assetString += "DanceFacial/";
            assetString += avatarIdInfomation.avatarId_.ToString("000");
            assetString += "_";
            assetString += avatarIdInfomation.avatarAssetName_;
            assetString += "/";
            assetString += costumeFacialString + "_Facial_" + avatarIdInfomation.avatarId_.ToString("000") + "_" + avatarIdInfomation.avatarAssetName_;

            return assetString;
        }

        /// <summary>
        /// Resolves the name part the same way as LoadSRFacial(int, ...), so the path matches what
        /// that overload would load.
        /// </summary>
        public static string GetAssetBundleUrlParString(
            int masterCostumeId, AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            string costumeSkillFacial = Valdezo.ModelAssetBundleLoader.InGame.InGameFacialLoader.CostumeSkillAssetBundleInfomationLoader.Instance.GetCostumeSkillAssetNamePart(masterCostumeId);

            return GetAssetString(costumeSkillFacial, avatarIdInfomation);
        }

    }
}
