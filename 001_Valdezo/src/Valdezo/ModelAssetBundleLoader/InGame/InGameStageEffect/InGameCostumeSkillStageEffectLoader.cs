using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;
using Valdezo.Data;
using Valdezo.ModelAssetBundleLoader.AssetBundleLoader;
using Valdezo.ModelAssetBundleLoader.InGame.InGameFacialLoader;

namespace Valdezo.ModelAssetBundleLoader.InGame.InGameStageEffect
{
    /// <summary>
    /// 衣装スキル(右の衣装)のステージエフェクトの読み込み (LoadResourceType.SREffects)。
    /// アセット名は衣装スキルのアセット名 + "_StageEffect"
    /// </summary>
    public class InGameCostumeSkillStageEffectLoader : AbstructAssetBundleLoaderBehavior
    {
        private const string EffectFolder = "InGameEffect/";
        private const string EffectSuffix = "_StageEffect";

        private string effectName_ = string.Empty;
        private string urlPart_ = string.Empty;

        /// <summary>スキルエフェクトの親</summary>
        public GameObject resultSkillParticleParent_ { get; private set; }
        public ParticleSystem skillParentParticleSystem_ { get; private set; }

        /// <summary>準備データの右の衣装からエフェクトを決める</summary>
        public void SetUrlPath()
        {
            string costumeId = DataManager.InGamePrepareData.RightPlayerCostumeId_;
            string namePart = string.IsNullOrEmpty(costumeId) ? string.Empty : CostumeSkillAssetBundleInfomationLoader.Instance.GetCostumeSkillAssetNamePart(costumeId);
            effectName_ = string.IsNullOrEmpty(namePart) ? string.Empty : namePart + EffectSuffix;
            urlPart_ = string.IsNullOrEmpty(effectName_) ? string.Empty : EffectFolder + effectName_;
        }

        public override List<string> GetPathList()
        {
            List<string> pathList = new List<string>();
            if (!string.IsNullOrEmpty(urlPart_) && isContainLoadReousrce(LoadResourceType.SREffects))
            {
                pathList.Add(urlPart_);
            }
            return pathList;
        }

        public IEnumerator LoadCostumeSKillStageEffect(InGamePrepareData prepareData)
        {
            isReady_ = false;
            if (string.IsNullOrEmpty(urlPart_) || !isContainLoadReousrce(LoadResourceType.SREffects))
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
                Debug.Log.Error("CostumeSkillStageEffect is not Found: " + effectName_);
                yield break;
            }
            resultSkillParticleParent_ = Instantiate(effect);
            skillParentParticleSystem_ = resultSkillParticleParent_.GetComponent<ParticleSystem>();
            isReady_ = true;
        }
    }
}
