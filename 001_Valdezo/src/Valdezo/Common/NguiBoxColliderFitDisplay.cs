/*
 * Once at Start, sizes the required BoxCollider to ManualHeightUtility's width and height; the
 * Vector2 converts to a Vector3 with zero depth.
 */
using Valdezo.NGUIExtendTools;
using UnityEngine;

namespace Valdezo.Common
{
	[RequireComponent(typeof(BoxCollider))]
	[DisallowMultipleComponent]
	public sealed class NguiBoxColliderFitDisplay : MonoBehaviour
	{
		private void Start()
		{
			var boxCollider = GetComponent<BoxCollider>();
			boxCollider.size = new Vector2(ManualHeightUtility.ManualWidth_, ManualHeightUtility.ManualHeight_);
		}
	}
}
