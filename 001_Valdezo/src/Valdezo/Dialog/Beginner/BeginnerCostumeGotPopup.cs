/*
 * A first-time tutorial popup that loads three textures under its popup id and activates its
 * contents once the base dialog has opened. Closing by button or by the back key plays a sound,
 * invokes the callback saved by OpenDialog and then closes the dialog.
 */
using System;
using Valdezo.Common;
using UnityEngine;

namespace Valdezo.Dialog.Beginner
{
    public class BeginnerCostumeGotPopup : BaseDialog
    {
        /// <summary>
        /// Id 18 keys the textures and matches the browse-history number the manager records before
        /// opening this popup.
        /// </summary>
        public static readonly int popupId_ = 18;
        public GameObject contents_;
        public UITextureCacher backTextureCacher_;
        public UITextureCacher petitTextureCacher_;
        public UITextureCacher balloonTextureCacher_;

        /// <summary>
        /// Overwritten only by a non-null argument, so reopening with null keeps the earlier
        /// callback.
        /// </summary>
        private Action closeAction_;

        public void OpenDialog(Action closeAction = null)
        {
            if (closeAction != null)
            {
                closeAction_ = closeAction;
            }

            SetTexture();
            base.OpenDialog(() => { contents_.SetActive(true); }, null, false);
        }

        /// <summary>
        /// とじるボタンを押した時の処理
        /// </summary>
        public void OnCloseButton()
        {
            //ポップアップを閉じる音
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);

            if (closeAction_ != null)
            {
                // The manager's callback here can open popup 19, and it does so before this dialog
                // is closed.
                closeAction_();
            }
            CloseDialog();
        }

        /// <summary>
        /// スマホのバックボタン押したとき
        /// </summary>
        public override void TouchBackButtonOnHard()
        {
            OnCloseButton();
        }

        public void SetTexture()
        {
            // Each cacher receives the string "18".
            backTextureCacher_.LoadTexture(popupId_.ToString());
            petitTextureCacher_.LoadTexture(popupId_.ToString());
            balloonTextureCacher_.LoadTexture(popupId_.ToString());
        }
    }
}
