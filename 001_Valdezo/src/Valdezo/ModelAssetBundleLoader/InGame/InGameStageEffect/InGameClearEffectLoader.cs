using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;
using Valdezo.ModelAssetBundleLoader.AssetBundleLoader;

namespace Valdezo.ModelAssetBundleLoader.InGame.InGameStageEffect
{
    /// <summary>
    /// クリア時のステージエフェクトの読み込み (LoadResourceType.GameClearEffects)
    /// </summary>
    public class InGameClearEffectLoader : AbstructAssetBundleLoaderBehavior
    {
        private const string EffectFolder = "InGameEffect/";
        private const string EffectName = "GameClearEffect";

        private string urlPart_ = string.Empty;

        public GameObject resultGameObject_ { get; private set; }
        public ParticleSystem[] resultParticleSystems_ { get; private set; }

        public void SetUrlPath()
        {
            urlPart_ = EffectFolder + EffectName;
        }

        public override List<string> GetPathList()
        {
            List<string> pathList = new List<string>();
            if (!string.IsNullOrEmpty(urlPart_) && isContainLoadReousrce(LoadResourceType.GameClearEffects))
            {
                pathList.Add(urlPart_);
            }
            return pathList;
        }

        public IEnumerator LoadStageClearEffect()
        {
            isReady_ = false;
            if (string.IsNullOrEmpty(urlPart_) || !isContainLoadReousrce(LoadResourceType.GameClearEffects))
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
            GameObject effect = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<GameObject>(EffectName);
            if (effect == null)
            {
                Debug.Log.Error("ClearEffect is not Found: " + EffectName);
                yield break;
            }
            resultGameObject_ = Instantiate(effect);
            resultParticleSystems_ = resultGameObject_.GetComponentsInChildren<ParticleSystem>();
            isReady_ = true;
        }
    }
}
