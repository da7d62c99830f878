/*
 * Loads the VJ bundle for a stage and hands its textures and animator controller to a
 * ScreenAnimationBehaviour. BGLoader creates this component, calls Initialize and SetModelPath,
 * then waits on LoadStageVJObject. isReady_ is false while the bundle loads. It becomes true once
 * the screen is initialised, or at once when no path was set.
 */
using UnityEngine;
using Valdezo.ModelAssetBundleLoader.AssetBundleLoader;
using Valdezo.Utility;
using System.Collections;
using System.Collections.Generic;

namespace Valdezo.ModelAssetBundleLoader.InGame
{
    public class BGVJTextureLoader : Valdezo.ModelAssetBundleLoader.AssetBundleLoader.AbstructAssetBundleLoaderBehavior
    {

        public RuntimeAnimatorController resultAnimatorController_ { get; private set; }

        private string assetName_;




        private List<Texture> resultVJTextureList_ = new List<Texture>();




        /// <summary>
        /// Follows BGLoader's naming rule and always appends "_VJ". For example, "stage_003" at
        /// ADVANCED gives BGVJTextureFoldName + "/stage_003_ex_VJ", while stage_000 at any
        /// difficulty gives ".../stage_000_VJ".
        /// </summary>
        public void SetModelPath(InGameInfomationContiner.InGameMusicInfomation infomation, Difficulty difficulty)
        {
            assetName_ = AssetBundleURLConst.Instatnce.BGVJTextureFoldName + "/" + infomation.stageAssetName_;
            if (difficulty >= Difficulty.ADVANCED && infomation.stageAssetName_ != "stage_000")
            {
                assetName_ += "_ex";
            }
            assetName_ += "_VJ";

        }



        public override List<string> GetPathList()
        {
            List<string> pathList = new List<string>();
            pathList.Add(assetName_);
            return pathList;
        }
		/// <summary>
		/// Drops the texture references before the base teardown runs.
		/// </summary>
		public override void OnDestoryMonobehaviour(){
			resultVJTextureList_.Clear ();
			base.OnDestoryMonobehaviour();
		}

        public IEnumerator LoadStageVJObject(Valdezo.Scene.DanceScene.ScreenAnimationBehaviour targetScreenAnimaiton)
        {
            if (string.IsNullOrEmpty(assetName_))
            {
                isReady_ = true;
                yield break;
            }

            isReady_ = false;


            BaseAssetBundleStruct tempAssetBundleStruct = new BaseAssetBundleStruct ();
            tempAssetBundleStruct.urlPart_ = assetName_;

            yield return StartCoroutine (baseAssetBundleLoader_.LoadAssetBundle (tempAssetBundleStruct,true));


            // On failure the screen is left uninitialised and isReady_ stays false.
            if (baseAssetBundleLoader_.loadError_ != AssetBundleLoadError.None)
            {
                yield break;
            }

            UnityEngine.Object[] resultObjects = baseAssetBundleLoader_.assetBundleContainer_.AssetBundle.LoadAllAssets();
            int arrayCount = resultObjects.Length;
            // Textures are appended in bundle order. Among the other assets, only the first
            // RuntimeAnimatorController found is kept.
            for (int i = 0; i < arrayCount;i++ )
            {
                Texture resultTexture = resultObjects[i] as Texture;
                if(resultTexture != null)
                {
                    resultVJTextureList_.Add(resultTexture);
                }
                else
                {
                    RuntimeAnimatorController tempController = resultObjects[i]as RuntimeAnimatorController;
                    if(resultAnimatorController_ == null && tempController != null)
                    {
                        resultAnimatorController_ = tempController;
                    }
                }
               
            }

			// The controller may be null when the bundle holds none.
			targetScreenAnimaiton.Initialize (resultVJTextureList_, resultAnimatorController_);
			isReady_ = true;

        }
    }
}
