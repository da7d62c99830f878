/*
 * Alert dialog that fills its label from a localized key in SetUp. Close is overridden to run
 * OnCloseEndAction with no sound. Cancel and the hardware back button keep the base behaviour and
 * its popup-close sound.
 */
namespace Valdezo.Dialog.FormUnit
{
    using Valdezo.Debug;

    public class FormUnitHaventSaveChangeOrderDialog : FormUnitDialogBase
    {
        private static readonly string LOCALIZATION_HAVNTSAVE_FORMAT_KEY = "FormUnit_HavntSave_ChangeOrder_Alert";

        public static readonly string PREFAB_PATH = DIALOG_PREFAB_BASE_FOLDER_PATH + "FormUnit/FormUnitHaventSaveChangeOrderDialog";

        [UnityEngine.SerializeField]
        private UILabel alertLabel_;

        public override void SetUp()
        {
            this.alertLabel_.text = string.Format(Localization.Get(LOCALIZATION_HAVNTSAVE_FORMAT_KEY));
        }

        public override void OnClickClose()
        {
            this.CloseDialog(this.OnCloseEndAction);
        }
    }
}
