/*
 * Dialog display states and the animation styles used to open a dialog.
 */
namespace Valdezo.Dialog
{
	public enum DialogState
	{
		Hide,
		Show,
		BeingProcessed,
		/// <summary>
		/// Ending has the same value as Hide (0), so the two compare equal.
		/// </summary>
		Ending = Hide,
	}
	public enum DialogAnimationType
	{
		None, // アニメーションが無し
		Scaling, // ダイアログが膨らんで表示される
		Slide,  // ダイアログがスライドして表示される
		Rotation, // ダイアログが回転しながら表示される
		All, // すべて
	}
}
