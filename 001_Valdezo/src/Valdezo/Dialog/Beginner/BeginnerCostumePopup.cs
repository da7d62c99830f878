/*
 * A first-time tutorial popup that loads three textures under its popup id, opens through the base
 * dialog and activates its contents in the open callback. Closing by button or by the back key
 * plays a sound, runs the stored callback and closes; unlike the costume get and got popups, it
 * passes true as the last base.OpenDialog argument.
 */
using System;
using Valdezo.Common;
using UnityEngine;

namespace Valdezo.Dialog.Beginner
{
    public class BeginnerCostumePopup : BaseDialog
    {
        /// <summary>
        /// Id 9 keys the textures and is the browse-history number recorded for this popup.
        /// </summary>
        public static readonly int popupId_ = 9;
        public GameObject contents_;
        public UITextureCacher backTextureCacher_;
        public UITextureCacher petitTextureCacher_;
        public UITextureCacher balloonTextureCacher_;

        /// <summary>
        /// Set only from a non-null OpenDialog argument.
        /// </summary>
        private Action closeAction_;

        public void OpenDialog(Action closeAction = null)
        {
            if (closeAction != null)
            {
                closeAction_ = closeAction;
            }

            SetTexture();
            // The last argument is true here, while the other beginner popups in these files pass
            // false.
            base.OpenDialog(() => { contents_.SetActive(true); }, null, true);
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
                // Runs before CloseDialog, which is how the manager chains its next check.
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
            backTextureCacher_.LoadTexture(popupId_.ToString());
            petitTextureCacher_.LoadTexture(popupId_.ToString());
            balloonTextureCacher_.LoadTexture(popupId_.ToString());
        }
    }
}
