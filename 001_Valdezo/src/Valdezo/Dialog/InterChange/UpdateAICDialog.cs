/*
 * Confirmation step before the interchange update. Accepting closes this dialog and then opens
 * UpdateAICDialog2; cancel closes with no follow-up.
 */
using UnityEngine;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Dialog.InterChange
{
    public class UpdateAICDialog : BaseDialog
    {
	public static readonly string DIALOG_PREFAB_PATH = "Prefab/Dialog/Dialogs/InterChange/UpdateAICDialog";

	[SerializeField]
	private UILabel label_;

	public void OnStartAccountInterChange()
	{
	    CloseDialog (()=>{
		var dialog = DialogsManager.CreateDialog<UpdateAICDialog2>(UpdateAICDialog2.DIALOG_PREFAB_PATH);
		dialog.OpenDialog();
		    }, null, true);
	}
	public void OnCancel()
	{
	    CloseDialog (null, null, true);
	}
    }
}
