/*
 * Same flow as StartAICDialog except that ParrotGameCenterMigrationCreate receives true. The
 * dialog creates the interchange, uploads with JustMigrationUpload, then closes and opens
 * CompleteAICDialog. An error closes it with nothing opened.
 */
using UnityEngine;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Dialog.InterChange
{
    public class UpdateAICDialog2 : BaseDialog
    {
	public static readonly string DIALOG_PREFAB_PATH = "Prefab/Dialog/Dialogs/InterChange/UpdateAICDialog2";

	bool isApiCalling;

	[SerializeField]
	private UILabel label_;

	protected override void OnStart()
	{
	    isApiCalling = false;
	}

	public void OnStartAccountInterChange()
	{
	    // The flag is set before the request and is not cleared by either callback, so a repeated
	    // tap cannot send a second request.
	    if (isApiCalling)
	    {
		return;
	    }

	    MainSoundManager.Instance_.PlaySE (SeConst.Ok);
	    isApiCalling = true;
	    CommonUIManager.Instance_.Spinner_.Active ();
            Singleton<ApiManager>.Instance.ParrotGameCenterMigrationCreate(true,
								// Success
								() => {
								    // データ（ガチャ、ユーザ、課金情報）を送信
								    Singleton<ApiManager>.Instance.JustMigrationUpload(() => {
					// The spinner stays up through both chained requests and is hidden only here
					// or in the error callback.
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
