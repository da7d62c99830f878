using UnityEngine;

namespace Valdezo
{
	/// <summary>
	/// Plays a sprite animation on the UISprite of its object by switching its sprite name through
	/// the frames, and can be stopped and started again from the first frame.
	/// </summary>
	public class UISpriteAnimationEx : MonoBehaviour
	{
		[SerializeField]
		private string[] frameNames_ = new string[0];

		[SerializeField]
		private int framesPerSecond_ = 30;

		[SerializeField]
		private bool loop_ = true;

		private UISprite sprite_;
		private float delta_;
		private int index_;
		private bool isPlaying_ = true;

		public void Restart()
		{
			index_ = 0;
			delta_ = 0f;
			isPlaying_ = true;
			ShowFrame();
		}

		public void Stop()
		{
			isPlaying_ = false;
		}

		private void Update()
		{
			if (!isPlaying_ || frameNames_.Length == 0 || framesPerSecond_ <= 0)
			{
				return;
			}
			delta_ += Time.deltaTime;
			float frameTime = 1f / framesPerSecond_;
			while (delta_ >= frameTime)
			{
				delta_ -= frameTime;
				if (index_ + 1 >= frameNames_.Length && !loop_)
				{
					isPlaying_ = false;
					return;
				}
				index_ = (index_ + 1) % frameNames_.Length;
				ShowFrame();
			}
		}

		private void ShowFrame()
		{
			if (sprite_ == null)
			{
				sprite_ = GetComponent<UISprite>();
			}
			if (sprite_ != null && index_ < frameNames_.Length)
			{
				sprite_.spriteName = frameNames_[index_];
			}
		}
	}
}
