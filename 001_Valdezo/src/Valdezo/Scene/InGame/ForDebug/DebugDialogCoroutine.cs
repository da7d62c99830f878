using UnityEngine;

namespace Valdezo.Scene.InGame.ForDebug
{
	/// <summary>
	/// Debug play returns to music select after retiring.
	/// </summary>
	public class DebugDialogCoroutine : DialogCoroutine
	{
		/// <summary>
		/// リザルドの後の画面
		/// </summary>
		/// <returns>The retire after display.</returns>
		protected override GameManager.Displays GetRetireAfterDisplay ()
		{
			return GameManager.Displays.MusicSelect;
		}
	}
}
