/*
 * Once at Start, sets the required UIWidget's width and height to the values ManualHeightUtility
 * reports.
 */
using Valdezo.NGUIExtendTools;
using UnityEngine;

namespace Valdezo.Common
{
	[RequireComponent(typeof(UIWidget))]
	[DisallowMultipleComponent]
	public sealed class NguiUIWidgetFitDisplay : MonoBehaviour
	{
		private void Start()
		{
			var widget = GetComponent<UIWidget>();
			widget.width = ManualHeightUtility.ManualWidth_;
			widget.height = ManualHeightUtility.ManualHeight_;
		}
	}
}
