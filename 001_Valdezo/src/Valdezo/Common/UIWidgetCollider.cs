using UnityEngine;

namespace Valdezo.Common
{
	/// <summary>
	/// A tap area given by the rectangle of the UIWidget on the same object, tested by hand
	/// (ScrollRowBase picks taps with it instead of a physics collider).
	/// </summary>
	public class UIWidgetCollider : MonoBehaviour
	{
		private UIWidget widget_;

		public UIWidget CachedUIWidget_
		{
			get
			{
				if (widget_ == null)
				{
					widget_ = GetComponent<UIWidget>();
				}
				return widget_;
			}
		}

		/// <summary>
		/// Whether a point in this object's local space lies inside the widget's rectangle.
		/// </summary>
		public bool ContainPoint(Vector3 localPoint)
		{
			UIWidget widget = CachedUIWidget_;
			if (widget == null || !widget.enabled || !gameObject.activeInHierarchy)
			{
				return false;
			}
			Vector3[] corners = widget.localCorners;
			return corners[0].x <= localPoint.x && localPoint.x <= corners[2].x
				&& corners[0].y <= localPoint.y && localPoint.y <= corners[2].y;
		}
	}
}
