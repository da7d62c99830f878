/*
 * Shows a message chosen by the caller and runs the caller's action after the popup closes.
 */
using System;
using Valdezo.Scene.CommonUI;
using UnityEngine;

namespace Valdezo.Dialog.Friend
{
    /// <summary>
    /// Tells why an invite code was not accepted.
    /// </summary>
    public class FriendInviteFailPopup : BaseDialog
    {
        [SerializeField] private UILabel messageLabel_;

        private Action closeAction_;

        /// <summary>
        /// Call this before the popup is shown, so the label holds the reason and OK has its action
        /// to run.
        /// </summary>
        public void SetUp(string message, Action closeAction)
        {
            messageLabel_.text = message;
            closeAction_ = closeAction;
        }

        public void OnOKButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            CloseDialog(closeAction_);
        }
    }
}
