namespace Valdezo.Dialog.Friend
{
    /// <summary>
    /// Asks whether to refuse a friend request; the row that opens it hooks RefusalButton_ to the refusal.
    /// </summary>
    public class FriendRefusalPopupDialog : FriendStatusPopupDialogBase
    {
        protected override string TextureContainer_
        {
            get { return "FriendRefusalPopup"; }
        }

        /// <summary>拒否ボタン</summary>
        public UIButton RefusalButton_;
    }
}
