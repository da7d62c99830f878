using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;
using Valdezo.ModelAssetBundleLoader.AssetBundleLoader;

namespace Valdezo.ModelAssetBundleLoader.InGame.InGameStageEffect
{
    /// <summary>
    /// Base of the stage effect loaders: one effect prefab from the bundle at urlPart_, loaded only
    /// when ResourceType_ is among the types to load.
    /// </summary>
    public abstract class InGameStageEffectLoaderBase : AbstructAssetBundleLoaderBehavior
    {
        protected string urlPart_ = string.Empty;

        protected abstract LoadResourceType ResourceType_ { get; }

        public override List<string> GetPathList()
        {
            List<string> pathList = new List<string>();
            if (!string.IsNullOrEmpty(urlPart_) && isContainLoadReousrce(ResourceType_))
            {
                pathList.Add(urlPart_);
            }
            return pathList;
        }

        /// <summary>
        /// Loads assetName and hands its instance to onLoaded; ready at once when there is nothing
        /// to load, never ready when the load fails.
        /// </summary>
        protected IEnumerator LoadEffect(string assetName, Action<GameObject> onLoaded)
        {
            isReady_ = false;
            if (string.IsNullOrEmpty(urlPart_) || !isContainLoadReousrce(ResourceType_))
            {
                isReady_ = true;
                yield break;
            }
            BaseAssetBundleStruct assetBundleStruct = new BaseAssetBundleStruct();
            assetBundleStruct.urlPart_ = urlPart_;
            yield return StartCoroutine(baseAssetBundleLoader_.LoadAssetBundle(assetBundleStruct));
            if (baseAssetBundleLoader_.loadError_ != AssetBundleLoadError.None)
            {
                yield break;
            }
            GameObject effect = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<GameObject>(assetName);
            if (effect == null)
            {
                Debug.Log.Error(GetType().Name + ": effect is not Found: " + assetName);
                yield break;
            }
            onLoaded(Instantiate(effect));
            isReady_ = true;
        }
    }
}
