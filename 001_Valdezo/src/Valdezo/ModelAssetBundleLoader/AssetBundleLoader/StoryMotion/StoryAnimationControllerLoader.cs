/*
 * Loads the story animator controller from an asset bundle after first filling a static list of
 * animation clips from another bundle. Initialize must run first, because it creates
 * baseAssetBundleLoader_ or unloads that loader's previous bundle. Both bundles are loaded one
 * after the other through that same loader. The controller bundle's name is picked from the device
 * OS and from DataManager.StatusServer.Y. isSuccess_ and isReady_ report the outcome to callers
 * that poll, and OnDestoryMonobehaviour empties the shared clip list, so the next instance loads
 * the clips again.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.Scene.DanceScene.StageObject;

namespace Valdezo.ModelAssetBundleLoader.AssetBundleLoader.StoryMotion
{
    public class StoryAnimationControllerLoader : AbstructAssetBundleLoaderBehavior
    {
        /// <summary>
        /// Folder prefix joined to both bundle names, for example
        /// "StoryController/StoryMotionsControllerClip".
        /// </summary>
        readonly string StoryAnimationControllerDirectoryName_ = "StoryController/";
        /// <summary>
        /// Suffix added to the controller bundle name on every platform except iOS with
        /// DataManager.StatusServer.Y below 1.
        /// </summary>
        readonly string QuakeAttributeString_ = "_Quake";
        public RuntimeAnimatorController resultAnimatorController_ { get; private set; }
        public static UnityEngine.Avatar motionAvatar_ { get; private set; }
        public bool isSuccess_ { get; private set; }
        /// <summary>
        /// Static, so every instance shares it. It is filled once by LoadInitialMotionList and
        /// reused until OnDestoryMonobehaviour clears it.
        /// </summary>
        public static List<AnimationClip> animationClipList_ = new List<AnimationClip>();

        private BaseAssetBundleLoader baseMotinoAssetBundleLoader_ = null;

        /// <summary>
        /// Resets the result flags and controller. A loader kept from an earlier call is reused
        /// after unloading its container rather than being replaced.
        /// </summary>
        public override void Initialize(Action<String, AssetBundleLoadError> erroeAction, List<LoadResourceType> loadResourceTypeList = null)
        {
            base.Initialize(erroeAction, loadResourceTypeList);
            isSuccess_ = false;
            resultAnimatorController_ = null;
            if (baseAssetBundleLoader_ == null)
            {
                baseAssetBundleLoader_ = new BaseAssetBundleLoader(erroeAction);
            }
            else
            {
                baseAssetBundleLoader_.UnloadAssetBundleContiner();
            }

            if (baseMotinoAssetBundleLoader_ == null)
            {
                baseMotinoAssetBundleLoader_ = new BaseAssetBundleLoader(erroeAction);
            }
        }

        public override void OnDestoryMonobehaviour()
        {
            if (resultAnimatorController_ != null)
            {
                resultAnimatorController_ = null;
            }
            // The list is static, so clearing it here also empties it for any other live instance.
            if (animationClipList_ != null)
            {
                for (int i = 0; i < animationClipList_.Count; i++)
                {
                    animationClipList_[i] = null;
                }
                animationClipList_.Clear();
            }
            base.OnDestoryMonobehaviour();
        }

        /// <summary>
        /// Coroutine that callers poll through isReady_. It leaves isReady_ false when the bundle
        /// load fails and true once a load succeeds.
        /// </summary>
        public IEnumerator LoadStoryAnimatorController()
        {
            //まずアニメーションクリップのデータをロードする
            yield return StartCoroutine(LoadInitialMotionList());
            // The flags are reset only after the clip load, so the clip step's result never shows
            // in isSuccess_. The controller load also runs when the clip bundle failed.
            isSuccess_ = false;
            isReady_ = false;

            BaseAssetBundleStruct targetStruct = new BaseAssetBundleStruct();
            string assetName = string.Empty;
            // Examples: iOS with Y of 0 gives "StoryController/StoryMotionsController_20". Any
            // other platform, or iOS with Y of 1 or more, gives
            // "StoryController/StoryMotionsController_20_Quake".
            if (DeviceUtility.Os == "iOS")
            {
                if (DataManager.StatusServer.Y >= 1)
                {
                    assetName = "StoryMotionsController_20" + QuakeAttributeString_;
                }
                else
                {
                    assetName = "StoryMotionsController_20";
                }
            }
            else
            {
                assetName = "StoryMotionsController_20" + QuakeAttributeString_;
            }
            targetStruct.urlPart_ = StoryAnimationControllerDirectoryName_ + assetName;

            //AssetBundleファイルのLoadを行います
            yield return StartCoroutine(baseAssetBundleLoader_.LoadAssetBundle(targetStruct));
            // On failure both flags stay false and the previous controller, if any, is left
            // untouched.
            if (baseAssetBundleLoader_.loadError_ != AssetBundleLoadError.Success)
            {
                Debug.Log.Error("LoadStoryAnimatorController is Error");
                isSuccess_ = false;
                yield break;
            }

            // アセットのロード
            UnityEngine.Object[] objects = baseAssetBundleLoader_.assetBundleContainer_.AssetBundle.LoadAllAssets();
            // Takes the first RuntimeAnimatorController in the bundle. If none is found,
            // resultAnimatorController_ keeps its earlier value while the flags still turn true.
            foreach (UnityEngine.Object obj in objects)
            {
                RuntimeAnimatorController tempController = obj as RuntimeAnimatorController;
                if (tempController != null)
                {
                    resultAnimatorController_ = tempController;
                    break;
                }
            }

            isSuccess_ = true;
            isReady_ = true;
        }

        /// <summary>
        /// StoryMontionControllerから使用するモーションを省くためのもの
        /// </summary>
        /// <returns></returns>
        private IEnumerator LoadInitialMotionList()
        {
            // The static list already holds clips, so nothing is downloaded. An earlier failed
            // load left it empty, so the next call tries again.
            if (animationClipList_.Count > 0) yield break;

            BaseAssetBundleStruct targetStruct = new BaseAssetBundleStruct();
            targetStruct.urlPart_ = StoryAnimationControllerDirectoryName_ + "StoryMotionsControllerClip";
            yield return StartCoroutine(baseAssetBundleLoader_.LoadAssetBundle(targetStruct));
            if (baseAssetBundleLoader_.loadError_ != AssetBundleLoadError.Success)
            {
                Debug.Log.Error("LoadInitialMotionList is Error");
                yield break;
            }

            // アセットのロード
            UnityEngine.Object[] objects = baseAssetBundleLoader_.assetBundleContainer_.AssetBundle.LoadAllAssets();
            // Only AnimationClip assets are kept. Any other asset type in the bundle is skipped,
            // and the same clip reference is stored rather than a duplicate object.
            foreach (UnityEngine.Object obj in objects)
            {
                AnimationClip tempClip = obj as AnimationClip;
                if (tempClip != null)
                {
                    AnimationClip copyClip = tempClip;
                    animationClipList_.Add(copyClip);
                }
            }
        }
    }
}
