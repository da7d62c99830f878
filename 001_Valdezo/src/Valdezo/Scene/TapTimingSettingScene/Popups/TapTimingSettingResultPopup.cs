/*
 * Shows a measured tap timing value and sends the player's choice to one of the three callbacks
 * given to OpenDialog. Each button closes the dialog and hands its callback to CloseDialog. The
 * decide button passes the same frame value back through decideAction, and the hardware back
 * button acts as cancel.
 */
using System;
using UnityEngine;
using Valdezo.Dialog;

namespace Valdezo.Scene.TapTimingSettingScene.Popups
{
    /// <summary>
    /// Shows the measured tap timing in frames: keep it, measure again, or go back unchanged.
    /// </summary>
    public class TapTimingSettingResultPopup : BaseDialog
    {
        [SerializeField]
        private UILabel frameLabel_ = null;

        [SerializeField]
        private UIButton cancelButton_ = null;

        [SerializeField]
        private UIButton retryButton_ = null;

        [SerializeField]
        private UIButton decideButton_ = null;

        public void OpenDialog(int tapTimingFrame, Action cancelAction, Action retryAction, Action<int> decideAction)
        {
            frameLabel_.text = tapTimingFrame.ToString();
            EventDelegate.Set(cancelButton_.onClick, () => { CloseDialog(cancelAction, null, true); });
            EventDelegate.Set(retryButton_.onClick, () => { CloseDialog(retryAction, null, true); });
            // tapTimingFrame is captured, so decideAction gets the value shown in the label.
            EventDelegate.Set(decideButton_.onClick, () => { CloseDialog(() => { decideAction(tapTimingFrame); }, null, true); });
            base.OpenDialog();
        }

        public override void TouchBackButtonOnHard()
        {
            // Runs the cancel button's handler, so back closes the dialog through cancelAction.
            EventDelegate.Execute(cancelButton_.onClick);
        }
    }
}
