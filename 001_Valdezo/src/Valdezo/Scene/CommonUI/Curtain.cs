/*
 * Fades a background sprite in and out with DOTween over 0.25 seconds using an InOutQuad ease.
 * FadeOutAnimation activates the panel's object and tweens the sprite from transparent to the
 * given colour. FadeInAnimation starts at that colour, tweens to transparent, then deactivates the
 * object. Either fade can be switched off through IsFadeOut or IsFadeIn; both start true. A
 * switched-off fade returns null and changes nothing, so callers must allow a null tween.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Valdezo.Utility;
using DG.Tweening.Core;

namespace Valdezo.Scene.CommonUI
{
    public class Curtain : MonoBehaviour 
    {
        private UIPanel panel_;
        [SerializeField]
        private UISprite background_ = null;

        private UIPanel CachedPanel_
        {
            get
            {
                if (!panel_)
                {
                    panel_ = GetComponent<UIPanel>();
                }
                return panel_;
            }
        }
        private GameObject CachedGameObject_
        {
            get
            {
                return CachedPanel_.cachedGameObject;
            }
        }

        private bool flagFadeIn_ = true;

        public bool IsFadeIn
        {
            set
            {
                flagFadeIn_ = value;
            }
            get
            {
                return flagFadeIn_;
            }
        }
        private bool flagFadeOut_ = true;

        public bool IsFadeOut
        {
            set
            {
                flagFadeOut_ = value;
            }
            get
            {
                return flagFadeOut_;
            }
        }

        private readonly float Duration = 0.25f;

        public Tween FadeOutAnimation(Color c)
        {
            if (!flagFadeOut_)
            {
                return null;
            }

            CachedGameObject_.SetActive(true);
            // Starts from the target RGB at zero alpha. SetOptions(true) below is DOTween's
            // alpha-only colour option, so only alpha moves during the tween.
            background_.color = new Color(c.r, c.g, c.b, 0f);

            return DOTween.To(() => background_.color, x => background_.color = x, c, Duration)
                .SetOptions(true)
                .SetEase(Ease.InOutQuad)
                .OnComplete(() =>
                {
                })
                ;
        }

        public Tween FadeInAnimation(Color c)
        {
            if (!flagFadeIn_)
            {
                return null;
            }

            background_.color = c;

            return DOTween.To(() => background_.color, x => background_.color = x, new Color(c.r, c.g, c.b, 0f), Duration)
                .SetOptions(true)
                .SetEase(Ease.InOutQuad)
                .OnComplete(() =>
                {
                    // Deactivation runs only when the tween completes; a tween killed early leaves
                    // the curtain object active.
                    CachedGameObject_.SetActive(false);
                })
                ;
        }
    }
}
