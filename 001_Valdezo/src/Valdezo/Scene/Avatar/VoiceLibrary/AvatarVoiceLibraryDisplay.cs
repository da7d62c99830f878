/*
 * Runs the avatar voice library screen. On activation it sets the avatar background and refreshes
 * voice data, then wires the scroll view's avatar-effect request and the modal layer's click. When
 * an effect is turned on, the avatar grows from scale 1 to 1.12 and slides toward x = -50 while an
 * overlay fades in over 0.3 s. The display and common UI move to the Background layer, and the
 * marquee is drawn above the avatar. Turning the effect off stops the voice and reverses the
 * animation, then restores layers and depth once the fade-out completes. Each fade is an iTween
 * value tween that calls back by method name, and the coroutines poll a flag until the tween's
 * completion handler or a Stop method clears it.
 */
namespace Valdezo.Scene.Avatar.VoiceLibrary
{
    using System;
    using System.Collections;
    using UnityEngine;

    public class AvatarVoiceLibraryDisplay : AvatarDisplayBase
    {
        [SerializeField]
        private Valdezo.Scene.Avatar.Parts.AvatarBoardPlate avatarBoardPlate;
        [SerializeField]
        private Valdezo.Scene.Avatar.ScrollView.ScrollViewAvatarVoiceLibrary scrollView;
        [SerializeField]
        private UISprite overlayBG;
        [SerializeField]
        private AvatarVoiceModalLayer avatarVoiceModalLayer;
        /// <summary>
        /// The requested effect state, set as soon as a request is accepted.
        /// </summary>
        private bool isAvatarEffect;
        /// <summary>
        /// True while a zoom-in or zoom-out animation is still running.
        /// </summary>
        private bool isAvatarEffectActive;
        private Coroutine avatarEffectCoroutine;
        private Coroutine overlayFadeCoroutine;
        /// <summary>
        /// Full-effect scale. At progress 0.5 the scale is 1 + (1.12 - 1) * 0.5 = 1.06.
        /// </summary>
        private float avatarTargetScale = 1.12f;
        /// <summary>
        /// Avatar texture x position at full effect progress.
        /// </summary>
        private float avatarCenterPositionOffset = -50f;
        /// <summary>
        /// Captured in SetUp before any effect runs, so the progress Lerp always starts from and
        /// returns to it.
        /// </summary>
        private Vector3 avatarDefaultPositon;
        private bool isOverlayFadeIn;
        private Action<float> overlayAlphaFadeInCallback;
        private bool isOverlayFadeOut;
        private Action<float> overlayAlphaFadeOutCallback;
        private static readonly float overlayTweenTime = 0.3f;
        /// <summary>
        /// Named tweens let StopAvatarEffect and the Stop methods cancel one fade by name without
        /// touching other tweens.
        /// </summary>
        private static readonly string TweenNameOverlayFadeIn = "OverlayFadeInVoice";
        private static readonly string TweenNameOverlayFadeOut = "OverlayFadeOutVoice";

        public override IEnumerator OnActivateStart()
        {
            yield return base.StartCoroutine(base.displayManager_.SetBackgroundByAvatar());
            // Runs only after the background coroutine finishes, so the two steps are sequential.
            yield return this.StartCoroutine(CommonUI.CommonUIManager.Instance_.AvatarManager_.avatarVoiceLibraryManager.SearchAndSaveDiffDataCoroutine());
        }

