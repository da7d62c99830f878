/*
 * Error popup that MigrationSelectDialog opens for the migration.notFound code. OK or the hardware
 * back button closes it with the action given to SetUp.
 */
using System;
using Valdezo.Scene.Avatar.Episode;

using UnityEngine;

namespace Valdezo.Dialog.Migration
{
    public class ErrorGCMigrationDialog : BaseDialog
    {
	public static readonly string DIALOG_PREFAB_PATH = "Prefab/Dialog/Dialogs/Migration/ErrorGCMigrationDialog";
	[SerializeField]
	private UILabel label_;
	private Action OnCloseAction;

	protected override void OnStart(){
	    // At start, the label's text is replaced with the result of running it through
	    // ConvertAccountInterChangeTag.
	    label_.text = MessageConverter.ConvertAccountInterChangeTag(label_.text);
	}

	public void SetUp(Action OnClose){
	    OnCloseAction = OnClose;
	}

	public void OnOk(){
	    MainSoundManager.Instance_.PlayStaticSE (SeConst.PopupClose);
	    CloseDialog (OnCloseAction);
	}

	public override void TouchBackButtonOnHard()
	{
	    OnOk ();
	}
    }
}
