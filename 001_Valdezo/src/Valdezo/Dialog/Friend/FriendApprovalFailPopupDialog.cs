/*
 * Popup that shows the player's current friend count against the limit, read from DataManager when
 * it opens, and offers two buttons. One plays the Ok sound, starts a black fade to the friend list
 * screen and closes. The other plays the popup-close sound and just closes.
 */
namespace Valdezo.Dialog.Friend
{
    using Valdezo.Data;
    using Valdezo.Debug;
    using Valdezo.Scene;

    public class FriendApprovalFailPopupDialog : BaseDialog
    {
        [UnityEngine.SerializeField]
        private UILabel friendCountLabel_;

        public void OpenDialog(System.Action complete)
        {
            //現在のフレンド数の更新
            this.friendCountLabel_.text = "現在のフレンド数  " + DataManager.PlayerData.PlayerInfo.FriendCount.ToString() + "/" + DataManager.PlayerData.PlayerInfo.FriendLimit.ToString();
            // The count label is written before opening, so the popup shows the count as it is at
            // open time; a null complete is skipped.
            base.OpenDialog(() =>
            {
                if (complete != null)
                {
                    complete();
                }
            }, null, false);
        }
        public void OnCheckFriendButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
            // The fade is started first and the popup is closed afterwards.
            Valdezo.Scene.GameManager.Instance_.FadeTransitionDisplay(Valdezo.Scene.GameManager.Displays.FriendList, UnityEngine.Color.black, false, null);

            this.CloseDialog();
        }
        public void OnCancelButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose, null);
            this.CloseDialog();
        }
    }
}
