/*
 * Shows or hides the score chance icon only through its UISprite's alpha, 1 for visible and 0 for
 * hidden, with no animation. Initialize must be called first to cache the sprite, and it leaves
 * the icon hidden.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame {
    /// <summary>
    /// スコアチャンス目Icon演出
    /// </summary>
    public class ScoreChanceIcon : MonoBehaviour {

        //--------------------------------------
        // Field
        //--------------------------------------

        // UISprite
        protected UISprite sprite_;

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize() {
            sprite_ = GetComponent<UISprite>();
            Hide();
        }

        /// <summary>
        /// 表示
        /// </summary>
        public void Show() {
            sprite_.alpha = 1f;
        }

        /// <summary>
        /// 非表示化
        /// </summary>
        public void Hide() {
            sprite_.alpha = 0f;
        }
    }
}
