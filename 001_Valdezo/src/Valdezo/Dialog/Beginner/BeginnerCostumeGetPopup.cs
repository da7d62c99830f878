/*
 * A first-time tutorial popup that loads three textures under its popup id, opens through the base
 * dialog and activates its contents in the open callback. Closing by button or by the back key
 * plays a sound, then runs the callback stored at open time, if any, before CloseDialog.
 */
using System;
using Valdezo.Common;
using UnityEngine;

namespace Valdezo.Dialog.Beginner
{
    public class BeginnerCostumeGetPopup : BaseDialog
    {
        /// <summary>
        /// Id 17 is the key for the textures and also the browse-history number the manager records
        /// for this popup.
        /// </summary>
        public static readonly int popupId_ = 17;
        public GameObject contents_;
        public UITextureCacher backTextureCacher_;
        public UITextureCacher petitTextureCacher_;
        public UITextureCacher balloonTextureCacher_;

        /// <summary>
        /// Kept from the last non-null argument to OpenDialog; a null argument does not clear it.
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
                // Invoked before CloseDialog, so a manager chain can open the next popup from
                // here.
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
            // Each cacher receives the string "17".
            backTextureCacher_.LoadTexture(popupId_.ToString());
            petitTextureCacher_.LoadTexture(popupId_.ToString());
            balloonTextureCacher_.LoadTexture(popupId_.ToString());
        }
    }
}
