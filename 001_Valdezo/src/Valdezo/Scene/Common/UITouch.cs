/*
 * Adds a long press to a widget. A press starts a timer, and a release or a drag stops it. Update
 * adds each frame's time while the press lasts. When the timer passes longTapTime_, the object
 * sends OnLongClick to itself once.
 */
using UnityEngine;

namespace Valdezo.Scene.Common
{
    /// <summary>
    /// A widget that, besides NGUI's OnClick, sends itself OnLongClick when held still for
    /// longTapTime_ seconds.
    /// </summary>
    public class UITouch : MonoBehaviour
    {
        [SerializeField]
        private float longTapTime_ = 1.0f;

        private float pressTime_;
        private bool isDown_;

        protected virtual void OnPress(bool isPress)
        {
            isDown_ = isPress;
            // A press and a release both reset the timer, so each new press counts from zero.
            pressTime_ = 0.0f;
        }

        protected virtual void OnDrag(Vector2 delta)
        {
            // Any drag stops the count, so a press that moves never becomes a long click.
            isDown_ = false;
        }

        protected virtual void Update()
        {
            if (!isDown_)
            {
                return;
            }
            pressTime_ += Time.deltaTime;
            // The check is strictly greater, so with the default 1.0 the message goes on the first
            // frame after a full second. Clearing isDown_ first means it fires only once per
            // press.
            if (pressTime_ > longTapTime_)
            {
                isDown_ = false;
                SendMessage("OnLongClick", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
