/*
 * Displays the issued take-over codes. OnAwake fills the localized labels and binds both the OK
 * and close buttons to one close handler. OpenDialog(string,string) writes the two code labels and
 * then calls the inherited parameterless OpenDialog. DataTakeOverConfirmationPopup calls it with
 * the migration user id and token.
 */
using UnityEngine;
using Valdezo.Common;

namespace Valdezo.Dialog.DataTakeOver
{
	public class DataTakeOverIssuePopup : BaseDialog
	{
		[SerializeField]
		private UILabel title_;
		[SerializeField]
		private UILabel dataTakeOverCodeHeader_;
		[SerializeField]
		private UILabel dataTakeOverCode1_;
		[SerializeField]
		private UILabel dataTakeOverCode2_;
		[SerializeField]
		private UILabel detail01Label_;
		[SerializeField]
		private UILabel detail02Label_;
		[SerializeField]
		private UILabel okButtonLabel_;
		[SerializeField]
		private UIButton okButton_;
		[SerializeField]
		private UIButton closeButton_;

		public static readonly string PathName = "Prefab/Dialog/Dialogs/DataOverTake/DataTakeOverIssuePopup";

		protected override void OnAwake()
		{
			title_.text = Localization.Get("DataTakeOver_Popup_Title");
			dataTakeOverCodeHeader_.text = Localization.Get("DataTakeOver_IssuePopup_CodeHeader");
			detail01Label_.text = Localization.Get("DataTakeOver_IssuePopup_Detail01");
			detail02Label_.text = Localization.Get("DataTakeOver_IssuePopup_Detail02");
			okButtonLabel_.text = Localization.Get("DataTakeOver_IssuePopup_OkButton");

			// OK and close do the same thing: they play the close sound, then close with no
			// callback.
			EventDelegate.Set(okButton_.onClick, OnCloseButton);
			EventDelegate.Set(closeButton_.onClick, OnCloseButton);
		}

		public void OpenDialog(string code1, string code2) 
		{
			// The labels are filled before the base OpenDialog runs, so the codes are in place
			// when the dialog appears.
			dataTakeOverCode1_.text = code1;
			dataTakeOverCode2_.text = code2;
			OpenDialog();
		}

		private void OnCloseButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
			CloseDialog();
		}
	}
}