        public override IEnumerator OnActivateComplete()
        {
            this.SetUp();
            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        protected override Scene.GameManager.Displays Displays_
        {
            get
            {
                return Scene.GameManager.Displays.Avatar_VoiceLibrary;
            }
        }

        public override void TouchBackButtonOnHard(Scene.GameManager.Displays Display)
        {
            // Hardware back is ignored while an effect is on or still animating.
            if (!(this.isAvatarEffect || this.isAvatarEffectActive))
            {
                base.TouchBackButtonOnHard(Display);
            }
        }

        private void SetUp()
        {
            this.avatarDefaultPositon = CommonUI.CommonUIManager.Instance_.Avatar_.GetNowAvatarTexturePosition();
            this.ResetMarquee(-1);
            this.avatarBoardPlate.SetUp(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo);
            this.scrollView.PanelActivate();
            // The scroll view drives the effect through this delegate, passing true to start it
            // and false to end it.
            this.scrollView.avatarEffect = new ScrollView.ScrollViewAvatarVoiceLibrary.AvatarEffectDelegate(this.AvatarEffect);
            this.avatarVoiceModalLayer.OnClickAction = new Action(this.avatarVoiceModalLayerOnClick);
        }

        private void ResetMarquee(int panelDepth = -1)
        {
            // The -1 default is the depth used outside the effect, and AvatarEffectToCenter passes
            // 0x7d2, one above the 0x7d1 given to the avatar parent panel, so the marquee draws
            // over the enlarged avatar.
            base.Marquee_.resetMarqueeFrame(new Vector4(0f, 969f, 1920f, 112f), new Vector3(0.75f, 0.2f, 0.8f), 340f, 1266f, Scene.CommonUI.Marquee.textType.Marquee, Scene.CommonUI.Marquee.textAline.Left, Scene.CommonUI.Marquee.actionType.FadeInFadeOut, panelDepth, 10, 0x22);
        }

        private void avatarVoiceModalLayerOnClick()
        {
            // A click stops the voice only once the zoom-in has finished; clicks during an
            // animation do nothing.
            if (!this.isAvatarEffectActive && this.isAvatarEffect)
            {
                this.scrollView.StopVoice();
            }
        }

        private void AvatarEffect(bool isEnable)
        {
            // A repeated request for the state already set is ignored, so an animation is not
            // restarted.
            if (this.isAvatarEffect != isEnable)
            {
                // Stopping the running coroutine also stops its fade and iTween value tween, but it
                // does not clear isAvatarEffectActive.
                this.StopAvatarEffect();
                if (isEnable)
                {
                    Valdezo.Debug.Log.Debug("AvatarEffect on");
                    this.avatarEffectCoroutine = base.StartCoroutine(this.AvatarEffectToCenter());
                }
                else
                {
                    Valdezo.Debug.Log.Debug("AvatarEffect off");
                    // The script and voice are stopped and wait mode starts before the zoom-out
                    // begins.
                    CommonUI.CommonUIManager.Instance_.AvatarManager_.StopScriptHandle();
                    CommonUI.CommonUIManager.Instance_.AvatarManager_.AvatarWaitModeStart();
                    MainSoundManager.Instance_.StopVoice(true);
                    this.avatarEffectCoroutine = base.StartCoroutine(this.AvatarEffectToDefault());
                }
                // The flag is set before the animation ends; isAvatarEffectActive tracks the
                // animation itself.
                this.isAvatarEffect = isEnable;
            }
        }

        private IEnumerator AvatarEffectToCenter()
        {
            this.isAvatarEffectActive = true;
            // Turning on the modal collider lets taps on the overlay reach
            // avatarVoiceModalLayerOnClick.
            this.avatarVoiceModalLayer.SetColliderEnable(true);
            CommonUI.CommonUIManager.Instance_.SetAvatarParentPanelDepth(0x7d1);
            this.ResetMarquee(0x7d2);
            Valdezo.NGUIExtendTools.NguiMisc.SetLayerRecursively(this.CachedGameObject_, LayerMask.NameToLayer("Background"), true);
            Valdezo.NGUIExtendTools.NguiMisc.SetLayerRecursively(CommonUI.CommonUIManager.Instance_.gameObject, LayerMask.NameToLayer("Background"), true);
            // The marquee is set after the common UI, so it ends on the UI layer even if it sits
            // inside that hierarchy.
            Valdezo.NGUIExtendTools.NguiMisc.SetLayerRecursively(CommonUI.CommonUIManager.Instance_.Marquee_.gameObject, LayerMask.NameToLayer("UI"), true);
            // The first delegate runs when the fade finishes and marks the animation done; the
            // second is called with each fade value.
            yield return this.overlayFadeCoroutine = base.StartCoroutine(this.OverLayFadeInAnimation(delegate {
                this.avatarEffectCoroutine = null;
                this.isAvatarEffectActive = false;
            }, delegate (float obj) {
                // The fade-in value runs from 0 to 1, so the avatar goes from scale 1 at its
                // default x to scale 1.12 at x -50.
                float scale = (this.avatarTargetScale - 1f) * obj;
                CommonUI.CommonUIManager.Instance_.Avatar_.SetScale(1f + scale);
                CommonUI.CommonUIManager.Instance_.Avatar_.SetAvatarTexturePosition(new Vector3(Mathf.Lerp(this.avatarDefaultPositon.x, (float) this.avatarCenterPositionOffset, obj), this.avatarDefaultPositon.y, this.avatarDefaultPositon.z), null);
            }));
        }

        private IEnumerator AvatarEffectToDefault()
        {
            // No layer changes here: layers, depth and the collider are restored only in the
            // completion delegate, after the fade-out.
            this.isAvatarEffectActive = true;
            this.avatarVoiceModalLayer.SetColliderEnable(true);
            this.ResetMarquee(-1);
            // The fade-out value runs from 1 to 0, so the same progress formula as the zoom-in
            // plays it in reverse.
            yield return this.overlayFadeCoroutine = base.StartCoroutine(this.OverLayFadeOutAnimation(delegate {
                this.avatarEffectCoroutine = null;
                Valdezo.NGUIExtendTools.NguiMisc.SetLayerRecursively(this.CachedGameObject_, LayerMask.NameToLayer("UI"), true);
                Valdezo.NGUIExtendTools.NguiMisc.SetLayerRecursively(CommonUI.CommonUIManager.Instance_.gameObject, LayerMask.NameToLayer("UI"), true);
                // The common UI was just moved to UI, so the background panel is set back to
                // Background afterwards.
                CommonUI.CommonUIManager.Instance_.BackgroundPanel.layer = LayerMask.NameToLayer("Background");
                CommonUI.CommonUIManager.Instance_.ResetAvatarParentPanelDepth();
                this.avatarVoiceModalLayer.SetColliderEnable(false);
                this.isAvatarEffectActive = false;
            }, delegate (float obj) {
                float scale = (this.avatarTargetScale - 1f) * obj;
                CommonUI.CommonUIManager.Instance_.Avatar_.SetScale(1f + scale);
                CommonUI.CommonUIManager.Instance_.Avatar_.SetAvatarTexturePosition(new Vector3(Mathf.Lerp(this.avatarDefaultPositon.x, (float) this.avatarCenterPositionOffset, obj), this.avatarDefaultPositon.y, this.avatarDefaultPositon.z), null);
            }));
        }

        private void StopAvatarEffect()
        {
            // Nothing is stopped unless an effect coroutine is recorded.
            if (this.avatarEffectCoroutine != null)
            {
                base.StopCoroutine(this.avatarEffectCoroutine);
                if (this.overlayFadeCoroutine != null)
                {
                    base.StopCoroutine(this.overlayFadeCoroutine);
                }
                iTween.StopByName(TweenNameOverlayFadeIn);
                iTween.StopByName(TweenNameOverlayFadeOut);
                this.isOverlayFadeIn = false;
                this.isOverlayFadeOut = false;
            }
        }

        /// <summary>
        /// The do-while waits at least one frame, then waits until OverlayFadeInOnComplete or
        /// FadeInTweenStop clears isOverlayFadeIn.
        /// </summary>
        private IEnumerator OverLayFadeInAnimation(Action callBack, Action<float> alphaCallback)
        {
            if (this.overlayBG == null)
            {
                yield return null;
            }
            this.FadeInTweenStart(alphaCallback);
            do
            {
                yield return null;
            }
            while (this.isOverlayFadeIn);
            if (callBack != null)
            {
                callBack();
            }
        }

        /// <summary>
        /// iTween calls onupdate and oncomplete by method name on this gameObject, so those private
        /// handlers must keep their names.
        /// </summary>
        private void FadeInTweenStart(Action<float> alphaCallback)
        {
            this.overlayAlphaFadeInCallback = alphaCallback;
            this.isOverlayFadeIn = true;
            Hashtable args = new Hashtable();
            args.Add("name", TweenNameOverlayFadeIn);
            args.Add("from", 0f);
            args.Add("to", 1f);
            args.Add("time", overlayTweenTime);
            args.Add("easetype", iTween.EaseType.easeOutCubic);
            args.Add("onupdate", "OverlayFadeInOnUpdate");
            args.Add("oncomplete", "OverlayFadeInOnComplete");
            // The start state is applied at once, so the first frame already shows alpha 0 and the
            // avatar at progress 0.
            this.overlayBG.alpha = 0f;
            if (this.overlayAlphaFadeInCallback != null)
            {
                this.overlayAlphaFadeInCallback(0f);
            }
            iTween.ValueTo(base.gameObject, args);
        }

        private void OverlayFadeInOnUpdate(float value)
        {
            this.overlayBG.alpha = value;
            if (this.overlayAlphaFadeInCallback != null)
            {
                this.overlayAlphaFadeInCallback(value);
            }
        }

        /// <summary>
        /// Reports exactly 1 so the avatar ends at full scale whatever the last update value was,
        /// then drops the callback.
        /// </summary>
        private void OverlayFadeInOnComplete()
        {
            this.isOverlayFadeIn = false;
            if (this.overlayAlphaFadeInCallback != null)
            {
                this.overlayAlphaFadeInCallback(1f);
            }
            this.overlayAlphaFadeInCallback = null;
        }

        /// <summary>
        /// Snaps to the end state. The callback is not cleared; the flag is reset, so a waiting
        /// OverLayFadeInAnimation finishes.
        /// </summary>
        public void FadeInTweenStop()
        {
            if (this.isOverlayFadeIn)
            {
                iTween.StopByName(TweenNameOverlayFadeIn);
                this.isOverlayFadeIn = false;
            }
            this.overlayBG.alpha = 1f;
            if (this.overlayAlphaFadeInCallback != null)
            {
                this.overlayAlphaFadeInCallback(1f);
            }
        }

        /// <summary>
        /// The same wait as OverLayFadeInAnimation, ending when isOverlayFadeOut is cleared.
        /// </summary>
        private IEnumerator OverLayFadeOutAnimation(Action callBack, Action<float> alphaCallback)
        {
            if (this.overlayBG == null)
            {
                yield return null;
            }
            this.FadeOutTweenStart(alphaCallback);
            do
            {
                yield return null;
            }
            while (this.isOverlayFadeOut);
            if (callBack != null)
            {
                callBack();
            }
        }

        /// <summary>
        /// Mirrors FadeInTweenStart with from 1 to 0, and applies alpha 1 at once so the fade-out
        /// starts from the full effect.
        /// </summary>
        private void FadeOutTweenStart(Action<float> alphaCallback)
        {
            this.overlayAlphaFadeOutCallback = alphaCallback;
            this.isOverlayFadeOut = true;
            Hashtable args = new Hashtable();
            args.Add("name", TweenNameOverlayFadeOut);
            args.Add("from", 1f);
            args.Add("to", 0f);
            args.Add("time", overlayTweenTime);
            args.Add("easetype", iTween.EaseType.easeOutCubic);
            args.Add("onupdate", "OverlayFadeOutOnUpdate");
            args.Add("oncomplete", "OverlayFadeOutOnComplete");
            this.overlayBG.alpha = 1f;
            if (this.overlayAlphaFadeOutCallback != null)
            {
                this.overlayAlphaFadeOutCallback(1f);
            }
            iTween.ValueTo(base.gameObject, args);
        }

        private void OverlayFadeOutOnUpdate(float value)
        {
            this.overlayBG.alpha = value;
            if (this.overlayAlphaFadeOutCallback != null)
            {
                this.overlayAlphaFadeOutCallback(value);
            }
        }

        /// <summary>
        /// Reports exactly 0, so the avatar ends at scale 1 at its default x.
        /// </summary>
        private void OverlayFadeOutOnComplete()
        {
            this.isOverlayFadeOut = false;
            if (this.overlayAlphaFadeOutCallback != null)
            {
                this.overlayAlphaFadeOutCallback(0f);
            }
            this.overlayAlphaFadeOutCallback = null;
        }

        /// <summary>
        /// Snaps to the end state in the same way as FadeInTweenStop, clearing the flag and leaving
        /// the callback as it is.
        /// </summary>
        public void FadeOutTweenStop()
        {
            if (this.isOverlayFadeOut)
            {
                iTween.StopByName(TweenNameOverlayFadeOut);
                this.isOverlayFadeOut = false;
            }
            this.overlayBG.alpha = 0f;
            if (this.overlayAlphaFadeOutCallback != null)
            {
                this.overlayAlphaFadeOutCallback(0f);
            }
        }
    }
}
