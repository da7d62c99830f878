/*
 * Popup with separate decide and cancel callbacks, three cached textures, and an animator kept
 * hidden until StartDialogAnimation is called. SetUp must run first: it stores both callbacks,
 * deactivates the animator object and starts the texture loads. Decide plays the Ok sound and
 * closes with the decide callback. Cancel and the hardware back button close with the cancel
 * callback and play no sound.
 */
namespace Valdezo.Dialog.FormUnit
{
    using Valdezo.Common;

    public class FormUnitFirstDialog : BaseDialog
    {
        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/FormUnit/FormUnitFirstPopup";

        [UnityEngine.SerializeField]
        private UnityEngine.Animator dialogAnimation_;

        [UnityEngine.SerializeField]
        private UITextureCacher description_;

        [UnityEngine.SerializeField]
        private UITextureCacher balloon_;

        [UnityEngine.SerializeField]
        private UITextureCacher puchiGirl_;

        private System.Action DecidedAction_;

        private System.Action CanceledAction_;

        public void SetUp(System.Action decidedAction = null, System.Action canceledAction = null)
        {
            this.DecidedAction_ = decidedAction;
            this.CanceledAction_ = canceledAction;
            // The animator object stays inactive until StartDialogAnimation turns it on.
            this.dialogAnimation_.gameObject.SetActive(false);

            // All three cachers load the same key.
            this.description_.LoadTexture("7");
            this.balloon_.LoadTexture("7");
            this.puchiGirl_.LoadTexture("7");
        }

        public void StartDialogAnimation()
        {
            this.dialogAnimation_.gameObject.SetActive(true);
        }

        public void OnDecisionButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);

            this.CloseDialog(this.DecidedAction_);
        }

        public void OnCancelButton()
        {
            // Unlike decide, cancel plays no sound before closing.
            this.CloseDialog(this.CanceledAction_, null, true);
        }

        public override void TouchBackButtonOnHard()
        {
            this.OnCancelButton();
        }
    }
}
