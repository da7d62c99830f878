/*
 * Shows the mirror bonus text by making its sprite fully opaque for half a second, then
 * transparent, instead of using the base class's component animation. Initialize destroys the
 * AnimatedAlpha and InGameAnimation components and caches the sprite. Play resets the countdown
 * that Update drains.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame {
    /// <summary>
    /// ボーナステキスト演出(鏡玉、FadeIn/Out)
    /// </summary>
    public class FadeMirrorBonusText : MirrorBonusText {

        // 表示秒数
        private const float ShowSec = 0.5f;

        // 残り表示秒数
        private float remainSec_;

        // スプライト
        private UISprite sprite_;

        /// <summary>
        /// 初期化
        /// </summary>
        public override void Initialize() {
            // アニメコンポーネント削除
            DestroyImmediate(GetComponent<AnimatedAlpha>());
            DestroyImmediate(GetComponent<InGameAnimation>());
            sprite_ = GetComponent<UISprite>();
            sprite_.alpha = 0f;
        }

        /// <summary>
        /// 演出再生
        /// </summary>
        public override void Play() {
            // The sprite is cached only by Initialize, so calling Play before Initialize logs an
            // error and shows nothing.
            if(sprite_ == null) {
                Debug.Log.Error("error");
                return;
            }
            sprite_.alpha = 1f;
            remainSec_ = ShowSec;
        }

        /// <summary>
        /// 更新
        /// </summary>
        private void Update() {
            if(remainSec_ <= 0f) {
                return;
            }
            remainSec_ -= Time.deltaTime;
            if(remainSec_ <= 0f) {
                // 非表示かする
                sprite_.alpha = 0f;
                // Clamping to zero keeps Update's early return active until the next Play.
                remainSec_ = 0f;
            }
        }
    }
}
