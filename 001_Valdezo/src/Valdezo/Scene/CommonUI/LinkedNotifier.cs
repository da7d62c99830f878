/*
 * Adds a target display to a notifier. A click starts GameManager's black fade to that display and
 * then stops and resets the animation; with Displays.None, clicks do nothing.
 */
using UnityEngine;

namespace Valdezo.Scene.CommonUI
{
	public class LinkedNotifier : Notifier
	{
		GameManager.Displays display_;
		public void SetUp(System.Action complete, string message, Notifier.NotifyIconType iconType, GameManager.Displays display)
		{
			SetUp (complete, message, iconType);
			display_ = display;
		}

		public override void OnClick()
		{
			if (display_ != GameManager.Displays.None) {
				GameManager.Instance_.FadeTransitionDisplay (
					display_,
					Color.black,
					false,
					null
				);
				IsAnimating = false;
				ResetAnimation();
			}
		}
	}
}
