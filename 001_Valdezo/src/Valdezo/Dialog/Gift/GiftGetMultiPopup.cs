/*
 * Shows a scrollable list of received gifts taken from getGiftList_, which is handed to the scroll
 * view when the open callback runs.
 */
using Valdezo.Scene.Gift;
using System.Collections.Generic;

namespace Valdezo.Dialog.Gift {

	public class GiftGetMultiPopup : BaseDialog {

		public ScrollViewGetGiftList scrollViewGetGiftList_;

		protected override void OnAwake() {

			// The list starts empty here, and entries must be in it before the open callback reads
			// it.
			this.getGiftList_ = new List<GiftStatus>();
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public void OpenDialog(System.Action complete) {

			base.OpenDialog(
				() => {
					if (complete != null) {
						complete();
					}

					// This runs after complete, so any entries that complete adds to getGiftList_
					// are passed to the scroll view.
					this.scrollViewGetGiftList_.PanelActivate(this.getGiftList_, 0, false);
				}, null, false);
		}

		/// <summary>
		/// OKボタン
		/// </summary>
		public void OnOKButton() {

			MainSoundManager.Instance_.PlaySE(SeConst.PopupClose, null);

			CloseDialog(null);
		}

		/// <summary>
		/// 獲得プレゼントのステータスリスト
		/// </summary>
		public List<GiftStatus> getGiftList_;
	}
}
