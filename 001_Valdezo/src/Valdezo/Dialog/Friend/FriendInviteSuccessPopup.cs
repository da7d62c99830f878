/*
 * Runs the action given to SetUp once OK has closed the popup.
 */
using System;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Dialog.Friend
{
    /// <summary>
    /// Tells that the invite code was registered.
    /// </summary>
    public class FriendInviteSuccessPopup : BaseDialog
    {
        private Action closeAction_;

        public void SetUp(Action closeAction)
        {
            closeAction_ = closeAction;
        }

        public void OnOKButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            CloseDialog(closeAction_);
        }
    }
}
