/*
 * Alert dialog whose SetUp puts one localized message into its label. Close, cancel and the
 * hardware back button behave as FormUnitDialogBase defines them, and PREFAB_PATH gives the prefab
 * to load.
 */
namespace Valdezo.Dialog.FormUnit
{
    public class FormUnitDeckDeleteDialog : FormUnitDialogBase
    {
        private static readonly string LOCALIZATION_DECKDELETE_FORMAT_KEY = "FormUnit_DeckDelete_Alert";

        public static readonly string PREFAB_PATH = DIALOG_PREFAB_BASE_FOLDER_PATH + "FormUnit/FormUnitDeckDeleteDialog";

        [UnityEngine.SerializeField]
        private UILabel alertLabel_;

        public override void SetUp()
        {
            this.alertLabel_.text = string.Format(Localization.Get(LOCALIZATION_DECKDELETE_FORMAT_KEY));
        }
    }
}
