/*
 * Adds a create, open and close lifecycle for prefab dialogs, plus a tweened overlay fade, on top
 * of BaseDialog. The static OpenDialog builds the dialog through DialogsManager, calls OnCreate,
 * opens it, and calls OnOpened one frame after the open completes. Closing through OnClickClose or
 * the hardware back button plays a sound chosen by dialogCloseSeType, then runs OnCloseFunction
 * and OnCloseEndAction. OverlayFadeIn and OverlayFadeOut start an iTween value tween that drives
 * overlayBGSprite_.alpha and a caller's alpha callback. A coroutine polls a per-direction flag,
 * which the tween's completion or the matching Stop method clears, before it runs the finish
 * callback.
 */
using UnityEngine;
using System.Collections;
using Valdezo.Utility;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using System;
using Valdezo.Debug;

namespace Valdezo.Dialog
{
    /// <summary>
    /// Subclasses must implement OnCreate, which the static OpenDialog calls before opening;
    /// OnOpened and OnCloseFunction are optional hooks with empty defaults.
    /// </summary>
    public abstract class DialogBase : BaseDialog
    {
        /// <summary>
        /// Runs after the close animation, and only when it is non-null.
        /// </summary>
        public Action OnCloseEndAction = null;

        protected static readonly string DIALOG_PREFAB_BASE_FOLDER_PATH = "Prefab/Dialog/Dialogs/";

        /// <summary>
        /// Selects the sound OnClickClose plays: only PopUpClose plays PopupClose, so Silent, or
        /// any other value, closes without a sound.
        /// </summary>
        protected enum DialogCloseSeType
        {
            PopUpClose = 0,
            Silent = 99,
        }
        
        [SerializeField]
        protected DialogCloseSeType dialogCloseSeType = DialogCloseSeType.PopUpClose;
        
        /// <summary>
        /// Duration in seconds shared by both overlay tweens, which both use easeOutCubic.
        /// </summary>
        private static readonly float overlayTweenTime = 0.3f;

        private static readonly string TweenNameOverlayFadeIn = "OverlayFadeIn";

        /// <summary>
        /// Set when a fade-in tween starts and cleared by OverlayFadeInOnComplete or
        /// FadeInTweenStop; OverLayFadeInAnimation polls it every frame to know when to run its
        /// callback.
        /// </summary>
        private bool isOverlayFadeIn = false;

        /// <summary>
        /// Kept in a field because iTween reaches the update and complete handlers by method name
        /// and cannot pass the caller's delegate along; it is dropped on completion.
        /// </summary>
        private Action<float> overlayAlphaFadeInCallback;

        private static readonly string TweenNameOverlayFadeOut = "OverlayFadeOut";

        private bool isOverlayFadeOut = false;

        private Action<float> overlayAlphaFadeOutCallback;

        public abstract void OnCreate();

        public virtual void OnOpened()
        {
        }

        /// <summary>
        /// The sound plays at once, before the close animation starts, while the callbacks wait
        /// until CloseDialog reports completion.
        /// </summary>
        public virtual void OnClickClose()
        {
            if (dialogCloseSeType == DialogCloseSeType.PopUpClose)
            {
                MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            }
            // OnCloseFunction runs inside this callback whether or not OnCloseEndAction is set.
            CloseDialog(delegate ()
            {
                OnCloseFunction();
                if (OnCloseEndAction == null)
                {
                    return;
                }
                OnCloseEndAction();
            });
        }

        /// <summary>
        /// OnCreate runs before OpenDialog, so a subclass can fill its widgets before the open
        /// animation. OnOpened runs one frame after the open reports completion, on a coroutine
        /// started on context rather than on the dialog. Returns null, after logging, when
        /// DialogsManager cannot create the dialog.
        /// </summary>
        public static DialogType OpenDialog<DialogType>(DisplayBase context, string prefabPath, Action closeEndAction = null, bool isOpenAnim = true) where DialogType : DialogBase
        {
            DialogType dialog = null;
            if (isOpenAnim)
            {
                dialog = DialogsManager.CreateDialog<DialogType>(prefabPath);
            }
            else
            {
                // Zero positions, unchanged scale and alpha and no duration make the dialog appear
                // without visible open motion.
                var animationParam = new DialogAnimationParam(Vector2.zero, Vector2.zero, 1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 0.0f);
                dialog = DialogsManager.CreateDialog<DialogType>(prefabPath, animationParam);
            }

            if (dialog == null)
            {
                Valdezo.Debug.Log.Error("dialog is null.");
                return null;
            }

            dialog.OnCreate();
            dialog.OpenDialog(delegate ()
            {
                context.StartCoroutine(OpendWait(delegate ()
                {
                    dialog.OnOpened();
                }));
            });
            // Assigned after OpenDialog has started; it is read only in OnClickClose's close
            // callback, so a close there still sees it.
            dialog.OnCloseEndAction = closeEndAction;
            
            return dialog;
        }

