/*
 * Holds the hidden and shown end states of a dialog animation, covering position, scale and color
 * with alpha, plus a duration and a delay. A 2D constructor expands flat values into the full
 * Vector3 and Color fields, and Default_ gives a scale-and-fade preset.
 */
using UnityEngine;

namespace Valdezo.Dialog
{
	public struct DialogAnimationParam
	{
		public Vector3 HidePosition_;
		public Vector3 ShowPosition_;
		public Vector3 HideScale_;
		public Vector3 ShowScale_;
		public Color HideAlpha_;
		public Color ShowAlpha_;
		public float Duration_;
		public float Delay_;

		/// <summary>
		/// 初期値を持つ
		/// </summary>
		/// <value>The default.</value>
		public static DialogAnimationParam Default_
		{
			// Returns a new value on each get: both positions at the origin, scale from 0 to 1,
			// alpha from 0 to 1, duration 0.3 and delay 0.
			get{
				return new DialogAnimationParam(
				Vector2.zero, Vector2.zero, 
				0.0f, 1.0f, 
				0.0f, 1.0f, 
				0.3f, 0.0f);
			}
		}

		/// <summary>
		/// Positions get z = 0, each scale becomes uniform on all three axes, and each alpha
		/// becomes white with that alpha. Example: hideScale 0.5 and hideAlpha 0 give (0.5, 0.5,
		/// 0.5) and Color(1, 1, 1, 0).
		/// </summary>
		public DialogAnimationParam(Vector2 hidePos, Vector2 showPos, float hideScale, float showScale, float hideAlpha, float showAlpha, float duration, float delay) 
			: this(new Vector3(hidePos.x, hidePos.y, 0),
				   new Vector3(showPos.x, showPos.y, 0), 
				   new Vector3(hideScale, hideScale, hideScale), 
				   new Vector3(showScale, showScale, showScale),
				   new Color(1.0f, 1.0f, 1.0f, hideAlpha),
				   new Color(1.0f, 1.0f, 1.0f, showAlpha),
				   duration, delay){

		}

		public DialogAnimationParam(Vector3 hidePos, Vector3 showPos, Vector3 hideScale, Vector3 showScale, Color hideAlpha, Color showAlpha, float duration, float delay) {
			HidePosition_ = hidePos;
			ShowPosition_ = showPos;
			HideScale_ = hideScale;
			ShowScale_ = showScale;
			HideAlpha_ = hideAlpha;
			ShowAlpha_ = showAlpha;
			Duration_ = duration;
			Delay_ = delay;
		}
	}
}
