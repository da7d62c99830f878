using UnityEngine;

namespace Valdezo.NGUIExtendTools
{
	/// <summary>
	/// The UI size the game is laid out in, and the size of the screen in those units.
	/// </summary>
	public static class ManualHeightUtility
	{
		public const int ValdezoDefaultManualWidth = 1920;
		public const int ValdezoDefaultManualHeight = 1080;

		/// <summary>
		/// Height of the screen in UI units: the layout height, more on a screen taller than 16:9.
		/// </summary>
		public static int ManualHeight_
		{
			get
			{
				if (IsWiderThanDefault())
				{
					return ValdezoDefaultManualHeight;
				}
				return Mathf.RoundToInt(ValdezoDefaultManualWidth * (float)Screen.height / Screen.width);
			}
		}

		/// <summary>
		/// Width of the screen in UI units: the layout width, more on a screen wider than 16:9.
		/// </summary>
		public static int ManualWidth_
		{
			get
			{
				if (IsWiderThanDefault())
				{
					return Mathf.RoundToInt(ValdezoDefaultManualHeight * (float)Screen.width / Screen.height);
				}
				return ValdezoDefaultManualWidth;
			}
		}

		private static bool IsWiderThanDefault()
		{
			if (Screen.width <= 0 || Screen.height <= 0)
			{
				return true;
			}
			return (float)Screen.width / Screen.height >= (float)ValdezoDefaultManualWidth / ValdezoDefaultManualHeight;
		}
	}
}
