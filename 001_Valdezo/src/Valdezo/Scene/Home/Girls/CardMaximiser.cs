/*
 * CardMaximiser shows one card enlarged over a darkened backdrop and hides it again. SetUp
 * activates the object, stores the tap callbacks, corrects the texture scale for the screen aspect
 * ratio, loads the card texture and starts a 0.3-second grow tween alongside a backdrop fade to
 * about half alpha. The isAnimation flag is set while the scale tween runs. It blocks the back
 * button, normal taps and long taps until the tween's completion callback clears it. OnNormalTap
 * reverses both tweens and deactivates the object once shrinking is done.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Valdezo.Common;
using Valdezo.NGUIExtendTools;

namespace Valdezo.Scene.Home.Girls
{
    public class CardMaximiser : MonoBehaviour
    {
        [SerializeField]
        private UIWidget scaleWidget_;

        [SerializeField]
        private UITextureCacher cardTexture_;
        private const float maximiseDuration = 0.3f;

        private Action<PlayerCardInfo> normalTapAction_;

        private Action<PlayerCardInfo> longTapAction_;

        private bool isAnimation;

        [SerializeField]
        private UISprite blackFade_;

        private UIWidget widget_;
        /// <summary>
        /// Fetched from blackFade_ on first use and cached in widget_ after that.
        /// </summary>
        private UIWidget BlackFadeWidget_
        {
            get
            {
                if (widget_ == null)
                {
                    widget_ = blackFade_.GetComponent<UIWidget>();
                }
                return widget_;
            }
        }

        private UIRoot targetUIRoot_;

        public PlayerCardInfo PlayerCardInfo_
        {
            get; 
            private set;
        }

        private void SetTextureRate()
        {
            float screenRate = (float)Screen.width / (float)Screen.height;
            float manualRate = (float)ManualHeightUtility.ValdezoDefaultManualWidth / (float)ManualHeightUtility.ValdezoDefaultManualHeight;
            // The scale is the reference aspect ratio divided by the screen's ratio. A screen
            // twice as wide, relative to its height, as the reference gives a scale of 0.5, which
            // keeps the card's on-screen proportions the same.
            float scale = manualRate / screenRate;
            cardTexture_.transform.localScale = new Vector3(scale, scale, scale);
        }

        public void SetUp(PlayerCardInfo cardInfo, Action<PlayerCardInfo> normalTapAction = null, Action<PlayerCardInfo> longTapAction = null)
        {
            this.gameObject.SetActive(true);
            normalTapAction_ = normalTapAction;
            longTapAction_ = longTapAction;
            isAnimation = false;

            //	画面のアスペクト比が異なるデバイスでのスケール固定.
			SetTextureRate();
            SetUpCard(cardInfo);
        }

        private void SetUpCard(PlayerCardInfo cardInfo)
        {
            PlayerCardInfo_ = cardInfo;

            // The card id becomes the texture key by string concatenation.
            string cardId = string.Empty + PlayerCardInfo_.CardInfo.CardId;

            cardTexture_.LoadTexture(cardId, null, null, null);

            StartAnimation();
		}

        private void StartAnimation()
        { 
            isAnimation = true;
            // Only the scale tween clears isAnimation. The colour fade runs for the same duration
            // but has no completion handler.
            scaleWidget_.cachedTransform.DOScale(new Vector3(1, 1, 1), maximiseDuration).SetEase(Ease.OutBack).OnComplete(() =>
            {
                isAnimation = false;
            });

            DOTween.To(
                () => { return BlackFadeWidget_.color; },
                x => { BlackFadeWidget_.color = x; },
                new Color(1, 1, 1, 0.5019608f), maximiseDuration).SetOptions(false);
        }

        public bool CheckBackButton()
        {
            // Returns true only when the view is shown and idle, after starting the close. While a
            // tween runs or the object is hidden, it returns false and does nothing.
            if(gameObject.activeSelf == true)
            {
                if (isAnimation == true)
                {
                    return false;
                }

                OnNormalTap();
                return true; 
            }
            return false;
        }

        public void OnNormalTap()
        {
            if (isAnimation == true)
            {
                return;
            }

            // SE 再生.
            MainSoundManager.Instance_.PlaySE(SeConst.Cancel);

            isAnimation = true;
            // The object is deactivated only after the shrink finishes, so it stays visible during
            // the tween.
            scaleWidget_.cachedTransform.DOScale(new Vector3(0, 0, 0), maximiseDuration).SetEase(Ease.OutBack).OnComplete(() =>
            {
                this.gameObject.SetActive(false);
                isAnimation = false;
            });

            DOTween.To(
                () => { return BlackFadeWidget_.color; },
                x => { BlackFadeWidget_.color = x; },
                new Color(1, 1, 1, 0), maximiseDuration).SetOptions(false);

            // The callback runs at once, while the shrink is still animating, and not after it
            // completes.
            if (normalTapAction_ != null)
            {
                normalTapAction_(PlayerCardInfo_);
            }            
        }

        public void OnLongTap()
        {
            // A long tap is ignored when no callback was given or while any scale tween is in
            // progress.
            if (longTapAction_ != null)
            {
                if (isAnimation == true)
                {
                    return;
                }
                longTapAction_(PlayerCardInfo_);
            }
        }

        /// <summary>
        /// 非表示アニメーション完了時.
        /// </summary>
        public void OnDisplayDeactiveComplete()
        {
            if (null == this.scaleWidget_) return;

            Transform t = this.scaleWidget_.transform;
            // Snaps a leftover scale to zero, so the next StartAnimation grows the card from
            // nothing rather than from its previous size.
            if (t.localScale.x > 0f)
            {
                t.localScale = Vector3.zero;
            }
        }
    }
}
