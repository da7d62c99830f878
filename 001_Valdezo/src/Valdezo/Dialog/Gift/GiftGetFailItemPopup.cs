/*
 * Shows a popup whose only action, OK, plays the close sound and closes it. A null complete
 * callback is ignored.
 */
namespace Valdezo.Dialog.Gift {

	public class GiftGetFailItemPopup : BaseDialog {
	
		/// <summary>
		/// 初期化
		/// </summary>
		public void OpenDialog(System.Action complete) {

			base.OpenDialog(
				() => {
					if (complete != null) {
						complete();
					}
				}, null, false);
		}

		/// <summary>
		/// OKボタン
		/// </summary>
		public void OnOKButton() {

			MainSoundManager.Instance_.PlaySE(SeConst.PopupClose, null);

			CloseDialog(null);
		}
	}
}
