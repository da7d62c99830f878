using UnityEngine;

namespace Valdezo.Parts
{
	/// <summary>
	/// Makes the character image on its object blink: at random intervals it sends
	/// RequestBlinkEnable (eyes closed) and, a moment later, RequestBlinkDisable (eyes open) to
	/// the object's components. It runs while enabled.
	/// </summary>
	public class BlinkCallbacker : MonoBehaviour
	{
		[SerializeField]
		private float intervalMin_ = 2f;

		[SerializeField]
		private float intervalMax_ = 5f;

		[SerializeField]
		private float closeTime_ = 0.1f;

		private float timer_;
		private bool isClosed_;

		private void OnEnable()
		{
			ResetTimer();
		}

		/// <summary>
		/// Opens the eyes and starts waiting for the next blink from the beginning.
		/// </summary>
		public void ResetTimer()
		{
			isClosed_ = false;
			timer_ = Random.Range(intervalMin_, intervalMax_);
		}

		private void Update()
		{
			timer_ -= Time.deltaTime;
			if (timer_ > 0f)
			{
				return;
			}
			if (isClosed_)
			{
				SendMessage("RequestBlinkDisable", SendMessageOptions.DontRequireReceiver);
				ResetTimer();
			}
			else
			{
				SendMessage("RequestBlinkEnable", SendMessageOptions.DontRequireReceiver);
				isClosed_ = true;
				timer_ = closeTime_;
			}
		}
	}
}
