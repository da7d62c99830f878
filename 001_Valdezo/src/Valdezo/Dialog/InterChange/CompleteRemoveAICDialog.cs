/*
 * Opened by RemoveAICDialog2 after a successful removal request; OK closes it with no callback.
 */
using UnityEngine;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Dialog.InterChange
{
    public class CompleteRemoveAICDialog : BaseDialog
    {
	public static readonly string DIALOG_PREFAB_PATH = "Prefab/Dialog/Dialogs/InterChange/CompleteRemoveAICDialog";

	public void OnOk()
	{
	    CloseDialog (null, null, true);
	}
    }
}
