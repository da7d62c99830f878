/*
 * Confirmation dialog whose OK handler closes it with a null callback and true as CloseDialog's
 * third argument.
 */
using UnityEngine;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Dialog.InterChange
{
    public class CompleteAICDialog : BaseDialog
    {
	public static readonly string DIALOG_PREFAB_PATH = "Prefab/Dialog/Dialogs/InterChange/CompleteAICDialog";

	public void OnOk()
	{
	    CloseDialog (null, null, true);
	}
    }
}
