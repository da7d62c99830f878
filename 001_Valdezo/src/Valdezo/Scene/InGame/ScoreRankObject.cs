/*
 * Drives the score rank arrival effect on a child named Score_rank_arrival. ExecAwakeStart must
 * run first. It finds that child's widget and animator, hides the widget and deactivates the
 * animator, then calls the OnExecAwakeStart hook so subclasses can change parts after the lookups.
 * PlayAnimation makes the widget opaque and plays the arrival state from the start.
 */
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.InGame {

    /// <summary>
    /// スコアランク表示演出
    /// </summary>
    public class ScoreRankObject : MonoBehaviour {

        // 再生アニメ名
        private const string AnimKey = "score_rank_arrival";

        // アニメーター
        protected InGameAnimator animator_;

        // 子ウィジェット
        protected UIWidget childWidget_;

        /// <summary>
        /// 初期化処理時の追加コールバック処理
        /// </summary>
        protected virtual void OnExecAwakeStart() {
        }

        /// <summary>
        /// アニメーション再生
        /// </summary>
        public virtual void PlayAnimation() {
            childWidget_.alpha = 1f;
            animator_.Play(AnimKey, 0, 0f);
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        public void ExecAwakeStart() {
            childWidget_ = InGameUtility.FindChild<UIWidget>("Score_rank_arrival", transform);
            childWidget_.alpha = 0f;
            animator_ = InGameUtility.FindChild<InGameAnimator>("Score_rank_arrival", transform);
            animator_.Deactivate();
            OnExecAwakeStart();
        }
    }
}
