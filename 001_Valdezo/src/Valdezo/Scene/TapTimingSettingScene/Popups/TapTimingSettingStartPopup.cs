/*
 * Offers start or cancel and passes each choice to CloseDialog with the callback that OpenDialog
 * received. OpenDialog hides the base method with new and binds the buttons before calling the
 * base OpenDialog. The hardware back button runs the cancel handler.
 */
using System;
using UnityEngine;
using Valdezo.Dialog;

namespace Valdezo.Scene.TapTimingSettingScene.Popups
{
    /// <summary>
    /// Asks to start measuring the tap timing, or to go back to the settings.
    /// </summary>
    public class TapTimingSettingStartPopup : BaseDialog
    {
        [SerializeField]
        private UIButton startButton_ = null;

        [SerializeField]
        private UIButton cancelButton_ = null;

        public new void OpenDialog(Action startAction, Action cancelAction, bool isPlayOpenSe = false)
        {
            // EventDelegate.Set replaces the handlers, so a reopened dialog calls only the latest
            // callbacks.
            EventDelegate.Set(startButton_.onClick, () => { CloseDialog(startAction, null, true); });
            EventDelegate.Set(cancelButton_.onClick, () => { CloseDialog(cancelAction, null, true); });
            base.OpenDialog(null, null, isPlayOpenSe);
        }

        public override void TouchBackButtonOnHard()
        {
            EventDelegate.Execute(cancelButton_.onClick);
        }
    }
}
