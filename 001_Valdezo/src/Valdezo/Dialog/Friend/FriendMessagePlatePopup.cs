using System;
using Valdezo.Common;
using Valdezo.Data;
using UnityEngine;

namespace Valdezo.Dialog.Friend
{
    /// <summary>
    /// Writes and sends a message to one friend, whose support girl is shown beside it.
    /// </summary>
    public class FriendMessagePlatePopup : BaseDialog
    {
        [SerializeField] private UIInput messageInput_;

        [SerializeField] private UIButton sendButton_;

        [SerializeField] private UITextureCacher supportGirlTexture_;

        private string playerCode_;

        public void OpenDialog(Action complete, string code, int supportCardId = 0, bool isPlayOpenSe = false)
        {
            playerCode_ = code;
            messageInput_.value = string.Empty;
            if (supportCardId != 0)
            {
                supportGirlTexture_.LoadTexture(supportCardId.ToString());
            }
            EventDelegate.Set(sendButton_.onClick, OnSendButton);
            base.OpenDialog(complete, null, isPlayOpenSe);
        }

        private void OnSendButton()
        {
            if (string.IsNullOrEmpty(messageInput_.value))
            {
                return;
            }
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            var request = new RequestMessageSendfriendmessage();
            request.PlayerCode = playerCode_;
            request.MessageText = messageInput_.value;
            Singleton<ApiManager>.Instance.MessageSendfriendmessage(request, () => CloseDialog());
        }

        public void OnCloseButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            CloseDialog();
        }
    }
}
