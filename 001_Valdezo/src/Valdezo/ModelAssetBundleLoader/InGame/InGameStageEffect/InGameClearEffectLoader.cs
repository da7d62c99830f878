/*
 * Loads the fixed game-clear effect prefab through the shared stage effect base and keeps its
 * instance and every ParticleSystem under it. SetUrlPath has to run before GetPathList or
 * LoadStageClearEffect; otherwise urlPart_ stays empty and the load ends ready with nothing
 * loaded.
 */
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
    public class InGameClearEffectLoader : InGameStageEffectLoaderBase
    {
        private const string EffectFolder = "InGameEffect/";
        private const string EffectName = "GameClearEffect";


        public GameObject resultGameObject_ { get; private set; }
        public ParticleSystem[] resultParticleSystems_ { get; private set; }

        public void SetUrlPath()
        {
            urlPart_ = EffectFolder + EffectName;
        }

        protected override LoadResourceType ResourceType_
        {
            get { return LoadResourceType.GameClearEffects; }
        }

        public IEnumerator LoadStageClearEffect()
        {
            return LoadEffect(EffectName, x =>
            {
                resultGameObject_ = x;
                // GetComponentsInChildren includes the root object itself and, by default, only
                // active objects.
                resultParticleSystems_ = x.GetComponentsInChildren<ParticleSystem>();
            });
        }
    }
}
