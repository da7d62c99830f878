/*
 * Finds the extra effect for a stage through InGameExtraEffectInfomationGetter, loads it from the
 * stage's own bundle folder via the shared base, and lets the stage play or pause its particles.
 * Call SetUrlPath, then LoadExtraStageEffect, then Play or Pause; Play and Pause do nothing while
 * no instance exists.
 */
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
    public class InGameExtraEffectLoader : InGameStageEffectLoaderBase
    {
        /// <summary>エフェクトのアセット名 (none: empty).</summary>
        private string effectName_ = string.Empty;

        public GameObject resultGameObject_;

        /// <summary>背景のアセットパス (folder/stage) からエフェクトを決める.</summary>
        public void SetUrlPath(string stageAssetPath)
        {
            // E.g. "Stage/S01": LastIndexOf gives 5, so the folder is "Stage/" and the key "S01";
            // with an effect "S01_fx" the path becomes "Stage/S01_fx". A path without '/' gives an
            // empty folder and the whole path as the key.
            string folder = stageAssetPath.Substring(0, stageAssetPath.LastIndexOf('/') + 1);
            effectName_ = InGameExtraEffectInfomationGetter.Instance.GetExtraEffectName(stageAssetPath.Substring(folder.Length));
            urlPart_ = string.IsNullOrEmpty(effectName_) ? string.Empty : folder + effectName_;
        }

        protected override LoadResourceType ResourceType_
        {
            get { return LoadResourceType.Stage; }
        }

        public IEnumerator LoadExtraStageEffect()
        {
            // LoadExtraStageEffect is not an iterator, so this destroy runs as soon as the method
            // is called, before the returned coroutine starts.
            if (resultGameObject_ != null)
            {
                Destroy(resultGameObject_);
                resultGameObject_ = null;
            }
            return LoadEffect(effectName_, x => resultGameObject_ = x);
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
