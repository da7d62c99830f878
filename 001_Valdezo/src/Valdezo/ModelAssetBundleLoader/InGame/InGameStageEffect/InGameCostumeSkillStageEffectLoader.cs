/*
 * Picks the stage effect of the right player's costume skill from the prepared game data and loads
 * it through the shared base. SetUrlPath derives the asset name and the bundle path as one chain,
 * so a missing costume id or an empty asset name part empties both, and the later load then
 * finishes ready without loading anything.
 */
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
    public class InGameCostumeSkillStageEffectLoader : InGameStageEffectLoaderBase
    {
        private const string EffectFolder = "InGameEffect/";
        private const string EffectSuffix = "_StageEffect";

        private string effectName_ = string.Empty;

        /// <summary>スキルエフェクトの親</summary>
        public GameObject resultSkillParticleParent_ { get; private set; }
        public ParticleSystem skillParentParticleSystem_ { get; private set; }

        /// <summary>準備データの右の衣装からエフェクトを決める</summary>
        public void SetUrlPath()
        {
            string costumeId = DataManager.InGamePrepareData.RightPlayerCostumeId_;
            string namePart = string.IsNullOrEmpty(costumeId) ? string.Empty : CostumeSkillAssetBundleInfomationLoader.Instance.GetCostumeSkillAssetNamePart(costumeId);
            // For a name part "X" the effect is "X_StageEffect" and the bundle path
            // "InGameEffect/X_StageEffect".
            effectName_ = string.IsNullOrEmpty(namePart) ? string.Empty : namePart + EffectSuffix;
            urlPart_ = string.IsNullOrEmpty(effectName_) ? string.Empty : EffectFolder + effectName_;
        }

        protected override LoadResourceType ResourceType_
        {
            get { return LoadResourceType.SREffects; }
        }

        public IEnumerator LoadCostumeSKillStageEffect(InGamePrepareData prepareData)
        {
            return LoadEffect(effectName_, x =>
            {
                resultSkillParticleParent_ = x;
                // Only the root object's ParticleSystem is kept, unlike the clear effect; it is
                // null when the root has none.
                skillParentParticleSystem_ = x.GetComponent<ParticleSystem>();
            });
        }
    }
}
