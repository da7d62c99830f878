using UnityEngine;

namespace Valdezo.NGUIExtendTools
{
	/// <summary>
	/// A UIButton that shrinks while pressed and can pop in when it appears.
	/// </summary>
	public class NguiTweenButtonEx : UIButton
	{
		public enum StateEx
		{
			Normal,
			Pressed,
		}

		[SerializeField]
		private float pressedScale_ = 0.9f;

		[SerializeField]
		private float tweenDuration_ = 0.1f;

		[SerializeField]
		private float inDuration_ = 0.2f;

		private StateEx stateEx_ = StateEx.Normal;

		/// <summary>
		/// Sets the pressed look at once.
		/// </summary>
		public void SetStateEx(StateEx state)
		{
			stateEx_ = state;
			TweenScale.Begin(gameObject, 0f, ScaleOf(state));
		}

		/// <summary>
		/// Pops the button in from nothing to its normal size.
		/// </summary>
		public void StartIn()
		{
			stateEx_ = StateEx.Normal;
			transform.localScale = Vector3.zero;
			TweenScale.Begin(gameObject, inDuration_, Vector3.one);
		}

		protected virtual void OnPress(bool isPressed)
		{
			if (!isEnabled)
			{
				return;
			}
			stateEx_ = isPressed ? StateEx.Pressed : StateEx.Normal;
			TweenScale.Begin(gameObject, tweenDuration_, ScaleOf(stateEx_));
		}

		private Vector3 ScaleOf(StateEx state)
		{
			return state == StateEx.Pressed ? Vector3.one * pressedScale_ : Vector3.one;
		}
	}
}
