/*
 * Shows the player's costume count against the costume limit and offers to close, or to leave for
 * the costume sell display or the power-up base selection display. The counts are not passed in.
 * They are requested through ApiManager.PlayerGetStatus each time the popup opens, and both leave
 * buttons start a black fade transition before closing this popup.
 */
using Valdezo.Data;
using UnityEngine;

namespace Valdezo.Dialog.Gift {

	public class GiftGetFailCostumePopup : BaseDialog {
		#region インスペクタ
		/// <summary>
		/// 衣装の所持数ラベル
		/// </summary>
		[SerializeField]
		private UILabel costumeCountLabel_;

		/// <summary>
		/// 衣装の最大所持数ラベル
		/// </summary>
		[SerializeField]
		private UILabel costumeCountMaxLabel_;

		/// <summary>
		/// キャンセルボタン
		/// </summary>
		[SerializeField]
		private UIButton CancelButton_;

		/// <summary>
		/// 売却ボタン
		/// </summary>
		[SerializeField]
		private UIButton SellButton_;

		/// <summary>
		/// 強化ボタン
		/// </summary>
		[SerializeField]
		private UIButton PowerUpButton_;

		#endregion インスペクタ

		#region システム

		/// -------------------------------------------
		/// 初期化
		/// -------------------------------------------
		public void OpenDialog(System.Action complete) {

			base.OpenDialog(
				() => {
					if (complete != null) {
						complete();
					}
				}, null, false);

			// The labels are filled only inside this callback, from the response stored in
			// DataManager, so until it runs they keep their previous text. Example: a count of 95
			// and a limit of 100 show as "95" and "/100".
			Singleton<ApiManager>.Instance.PlayerGetStatus(() => {

				costumeCountLabel_.text = DataManager.ResponsePlayerGetstatus.PlayerInfo.CostumeCount.ToString();
				costumeCountMaxLabel_.text = "/" + DataManager.ResponsePlayerGetstatus.PlayerInfo.CostumeLimit.ToString();
			});
		}

		/// -------------------------------------------
		/// Cancelボタン
		/// -------------------------------------------
		public void OnCancelButton() {

			MainSoundManager.Instance_.PlaySE(SeConst.PopupClose, null);

			CloseDialog(null);
		}

		/// -------------------------------------------
		/// 売却ボタン
		/// -------------------------------------------
		public void OnSellButton() {

			MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);

			// The display transition is started before CloseDialog is called. OnPowerUpButton
			// follows the same order.
			Scene.GameManager.Instance_.FadeTransitionDisplay(Scene.GameManager.Displays.CostumeSellSelect, Color.black, false, null);

			CloseDialog(null);
		}

		/// <summary>
		/// 強化ボタン
		/// </summary>
		public void OnPowerUpButton() {

			MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);

			Scene.GameManager.Instance_.FadeTransitionDisplay(Scene.GameManager.Displays.CostumePowerUpBaseSelect, Color.black, false, null);

			CloseDialog(null);
		}
		#endregion システム
	}
}
