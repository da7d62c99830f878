/*
 * Alert dialog that shows one localized message. Its close override repeats the base steps: Ok
 * sound, then close with OnCloseEndAction. Cancel and the back button stay inherited.
 */
namespace Valdezo.Dialog.FormUnit
{
    using Valdezo.Debug;

    public class FormUnitHaventSaveChangeCostumeDialog : FormUnitDialogBase
    {
        private static readonly string LOCALIZATION_HAVNTSAVE_FORMAT_KEY = "FormUnit_HavntSave_CostumeChange_Alert";

        public static readonly string PREFAB_PATH = DIALOG_PREFAB_BASE_FOLDER_PATH + "FormUnit/FormUnitHaventSaveCostumeChangeDialog";

        [UnityEngine.SerializeField]
        private UILabel alertLabel_;

        public override void SetUp()
        {
            this.alertLabel_.text = string.Format(Localization.Get(LOCALIZATION_HAVNTSAVE_FORMAT_KEY));
        }

        /// <summary>
        /// Same result as FormUnitDialogBase.OnClickClose; kept as an override so this dialog can
        /// change it on its own.
        /// </summary>
        public override void OnClickClose()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);

            this.CloseDialog(this.OnCloseEndAction);
        }
    }
}
