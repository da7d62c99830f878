using System;
using Valdezo.Scene.CommonUI;
using UnityEngine;

namespace Valdezo.Dialog.Friend
{
    /// <summary>
    /// Shows the friend code of the player whose messages are open.
    /// </summary>
    public class FriendMessagePlatePopup : BaseDialog
    {
        [SerializeField] private UILabel playerCodeLabel_;

        public void OpenDialog(Action complete, string code)
        {
            playerCodeLabel_.text = code;
            base.OpenDialog(complete);
        }

        public void OnCloseButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            CloseDialog();
        }
    }
}
