/*
 * A first-time tutorial popup that loads four textures keyed by its popup id and activates its
 * contents once the base dialog opens. The progress button plays a sound, fades to the
 * GirlsAdvanceBaseSelect display and closes without running the stored callback. The close button
 * and the back key play the close sound, run the callback if one was given, and then close. The
 * manager opens this class both for its own page and in place of popup 12.
 */
using System;
using Valdezo.Common;
using Valdezo.Scene;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Dialog.Beginner
{
    public class BeginnerGirlProgressPopup : BaseDialog
    {
        /// <summary>
        /// Id 3 keys all four textures; the manager records 3 in history when it opens this popup
        /// for the GirlAdvance page.
        /// </summary>
        public static readonly int popupId_ = 3;
        public GameObject contents_;
        public UITextureCacher backTextureCacher_;
        public UITextureCacher petitTextureCacher_;
        public UITextureCacher balloonTextureCacher_;
        public UITextureCacher noticeTextureCacher_;

        /// <summary>
        /// Replaced only by a non-null OpenDialog argument.
        /// </summary>
        private Action closeAction_;

        public void OpenDialog(Action closeAction = null)
        {
            if (closeAction != null)
            {
                closeAction_ = closeAction;
            }

            SetTexture();
            base.OpenDialog(() =>
            {
                contents_.SetActive(true);
            }, null, false);
        }

        /// <summary>
        /// 強化開始を押したときの処理
        /// </summary>
        public void OnProgressButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.GirlsAdvanceBaseSelect, Color.black);
            // closeAction_ is skipped here, so a manager chain waiting on this popup does not
            // continue when the player leaves through this button.
            CloseDialog();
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
                // Runs before CloseDialog.
                closeAction_();
            }
            CloseDialog();
        }

        /// <summary>
        /// スマホのバックボタン押したとき
        /// </summary>
        public override void TouchBackButtonOnHard()
        {
            // Same path as the close button.
            OnCloseButton();
        }

        public void SetTexture()
        {
            // Every cacher receives the string "3".
            backTextureCacher_.LoadTexture(popupId_.ToString());
            petitTextureCacher_.LoadTexture(popupId_.ToString());
            balloonTextureCacher_.LoadTexture(popupId_.ToString());
            noticeTextureCacher_.LoadTexture(popupId_.ToString());
        }
    }
}
