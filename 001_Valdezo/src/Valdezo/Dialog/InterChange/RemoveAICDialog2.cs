/*
 * Sends the interchange removal request. Confirming plays a sound, shows the shared spinner and
 * calls ParrotGameCenterMigrationRemove. On success the dialog closes and opens
 * CompleteRemoveAICDialog; on error it closes with no follow-up. isApiCalling blocks repeated taps
 * while the request is out.
 */
using UnityEngine;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Dialog.InterChange
{
    public class RemoveAICDialog2 : BaseDialog
    {
	public static readonly string DIALOG_PREFAB_PATH = "Prefab/Dialog/Dialogs/InterChange/RemoveAICDialog2";

	bool isApiCalling;

	[SerializeField]
	private UILabel label_;

	protected override void OnStart()
	    {
		isApiCalling = false;
	    }

	public void OnRemoveAccountInterChange()
	{
	    // Once set, the flag stays true for this instance; both callbacks close the dialog rather
	    // than clearing it.
	    if (isApiCalling)
	    {
		return;
	    }

	    MainSoundManager.Instance_.PlaySE (SeConst.Ok);
	    isApiCalling = true;
	    CommonUIManager.Instance_.Spinner_.Active ();

	    Singleton<ApiManager>.Instance.ParrotGameCenterMigrationRemove(true, 
									   // Success
									   () => {
									       // The spinner was turned on before the request, so both
									       // callbacks hide it before closing.
									       CommonUIManager.Instance_.Spinner_.Deactive();
									       CloseDialog(()=>{
										   var dialog = DialogsManager.CreateDialog<CompleteRemoveAICDialog>(CompleteRemoveAICDialog.DIALOG_PREFAB_PATH);
										   dialog.OpenDialog();
									       }, null, true);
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
