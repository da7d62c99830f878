/*
 * Play display that reports GameManager.Displays.InGameDebugPlay as its display, otherwise
 * inheriting everything.
 */
using Valdezo.Scene.InGame;

namespace Valdezo.Scene.InGame.ForDebug
{
	/// <summary>
	/// インゲーム表示クラス.
	/// </summary>
	public class InGameDebugDisplay : InGamePlayDisplay
	{
		protected override GameManager.Displays Displays_ {
			get {
				return GameManager.Displays.InGameDebugPlay;
			}
		}
	}
}
