/*
 * Holds inspector references to the OK button, labels and sprites of a BaseDialog popup and adds
 * no behaviour of its own.
 */
using UnityEngine;

namespace Valdezo.Dialog
{
    public class FindNGWordPopupDialog : BaseDialog
    {
        /// <summary>
        /// Public, unlike the other fields, so other code can reach the OK button directly.
        /// </summary>
        public UIButton okButton_;

        [SerializeField]
        private UILabel okButtonLabel_;

        [SerializeField]
        private UILabel headerLabel_;

        [SerializeField]
        private UILabel headerUnderLineLabel_;

        [SerializeField]
        private UISprite backGround_;

        [SerializeField]
        private UILabel blackTextLabel_;

        [SerializeField]
        private UILabel redTextLabel_;

        [SerializeField]
        private UISprite okButtonSprite_;
    }
}