        /// <summary>
        /// Waits exactly one frame, then runs endCallback if it is not null.
        /// </summary>
        private static IEnumerator OpendWait(Action endCallback)
        {
            yield return null;

            if (endCallback != null)
            {
                endCallback();
            }
        }

        /// <summary>
        /// With MainContentsParent_ set, this marks the manager as opening and forces the modal on
        /// before activating the dialog, so SetupModalLayer keeps the background shown during the
        /// wait. The contents' scale is reset to one, and the base open is deferred to
        /// OpenWaitTask. Without MainContentsParent_, the base open runs at once.
        /// </summary>
        public override void OpenDialog(Action complete = null, Action beforeAnimation = null, bool isPlayOpenSe = false) 
        {
            if (MainContentsParent_ != null)
            {
                CommonUIManager.Instance_.DialogsManager_.isOpeningDialog_ = true;
                CommonUIManager.Instance_.DialogsManager_.SetupModalLayer(true);

                gameObject.SetActive(true);
                MainContentsParent_.cachedTransform.localScale = Vector3.one;
                MainContentsParent_.cachedGameObject.SetActive(true);
                StartCoroutine(OpenWaitTask(complete, beforeAnimation, isPlayOpenSe));
            }
            else
            {
                base.OpenDialog(complete, beforeAnimation, isPlayOpenSe);
            }
        }

        /// <summary>
        /// Polls each frame until IsStarted_ is true, then runs the base open with the same
        /// arguments; since the object was only just activated, this lets Unity run Start first.
        /// </summary>
        private IEnumerator OpenWaitTask(Action complete = null, Action beforeAnimation = null, bool isPlayOpenSe = false)
        {
            while (IsStarted_ == false)
            {
                yield return null;
            }

            base.OpenDialog(complete, beforeAnimation, isPlayOpenSe);
            yield break;
        }

        protected virtual void OnCloseFunction()
        { }

        protected override void OnAwake()
        { }

        protected override void OnStart()
        { }

        /// <summary>
        /// Routes the hardware back button through OnClickClose, so it gets the same close sound
        /// and callbacks as a tap.
        /// </summary>
        public override void TouchBackButtonOnHard()
        {
            OnClickClose();
        }

        public void OverlayFadeIn(Action callBack, Action<float> alphaCallback)
        {
            StartCoroutine(OverLayFadeInAnimation(callBack, alphaCallback));
        }

        /// <summary>
        /// When the sprite exists, FadeInTweenStart runs in the same frame as the call. The
        /// do-while then yields at least one frame and keeps polling isOverlayFadeIn. As a result,
        /// callBack runs on the first frame after the tween completes or FadeInTweenStop clears the
        /// flag.
        /// </summary>
        private IEnumerator OverLayFadeInAnimation(Action callBack, Action<float> alphaCallback)
        {
            if (overlayBGSprite_ == null)
            {
                yield return null;
            }

            FadeInTweenStart(alphaCallback);

            do
            {
                yield return null;
            } while (isOverlayFadeIn);

            if (callBack != null)
            {
                callBack();
            }
        }

        /// <summary>
        /// The alpha is set to 0 and reported before the tween starts, so the first rendered frame
        /// is already transparent. The callback then sees 0, each tweened value, and finally 1 from
        /// OverlayFadeInOnComplete.
        /// </summary>
        private void FadeInTweenStart(Action<float> alphaCallback)
        {
            overlayAlphaFadeInCallback = alphaCallback;
            isOverlayFadeIn = true;

            var parameters = new Hashtable();
            // The tween is named so that FadeInTweenStop can stop it with iTween.StopByName.
            parameters.Add("name", TweenNameOverlayFadeIn);
            parameters.Add("from", 0.0f);
            parameters.Add("to", 1.0f);
            parameters.Add("time", overlayTweenTime);
            parameters.Add("easetype", iTween.EaseType.easeOutCubic);
            // iTween reaches these handlers by sending the named messages to gameObject, so the
            // strings must match the private method names; renaming either one breaks the fade
            // without a compile error.
            parameters.Add("onupdate", "OverlayFadeInOnUpdate");
            parameters.Add("oncomplete", "OverlayFadeInOnComplete");

            overlayBGSprite_.alpha = 0;
            if (overlayAlphaFadeInCallback != null)
            {
                overlayAlphaFadeInCallback(0);
            }
            iTween.ValueTo(gameObject, parameters);
        }

