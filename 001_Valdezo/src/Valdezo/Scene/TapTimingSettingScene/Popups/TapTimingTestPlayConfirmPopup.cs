/*
 * Offers close or another test play; each button closes the dialog through CloseDialog with its
 * callback from OpenDialog. OpenDialog hides the base method, binds both buttons, then opens. The
 * hardware back button triggers the close handler, not the test play.
 */
using System;
using UnityEngine;
using Valdezo.Dialog;

namespace Valdezo.Scene.TapTimingSettingScene.Popups
{
    /// <summary>
    /// After a test play: go back to the settings, or play the test song again.
    /// </summary>
    public class TapTimingTestPlayConfirmPopup : BaseDialog
    {
        [SerializeField]
        private UIButton closeButton_ = null;

        [SerializeField]
        private UIButton testPlayButton_ = null;

        public new void OpenDialog(Action closeAction, Action testPlayAction, bool isPlayOpenSe = false)
        {
            EventDelegate.Set(closeButton_.onClick, () => { CloseDialog(closeAction, null, true); });
            // Another test play is reached only by tapping this button, never by the back button.
            EventDelegate.Set(testPlayButton_.onClick, () => { CloseDialog(testPlayAction, null, true); });
            base.OpenDialog(null, null, isPlayOpenSe);
        }

        public override void TouchBackButtonOnHard()
        {
            EventDelegate.Execute(closeButton_.onClick);
        }
    }
}
