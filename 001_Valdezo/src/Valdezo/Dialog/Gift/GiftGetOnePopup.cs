/*
 * Shows the name of a single received gift, and the OK button closes the popup with the close
 * sound.
 */
using UnityEngine;

namespace Valdezo.Dialog.Gift {

	public class GiftGetOnePopup : BaseDialog {

		#region インスペクタ
		/// <summary>
		/// プレゼント名ラベル
		/// </summary>
		[SerializeField]
		private UILabel getGiftLabel_;

		/// <summary>
		/// OKボタン
		/// </summary>
		[SerializeField]
		private UIButton OKButton_;

		#endregion インスペクタ

		#region システム

		/// -------------------------------------------
		/// 初期化
		/// -------------------------------------------
		public void OpenDialog(System.Action complete, string giftName) {

			base.OpenDialog(
				() => {
					if (complete != null) {
						complete();
					}
				}, null, false);

			// The name is written right after base.OpenDialog is called, not inside its callback,
			// so the label is set as soon as this method returns.
			getGiftLabel_.text = giftName;
		}

		/// -------------------------------------------
		/// OKボタン
		/// -------------------------------------------
		public void OnOKButton() {

			MainSoundManager.Instance_.PlaySE(SeConst.PopupClose, null);

			CloseDialog(null);
		}

		#endregion システム
	}
}
