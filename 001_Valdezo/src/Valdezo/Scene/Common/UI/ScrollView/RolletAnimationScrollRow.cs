/*
 * Keeps a five-slot history of the row's local x position: each Update shifts the samples one slot
 * toward index 0 and writes the current x into the last slot, RestParam zeroes them, and
 * AvaragePoint averages the older samples.
 */
using Valdezo.Scene.Avatar.Parts;

namespace Valdezo.Scene.Common.UI.ScrollView
{
	public class RolletAnimationScrollRow : AnimationScrollRow
	{
		[UnityEngine.SerializeField]
		private UILabel indexLabel;

		[UnityEngine.SerializeField]
		private RotationView rotationView;

		private float[] pointArray = new float[5];

		public void Rotation(float delta)
		{
		}

		public void RestParam()
		{
			for (int i = 0; i < pointArray.Length; i++)
			{
				pointArray[i] = 0f;
			}
		}

		private void Update()
		{
			for (int i = 0; i < pointArray.Length; i++)
			{
				if (i + 1 < pointArray.Length)
				{
					pointArray[i] = pointArray[i + 1];
				}
				else
				{
					pointArray[i] = base.transform.localPosition.x;
				}
			}
		}

		/// <summary>
		/// Leaves out the newest slot, so for samples 1, 2, 3, 4, 5 it sums 1+2+3+4 and returns 10
		/// / 4 = 2.5.
		/// </summary>
		private float AvaragePoint()
		{
			int num = 1;
			float num2 = 0f;
			for (int i = 0; i < pointArray.Length - num; i++)
			{
				num2 += pointArray[i];
			}
			return num2 / (float)(pointArray.Length - num);
		}

		public void SetIndexText(int number)
		{
		}
	}
}
