/*
 * A score rank display whose setup hook, run at the end of the base ExecAwakeStart, destroys the
 * white-ball and flash child objects and calls DestroyComponent on the animator.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Valdezo.Scene.InGame {
    /// <summary>
    /// スコアランク表示演出(Fade-In,Out)
    /// </summary>
    public class FadeScoreRankObject : ScoreRankObject {

        /// <summary>
        /// 初期化処理時の追加コールバック処理
        /// </summary>
        protected override void OnExecAwakeStart() {
            // 白玉の演出は削除
            var rank_white = InGameUtility.FindChild<UISprite>("score_rank_white", transform);
            DestroyImmediate(rank_white.gameObject);

            // 連続成功演出は削除
            var rank_flash = InGameUtility.FindChild<UISprite>("score_rank_flash", transform);
            DestroyImmediate(rank_flash.gameObject);

            // animatorは削除
            animator_.DestroyComponent();
        }

        /// <summary>
        /// アニメーション再生
        /// </summary>
        public override void PlayAnimation() {
            // Only the widget is made opaque; the base version's animator_.Play call is not made.
            childWidget_.alpha = 1f;
        }
    }
}
