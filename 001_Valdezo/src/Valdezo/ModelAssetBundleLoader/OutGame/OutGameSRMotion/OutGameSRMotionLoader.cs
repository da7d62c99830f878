/*
 * Loads a costume skill's body motion clip and its facial controller for one avatar, one after the
 * other. Initialize replaces the separate facial loader and a CommonDanceControllerLoader
 * component each time and unloads what the old ones held. LoadCostumeSkillMotion waits for the
 * costume skill info to load, then turns the master costume id into an asset name part. The clip
 * comes through the inherited loader from "StoryAnimationClip/<part>", the facial controller
 * through facialAssetBundleLoader_, so both bundles stay loaded at once. Failures are only logged,
 * and results keep their earlier values.
 */
using UnityEngine;
using Valdezo.Data.AvatarIdCharacterModelInfomationData;
using Valdezo.ModelAssetBundleLoader.InGame;
using Valdezo.ModelAssetBundleLoader.InGame.InGameFacialLoader;
using Valdezo.Utility;
using System.Collections;
using System;
using System.Collections.Generic;
using Valdezo.Debug;
using Valdezo.ModelAssetBundleLoader.AssetBundleLoader;
using Valdezo.Scene.DanceScene.StageObject;

namespace Valdezo.ModelAssetBundleLoader.OutGame.OutGameSRMotion
{
    public class OutGameSRMotionLoader : AbstructAssetBundleLoaderBehavior
    {
        public UnityEngine.Avatar resultAvatar_ { get; private set; }
        /// <summary>
        /// Filled by LoadSRDanceMotion and cleared by OnDestoryMonobehaviour.
        /// </summary>
        public AnimationClip targetSR_MotionClip_ { get; set; }
        public RuntimeAnimatorController resultFacialController_ { get; private set; }
        /// <summary>
        /// Set from outside and destroyed by OnDestoryMonobehaviour.
        /// </summary>
        public DanceStageObject faceObjectDanceStageObject_ { get; set; }

        /// <summary>
        /// Kept apart from baseAssetBundleLoader_, so loading the facial bundle does not replace
        /// the clip bundle.
        /// </summary>
        private BaseAssetBundleLoader facialAssetBundleLoader_ = null;
        private CommonDanceControllerLoader commonDanceControllerLoader_ = null;

        public override void Initialize(Action<string, AssetBundleLoadError> errorAction, List<LoadResourceType> loadResourceTypeList = null)
        {
            base.Initialize(errorAction, loadResourceTypeList);

            // Any earlier facial bundle is unloaded before the reference is replaced.
            if (facialAssetBundleLoader_ != null)
            {
                facialAssetBundleLoader_.UnloadAssetBundleContiner();
                facialAssetBundleLoader_ = null;
            }
            facialAssetBundleLoader_ = new BaseAssetBundleLoader(errorAction);
            facialAssetBundleLoader_.Initialize();

            if (commonDanceControllerLoader_ != null)
            {
                commonDanceControllerLoader_.UnloadAssetBundleContiner();
                // Unity's Destroy takes effect at the end of the frame, so for a short time the
                // old and new components are both on the GameObject.
                Destroy(commonDanceControllerLoader_);
                commonDanceControllerLoader_ = null;
            }
            commonDanceControllerLoader_ = this.gameObject.AddComponent<CommonDanceControllerLoader>();
            // The new component gets the same error callback as this loader.
            commonDanceControllerLoader_.Initialize(errorAction);
        }

        /// <summary> Initializes again with the error action already set. </summary>
        public void Initialize()
        {
            Initialize(errorAction_);
        }

        public override void OnDestoryMonobehaviour()
        {
            base.OnDestoryMonobehaviour();
            if (facialAssetBundleLoader_ != null)
            {
                facialAssetBundleLoader_.UnloadAssetBundleContiner();
                facialAssetBundleLoader_ = null;
            }
            if (faceObjectDanceStageObject_ != null)
            {
                // Destroying a component removes only that component, not the GameObject it sits
                // on.
                UnityEngine.Object.Destroy(faceObjectDanceStageObject_);
                faceObjectDanceStageObject_ = null;
            }
            if (commonDanceControllerLoader_ != null)
            {
                GameObject.Destroy(commonDanceControllerLoader_);
                commonDanceControllerLoader_ = null;
            }
            targetSR_MotionClip_ = null;
            resultFacialController_ = null;
        }

