/*
 * A dialog whose accept and reject buttons both just close it; the hardware back key goes to the
 * reject handler, so it closes the dialog as well.
 */
using UnityEngine;

namespace Valdezo.Dialog.lessonPopUp
{
	public class lessonPopUp : BaseDialog
	{

		[SerializeField]
		private SimpleWebViewDialog simpleWebViewDialog_;

		[SerializeField]
		private UIPanel dialogYard_;

		/// <summary>
		/// ハードウェアキー対応
		/// </summary>
		public override void TouchBackButtonOnHard()
		{
			this.pressedRejectButton();
		}

		/// <summary>
		/// Applyボタンが押された時に呼ばれます。
		/// </summary>
		public void pressedApplyButton()
		{
		base.CloseDialog ();
	}

		/// <summary>
		/// Rejectボタンが押された時に呼ばれます。
		/// </summary>
		public void pressedRejectButton()
		{
			base.CloseDialog ();
		}

	}

}
