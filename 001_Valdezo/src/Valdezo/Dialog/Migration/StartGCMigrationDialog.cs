/*
 * Applies a Game Center migration once the user confirms. OnStartMigration calls
 * ParrotGameCenterMigrationApply once, guarded by isApiCalling. On success it closes and then runs
 * the completion action from SetUp. On failure it closes with no callback. Cancel or the hardware
 * back button closes the dialog and runs the cancel action.
 */
using System;
using Valdezo.Scene.CommonUI;

using UnityEngine;

namespace Valdezo.Dialog.Migration
{
    public class StartGCMigrationDialog : BaseDialog
    {
	public static readonly string DIALOG_PREFAB_PATH = "Prefab/Dialog/Dialogs/Migration/StartGCMigrationDialog";

	bool isApiCalling;
	private Action OnCompleteGameCenterMigrationAction;
	private Action OnCompleteCancelAction;

	protected override void OnStart()
	    {
		isApiCalling = false;
	    }

	public void SetUp(Action OnCompleteGameCenterMigration, Action OnCompleteCancel){
	    OnCompleteGameCenterMigrationAction = OnCompleteGameCenterMigration;
	    OnCompleteCancelAction = OnCompleteCancel;
	}

	public void OnStartMigration()
	{
	    if (isApiCalling)
	    {
		return;
	    }

	    isApiCalling = true;
	    MainSoundManager.Instance_.PlayStaticSE (SeConst.Ok);
	    CommonUIManager.Instance_.Spinner_.Active ();

	    Singleton<ApiManager>.Instance.ParrotGameCenterMigrationApply(() => {
		    // 適用成功 & データの再取得処理（UserData）
		    CommonUIManager.Instance_.Spinner_.Deactive ();
		    CloseDialog (()=>{
			    // Invoked without a null check, so SetUp must supply a non-null completion action
			    // before OnStartMigration succeeds.
			    OnCompleteGameCenterMigrationAction();
			}
			);
		}, 
		() => {
		    CommonUIManager.Instance_.Spinner_.Deactive ();
		    MainSoundManager.Instance_.PlayStaticSE (SeConst.PopupClose);
		    // On failure neither the completion nor the cancel action runs.
		    CloseDialog ();
		});
	}
	public void OnCancel()
	{
	    MainSoundManager.Instance_.PlayStaticSE (SeConst.PopupClose);
	    CloseDialog (OnCompleteCancelAction);
	}

	public override void TouchBackButtonOnHard()
	{
	    OnCancel ();
	}
    }
}
