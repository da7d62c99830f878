using Valdezo.Scene.CommonUI;

namespace Valdezo.Dialog.Friend
{
    /// <summary>
    /// Tells that no player has the searched nickname.
    /// </summary>
    public class FriendNickNameSearchFailPopup : BaseDialog
    {
        public void OnOKButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            CloseDialog();
        }
    }
}
