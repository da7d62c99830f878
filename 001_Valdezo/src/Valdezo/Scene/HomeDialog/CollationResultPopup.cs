/*
 * Shows a text in a one-button popup and runs a caller-given action after the popup has closed.
 * OpenDialog stores the action and sets the label before opening, and both the OK button and the
 * hardware back button close with that action and the close sound.
 */
using Valdezo.Dialog;
using System;
using UnityEngine;

namespace Valdezo.Scene.HomeDialog
{
    public class CollationResultPopup : Valdezo.Dialog.BaseDialog
    {
        [SerializeField]
        UILabel label_;

        System.Action OkButtonAction_;

        public CollationResultPopup()
        {
        }


        public void OpenDialog(string text, System.Action okButtonAction)
        {
            OkButtonAction_ = okButtonAction;
            label_.text = text;
            OpenDialog();
        }

        public void OkButton()
        {
            // The stored action is passed as the close-complete callback, and true asks the base
            // close to play its sound.
            CloseDialog(OkButtonAction_, null, true);
        }

        public override void TouchBackButtonOnHard()
        {
            OkButton();
        }

    }
}
