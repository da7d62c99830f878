/*
 * Completion popup that keeps the close callback given to SetUp and passes it to CloseDialog on OK
 * or the hardware back button. Without SetUp it closes with a null callback.
 */
using System;
using Valdezo.Scene.Avatar.Episode;

using UnityEngine;

namespace Valdezo.Dialog.Migration
{
    public class CompleteGCMigrationDialog : BaseDialog
    {
	public static readonly string DIALOG_PREFAB_PATH = "Prefab/Dialog/Dialogs/Migration/CompleteGCMigrationDialog";

	private Action closeAction_;

	public void SetUp(Action close){
	    closeAction_ = close;
	}

	public void OnOk(){
	    MainSoundManager.Instance_.PlayStaticSE (SeConst.PopupClose);
	    CloseDialog (closeAction_);
	}

	public override void TouchBackButtonOnHard()
	{
	    OnOk ();
	}
    }
}
