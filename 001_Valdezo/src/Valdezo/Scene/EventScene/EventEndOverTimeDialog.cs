using System;
using UnityEngine;
using Valdezo.Dialog;

namespace Valdezo.Scene.EventScene
{
    /// <summary>
    /// Tells that the event ended while the player was in it; the caller sets what follows the close.
    /// </summary>
    public class EventEndOverTimeDialog : BaseDialog
    {
        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Event/EventEndOverTimeDialog";

        [SerializeField]
        private UIButton closeButton_ = null;

        private Action closeComplete_;

        protected override void OnAwake()
        {
            EventDelegate.Set(closeButton_.onClick, OnClickClose);
        }

        public void SetCloseComplete(Action closeComplete)
        {
            closeComplete_ = closeComplete;
        }

        public override void TouchBackButtonOnHard()
        {
            OnClickClose();
        }

        private void OnClickClose()
        {
            CloseDialog(closeComplete_, null, true);
        }
    }
}
