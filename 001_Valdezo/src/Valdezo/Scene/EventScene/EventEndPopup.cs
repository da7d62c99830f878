using UnityEngine;
using Valdezo.Dialog;

namespace Valdezo.Scene.EventScene
{
    /// <summary>
    /// Tells that the event is over; closing it returns to my page.
    /// </summary>
    public class EventEndPopup : BaseDialog
    {
        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Event/EventEndPopup";

        [SerializeField]
        private UILabel messageLabel_ = null;

        [SerializeField]
        private UIButton closeButton_ = null;

        protected override void OnAwake()
        {
            EventDelegate.Set(closeButton_.onClick, OnClickClose);
        }

        /// <summary>
        /// Opens the popup; isEventEnd tells the whole event (ranking included) has closed, otherwise
        /// only its play period has.
        /// </summary>
        public void SetUp(bool isEventEnd)
        {
            messageLabel_.text = Localization.Get(isEventEnd ? "Event_EndPopup_EventEnd" : "Event_EndPopup_PlayEnd");
            OpenDialog();
        }

        public override void TouchBackButtonOnHard()
        {
            OnClickClose();
        }

        private void OnClickClose()
        {
            CloseDialog(() => GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop, Color.black, false), null, true);
        }
    }
}
