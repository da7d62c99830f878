/*
 * Error popup whose OK button and the hardware back button both simply close it.
 */
using UnityEngine;

namespace Valdezo.Dialog
{
    public class MailSettingErrorPopup : BaseDialog
    {
	public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Mail/MailSettingErrorPopup";

	//OKボタン
	public void OnOkButton()
	{
	    CloseDialog ();
	}

	public override void TouchBackButtonOnHard()
	{
	    OnOkButton();
	}
    }
}
