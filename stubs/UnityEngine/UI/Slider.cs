// Stand-in for the Unity engine: UnityEngine.UI.Slider, a plain slider that keeps its value and tells onValueChanged when it changes.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        float value_;

        public class SliderEvent : UnityEvent<float> { }

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float maxValue { get; set; } = 1f;
        public float value
        {
            get { return value_; }
            set { var v = Mathf.Clamp(value, 0f, maxValue); if (v == value_) return; value_ = v; onValueChanged.Invoke(v); }
        }
    }
}
