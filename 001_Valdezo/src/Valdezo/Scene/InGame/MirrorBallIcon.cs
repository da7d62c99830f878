/*
 * Shows and hides the back-side mirror ball icon by switching its sprite's alpha and its Animator.
 * Initialize caches both components from the same GameObject and leaves the icon hidden, so it
 * must run before Show or Hide. Show replays the score_addition state from time zero on layer
 * zero.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame {
    /// <summary>
    /// 裏側鏡玉Icon演出
    /// </summary>
    public class MirrorBallIcon : MonoBehaviour {

        //--------------------------------------
        // Field
        //--------------------------------------

        // 再生アニメ名
        private const string AnimationKey = "score_addition";

        // UISprite
        protected UISprite sprite_;

        // Animator
        protected Animator animator_;

        /// <summary>
        /// 初期化
        /// </summary>
        public virtual void Initialize() {
            sprite_ = GetComponent<UISprite>();
            animator_ = GetComponent<Animator>();
            Hide();
        }

        /// <summary>
        /// 表示
        /// </summary>
        public virtual void Show() {
            sprite_.alpha = 1f;
            animator_.enabled = true;
            animator_.Play(AnimationKey, 0, 0);
        }

        /// <summary>
        /// 非表示化
        /// </summary>
        public virtual void Hide() {
            sprite_.alpha = 0f;
            // The Animator stays disabled until Show turns it on again.
            animator_.enabled = false;
        }
    }
}
