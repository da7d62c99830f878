/*
 * Switches a cancelled-purchase dialog between an age-limit message and a general error message by
 * toggling which labels are visible and swapping the localized caption. The contact button calls
 * the scene manager's SendTo.
 */
using UnityEngine;
using Valdezo.Scene;

namespace Valdezo.Dialog.Shop {
    [DisallowMultipleComponent]
    public class PurchaseUserCancel : ShopDialogBase {
        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Purchase/PurchaseCanceled";

        [SerializeField] private UILabel errorLabel_;
        [SerializeField] private UILabel ageLimitLabel_;
        [SerializeField] private UILabel caption_;
        [SerializeField] private UILabel ageCautionLabel_;

        /// <summary>
        /// Both methods set all four labels, in opposite states, so only the most recent call
        /// decides which set is shown.
        /// </summary>
        public void ErrorChangeLabelAge() {
            errorLabel_.gameObject.SetActive(false);
            ageLimitLabel_.gameObject.SetActive(true);
            caption_.text = Localization.Get("PurchaseCaption_AgeError");
            ageCautionLabel_.gameObject.SetActive(true);
        }

        public void ErrorChangeLabelCommon(string error_code) {
            // The code is appended to the label's current text; for example, code E1 adds " (code
            // :E1)".
            errorLabel_.text += " (code :" + error_code + ")";
            errorLabel_.gameObject.SetActive(true);
            ageLimitLabel_.gameObject.SetActive(false);
            caption_.text = Localization.Get("PurchaseCaption_CommonError");
            ageCautionLabel_.gameObject.SetActive(false);
        }

        public void PressContact() {
            Singleton<ValdezoSceneManager>.Instance.SendTo();
        }
    }
}
