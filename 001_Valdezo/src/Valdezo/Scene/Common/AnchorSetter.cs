/*
 * At Start, anchors the attached UIWidget through CommonUIManager.SetAnchor, using an offset of
 * absolute_ plus the sizes of the listed widgets, each scaled by its bias.
 */
namespace Valdezo.Scene.Common
{
    using Valdezo.Scene.CommonUI;
    using Valdezo.Utility;
    using System.Collections.Generic;
    using UnityEngine;

    [RequireComponent(typeof(UIWidget))]
    public class AnchorSetter : MonoBehaviour
    {
        [SerializeField]
        private int absolute_ = 0;
        /// <summary>
        /// Paired by index with relativeValueList_; a widget with no matching value uses bias 1.
        /// </summary>
        public List<UIWidget> relativeWidgetList_ = null;
        public List<float> relativeValueList_ = null;
        [SerializeField]
        private AnchorPointType anchorPosintType_;
        private UIWidget targetWidget_ = null;

        private void Awake()
        {
            if (this.targetWidget_ == null)
            {
                this.targetWidget_ = base.GetComponent<UIWidget>();
            }
        }

        /// <summary>
        /// TargetBottom gives +height*bias, TargetTop gives -height*bias, TargetLeft gives
        /// +width*bias, and every other type gives -width*bias.
        /// </summary>
        private float GetRelativeWidgetValue(UIWidget target, AnchorPointType type, float bias = 1f)
        {
            Vector2 localSize = target.localSize;
            if (type == AnchorPointType.TargetBottom)
            {
                return (localSize.y * bias);
            }
            if (type == AnchorPointType.TargetTop)
            {
                return (-localSize.y * bias);
            }
            if (type == AnchorPointType.TargetLeft)
            {
                return (localSize.x * bias);
            }
            return (-localSize.x * bias);
        }

        private void Start()
        {
            // Example: absolute_ 10, TargetBottom, heights 40 and 20 with biases 1 and 0.5, gives
            // 10 + 40 + 10 = 60.
            float num = 0f;
            if (this.relativeWidgetList_ != null)
            {
                int count = this.relativeWidgetList_.Count;
                for (int i = 0; i < count; i++)
                {
                    float bias = 1f;
                    if ((this.relativeValueList_ != null) && (this.relativeValueList_.Count > i))
                    {
                        bias = this.relativeValueList_[i];
                    }
                    float relativeWidgetValue = this.GetRelativeWidgetValue(this.relativeWidgetList_[i], this.anchorPosintType_, bias);
                    num += relativeWidgetValue;
                }
            }
            // The anchor is computed once at start and is not updated every frame.
            this.targetWidget_.updateAnchors = UIRect.AnchorUpdate.OnStart;
            // The sum is rounded to the nearest integer, so 12.5 and 13.4 both become 13.
            CommonUIManager.Instance_.SetAnchor(this.anchorPosintType_, this.targetWidget_, Mathf.RoundToInt(this.absolute_ + num));
        }
    }
}
