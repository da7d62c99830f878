/*
 * Full-screen colored cover that hides child display swaps. Activate shows it at once,
 * FadeOutAnimation raises its alpha from 0 to the given color, and FadeInAnimation lowers the
 * alpha to 0 and then hides the object. Both fades share currentTween_, so starting one completes
 * any running fade first. Only the alpha channel is tweened, over Duration_ seconds with an in-out
 * quadratic ease.
 */
using Valdezo.Utility;
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Scene.LoginBonus
{
    public class LoginBonusCurtain : MonoBehaviour
    {
        [SerializeField]
        UISprite background_;
        [SerializeField]
        float Duration_ = 0.5f;
        UIPanel panel_;
        Tween currentTween_;

        private UIPanel CachedPanel_
        {
            get
            {
                // Unity's bool conversion also treats a destroyed panel as missing, so the panel
                // is fetched again.
                if (!panel_)
                {
                    panel_ = GetComponent<UIPanel>();
                }
                return panel_;
            }
        }
        private GameObject CachedGameObject_
        {
            get { return CachedPanel_.cachedGameObject; }
        }


        public void Activate(Color c)
        {
            background_.color = c;
            CachedGameObject_.SetActive(true);
        }

        public void Deactive()
        {
            CachedGameObject_.SetActive(false);
        }

        public Tween FadeOutAnimation(Color c)
        {
            if (currentTween_ != null &&
                currentTween_.IsPlaying())
            {
                // Kill(true) jumps the running tween to its end, so a pending fade-in's OnComplete
                // hides the object before the next line shows it again.
                currentTween_.Kill(true);
            }

            CachedGameObject_.SetActive(true);
            background_.color = new Color(c.r, c.g, c.b, 0f);
            currentTween_ = DOTween.To(() => background_.color
                                     , x => background_.color = x
                                     , c
                                     , Duration_)
                                     .SetOptions(true)
                                     .SetEase(Ease.InOutQuad);
            return currentTween_;
        }

        public Tween FadeInAnimation(Color c)
        {
            if (currentTween_ != null &&
                currentTween_.IsPlaying())
            {
                currentTween_.Kill(true);
            }

            CachedGameObject_.SetActive(true);
            background_.color = c;
            currentTween_ = DOTween.To(() => background_.color
                        , x => background_.color = x
                        , new Color(c.r, c.g, c.b, 0f)
                        , Duration_)
                        .SetOptions(true)
                        .SetEase(Ease.InOutQuad)
                        .OnComplete(()=>
                        {
                            CachedGameObject_.SetActive(false);
                        });
            return currentTween_;
        }
    }
}
