/*
 * Shows the power (life) gauge. It uses a UISlider for the fill, the FlontGauge child sprite whose
 * colour follows the remaining rate, and an optional InGameAnimator for the decrease, increase and
 * protect effects. Initialize must run first: it calls InitializeBase and finds these parts, and
 * after that InitializeScoreGauge sets the slider directly without a tween. UpdateView turns a
 * frame's power change into the decrease or increase path, and both paths tween the slider to the
 * record's current rate over 0.2 seconds. A zero change does nothing. Derived classes can override
 * the animation methods and OnInitialize.
 */
using UnityEngine;
using DG.Tweening;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// お霊力(ライフ)ゲージ: 残りの割合で色が変わり、増減でアニメーションする
    /// </summary>
    public class IPower : UIBase
    {
        private const string DecreaseAnimationKey = "ipower_decrease";
        private const string IncreaseAnimationKey = "ipower_increase";
        private const string ProtectAnimationKey = "ipower_protect";

        protected UISlider slider_;
        protected InGameAnimator animator_;

        /// <summary>前面のゲージ</summary>
        protected UISprite FlontGauge_ { get; private set; }

        #region 派生クラスで実装

        protected virtual void OnInitialize()
        {
        }

        /// <summary>減少アニメーション (isUpdateGaugeRate: ゲージの値も合わせる)</summary>
        public virtual void PlayDecreaseAnimation(bool isUpdateGaugeRate)
        {
            if (isUpdateGaugeRate)
            {
                // The tween runs from the slider's current value to the record's rate, so the
                // record must already include the change when this is called. With false, only the
                // colour and the animation update.
                DOTween.To(() => slider_.value, x => slider_.value = x, inGameRecord_.GetIPowerRate(), 0.2f);
            }
            FlontGauge_.color = GetColor();
            if (animator_ != null)
            {
                animator_.Play(DecreaseAnimationKey, 0, 0f);
            }
        }

        public virtual void PlayIncreaseAnimation()
        {
            DOTween.To(() => slider_.value, x => slider_.value = x, inGameRecord_.GetIPowerRate(), 0.2f);
            FlontGauge_.color = GetColor();
            if (animator_ != null)
            {
                animator_.Play(IncreaseAnimationKey, 0, 0f);
            }
        }

        #endregion

        public void Initialize(InGameManagerBase inGameManager)
        {
            InitializeBase(inGameManager);
            slider_ = GetComponent<UISlider>();
            animator_ = GetComponent<InGameAnimator>();
            FlontGauge_ = InGameUtility.FindChild<UISprite>("FlontGauge", transform);
            // This is called last so that overrides see the slider, animator and gauge already
            // set.
            OnInitialize();
        }

        /// <summary>開始時は満タン</summary>
        public void InitializeScoreGauge()
        {
            slider_.value = inGameRecord_.GetIPowerRate();
            FlontGauge_.color = GetColor();
        }

        public void ExecUpdate(float deltaTime)
        {
        }

        /// <summary>1フレーム分の増減を表示</summary>
        public void UpdateView(int addPower, bool isProtect)
        {
            if (addPower < 0)
            {
                PlayDecreaseAnimation(true);
                // The protect animation is only shown together with a loss, and it starts after
                // the decrease animation.
                if (isProtect && animator_ != null)
                {
                    animator_.Play(ProtectAnimationKey, 0, 0f);
                }
            }
            else if (addPower > 0)
            {
                PlayIncreaseAnimation();
            }
        }

        /// <summary>コンティニューで回復した</summary>
        public void ExecRecovery(int iPower)
        {
            // The gauge target comes from the record's rate, not from the iPower argument, so the
            // record must hold the recovered value first.
            PlayIncreaseAnimation();
        }

        public void GameClear()
        {
            if (animator_ != null)
            {
                animator_.Deactivate();
            }
        }

        /// <summary>残りの割合の色: 危険(赤)、警告(黄)、通常(緑)</summary>
        protected Color GetColor()
        {
            float rate = inGameRecord_.GetIPowerRate();
            // The thresholds are checked from lowest to highest, and both are inclusive. A rate at
            // or below the danger rate is red even though it is also below the warning rate.
            if (rate <= InGameUtility.IPowerDangerRate)
            {
                return Color.red;
            }
            if (rate <= InGameUtility.IPowerWarningRate)
            {
                return InGameUtility.YellowColor;
            }
            return InGameUtility.GreenColor;
        }
    }
}
