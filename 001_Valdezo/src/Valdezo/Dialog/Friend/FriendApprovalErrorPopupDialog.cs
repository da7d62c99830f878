/*
 * Error popup opened through OpenDialog, which passes an optional completion callback to the base
 * open. The OK button plays the popup-close sound and closes it.
 */
namespace Valdezo.Dialog.Friend
{
    using Valdezo.Debug;

    public class FriendApprovalErrorPopupDialog : BaseDialog
    {
        public UIButton OKButton_;

        [UnityEngine.SerializeField]
        private UILabel CommentLabel_;

        public void OpenDialog(System.Action complete)
        {
            base.OpenDialog(() =>
            {
                // A null callback is skipped, so callers may pass null.
                if (complete != null)
                {
                    complete();
                }
            }, null, false);
        }
        public void OnOKButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose, null);
            this.CloseDialog();
        }
    }
}