        /// <summary>
        /// 非同期メソッドバージョン(外部から呼ぶ用)
        /// </summary>
        /// <param name="masterCostumeId"></param>
        /// <returns></returns>
        public IEnumerator LoadCostumeSkillMotion(int masterCostumeId, AvatarIdCharacterModelInfomation avatarInfomation)
        {
            // The facial step runs even if the dance motion step failed.
            yield return StartCoroutine(LoadSRDanceMotion(masterCostumeId));
            yield return StartCoroutine(LoadSRFacialMotion(masterCostumeId, avatarInfomation));
        }

        private IEnumerator LoadSRDanceMotion(int masterCostumeId)
        {
            bool isEndCSVLoad_ = false;
            // The loader reports through a callback, so the flag turns it into something a
            // coroutine can poll each frame.
            Valdezo.ModelAssetBundleLoader.InGame.InGameFacialLoader.CostumeSkillAssetBundleInfomationLoader.
                Instance.LoadCostumeSkillFacialInfomation(() => { isEndCSVLoad_ = true; });
            while (!isEndCSVLoad_) yield return null;

            BaseAssetBundleStruct tempAssetBundleStruct = new BaseAssetBundleStruct();
            string costumeSkillString = CostumeSkillAssetBundleInfomationLoader.Instance.GetCostumeSkillAssetNamePart(masterCostumeId);
            
            if (!String.IsNullOrEmpty(costumeSkillString))
            {
                // Example: a name part "sk01" loads bundle "StoryAnimationClip/sk01" and the clip
                // asset named "sk01".
                tempAssetBundleStruct.urlPart_ = "StoryAnimationClip/" + costumeSkillString;
                yield return StartCoroutine(baseAssetBundleLoader_.LoadAssetBundle(tempAssetBundleStruct));
                // A bundle failure ends the step with no log and no errorAction_ call, and
                // targetSR_MotionClip_ keeps its earlier value.
                if (baseAssetBundleLoader_.loadError_ != AssetBundleLoadError.Success)
                {
                    yield break;
                }

                targetSR_MotionClip_ = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<AnimationClip>(costumeSkillString);
                if (targetSR_MotionClip_ == null)
                {
                    Debug.Log.Error("SRMotionClip Load Error: " + costumeSkillString);
                }
            }
            else
            {
                Debug.Log.Error("undefined costume skill motion id: " + masterCostumeId);
            }
        }

        private IEnumerator LoadSRFacialMotion(int masterCostumeId, AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            bool isEndCSVLoad_ = false;
            // Waits on the costume skill info again, so this step also works when called on its
            // own.
            CostumeSkillAssetBundleInfomationLoader.Instance.LoadCostumeSkillFacialInfomation(() => { isEndCSVLoad_ = true; });
            while (!isEndCSVLoad_) yield return null;

            string costumeSkillFacialStr = CostumeSkillAssetBundleInfomationLoader.Instance.GetCostumeSkillAssetNamePart(masterCostumeId);

            if (!String.IsNullOrEmpty(costumeSkillFacialStr))
            {
                var baseStruct = new BaseAssetBundleStruct
                {
                    urlPart_ = GetFacialAssetString(costumeSkillFacialStr, avatarIdInfomation)
                };
                yield return StartCoroutine(facialAssetBundleLoader_.LoadAssetBundle(baseStruct));
                if (facialAssetBundleLoader_.loadError_ != AssetBundleLoadError.Success)
                {
                    Debug.Log.Error("load fail: " + costumeSkillFacialStr);
                    yield break;
                }

                // Example: part "sk01", avatarId_ 12 and name "abc" give asset
                // "sk01_Facial_012_abc" inside bundle "DanceFacial/012_abc/sk01_Facial_012_abc".
                string assetName = costumeSkillFacialStr + "_Facial_" + avatarIdInfomation.avatarId_.ToString("000") + "_" + avatarIdInfomation.avatarAssetName_;
                resultFacialController_ = facialAssetBundleLoader_.assetBundleContainer_.GetAsset<RuntimeAnimatorController>(assetName);

                if (resultFacialController_ == null)
                {
                    Debug.Log.Error("SRFacial Load Error: " + assetName);
                }
            }
        }

        /// <summary>
        /// Builds the same path as OutGameSRFacialLoader.GetAssetString, so both loaders point at
        /// the same facial bundle.
        /// </summary>
        protected string GetFacialAssetString(string costumeFacialString, AvatarIdCharacterModelInfomation avatarIdInfomation)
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
    }
}
