/*
 * Shows a beginner popup that loads its back, petit and balloon images under popup id 8 and offers
 * only a close action. OpenDialog keeps the optional close callback, starts the three texture
 * loads, then opens the base dialog and switches the contents on in its open-complete callback.
 * Closing by button or by the hardware back button plays the close sound, runs the stored callback
 * and then closes the dialog.
 */
using System;
using UnityEngine;
using Valdezo.Common;
using Valdezo.Scene;

namespace Valdezo.Dialog.Beginner
{
    /// <summary>
    /// レア以上のちゃんを召喚するとパッシブスキルをマネーコストで開放よう、ちゃんだれ、お便りが開放された際のポップアップ
    /// </summary>
    public class BeginnerMoreThanRareGirlPopup : BaseDialog
    {
        /// <summary>
        /// ポップアップID
        /// </summary>
        public readonly static int popupId_ = 8;

        [SerializeField] public GameObject contents_ = null;        //! 内容表示するコンテンツ
        [SerializeField] public UITextureCacher backTextureCacher_ = null;  //! バック画像指定
        [SerializeField] public UITextureCacher petitTextureCacher_ = null;  //! プチ画像指定
        [SerializeField] public UITextureCacher balloonTextureCacher_ = null;  //! 吹き出し画像指定

        /// <summary>
        /// 閉じた際のデリゲート
        /// </summary>
        private System.Action closeAction_;

        /// <summary>
        /// 開く
        /// </summary>
        /// <param name="closeAction">閉じた際に実行するデリゲート</param>
        public void OpenDialog(System.Action closeAction = null)
        {
            // With a null argument the callback stored by a previous OpenDialog call remains and
            // will still run on close.
            if (closeAction != null)
            {
                this.closeAction_ = closeAction;
            }

            this.SetTexture();
            base.OpenDialog(() =>
            {
                this.contents_.SetActive(true);
            });
        }

        /// <summary>
        /// ポップアップを閉じる
        /// </summary>
        public void OnCloseButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);

            if (this.closeAction_ != null)
            {
                // The callback runs before CloseDialog starts, so it sees the popup still open.
                this.closeAction_();
            }
            CloseDialog();
        }

        /// <summary>
        /// Hard端末の戻るボタンを押したときの処理
        /// </summary>
        public override void TouchBackButtonOnHard()
        {
            OnCloseButton();
        }

        /// <summary>
        /// 貼り付けるテクスチャをセットする
        /// </summary>
        public void SetTexture()
        {
            this.backTextureCacher_.LoadTexture(BeginnerMoreThanRareGirlPopup.popupId_.ToString());
            this.petitTextureCacher_.LoadTexture(BeginnerMoreThanRareGirlPopup.popupId_.ToString());
            this.balloonTextureCacher_.LoadTexture(BeginnerMoreThanRareGirlPopup.popupId_.ToString());
        }
    }
}
