/*
 * Loads a dance stage background and an optional extra stage effect, parents both under this
 * object, and then controls their visibility and animation playback. Callers go through
 * InitializeLoader, then SetBgAssetBundlePath, and then run the LoadBGObject coroutine.
 * GetPathList can be called once the paths are set. The renderer, animation and director
 * references that the visibility and animation methods use are all filled in during LoadBGObject.
 * Both loaders are components added to this same GameObject and are reused across initializations.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Valdezo.ModelAssetBundleLoader;
using Valdezo.ModelAssetBundleLoader.InGame;
using Valdezo.ModelAssetBundleLoader.InGame.InGameStageEffect;
using Valdezo.Utility;
using UnityEngine;
using InGameMusicInfomation = Valdezo.ModelAssetBundleLoader.InGame.InGameInfomationContiner.InGameMusicInfomation;

namespace Valdezo.Scene.DanceScene.DanceSceneManager
{
	public class InGameBGManager : MonoBehaviour
	{
        private InGameExtraEffectLoader extraEffectLoader_;
        /// <summary> ローダー </summary>
        private BGLoader bgLoader_;

        /// <summary> 背景のRenderer情報 </summary>
        private Renderer[] bgRenderers_;

        /// <summary> 背景の子以下のRenderer情報 </summary>
        private Renderer[] bgChildRenderers_;

        /// <summary> 背景のAnimation情報 </summary>
        private Animation[] bgAnimations_;

		public GameObject bgObject_
		{
			get;
			private set;
		}

		public Renderer[] shadowRenderers_
		{
			get;
			set;
		}

		public Camera danceCamera_
		{
			get;
			set;
		}

		public Camera specialCamera_
		{
			get;
			set;
		}

        /// <summary> 背景の名前を返します </summary>
        public string GetBGName()
        {
            // Throws if InitializeLoader has not run yet, because bgLoader_ is still null.
            return this.bgLoader_.stageName_;
        }

        /// <summary> 読み込み成功か </summary>
        public bool IsLoadSuccess()
        {
            // Null means InitializeLoader has not been called, so this is treated as not loaded.
            if (bgLoader_ == null)
            {
                return false;
            }

            if (bgLoader_.GetError() == AssetBundleLoadError.None)
            {
                return true;
            }

            return false;
        }

        /// <summary> 初期化処理 </summary>
        public void InitializeLoader(Action<string, AssetBundleLoadError> action, List<LoadResourceType> loadResourceTypeList)
        {
            // ローダー取得
            if (bgLoader_ == null)
            {
                // The loader component is created only once, and later calls re-run Initialize on
                // the same component.
                bgLoader_ = this.gameObject.AddComponent<BGLoader>();
            }

            bgLoader_.Initialize(action, loadResourceTypeList);

            if (this.extraEffectLoader_ == null)
            {
                this.extraEffectLoader_ = this.gameObject.AddComponent<InGameExtraEffectLoader>();
            }

            // Both loaders get the same callback and resource type list, so load results and
            // errors from both come through one action.
            this.extraEffectLoader_.Initialize(action, loadResourceTypeList);
        }

        /// <summary> 背景のアセットバンドルのパスをセットするです </summary>
        public void SetBgAssetBundlePath(InGameMusicInfomation inGameInfo, Difficulty difficulty)
        {
            // SetModelPath must run first, because the extra effect's URL below is built from the
            // asset name that this call sets on bgLoader_.
            bgLoader_.SetModelPath(inGameInfo, difficulty);

            this.extraEffectLoader_.SetUrlPath(this.bgLoader_.assetName_);
        }

        public List<string> GetPathList()
        {
            // Builds a new list so that adding the effect paths does not change the list the
            // background loader returned; background paths come first, then effect paths.
            List<string> pathList = new List<string>(this.bgLoader_.GetPathList());

            pathList.AddRange(this.extraEffectLoader_.GetPathList());

            return pathList;
        }

        /// <summary> 背景読み込み </summary>
        public IEnumerator LoadBGObject(InGameMusicInfomation inGameInfo) 
        {
            // The cameras must be assigned on this manager before the coroutine starts, since they
            // are handed to the loader here.
            bgLoader_.danceCamera_ = this.danceCamera_;
            bgLoader_.specialCamera_ = this.specialCamera_;
            yield return StartCoroutine(bgLoader_.LoadStageBGObject(inGameInfo));
            // A background load error ends the coroutine here, so no extra effect is loaded.
            if (bgLoader_.GetError() != AssetBundleLoadError.None)
            {
                Valdezo.Debug.Log.Error("BG LoadFail");
                yield break;
            }

            if(bgLoader_.resultGameObject_ != null)
            { 
                bgObject_ = this.bgLoader_.resultGameObject_;
                
                // 背景をTransformに設定
                bgLoader_.resultGameObject_.transform.SetParent(transform, false);
                
                // Applies this object's layer to the loaded hierarchy so it is drawn by the
                // cameras that render this layer.
                NGUITools.SetLayer (bgLoader_.resultGameObject_, this.gameObject.layer);

                // renderer設定
                bgRenderers_ = bgObject_.GetComponents<Renderer>();
                // GetComponentsInChildren also returns renderers on the root itself, so root
                // renderers appear in both arrays and get the same settings twice.
                bgChildRenderers_ = bgObject_.GetComponentsInChildren<Renderer>();
                // These Animation components are collected here for the Start, Stop, ReStart and
                // Resume methods to use later.
                bgAnimations_ = bgObject_.GetComponentsInChildren<Animation>();

                if (bgRenderers_ != null)
                {
                    int bgRenderCount = bgRenderers_.Length;
                    for (int i = 0; i < bgRenderCount; i++)
                    {
                        bgRenderers_[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                        bgRenderers_[i].receiveShadows = false;
                    }
                }

                if (bgChildRenderers_ != null)
                {
                    int bgChildRenderCount = bgChildRenderers_.Length;
                    for (int i = 0; i < bgChildRenderCount; i++)
                    {
                        bgChildRenderers_[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                        bgChildRenderers_[i].receiveShadows = false;
                    }
                }
                
                // The background starts hidden; a later SetBGRendererValue(true) call shows it.
                SetBGRendererValue(false);
            }

            if (this.extraEffectLoader_ == null)
            {
                yield break;
            }

            yield return StartCoroutine(this.extraEffectLoader_.LoadExtraStageEffect());

            // The effect object is parented and layered the same way as the background but is not
            // collected for shadow or renderer settings.
            if (this.extraEffectLoader_.resultGameObject_ != null)
            {
                // 背景をTransformに設定
                this.extraEffectLoader_.resultGameObject_.transform.SetParent(transform, false);

                NGUITools.SetLayer(this.extraEffectLoader_.resultGameObject_, this.gameObject.layer);
            }
        }

        public Stage000Director GetStage000Director()
        {
            return this.bgLoader_.stage000Director_;
        }

        /// <summary> 背景のRendererの表示をセットします </summary>
        public void SetBGRendererValue(bool value)
        {
            // When a Stage000Director exists, it owns showing the stage. With true, only its flag
            // is set and the method returns, so the renderers, shadows and effects are left as
            // they were. With false, UnRenderAll runs and the code below then disables everything
            // too.
            if (this.bgLoader_.stage000Director_ != null)
            {
                this.bgLoader_.stage000Director_.isRender_ = value;

                if (!this.bgLoader_.stage000Director_.isRender_)
                {
                    this.bgLoader_.stage000Director_.UnRenderAll();
                }
                else
                {
                    return;
                }
            }

            if (bgRenderers_ != null)
            {
                int bgRenderCount = bgRenderers_.Length;
                for (int i = 0; i < bgRenderCount; i++)
                {
                    bgRenderers_[i].enabled = value;
                }
            }

            if (bgChildRenderers_ != null)
            {
                int bgChildRenderCount = bgChildRenderers_.Length;
                for (int i = 0; i < bgChildRenderCount; i++)
                {
                    bgChildRenderers_[i].enabled = value;
                }
            }


            // shadowRenderers_ is assigned from outside and is switched together with the
            // background.
            if (shadowRenderers_ != null)
            {
                int shadowRenderCount = shadowRenderers_.Length;

                for (int i = 0; i < shadowRenderCount; i++)
                {
                    shadowRenderers_[i].enabled = value;
                }
            }

            if (this.extraEffectLoader_ != null)
            {
                // The extra effect plays while the background is shown and pauses while it is
                // hidden.
                if (value)
                {
                    this.extraEffectLoader_.Play();
                }
                else
                {
                    this.extraEffectLoader_.Pause();
                }
            }
        }


        /// <summary> 背景のアニメーション開始 </summary>
        public void StartBGAnimation()
        {
            // Unlike ReStartBGAnimation, this also fires the "Start" trigger, so it is meant for
            // the first start and not for resuming after a pause.
            if (bgLoader_.screenAnimationBehaviour_ != null)
            {
                bgLoader_.screenAnimationBehaviour_.animator_.speed = 1.0f;
                bgLoader_.screenAnimationBehaviour_.animator_.SetTrigger("Start");
            }

            if (bgAnimations_ != null)
            {
                int count = bgAnimations_.Length;

                for(int i = 0; i < count; ++i)
                {
                    // Enumerating an Animation yields one AnimationState per clip, and setting its
                    // speed changes the playback rate without moving the play time.
                    foreach (AnimationState animationState in bgAnimations_[i])
                    {
                        animationState.speed = 1.0f;
                    }
                }
            }
        }

        /// <summary> 背景のアニメーション停止 </summary>
        public void StopBGAnimation()
        {

            if (bgLoader_.screenAnimationBehaviour_ != null)
            {
                // Speed 0 freezes the animator at its current frame, so ReStartBGAnimation can
                // later continue from there by setting speed back to 1.
                bgLoader_.screenAnimationBehaviour_.animator_.speed = 0.0f;
            }

            if (bgAnimations_ != null)
            {
                int count = bgAnimations_.Length;

                for (int i = 0; i < count; ++i)
                {
                    foreach (AnimationState animationState in bgAnimations_[i])
                    {
                        animationState.speed = 0.0f;
                    }
                }
            }
        }

        /// <summary> 背景のアニメーション開始(再開) </summary>
        public void ReStartBGAnimation()
        {

            if (bgLoader_.screenAnimationBehaviour_ != null)
            {
                bgLoader_.screenAnimationBehaviour_.animator_.speed = 1.0f;
            }

            if (bgAnimations_ != null)
            {
                int count = bgAnimations_.Length;

                for (int i = 0; i < count; ++i)
                {
                    foreach (AnimationState animationState in bgAnimations_[i])
                    {
                        animationState.speed = 1.0f;
                    }
                }
            }
        }

        /// <summary> 背景のアニメーション再生位置を指定 </summary>
        public void ExecuteResumeAnimator(float resumeTime)
        {

            if (bgLoader_.screenAnimationBehaviour_ != null)
            {
                // Only the screen animator is moved to resumeTime; the legacy Animation states
                // below are only set to normal speed and keep their current time.
                bgLoader_.screenAnimationBehaviour_.ExecuteResumeAnimation(resumeTime);
            }

            if (bgAnimations_ != null)
            {
                int count = bgAnimations_.Length;

                for (int i = 0; i < count; ++i)
                {
                    foreach (AnimationState animationState in bgAnimations_[i])
                    {
                        animationState.speed = 1.0f;
                    }
                }
            }
        }
	}
}
