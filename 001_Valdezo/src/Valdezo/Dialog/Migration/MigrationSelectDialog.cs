/*
 * Lets the user choose between a Game Center migration and a data transfer. The Game Center path
 * chains GameCenterLogin, ParrotSetGameCenterSignature and ParrotGameCenterMigrationCheck under
 * one spinner. Depending on the check result, it closes and opens either StartGCMigrationDialog or
 * ErrorGCMigrationDialog. SetUp supplies the actions handed to those dialogs;
 * StartGCMigrationDialog invokes its completion action without a null check.
 */
using System;
using Valdezo.Scene.Avatar.Episode;
using UnityEngine;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Dialog.Migration
{
    public class MigrationSelectDialog : BaseDialog
    {
	public static readonly string DIALOG_PREFAB_PATH = "Prefab/Dialog/Dialogs/Migration/MigrationSelectDialog";
	private Action OnDataTransferAction;
	private Action OnCompleteGameCenterMigrationAction;
	private Action OnCancelStartingAction;
	private Action OnCloseAction;

	[SerializeField]
	private UnityEngine.GameObject accountInterchangeObject_;
	[SerializeField]
	private UnityEngine.GameObject dataTransferObject_;
	[SerializeField]
	private UISprite backGroundSprite_;
	[SerializeField]
	private UILabel gameCenterLabel_;
	
	bool isApiCalling;

	protected override void OnStart()
	    {
		// キャッシュ消したときになくなるバグ対策
		if (PluginGameKit.instance == null) 
		{
		    // Creates the GameKit plugin when no instance exists, before any Game Center call from
		    // this dialog.
		    PluginGameKit.CreatePlugin ();
		}

		isApiCalling = false;
		gameCenterLabel_.text = MessageConverter.ConvertAccountInterChangeTag (gameCenterLabel_.text);

		// In review mode only the interchange option remains. The data transfer object is hidden,
		// the interchange object moves to y = -50 and the background height drops to 500.
		if(Data.DataManager.IsReview){
		    dataTransferObject_.SetActive (false);
		    accountInterchangeObject_.transform.localPosition = new Vector3 (0, -50, 0);
		    backGroundSprite_.height = 500;
		}
	}

	const int migrationCenteringY = -50;
	const int smallenHeight = 500;

	public void SetUp(Action OnDataTransfer, Action OnCompleteGameCenterMigration, Action OnCancelStarting, Action OnClose){
	    OnDataTransferAction = OnDataTransfer;
	    OnCompleteGameCenterMigrationAction = OnCompleteGameCenterMigration;
	    OnCancelStartingAction = OnCancelStarting;
	    OnCloseAction = OnClose;
	}

	//「キャンセル」
	public virtual void OnClickClose(){
	    MainSoundManager.Instance_.PlayStaticSE (SeConst.PopupClose);
	    CloseDialog (OnCloseAction);
	}

	// GameCenterのボタンが選択された時
	public void OnGameCenterButton(){
	    // The flag is cleared in the close callbacks after the check, in the check's third
	    // callback and in the login failure callback.
	    if (isApiCalling)
		{
		    return;
		}

	    isApiCalling = true;

	    MainSoundManager.Instance_.PlayStaticSE (SeConst.Ok);
	    // Spinner表示.
	    CommonUIManager.Instance_.Spinner_.Active();

	    // ① ゲームセンターの認証
	    Singleton<ApiManager>.Instance.GameCenterLogin(
		// Success
		() => {
		    // ② AICアカウントとゲームセンターの結合申請
		    Singleton<ApiManager>.Instance.ParrotSetGameCenterSignature(()=>{
			    // ③ AICアカウントとゲームセンターの結合確認
			    Singleton<ApiManager>.Instance.ParrotGameCenterMigrationCheck(
				// Success
				() => {
				    CommonUIManager.Instance_.Spinner_.Deactive();
				    MainSoundManager.Instance_.PlayStaticSE (SeConst.PopupClose);
				    // isApiCalling is reset inside the close callback, after the dialog has
				    // closed. The start dialog receives the completion and cancel actions from
				    // SetUp.
				    CloseDialog(()=>{
					    isApiCalling = false;
					    // AICアカウント開始ポップアップの表示
					    var dialog = DialogsManager.CreateDialog<StartGCMigrationDialog>(StartGCMigrationDialog.DIALOG_PREFAB_PATH);
					    dialog.SetUp(OnCompleteGameCenterMigrationAction, OnCancelStartingAction);
					    dialog.OpenDialog();
					});
				},
				// Error
				(errorCode) => {
				    // AICアカウント開始ポップ、データ引き継ぎポップ等を作る
				    CommonUIManager.Instance_.Spinner_.Deactive();
				    MainSoundManager.Instance_.PlayStaticSE (SeConst.PopupClose);
				    CloseDialog(()=>{
					    isApiCalling = false;
					    // migration.userDiffer leads to the start dialog, as a successful check
					    // does. migration.notFound opens the error dialog, passing the cancel
					    // action as its close action. Any other code closes this dialog and opens
					    // nothing.
					    if(errorCode == "migration.userDiffer"){
						// AICアカウント開始ポップアップの表示
						var dialog = DialogsManager.CreateDialog<StartGCMigrationDialog>(StartGCMigrationDialog.DIALOG_PREFAB_PATH);
						dialog.SetUp(OnCompleteGameCenterMigrationAction, OnCancelStartingAction);
						dialog.OpenDialog();
					    }
					    else if(errorCode == "migration.notFound"){
						// エラーポップアップの表示
						var dialog = DialogsManager.CreateDialog<ErrorGCMigrationDialog>(ErrorGCMigrationDialog.DIALOG_PREFAB_PATH);
						dialog.SetUp(OnCancelStartingAction);
						dialog.OpenDialog();
					    }
					});
				},
				() => {
				    CommonUIManager.Instance_.Spinner_.Deactive();
				    isApiCalling = false;
				});
		    });
		},
		() => {
		    isApiCalling = false;
		    CommonUIManager.Instance_.Spinner_.Deactive();
		});
	}

	// データ引き継ぎの選択がされた
	public void OnDataTransferButton(){
	     // Closes first and runs the data transfer action afterwards, skipping it when SetUp gave
	     // null.
	     CloseDialog (()=>{
		     if(OnDataTransferAction != null){
			 OnDataTransferAction();
		     }
		 });
	}
    }
}
