/*
 * First confirmation before removing the account interchange. Confirming closes this dialog and
 * then opens RemoveAICDialog2, which sends the request; cancel only closes.
 */
using UnityEngine;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Dialog.InterChange
{
    public class RemoveAICDialog : BaseDialog
    {
	public static readonly string DIALOG_PREFAB_PATH = "Prefab/Dialog/Dialogs/InterChange/RemoveAICDialog";

	[SerializeField]
	private UILabel label_;

	public void OnRemoveAccountInterChange()
	{
	    MainSoundManager.Instance_.PlaySE (SeConst.Ok);
	    // The next dialog is created in the close callback, so it opens only after this dialog's
	    // close has run.
	    CloseDialog (()=>{
		    var dialog = DialogsManager.CreateDialog<RemoveAICDialog2>(RemoveAICDialog2.DIALOG_PREFAB_PATH);
		    dialog.OpenDialog ();
		}, null, true);
	}
	public void OnCancel()
	{
	    CloseDialog (null, null, true);
	}
    }
}
