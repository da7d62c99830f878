using UnityEngine;

namespace Valdezo.Scene.InGame.Event.Marathon
{
	/// <summary>
	/// Marathon runs return to the event top screen after retiring.
	/// </summary>
	public class MarathonDialogCoroutine : DialogCoroutine
	{
		/// <summary>
		/// リザルドの後の画面
		/// </summary>
		/// <returns>The retire after display.</returns>
		protected override GameManager.Displays GetRetireAfterDisplay ()
		{
			return GameManager.Displays.EventTop;
		}
	}
}
