/*
 * Loads, as a coroutine, the in-game character's animator controller and motion clips from an
 * asset bundle chosen by the music's dance type. LoadCommonDanceObject picks the dance or step
 * bundle path and controller name, sometimes with the quake suffix. It waits on the inherited
 * bundle loader, then copies assets out of that loader's container into public properties.
 * isReady_ is cleared on entry and set only after every assignment has run, so callers should
 * await the coroutine or poll isReady_ before reading the clips.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;
using Valdezo.Data;
using Valdezo.ModelAssetBundleLoader.AssetBundleLoader;

namespace Valdezo.ModelAssetBundleLoader.InGame
{
	public class CommonDanceControllerLoader : AbstructAssetBundleLoaderBehavior
	{
		/// <summary>
		/// Bundle path parts. The chosen one is copied into urlPart_ and may get
		/// QuakeControllerNamePart appended.
		/// </summary>
		readonly string DanceAssetName       = "DanceController/DanceController";
		readonly string StepAssetName        = "StepController/StepController";
	
		/// <summary>
		/// Asset names looked up inside the loaded bundle. Only the controller names ever get the
		/// quake suffix; the clip names never do, so every bundle variant must hold clips with
		/// exactly these names.
		/// </summary>
		readonly string DanceControllerName     = "Dance_Controller";
        readonly string StepControllerName      = "StepController";
		readonly string CommonDanceMotionName   = "CommonDance";
		readonly string CommonSrLMotionName     = "CommonSR_L";
		readonly string CommonSrRMotionName     = "CommonSR_R";
		readonly string CommonClearMotionName   = "CommonClear";
		readonly string CommonFullComboClearMotionName = "CommonFullComboClear";
		readonly string CommonGameOverMotionName = "CommonGameOver";
		readonly string CommonWaitMotionName = "CommonWait";
        readonly string CommonStepStartMotionName = "CommonStepStart";
        readonly string CommonStepLoopMotionName = "CommonStepLoop";
        readonly string CommonStepEndMotionName = "CommonStepEnd";

        /// <summary>
        /// Appended to both the bundle path and the controller name. For example, a dance load on
        /// Android gives path "DanceController/DanceController_Quake" and controller
        /// "Dance_Controller_Quake".
        /// </summary>
        readonly string QuakeControllerNamePart     = "_Quake";
        /// <summary>
        /// Threshold for DataManager.StatusServer.Y on non-Android devices: a value of 1 or more
        /// selects the quake variant, and anything lower selects the plain one.
        /// </summary>
        readonly int QuakeableController     = 1;


		public RuntimeAnimatorController resultAnimatorController_{ get; private set; }

		/// <summary>
		/// Only the dance branch assigns this, so a step load leaves it holding whatever it had
		/// before.
		/// </summary>
		public AnimationClip targetDanceMotionClip_{ get; private set; }

		public AnimationClip targetSR_L_A_MotionClip_{ get; private set; }

		public AnimationClip targetSR_R_B_MotionClip_{ get; private set; }

		public AnimationClip targetClearMotionClip_{ get; private set; }

		public AnimationClip targetFullComboClearClip_{ get; private set; }
		
		public AnimationClip targetGameOverClip_{ get; private set; }

		public AnimationClip targetWaitClip_{ get; private set; }

        /// <summary>
        /// Only the step branch assigns these three, so a dance load leaves them unchanged.
        /// </summary>
        public AnimationClip targetStepStartMotionClip_ { get; private set; }

        public AnimationClip targetStepLoopMotionClip_ { get; private set; }

        public AnimationClip targetStepEndMotionClip_ { get; private set; }


        public IEnumerator LoadCommonDanceObject(InGameInfomationContiner.InGameMusicInfomation infomation)
        {
            // Cleared first so that a caller polling isReady_ never sees true left over from an
            // earlier load while this one runs or after it fails.
            isReady_ = false;
            
            if(infomation.danceType_ == DanceType.Dance)
            {
                BaseAssetBundleStruct tempAssetBundleStruct = new BaseAssetBundleStruct();
                string assetName = DanceControllerName;
                // Android always takes the quake variant, without consulting the server value
                // checked in the next condition.
                if(DeviceUtility.Os == "Android")
                {
                    tempAssetBundleStruct.urlPart_ = DanceAssetName + QuakeControllerNamePart;
                    assetName += QuakeControllerNamePart;
                }
                else if(DataManager.StatusServer.Y >= QuakeableController)
                {
                    tempAssetBundleStruct.urlPart_ = DanceAssetName + QuakeControllerNamePart;
					assetName += QuakeControllerNamePart;
                }
                else
                {
                    tempAssetBundleStruct.urlPart_ = DanceAssetName;
                }

                // Yielding on the nested coroutine suspends here until the bundle request
                // finishes, so loadError_ and assetBundleContainer_ below reflect this request.
                yield return StartCoroutine(baseAssetBundleLoader_.LoadAssetBundle(tempAssetBundleStruct, false));
                // When the dance bundle fails, loading stops here and the caller receives the
                // errorAction_ callback. Properties left unassigned keep their earlier values.
                if(baseAssetBundleLoader_.loadError_ != AssetBundleLoadError.Noting)
                {
                    if(errorAction_ != null)
                        errorAction_("CommonDanceLoader Load Fail", AssetBundleLoadError.Other);
                    yield break;
                }

                // assetName is used rather than DanceControllerName so that the suffixed
                // controller is fetched whenever the quake bundle was loaded.
                resultAnimatorController_ = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<RuntimeAnimatorController>(assetName);
                targetDanceMotionClip_     = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<AnimationClip>(CommonDanceMotionName);
            }
            else if(infomation.danceType_ == DanceType.Step)
            {
                BaseAssetBundleStruct tempAssetBundleStruct = new BaseAssetBundleStruct();
                // Mirrors the dance branch with the step path and controller name, including the
                // same Android and threshold rules for the quake suffix.
                string assetName = StepControllerName;
                if(DeviceUtility.Os == "Android")
                {
                    tempAssetBundleStruct.urlPart_ = StepAssetName + QuakeControllerNamePart;
                    assetName += QuakeControllerNamePart;
                }
                else if(DataManager.StatusServer.Y >= QuakeableController)
                {
                    tempAssetBundleStruct.urlPart_ = StepAssetName + QuakeControllerNamePart;
					assetName += QuakeControllerNamePart;
                }
                else
                {
                    tempAssetBundleStruct.urlPart_ = StepAssetName;
                }

                yield return StartCoroutine(baseAssetBundleLoader_.LoadAssetBundle(tempAssetBundleStruct, false));
                if(baseAssetBundleLoader_.loadError_ != AssetBundleLoadError.Noting)
                {
                    // The step branch reports a failure the same way. It passes
                    // AssetBundleLoadError.Other, whatever loadError_ actually held.
                    if(errorAction_ != null)
                        errorAction_("CommonDanceLoader Load Fail", AssetBundleLoadError.Other);
                    yield break;
                }
                
                resultAnimatorController_ = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<RuntimeAnimatorController>(assetName);
                targetStepStartMotionClip_     = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<AnimationClip>(CommonStepStartMotionName);
                targetStepLoopMotionClip_     = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<AnimationClip>(CommonStepLoopMotionName);
                targetStepEndMotionClip_     = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<AnimationClip>(CommonStepEndMotionName);
            }
			// After a dance or step load, these six clips are read from the same container, so
			// both the dance and the step bundles, plain and quake, must carry them.
			targetSR_L_A_MotionClip_   = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<AnimationClip>(CommonSrLMotionName);
			targetSR_R_B_MotionClip_   = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<AnimationClip>(CommonSrRMotionName);
			targetClearMotionClip_     = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<AnimationClip>(CommonClearMotionName);
			targetFullComboClearClip_  = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<AnimationClip>(CommonFullComboClearMotionName);
			targetGameOverClip_        = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<AnimationClip>(CommonGameOverMotionName);
			targetWaitClip_            = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<AnimationClip>(CommonWaitMotionName);
			// Set only here, so a failed load leaves isReady_ false and the caller learns of the
			// failure through errorAction_.
			isReady_ = true;
        }
    }
}
