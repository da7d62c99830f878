/*
 * Shows the back-side mirror ball icon by making its sprite fully opaque, then hides it after a
 * quarter second, using a countdown instead of the base class's Animator. Show restarts the
 * countdown, Update drains it by frame time, and Hide ends it.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame {
    /// <summary>
    /// 裏側鏡玉Icon演出(FadeIn/Out)
    /// </summary>
    public class FadeMirrorBallIcon : MirrorBallIcon {

        // 表示秒数
        private const float ShowSec = 0.25f;

        // 残り表示秒数
        private float showSec_;

        /// <summary>
        /// 更新
        /// </summary>
        private void Update() {
            // A remainder of zero or less means the icon is hidden, so the frame does nothing;
            // Hide always sets exactly zero.
            if(showSec_ <= 0f) {
                return;
            }
            showSec_ -= Time.deltaTime;
            if(showSec_ <= 0f) {
                Hide();
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public override void Initialize() {
            sprite_ = GetComponent<UISprite>();
            // Animator削除
            DestroyImmediate(GetComponent<Animator>());
            // The Animator is already gone here, and this Hide override touches only the sprite,
            // so it never needs one.
            Hide();
        }

        /// <summary>
        /// 表示
        /// </summary>
        public override void Show() {
            showSec_ = ShowSec;
            sprite_.alpha = 1f;
        }

        /// <summary>
        /// 非表示化
        /// </summary>
        public override void Hide() {
            showSec_ = 0f;
            sprite_.alpha = 0f;
        }
    }
}
