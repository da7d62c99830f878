using UnityEngine;

namespace Valdezo.Common.StaticScripts
{
	/// <summary>
	/// Scales its object by one factor on top of the scale it started with.
	/// </summary>
	public class EasyScale : MonoBehaviour
	{
		private Vector3 baseScale_;
		private bool hasBaseScale_;
		private float easyScaleValue_ = 1f;

		public float EasyScaleValue
		{
			get { return easyScaleValue_; }
			set
			{
				if (!hasBaseScale_)
				{
					baseScale_ = transform.localScale;
					hasBaseScale_ = true;
				}
				easyScaleValue_ = value;
				transform.localScale = baseScale_ * value;
			}
		}
	}
}