        private void OverlayFadeInOnUpdate(float value)
        {
            overlayBGSprite_.alpha = value;
            if (overlayAlphaFadeInCallback != null)
            {
                overlayAlphaFadeInCallback(value);
            }
        }

        private void OverlayFadeInOnComplete()
        {
            isOverlayFadeIn = false;
            if (overlayAlphaFadeInCallback != null)
            {
                overlayAlphaFadeInCallback(1);
            }
            // Dropping the delegate here means a later FadeInTweenStop no longer notifies this
            // caller.
            overlayAlphaFadeInCallback = null;
        }

        /// <summary>
        /// Snaps to fully opaque. isOverlayFadeIn is cleared here, so a waiting
        /// OverLayFadeInAnimation finishes even if the tween was stopped before it completed.
        /// </summary>
        public void FadeInTweenStop()
        {
            if (isOverlayFadeIn == true)
            {
                iTween.StopByName(TweenNameOverlayFadeIn);
                isOverlayFadeIn = false;
            }

            // The sprite is set to 1 even when no fade was running, so calling this on its own
            // snaps the overlay opaque.
            overlayBGSprite_.alpha = 1.0f;
            if (overlayAlphaFadeInCallback != null)
            {
                overlayAlphaFadeInCallback(1);
            }
        }

        public void OverlayFadeOut(Action callBack, Action<float> alphaCallback)
        {
            StartCoroutine(OverLayFadeOutAnimation(callBack, alphaCallback));
        }

        /// <summary>
        /// Mirrors OverLayFadeInAnimation but waits on isOverlayFadeOut.
        /// </summary>
        private IEnumerator OverLayFadeOutAnimation(Action callBack, Action<float> alphaCallback)
        {
            if (overlayBGSprite_ == null)
            {
                yield return null;
            }

            FadeOutTweenStart(alphaCallback);

            do
            {
                yield return null;
            } while (isOverlayFadeOut);

            if (callBack != null)
            {
                callBack();
            }
        }

        /// <summary>
        /// Runs from 1 to 0: the sprite and callback are set to 1 first, and
        /// OverlayFadeOutOnComplete reports a final 0 and then drops the callback.
        /// </summary>
        private void FadeOutTweenStart(Action<float> alphaCallback)
        {
            overlayAlphaFadeOutCallback = alphaCallback;
            isOverlayFadeOut = true;

            var parameters = new Hashtable();
            parameters.Add("name", TweenNameOverlayFadeOut);
            parameters.Add("from", 1.0f);
            parameters.Add("to", 0.0f);
            parameters.Add("time", overlayTweenTime);
            parameters.Add("easetype", iTween.EaseType.easeOutCubic);
            // These strings must match OverlayFadeOutOnUpdate and OverlayFadeOutOnComplete, as
            // with the fade-in handlers.
            parameters.Add("onupdate", "OverlayFadeOutOnUpdate");
            parameters.Add("oncomplete", "OverlayFadeOutOnComplete");

            overlayBGSprite_.alpha = 1.0f;
            if (overlayAlphaFadeOutCallback != null)
            {
                overlayAlphaFadeOutCallback(1);
            }
            iTween.ValueTo(gameObject, parameters);
        }

        private void OverlayFadeOutOnUpdate(float value)
        {
            overlayBGSprite_.alpha = value;
            if (overlayAlphaFadeOutCallback != null)
            {
                overlayAlphaFadeOutCallback(value);
            }
        }

        private void OverlayFadeOutOnComplete()
        {
            isOverlayFadeOut = false;
            if (overlayAlphaFadeOutCallback != null)
            {
                overlayAlphaFadeOutCallback(0);
            }
            overlayAlphaFadeOutCallback = null;
        }

        /// <summary>
        /// Snaps to transparent. isOverlayFadeOut is cleared after a stop, just like in the fade-in
        /// version.
        /// </summary>
        public void FadeOutTweenStop()
        {
            if (isOverlayFadeOut == true)
            {
                iTween.StopByName(TweenNameOverlayFadeOut);
                isOverlayFadeOut = false;
            }

            // As in the fade-in stop, alpha is set to 0 even when no fade-out was running.
            overlayBGSprite_.alpha = 0;
            if (overlayAlphaFadeOutCallback != null)
            {
                overlayAlphaFadeOutCallback(0);
            }
        }
    }
}
