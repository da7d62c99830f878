/*
 * Drives a UISlider and a status label from an integer status value and its maximum.
 * SetUpProgressBar sets both at once. StartAnimationProgressBar starts two independent DOTween
 * tweens: one moves the slider toward next/max, and the other counts an integer from the last
 * shown value to the next one, redrawing the label on each update. The label tween and
 * UpdateStatusLabel share that count through currentStatusInText_. Subclasses change how the bar
 * and label are drawn by overriding UpdateProgressSlider, OnUpdateStatusLabels and
 * StartAnimationProgressBar.
 */
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Scene.Common.UI.ProgressBar
{
    public class BaseProgressBar : MonoBehaviour
    {
        [SerializeField]
        private UISlider progressBar_;

        [SerializeField]
        private UILabel statusLabel_;

        /// <summary>
        /// Last value written to the label. UpdateStatusLabel stores it and StatusLabelAnimation
        /// tweens it, so each count animation starts from where the label currently stands.
        /// </summary>
        private int currentStatusInText_;

        /// <summary>
        /// プログレスバーのスライダーを返す。
        /// </summary>
        protected UISlider ProgressSlider_
        {
            get { return progressBar_; }
        }

        /// <summary>
        /// ステータス表示用のラベルを返す。
        /// </summary>
        protected UILabel StatusLabel_
        {
            get { return statusLabel_; }
        }

        /// <summary>
        /// プログレスバーを初期表示します。
        /// </summary>
        public void SetUpProgressBar(int currentStatus, int maxStatus, bool isMaxPlayerLevel)
        {
            UpdateProgressSlider(currentStatus, maxStatus, isMaxPlayerLevel);
            UpdateStatusLabel(currentStatus, maxStatus, isMaxPlayerLevel);
        }

        /// <summary>
        /// プログレスバーにアニメーションをかけます。
        /// </summary>
        /// <param name="nextStatus">アニメーションさせる次回ステータス値</param>
        /// <param name="maxStatus">アニメーションさせる最大ステータス値</param>
        /// <param name="durationSec">全体のアニメーション時間(秒)</param>
        /// <param name="isMaxPlayerLevel">プレイヤーレベルが最大かどうかのフラグ</param>
        public virtual void StartAnimationProgressBar(
            int nextStatus, int maxStatus, float durationSec, bool isMaxPlayerLevel)
        {
            // Both tweens run in parallel over the same duration with the same InOutQuad ease, so
            // the count and the bar move together; the returned tweens are not kept.
            StatusLabelAnimation(nextStatus, maxStatus, durationSec, isMaxPlayerLevel);
            ProgressSliderAnimation(nextStatus, maxStatus, durationSec);
        }

        /// <summary>
        /// 現在のステータスの割合に応じてプログレスバーを再設定します。
        /// </summary>
        /// <param name="currentStatus">現在のステータス値</param>
        protected virtual void UpdateProgressSlider(int currentStatus, int maxStatus, bool isMaxPlayerLevel)
        {
            if (!isMaxPlayerLevel)
            {
                // Fills in proportion to the status, e.g. 30 of 120 gives 0.25.
                progressBar_.value = GetProgressPercentInStatusValue(currentStatus, maxStatus);
            }
            else
            {
                // At max player level the bar is shown full, whatever the status values are.
                progressBar_.value = 1.0f;
            }
        }

        /// <summary>
        /// ステータスラベルを設定します
        /// </summary>
        /// <param name="currentStatus">現在のステータス値</param>
        /// <param name="maxStatus">最大のステータス値</param>
        /// <param name="isMaxPlayerLevel">プレイヤーレベルが最大かどうかのフラグ</param>
        protected void UpdateStatusLabel(int currentStatus, int maxStatus, bool isMaxPlayerLevel)
        {
            // Stored before branching, so the next label tween starts from this value even when
            // the label reads MAX.
            currentStatusInText_ = currentStatus;
            if (!isMaxPlayerLevel)
            {
                OnUpdateStatusLabels(currentStatus, maxStatus);
            }
            else
            {
                SetMaxPlayerLevelText();
            }
        }

        /// <summary>
        /// ステータスラベルの値をMAXにします
        /// </summary>
        protected void SetMaxPlayerLevelText()
        {
            StatusLabel_.text = "MAX";
            StatusLabel_.fontSize = 46;
        }

        protected virtual void OnUpdateStatusLabels(int currentStatus, int maxStatus)
        {
            StatusLabel_.text = currentStatus.ToString() + "/" + maxStatus.ToString();
        }

        /// <summary>
        /// プログレスバーのアニメーションを生成します。
        /// </summary>
        /// <param name="nextStatus">アニメーションさせる次回ステータス値</param>
        /// <param name="maxStatus">アニメーションさせる最大ステータス値</param>
        /// <param name="durationSec">全体のアニメーション時間(秒)</param>
        protected Tween ProgressSliderAnimation(int nextStatus, int maxStatus, float durationSec)
        {
            float progress = GetProgressPercentInStatusValue(nextStatus, maxStatus);

            // Starts from the slider's present value rather than a stored one, so a tween started
            // mid-animation continues from where the bar is.
            return DOTween.To(() => ProgressSlider_.value, x => ProgressSlider_.value = x,
                              progress, durationSec).SetEase(Ease.InOutQuad);
        }

        /// <summary>
        /// ステータスラベルのアニメーションを生成します。
        /// </summary>
        /// <param name="nextStatus">アニメーションさせる次回ステータス値</param>
        /// <param name="maxStatus">アニメーションさせる最大ステータス値</param>
        /// <param name="durationSec">全体のアニメーション時間(秒)</param>
        /// <param name="isMaxPlayerLevel">プレイヤーレベルが最大かどうかのフラグ</param>
        protected Tween StatusLabelAnimation(int nextStatus, int maxStatus, float durationSec, bool isMaxPlayerLevel)
        {
            // The tweened int is written to currentStatusInText_, and each update redraws the
            // label through UpdateStatusLabel, which stores the same value again. As a result the
            // label counts, e.g., from 10 up to 20 over the duration.
            return DOTween.To(() => currentStatusInText_, x => currentStatusInText_ = x, nextStatus, durationSec).
           OnUpdate(() => UpdateStatusLabel(currentStatusInText_, maxStatus, isMaxPlayerLevel)).SetEase(Ease.InOutQuad);
        }


        /// <summary>
        /// ステータス値からのプログレスバーの割合を取得
        /// </summary>
        /// <returns>割合を変換したProgressBar用の値</returns>
        /// <param name="currentStatus">現在のステータス値</param>
        /// <param name="maxStatus">最大のステータス値</param>
        protected float GetProgressPercentInStatusValue(int currentStatus, int maxStatus)
        {
            // A zero maximum would divide by zero, so it is logged and treated as an empty bar.
            // Otherwise the ratio is not clamped, so 150 of 100 returns 1.5.
            if (maxStatus == 0)
            {
                Debug.Log.Error("GetSliderPercentage Error: maxStatusが0のため不正な値です。");
                return 0.0f;
            }

            return (float)currentStatus / (float)maxStatus;
        }
    }
}
