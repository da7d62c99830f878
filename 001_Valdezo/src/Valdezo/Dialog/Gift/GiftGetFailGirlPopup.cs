/*
 * Shows the player's girl count against a maximum and offers to close, or to leave for the
 * graduation or lesson selection display. Unlike the costume popup, the counts come from the
 * caller's arguments, so no request is made and the labels are set straight away.
 */
using Valdezo.Data;
using UnityEngine;

namespace Valdezo.Dialog.Gift {

	public class GiftGetFailGirlPopup : BaseDialog {
		#region インスペクタ
		/// <summary>
		/// 女の子の所持数ラベル
		/// </summary>
		[SerializeField]
		private UILabel girlCountLabel_;

		/// <summary>
		/// 女の子の最大所持数ラベル
		/// </summary>
		[SerializeField]
		private UILabel girlCountMaxLabel_;

		/// <summary>
		/// キャンセルボタン
		/// </summary>
		[SerializeField]
		private UIButton CancelButton_;

		/// <summary>
		/// 卒業ボタン
		/// </summary>
		[SerializeField]
		private UIButton GraduationButton_;

		/// <summary>
		/// レッスンボタン
		/// </summary>
		[SerializeField]
		private UIButton LessonButton_;

		#endregion インスペクタ

		#region システム

		/// -------------------------------------------
		/// 初期化
		/// -------------------------------------------
		public void OpenDialog(System.Action complete, int nowGirlCount, int maxGirlCount) {

			base.OpenDialog(
				() => {
					if (complete != null) {
						complete();
					}
				}, null, false);

			// The labels are written after base.OpenDialog is called, and the maximum gets a
			// leading slash, so 30 and 50 show as "30" and "/50".
			girlCountLabel_.text = nowGirlCount.ToString();
			girlCountMaxLabel_.text = "/" + maxGirlCount.ToString();
		}

		/// -------------------------------------------
		/// Cancelボタン
		/// -------------------------------------------
		public void OnCancelButton() {

			MainSoundManager.Instance_.PlaySE(SeConst.PopupClose, null);

			CloseDialog(null);
		}

		/// -------------------------------------------
		/// 卒業ボタン
		/// -------------------------------------------
		public void OnGraduationButton() {

			MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);

			// Starts a black fade to the graduation selection display and then closes this popup.
			// OnLessonButton does the same for the lesson display.
			Scene.GameManager.Instance_.FadeTransitionDisplay(Scene.GameManager.Displays.GirlsGraduationSelect, Color.black, false, null);

			CloseDialog(null);
		}

		/// <summary>
		/// レッスンボタン
		/// </summary>
		public void OnLessonButton() {

			MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);

			Scene.GameManager.Instance_.FadeTransitionDisplay(Scene.GameManager.Displays.GirlsLessonBaseSelect, Color.black, false, null);

			CloseDialog(null);
		}
		#endregion システム
	}
}
