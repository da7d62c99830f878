using System;
using UnityEngine;
using Valdezo.Dialog;

namespace Valdezo.Scene.TapTimingSettingScene.Popups
{
    /// <summary>
    /// Shown when the measurement is paused: resume it, or stop and go back to the settings.
    /// </summary>
    public class TapTimingSettingCancelPopup : BaseDialog
    {
        [SerializeField]
        private UIButton resumeButton_ = null;

        [SerializeField]
        private UIButton cancelButton_ = null;

        public new void OpenDialog(Action resumeAction, Action cancelAction, bool isPlayOpenSe = false)
        {
            EventDelegate.Set(resumeButton_.onClick, () => { CloseDialog(resumeAction, null, true); });
            EventDelegate.Set(cancelButton_.onClick, () => { CloseDialog(cancelAction, null, true); });
            base.OpenDialog(null, null, isPlayOpenSe);
        }

        public override void TouchBackButtonOnHard()
        {
            EventDelegate.Execute(resumeButton_.onClick);
        }
    }
}
