/*
 * Shared base for the form-unit dialogs. Close plays the Ok sound and closes with
 * OnCloseEndAction. Cancel plays the popup-close sound and closes with no callback. The hardware
 * back button goes through an overridable hook that cancels by default.
 */
namespace Valdezo.Dialog.FormUnit
{
    using Valdezo.Debug;

    public abstract class FormUnitDialogBase : BaseDialog
    {
        protected static readonly string DIALOG_PREFAB_BASE_FOLDER_PATH = "Prefab/Dialog/Dialogs/";

        /// <summary>
        /// Set by the caller; only the close path passes it to CloseDialog, and cancel never runs
        /// it.
        /// </summary>
        public System.Action OnCloseEndAction;

        public virtual void OnClickClose()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);

            this.CloseDialog(this.OnCloseEndAction);
        }

        public virtual void OnClickCancel()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose, null);

            this.CloseDialog();
        }

        /// <summary>
        /// Subclasses override this hook, not TouchBackButtonOnHard, to change what the back button
        /// does.
        /// </summary>
        public virtual void TouchBackButtonOnHardForDerived()
        {
            this.OnClickCancel();
        }

        /// <summary>
        /// 初回セットアップ
        /// </summary>
        public abstract void SetUp();

        /// <summary>
        /// バックボタンが押された時のコールバック
        /// </summary>
        public override void TouchBackButtonOnHard()
        {
            this.TouchBackButtonOnHardForDerived();
        }
    }
}
