/*
 * Loads two effect sets, a costume skill stage effect and a stage clear effect, through loader
 * components it adds to its own GameObject. It then parents the results under the stage and gives
 * them the parent object's layer. Initialize and InitializeLoader must run before SetUrlPath,
 * GetPathList or LoadEffect, because those methods dereference the loaders and stage references
 * set there. After loading, both effects stay hidden or stopped until the Start methods switch on
 * their renderers and particle systems.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.ModelAssetBundleLoader;
using Valdezo.ModelAssetBundleLoader.InGame.InGameStageEffect;
using Valdezo.Utility;

namespace Valdezo.Scene.DanceScene.DanceSceneManager
{
    public class InGameModelEffectManager : MonoBehaviour
    {
        public UnityEngine.Transform stageParentTransform_;
        public GameObject parentGameObject_;

        private InGameCostumeSkillStageEffectLoader costumeSkillEffectLoader_;
        private InGameClearEffectLoader clearEffectLoader_;

        public GameObject resultEffectStageObject_ { get; private set; }
        public GameObject resultSkillParticleParent_ { get; private set; }
        public ParticleSystem skillParentParticleSystem_ { get; private set; }

        public GameObject clearEffctParent_ { get; private set; }
        public ParticleSystem[] clearEffectParticleSysrems_ { get; private set; }

        private Renderer[] effectStageObjectRenderers_;
        private Renderer[] particleParentObjectRenderers_;

        /// <summary>
        /// Stays true from StartParticle until StopAndClearParticle; a pause leaves it set, so
        /// ReStartSkillParticle resumes only a particle that was playing before the pause.
        /// </summary>
        private bool isPlaySkillParticle_;

        public void SetUrlPath()
        {
            clearEffectLoader_.SetUrlPath();
            costumeSkillEffectLoader_.SetUrlPath();
        }

        public List<string> GetPathList()
        {
            // Costume skill paths come first, followed by clear effect paths; the costume list is
            // copied and the clear list is only read, so neither loader's list is changed.
            List<string> pathList = new List<string>(costumeSkillEffectLoader_.GetPathList());
            List<string> clearList = clearEffectLoader_.GetPathList();
            for (int i = 0, count = clearList.Count; i < count; i++)
            {
                pathList.Add(clearList[i]);
            }
            return pathList;
        }

        public void Initialize(GameObject parentGameObject, UnityEngine.Transform stageParentTransform)
        {
            parentGameObject_ = parentGameObject;
            stageParentTransform_ = stageParentTransform;
        }

        public void InitializeLoader(Action<string, AssetBundleLoadError> action, List<LoadResourceType> loadResourceTypeList)
        {
            // Each loader component is added only once, so repeated calls re-initialize the
            // existing loaders with the new callback and resource types instead of stacking
            // components.
            if (costumeSkillEffectLoader_ == null)
            {
                costumeSkillEffectLoader_ = gameObject.AddComponent<InGameCostumeSkillStageEffectLoader>();
            }
            costumeSkillEffectLoader_.Initialize(action, loadResourceTypeList);

            if (clearEffectLoader_ == null)
            {
                clearEffectLoader_ = gameObject.AddComponent<InGameClearEffectLoader>();
            }
            clearEffectLoader_.Initialize(action, loadResourceTypeList);
        }

        public IEnumerator LoadEffect(InGamePrepareData inGamePrepareData)
        {
            // The two loads run one after the other; the clear effect starts loading only after
            // the costume effect coroutine has finished.
            yield return StartCoroutine(loadCostumeSkillEffectAndStage(inGamePrepareData));
            yield return StartCoroutine(loadClearEffect());
        }

        private IEnumerator loadCostumeSkillEffectAndStage(InGamePrepareData inGamePrepareData)
        {
            yield return StartCoroutine(costumeSkillEffectLoader_.LoadCostumeSKillStageEffect(inGamePrepareData));
            // On a load error the effect fields stay unset, and the null checks in the start,
            // pause and stop methods then make those methods do nothing.
            if (costumeSkillEffectLoader_.GetError() != AssetBundleLoadError.NoError)
            {
                yield break;
            }

            if (costumeSkillEffectLoader_.resultSkillParticleParent_ == null
                && costumeSkillEffectLoader_.resultSkillParticleParent_ == null)
            {
                yield break;
            }
             
            resultEffectStageObject_ = costumeSkillEffectLoader_.resultSkillParticleParent_;
            // The renderers are cached once here, so SetEffectStageRenderValue can toggle
            // visibility without searching the hierarchy again.
            effectStageObjectRenderers_ = resultEffectStageObject_.GetComponentsInChildren<Renderer>();
            resultSkillParticleParent_ = costumeSkillEffectLoader_.resultSkillParticleParent_;
            skillParentParticleSystem_ = costumeSkillEffectLoader_.skillParentParticleSystem_;
            particleParentObjectRenderers_ = resultSkillParticleParent_.GetComponentsInChildren<Renderer>();
            // The effect starts hidden and stays hidden until StartSkillEffect.
            SetEffectStageRenderValue(false);                

            // worldPositionStays true keeps the stage object's world placement, while the particle
            // parent below is attached with false and keeps its local offset under the stage
            // transform.
            resultEffectStageObject_.transform.SetParent(stageParentTransform_, true);
            // NGUITools.SetLayer also applies the layer to every child, so the whole effect
            // hierarchy shares parentGameObject_'s layer.
            NGUITools.SetLayer(resultEffectStageObject_, parentGameObject_.layer);

            resultSkillParticleParent_.transform.SetParent(stageParentTransform_, false);             
            NGUITools.SetLayer(resultSkillParticleParent_, parentGameObject_.layer);
        }
        

        private IEnumerator loadClearEffect()
        {
            yield return StartCoroutine(clearEffectLoader_.LoadStageClearEffect());
            if(clearEffectLoader_.GetError() != AssetBundleLoadError.NoError)
            {
                yield break;
            }

            // The root object and its particle systems must both be present; otherwise the clear
            // fields stay null and the clear particle methods do nothing.
            if (clearEffectLoader_.resultGameObject_ != null &&
                clearEffectLoader_.resultParticleSystems_ != null)
            {
                clearEffctParent_ = clearEffectLoader_.resultGameObject_;
                NGUITools.SetLayer(clearEffctParent_, parentGameObject_.layer);
                clearEffectParticleSysrems_ = clearEffectLoader_.resultParticleSystems_;
                // The particles are stopped and cleared right away, so the clear effect stays idle
                // until StartClearParticle.
                StopAndClearClearParticle();
            }
         }

        public void StartSkillEffect()
        {
            StartParticle();
            SetEffectStageRenderValue(true);
        }

        public void EndSkillEffect()
        {
            StopAndClearParticle();
            SetEffectStageRenderValue(false);
        }

        public void StartParticle()
        {
            if (skillParentParticleSystem_ == null)
            {
                return;
            }

            isPlaySkillParticle_ = true;
            skillParentParticleSystem_.Play();
        }

        public void PauseSkillParticle()
        {
            if (skillParentParticleSystem_ != null)
            {
                skillParentParticleSystem_.Pause();
            }
        }

        public void ReStartSkillParticle()
        {
            // Resuming after StopAndClearParticle does nothing, because the stop cleared
            // isPlaySkillParticle_.
            if (skillParentParticleSystem_ != null && isPlaySkillParticle_)
            {
                skillParentParticleSystem_.Play();
            }
        }

        public void StopAndClearParticle()
        {
            if (skillParentParticleSystem_ == null)
            {
                return;
            }

            isPlaySkillParticle_ = false;
            skillParentParticleSystem_.Stop();
            // Clear removes the particles already emitted, so a later StartParticle begins from an
            // empty system.
            skillParentParticleSystem_.Clear(); 
        }


        /// <summary>
        /// Sets every cached renderer of both the stage object and the particle parent; an array
        /// that no successful load has filled is skipped.
        /// </summary>
        public void SetEffectStageRenderValue(bool value)
        {
            if(effectStageObjectRenderers_ != null)
            {
                foreach (var renderer in effectStageObjectRenderers_)
                {
                    renderer.enabled = value;
                }
            }
            if (particleParentObjectRenderers_ != null)
            {
                foreach (var renderer in particleParentObjectRenderers_)
                {
                    renderer.enabled = value;
                }
            }
        }
        

        public void StopAndClearClearParticle()
        {
            if(clearEffectParticleSysrems_ != null)
            {
                foreach(var particle in clearEffectParticleSysrems_)
                {
                    particle.Stop();
                    particle.Clear();
                }
            }

        }

        public void StartClearParticle()
        {          
            if (clearEffectParticleSysrems_ != null)
            {
                foreach (var particle in clearEffectParticleSysrems_)
                {
                    particle.Play();
                }
            }
        }


    }
}
