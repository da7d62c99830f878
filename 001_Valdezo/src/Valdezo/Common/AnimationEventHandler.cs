using System;
using UnityEngine;

namespace Valdezo.Common
{
	/// <summary>
	/// Receives the end event of the animation on its object and runs AnimationEnd.
	/// </summary>
	public class AnimationEventHandler : MonoBehaviour
	{
		public Action AnimationEnd;

		/// <summary>
		/// Called by the animation event at the end of the clip.
		/// </summary>
		public void OnAnimationEnd()
		{
			if (AnimationEnd != null)
			{
				AnimationEnd();
			}
		}
	}
}
