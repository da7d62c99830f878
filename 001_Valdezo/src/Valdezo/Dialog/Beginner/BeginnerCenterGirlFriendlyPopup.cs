/*
 * A first-time tutorial popup that loads four textures keyed by its popup id, opens through the
 * base dialog, and shows its contents and optional finger pointer in the open callback. Closing by
 * button or by the hardware back key plays a sound, runs an optional stored callback and closes.
 * The meet button instead fades to the Avatar_List display and closes without running that
 * callback.
 */
using System;
using Valdezo.Common;
using Valdezo.Scene;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Dialog.Beginner
{
    public class BeginnerCenterGirlFriendlyPopup : BaseDialog
    {
        /// <summary>
        /// Id 5 is turned into the string key "5" for every texture cacher in SetTexture; the
        /// manager records the same number in browse history when it opens this popup.
        /// </summary>
        public static readonly int popupId_ = 5;
        public GameObject contents_;
        public UITextureCacher backTextureCacher_;
        public UITextureCacher petitTextureCacher_;
        public UITextureCacher balloonTextureCacher_;
        public UITextureCacher noticeTextureCacher_;
        public GameObject fingerGameObject_;

        /// <summary>
        /// Replaced only when OpenDialog receives a non-null callback, so opening again with null
        /// keeps the previous one.
        /// </summary>
        private Action closeAction_;

        /// <summary>
        /// isOkButton controls only the finger object; the manager passes false when it loads the
        /// prefab variant without an OK button.
        /// </summary>
        public void OpenDialog(Action closeAction = null, bool isOkButton = true)
        {
            if (closeAction != null)
            {
                closeAction_ = closeAction;
            }

            // Textures are requested before the base open, and contents_ is activated only inside
            // the callback handed to base.OpenDialog.
            SetTexture();
            base.OpenDialog(() =>
            {
                contents_.SetActive(true);
                //ボタンが含まれる画像の時はfingerを無くす
                if(fingerGameObject_ != null){
                    fingerGameObject_.SetActive(isOkButton);
                }
            }, null, false);
        }

        /// <summary>
        /// センターガールと会うを押したときの処理
        /// </summary>
        public void OnMeetCenterGirl()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.Avatar_List, Color.black);
            // This path never invokes closeAction_, so a callback chained through OpenDialog runs
            // only when the popup is closed with the close button or the back key.
            CloseDialog();
        }

        /// <summary>
        /// とじるボタンを押した時の処理
        /// </summary>
        public void OnCloseButton()
        {
            //ポップアップを閉じる音
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);

            // The callback runs before CloseDialog, so anything it opens starts while this dialog
            // is still open.
            if (closeAction_ != null)
            {
                closeAction_();
            }
            CloseDialog();
        }

        /// <summary>
        /// スマホのバックボタン押したとき
        /// </summary>
        public override void TouchBackButtonOnHard()
        {
            // The back key takes exactly the close-button path, including the sound and the
            // callback.
            OnCloseButton();
        }

        /// <summary>
        /// All four cachers get the same key, so each one picks its image by id 5.
        /// </summary>
        public void SetTexture()
        {
            backTextureCacher_.LoadTexture(popupId_.ToString());
            petitTextureCacher_.LoadTexture(popupId_.ToString());
            balloonTextureCacher_.LoadTexture(popupId_.ToString());
            noticeTextureCacher_.LoadTexture(popupId_.ToString());
        }
    }
}
