/*
 * Fades the after-dress-up screen's button sprites out and back in with DOTween, and switches the
 * three costume buttons on or off. ExecuteTweenTransparent moves the alpha of each of the twelve
 * sprite fields to 0 over 0.2 seconds. ExecuteTweenOpacue brings each sprite back to its own
 * target alpha over the same time. Unassigned sprite or button fields are skipped in every method.
 */
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Scene.Avatar.AvatarDressUpAfter
{
    public class AlphaTweener : MonoBehaviour
    {
        /// <summary>帽子ボタンのアイコン</summary>
        [SerializeField]
        private UISprite hatBtnIcon_;

        /// <summary>帽子ボタンのアイコン下</summary>
        [SerializeField]
        private UISprite hatIconBase_;

        /// <summary>上半身ボタンのアイコン</summary>
        [SerializeField]
        private UISprite bodyBtnIcon_;

        /// <summary>上半身ボタンのアイコン下</summary>
        [SerializeField]
        private UISprite boyIconBase_;

        /// <summary>下半身ボタンのアイコン</summary>
        [SerializeField]
        private UISprite footBtnIcon_;

        /// <summary>下半身ボタンのアイコン下</summary>
        [SerializeField]
        private UISprite footIconBase_;

        /// <summary>モーションボタンのアイコン下</summary>
        [SerializeField]
        private UISprite motionButtonBase_;

        /// <summary>着せかえを続けるボタン</summary>
        [SerializeField]
        private UISprite continueDressUpButton_;

        /// <summary>向き変更ボタン</summary>
        [SerializeField]
        private UISprite changeOrienButton_;

        /// <summary>左右反転ボタン</summary>
        [SerializeField]
        private UISprite flipXButtonSprite_;

        /// <summary>前後反転ボタン</summary>
        [SerializeField]
        private UISprite flipYButtonSprite_;

        /// <summary>ステージ変更ボタン</summary>
        [SerializeField]
        private UISprite changeStageButton_;

        /// <summary>帽子ボタン</summary>
        [SerializeField]
        private UIButton hatButton_;

        /// <summary>上半身ボタン</summary>
        [SerializeField]
        private UIButton bodyButton_;

        /// <summary>下半身ボタン</summary>
        [SerializeField]
        private UIButton footButton_;

        #region プロパティ

        /// <summary>
        /// 全てのボタンを押せるか
        /// </summary>
        public void SetEnableButton(bool value)
        {
            // Sets the enabled flag of the UIButton components, not isEnabled, for the hat, body
            // and foot buttons only. Null fields are skipped, and no sprite is faded here.
            if (this.hatButton_ != null)
            {
                this.hatButton_.enabled = value;
            }
            if (this.bodyButton_ != null)
            {
                this.bodyButton_.enabled = value;
            }
            if (this.footButton_ != null)
            {
                this.footButton_.enabled = value;
            }
        }

        #endregion プロパティ

        #region 公開メソッド

        /// <summary>
        /// 表示をオフにする
        /// </summary>
        public void ExecuteTweenTransparent()
        {
            // Fades all twelve sprite fields toward zero alpha; the button components are left as
            // they are.
            this.executeTweenTransparent(this.hatBtnIcon_);
            this.executeTweenTransparent(this.hatIconBase_);
            this.executeTweenTransparent(this.bodyBtnIcon_);
            this.executeTweenTransparent(this.boyIconBase_);
            this.executeTweenTransparent(this.footBtnIcon_);
            this.executeTweenTransparent(this.footIconBase_);
            this.executeTweenTransparent(this.changeStageButton_);
            this.executeTweenTransparent(this.flipXButtonSprite_);
            this.executeTweenTransparent(this.flipYButtonSprite_);
            this.executeTweenTransparent(this.motionButtonBase_);
            this.executeTweenTransparent(this.continueDressUpButton_);
            this.executeTweenTransparent(this.changeOrienButton_);
        }

        /// <summary>
        /// 表示をオンにする
        /// </summary>
        public void ExecuteTweenOpacue()
        {
            // Target alphas differ per sprite. The icons and most buttons return to full alpha,
            // the icon bases and the stage button to a partial value, and the motion base to a
            // lower one, so each sprite goes back to its own level rather than to 1.
            this.executeTweenOpaque(this.hatBtnIcon_, 1.0f);
            this.executeTweenOpaque(this.hatIconBase_, 0.70196078431372549f);
            this.executeTweenOpaque(this.bodyBtnIcon_, 1.0f);
            this.executeTweenOpaque(this.boyIconBase_, 0.70196078431372549f);
            this.executeTweenOpaque(this.footBtnIcon_, 1.0f);
            this.executeTweenOpaque(this.footIconBase_, 0.70196078431372549f);
            this.executeTweenOpaque(this.changeStageButton_, 0.70196078431372549f);
            this.executeTweenOpaque(this.flipXButtonSprite_, 1.0f);
            this.executeTweenOpaque(this.flipYButtonSprite_, 1.0f);
            this.executeTweenOpaque(this.motionButtonBase_, 0.29803921568627451f);
            this.executeTweenOpaque(this.continueDressUpButton_, 1.0f);
            this.executeTweenOpaque(this.changeOrienButton_, 1.0f);
        }

        #endregion 公開メソッド

        #region 非公開メソッド

        /// <summary>
        /// 透明度を上げる
        /// </summary>
        private void executeTweenTransparent(UISprite target)
        {
            if (target == null) return;
            // ToAlpha reads and writes target.color through the two lambdas and changes only the
            // alpha, from its current value to 0 over 0.2 seconds. The returned tween is not kept.
            var to = DOTween.ToAlpha(() => target.color, color => target.color = color,
                0f, 0.2f);
        }

        /// <summary>
        /// 透明度を下げる
        /// </summary>
        private void executeTweenOpaque(UISprite target, float endAlpha)
        {
            if (target == null) return;

            // The same tween toward endAlpha. It starts from whatever alpha the sprite has when
            // the tween begins, so a fade-in started mid fade-out continues from that point.
            var to = DOTween.ToAlpha(() => target.color, color => target.color = color,
                                            endAlpha, 0.2f);
        }

        #endregion 非公開メソッド
    }
}
