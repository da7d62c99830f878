using UnityEngine;

namespace Valdezo.Common
{
	/// <summary>
	/// Runs OnClick when the object (its collider) is tapped: pressed and released on it.
	/// </summary>
	public class UIWorldInput : MonoBehaviour
	{
		public EventDelegate OnClick;

		private bool isPressed_;

		private void OnPress(bool isPressed)
		{
			if (isPressed)
			{
				isPressed_ = true;
				return;
			}
			if (isPressed_ && OnClick != null)
			{
				OnClick.Execute();
			}
			isPressed_ = false;
		}
	}
}
