/*
 * Alert dialog that fills its label from a localized key in SetUp. Its close skips the base Ok
 * sound but still runs OnCloseEndAction. Cancel keeps the inherited popup-close sound.
 */
namespace Valdezo.Dialog.FormUnit
{
    using Valdezo.Debug;

    public class FormUnitHaventSaveDialog : FormUnitDialogBase
    {
        private static readonly string LOCALIZATION_HAVNTSAVE_FORMAT_KEY = "FormUnit_HavntSave_Alert";

        public static readonly string PREFAB_PATH = DIALOG_PREFAB_BASE_FOLDER_PATH + "FormUnit/FormUnitHaventDeckSaveDialog";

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
