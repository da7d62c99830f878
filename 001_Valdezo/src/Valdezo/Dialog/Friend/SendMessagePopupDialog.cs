/*
 * Shows a confirmation popup that names the recipient and previews the message to be sent.
 * OpenDialog requests the base open first and fills both labels afterwards, so the labels are set
 * after base.OpenDialog returns rather than inside its callback.
 */
using System;
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Dialog.Friend
{
    /// <summary>
    /// ポップアップ
    /// </summary>
    public class SendMessagePopupDialog : BaseDialog
    {
        /// <summary>送信ボタン</summary>
        public              UIButton sendButton_;

        [SerializeField]    UILabel  sendButtonLabel_;

        /// <summary>キャンセルボタン</summary>
        public              UIButton cancelButton_;

        [SerializeField]    UILabel  cancelButtonLabel_;
        [SerializeField]    UILabel  userNameLabel_;

        /// <summary>送信テキスト</summary>
        [SerializeField]    UILabel  messageTextLabel_;

        [SerializeField] UISprite SendButtonSprite_;

        [SerializeField] UISprite cancelButtonSprite_;


        /// <summary>ダイアログを開く処理</summary>
        /// <param name="complete"></param>
        public void OpenDialog(Action complete, string userName, string messageText)
        {
            base.OpenDialog(() =>
            {
                if (complete != null)
                {
                    complete();
                }
            });

            // The name is followed by a fixed suffix, so a name of "Player1" gives
            // "Player1さんにメッセージを送ります。".
            userNameLabel_.text    = userName + "さんにメッセージを送ります。";
            // The message passes through StringUtility.InsertStringsByInterval with an interval of
            // 20 and a newline as the inserted string.
            messageTextLabel_.text = StringUtility.InsertStringsByInterval(messageText, 20, "\n");
        }

        /// <summary>キャンセルボタン</summary>
        public void OnCancelButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            CloseDialog();
        }
    }
}
