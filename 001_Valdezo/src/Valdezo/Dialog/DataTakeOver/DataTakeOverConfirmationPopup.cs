/*
 * Confirms issuing a data take-over code. OnAwake fills the labels from localization and binds the
 * issue and close buttons. Pressing issue calls MigrationUpload, and its second callback closes
 * this popup and then opens DataTakeOverIssuePopup with the player's MigrationUserId and
 * MigrationToken. Two flags block repeated presses while the upload is pending and after closing
 * has begun.
 */
using UnityEngine;
using Valdezo.Common;

namespace Valdezo.Dialog.DataTakeOver
{
	public class DataTakeOverConfirmationPopup : BaseDialog
	{
		[SerializeField]
		private UILabel title_;
		[SerializeField]
		private UILabel detailTop_;
		[SerializeField]
		private UILabel detailProcessHeader_;
		[SerializeField]
		private UILabel detailProcess_;
		[SerializeField]
		private UILabel detailWarning_;
		[SerializeField]
		private UIButton issueButton_;
		[SerializeField]
		private UILabel issueButtonLabel_;
		[SerializeField]
		private UIButton closeButton_;

		public static readonly string PathName = "Prefab/Dialog/Dialogs/DataOverTake/DataTakeOverConfirmationPopup";

		bool isApiRunning = false;
		bool isForceClosing = false;

		protected override void OnAwake()
		{
			title_.text = Localization.Get("DataTakeOver_Popup_Title");
			detailTop_.text = Localization.Get("DataTakeOver_ConfirmationPopup_Detail01");
			detailProcessHeader_.text = Localization.Get("DataTakeOver_ConfirmationPopup_Detail02");
			detailProcess_.text = Localization.Get("DataTakeOver_ConfirmationPopup_Detail03");
			detailWarning_.text = Localization.Get("DataTakeOver_ConfirmationPopup_Detail04");
			issueButtonLabel_.text = Localization.Get("DataTakeOver_ConfirmationPopup_IssueButton");

			// EventDelegate.Set replaces any delegates already on each onClick list, so each
			// button calls exactly one handler.
			EventDelegate.Set(issueButton_.onClick, OnPushIssueButton);
			EventDelegate.Set(closeButton_.onClick, OnCloseButton);
		}

		private void OnPushIssueButton()
		{
			// A press during a pending upload, or after closing has started, is ignored, so this
			// button starts at most one upload.
			if (isApiRunning || isForceClosing) return;
			
			isApiRunning = true;
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);

			Singleton<ApiManager>.Instance.MigrationUpload(() =>
			{
			}, () =>
			{
				isApiRunning = false;
				isForceClosing = true;

				// The issue popup is created in the close callback, so it opens only after this
				// popup has closed.
				CloseDialog(() =>
				{
					var popup = DialogsManager.CreateDialog<DataTakeOverIssuePopup>(DataTakeOverIssuePopup.PathName);
					popup.OpenDialog(Data.DataManager.PlayerData.MigrationUserId, Data.DataManager.PlayerData.MigrationToken);
				});
			});
		}

		private void OnCloseButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
			CloseDialog();
		}
	}
}
