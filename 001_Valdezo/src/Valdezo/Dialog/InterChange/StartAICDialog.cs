/*
 * Starts the account interchange. ParrotGameCenterMigrationCreate is called with false, and on
 * success JustMigrationUpload runs before the dialog closes and opens CompleteAICDialog. The error
 * path hides the spinner and closes with no follow-up dialog.
 */
using UnityEngine;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Dialog.InterChange
{
    public class StartAICDialog : BaseDialog
    {
	public static readonly string DIALOG_PREFAB_PATH = "Prefab/Dialog/Dialogs/InterChange/StartAICDialog";

	bool isApiCalling;

	protected override void OnStart()
	    {
		isApiCalling = false;
	    }

	public void OnStartInterChange()
	{
	    // Ignores further taps while a request is pending; the flag is set before the spinner and
	    // the call.
	    if (isApiCalling)
	    {
		return;
	    }

	    MainSoundManager.Instance_.PlaySE (SeConst.Ok);
	    isApiCalling = true;
	    CommonUIManager.Instance_.Spinner_.Active ();

	    Singleton<ApiManager>.Instance.ParrotGameCenterMigrationCreate(false, 
								// Success
								() => {
								    // データ（ガチャ、ユーザ、課金情報）を送信
								    Singleton<ApiManager>.Instance.JustMigrationUpload(() => {
					// On success the spinner is hidden only in JustMigrationUpload's completion,
					// so it stays visible across both requests.
					CommonUIManager.Instance_.Spinner_.Deactive();
					CloseDialog(()=>{
					 	var dialog = DialogsManager.CreateDialog<CompleteAICDialog>(CompleteAICDialog.DIALOG_PREFAB_PATH);
					 	dialog.OpenDialog();
					     }, null, true);

					    });
								},
								//Error
								() => {
								    CommonUIManager.Instance_.Spinner_.Deactive();
								    CloseDialog (null, null, true);
								});
	}
	public void OnCancel()
	{
	    CloseDialog (null, null, true);
	}
    }
}
