/*
 * One menu row. Active shows its sprite, sets the text and stores a tap action, and Deactive hides
 * the row and clears the action. The button's click handler runs the action only while the row is
 * shown.
 */
using UnityEngine;
using Valdezo.Utility;
namespace Valdezo.Scene.HomeDialog.OtherMenu
{
    public class OtherMenuCell : MonoBehaviour
    {
        [SerializeField]
        private UISprite sprite_;
        [SerializeField]
        private UILabel label_;
        [SerializeField]
        private UIButton button_;
        private System.Action tapAction_;

        public void Active(string label)
        {
            // Reuses the stored action, which is null after Deactive, so a row reactivated this
            // way ignores taps.
            Active(label, tapAction_);
        }

        public void Active(string label, System.Action tapAction)
        {
            Utility.Utility.ActiveObject(sprite_.cachedGameObject);
            label_.text = label;
            tapAction_ = tapAction;
            // The handler is added only when the button has none, so repeated Active calls don't
            // stack it; NGUI finds TapDelegate by its method name.
            if (button_.onClick.Count <= 0)
            {
                button_.onClick.Add(new EventDelegate(this, "TapDelegate"));
            }
        }

        public void Deactive()
        {
            Utility.Utility.DeactiveObject(sprite_.cachedGameObject);
            this.tapAction_ = null;
        }

        private void TapDelegate()
        {
            if (!sprite_.cachedGameObject.activeSelf)
            {
                return;
            }
            if (tapAction_ == null)
            {
                return;
            }
            tapAction_();
        }
    }
}
