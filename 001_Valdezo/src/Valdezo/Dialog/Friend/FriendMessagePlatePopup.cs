/*
 * Opens with an empty input tied to one player code. The send button posts the text to that player
 * and closes the popup when the server answers.
 */
using System;
using Valdezo.Data;
using UnityEngine;

namespace Valdezo.Dialog.Friend
{
    /// <summary>
    /// Writes and sends a message to one friend.
    /// </summary>
    public class FriendMessagePlatePopup : BaseDialog
    {
        [SerializeField] private UIInput messageInput_;

        [SerializeField] private UIButton sendButton_;

        private string playerCode_;

        public void OpenDialog(Action complete, string code)
        {
            playerCode_ = code;
            messageInput_.value = string.Empty;
            // Set rather than Add keeps a single handler even when the popup is reopened.
            EventDelegate.Set(sendButton_.onClick, OnSendButton);
            base.OpenDialog(complete);
        }

        private void OnSendButton()
        {
            // An empty box does nothing: no sound plays, no request is sent and the popup stays
            // open.
            if (string.IsNullOrEmpty(messageInput_.value))
            {
                return;
            }
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            var request = new RequestMessageSendfriendmessage();
            request.PlayerCode = playerCode_;
            request.MessageText = messageInput_.value;
            // Closing waits for the API success callback, so the popup stays up while the message
            // is being sent.
            Singleton<ApiManager>.Instance.MessageSendfriendmessage(request, () => CloseDialog());
        }

        public void OnCloseButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            CloseDialog();
        }
    }
}
