using UnityEngine;

namespace Valdezo.Scene.Common
{
    /// <summary>
    /// A touchable object: a tap reaches it as NGUI's OnClick, and holding it for longTapTime_
    /// sends it OnLongClick.
    /// </summary>
    public class UITouch : MonoBehaviour
    {
        [SerializeField]
        private float longTapTime_ = 0.5f;

        // Time the press started, or a negative value while not pressed.
        private float pressStartTime_ = -1f;

        private void OnPress(bool isPressed)
        {
            pressStartTime_ = isPressed ? Time.realtimeSinceStartup : -1f;
        }

        private void Update()
        {
            if (pressStartTime_ >= 0f && Time.realtimeSinceStartup - pressStartTime_ >= longTapTime_)
            {
                pressStartTime_ = -1f;
                SendMessage("OnLongClick", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
