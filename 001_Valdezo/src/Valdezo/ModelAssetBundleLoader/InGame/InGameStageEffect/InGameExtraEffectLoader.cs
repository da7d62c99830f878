using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.ModelAssetBundleLoader.AssetBundleLoader;
using Valdezo.Utility;

namespace Valdezo.ModelAssetBundleLoader.InGame.InGameStageEffect
{
    /// <summary>
    /// ステージ追加エフェクトの読み込み.
    /// Loads the extra effect that InGameExtraEffectInfomationGetter lists for the stage, if any,
    /// and plays or pauses its particles with the stage.
    /// </summary>
    public class InGameExtraEffectLoader : AbstructAssetBundleLoaderBehavior
    {
        /// <summary>エフェクトのアセット名 (none: empty).</summary>
        private string effectName_ = string.Empty;
        private string urlPart_ = string.Empty;

        public GameObject resultGameObject_;

        /// <summary>背景のアセットパス (folder/stage) からエフェクトを決める.</summary>
        public void SetUrlPath(string stageAssetPath)
        {
            string folder = stageAssetPath.Substring(0, stageAssetPath.LastIndexOf('/') + 1);
            effectName_ = InGameExtraEffectInfomationGetter.Instance.GetExtraEffectName(stageAssetPath.Substring(folder.Length));
            urlPart_ = string.IsNullOrEmpty(effectName_) ? string.Empty : folder + effectName_;
        }

        public override List<string> GetPathList()
        {
            List<string> pathList = new List<string>();
            if (!string.IsNullOrEmpty(urlPart_) && isContainLoadReousrce(LoadResourceType.Stage))
            {
                pathList.Add(urlPart_);
            }
            return pathList;
        }

        public IEnumerator LoadExtraStageEffect()
        {
            isReady_ = false;
            if (resultGameObject_ != null)
            {
                Destroy(resultGameObject_);
                resultGameObject_ = null;
            }
            if (string.IsNullOrEmpty(urlPart_) || !isContainLoadReousrce(LoadResourceType.Stage))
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

            GameObject effect = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<GameObject>(effectName_);
            if (effect == null)
            {
                Debug.Log.Error("ExtraEffect is not Found: " + effectName_);
                yield break;
            }
            resultGameObject_ = Instantiate(effect);
            isReady_ = true;
        }

        public void Play()
        {
            setParticle(true);
        }

        public void Pause()
        {
            setParticle(false);
        }

        private void setParticle(bool isPlay)
        {
            if (resultGameObject_ == null)
            {
                return;
            }
            foreach (ParticleSystem particle in resultGameObject_.GetComponentsInChildren<ParticleSystem>())
            {
                if (isPlay)
                {
                    particle.Play();
                }
                else
                {
                    particle.Pause();
                }
            }
        }
    }
}
