/*
 * Locks auto-rotation to the current screen orientation and later restores a saved set of allowed
 * orientations. A private container stores the four Screen.autorotateTo flags. That snapshot is
 * taken lazily the first time PreviousSetting is read, or again whenever ScreenDefaultInitialize
 * runs. If the first read is an unlock that follows a lock, the snapshot captures the locked flags
 * and restoring changes nothing, so call ScreenDefaultInitialize before the first lock.
 */
using UnityEngine;

namespace Valdezo.Common
{
	public class ScreenMisc
	{
		class ScreenOrientationContainer
		{
			internal bool autorotateToLandscapeLeft;
			internal bool autorotateToLandscapeRight;
			internal bool autorotateToPortrait;
			internal bool autorotateToPortraitUpsideDown;

			internal void InitializeNow ()
			{
				this.autorotateToLandscapeLeft = Screen.autorotateToLandscapeLeft;
				this.autorotateToLandscapeRight = Screen.autorotateToLandscapeRight;
				this.autorotateToPortrait = Screen.autorotateToPortrait;
				this.autorotateToPortraitUpsideDown = Screen.autorotateToPortraitUpsideDown;
			}
		}

		/// <summary>
		/// Static snapshot shared by every caller. It is overwritten each time
		/// ScreenDefaultInitialize runs.
		/// </summary>
		static ScreenOrientationContainer previousSetting;

		public ScreenMisc ()
		{
		}

		static ScreenOrientationContainer PreviousSetting
		{
			get
			{
				if (previousSetting == null)
				{
					previousSetting = new ScreenOrientationContainer ();
					previousSetting.InitializeNow ();
				}
				return previousSetting;
			}
		}

		public static void ScreenDefaultInitialize ()
		{
			PreviousSetting.InitializeNow ();
		}

		/// <summary>
		/// True enables only the current orientation. For any other orientation value the flags are
		/// left as they are. False copies the snapshot back.
		/// </summary>
		public static void LockScreenRotate (bool isLock)
		{
			if (isLock)
			{
				if (Screen.orientation == ScreenOrientation.LandscapeLeft)
				{
					Screen.autorotateToLandscapeLeft = true;
					Screen.autorotateToLandscapeRight = false;
					Screen.autorotateToPortrait = false;
					Screen.autorotateToPortraitUpsideDown = false;
				}
				else if (Screen.orientation == ScreenOrientation.LandscapeRight)
				{
					Screen.autorotateToLandscapeLeft = false;
					Screen.autorotateToLandscapeRight = true;
					Screen.autorotateToPortrait = false;
					Screen.autorotateToPortraitUpsideDown = false;
				}
				else if (Screen.orientation == ScreenOrientation.Portrait)
				{
					Screen.autorotateToLandscapeLeft = false;
					Screen.autorotateToLandscapeRight = false;
					Screen.autorotateToPortrait = true;
					Screen.autorotateToPortraitUpsideDown = false;
				}
				else if (Screen.orientation == ScreenOrientation.PortraitUpsideDown)
				{
					Screen.autorotateToLandscapeLeft = false;
					Screen.autorotateToLandscapeRight = false;
					Screen.autorotateToPortrait = false;
					Screen.autorotateToPortraitUpsideDown = true;
				}
			}
			else
			{
				// Reading PreviousSetting here takes the snapshot now if none exists yet.
				Screen.autorotateToLandscapeLeft = PreviousSetting.autorotateToLandscapeLeft;
				Screen.autorotateToLandscapeRight = PreviousSetting.autorotateToLandscapeRight;
				Screen.autorotateToPortrait = PreviousSetting.autorotateToPortrait;
				Screen.autorotateToPortraitUpsideDown = PreviousSetting.autorotateToPortraitUpsideDown;
			}
		}
	}
}
