/*
 * Offers to fully restore the player's LP by spending luck stones, showing owned and required
 * stone counts and a live preview of the LP after recovery. OnExecHealing sends a full-recovery
 * request and closes this dialog at once. On success it refreshes stone data, updates the header
 * LP bar and money status, then opens MusicPlayHealAfterPopup through _execHealing, passing on the
 * healing-complete and close-popup actions. Cancelling instead runs the cancel action and the
 * close-popup action. Every frame, Update asks an LpManager whether LP changed, and only then
 * rewrites the preview labels.
 */
using UnityEngine;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.Scene.Common.UI.ProgressBar;
using System;

namespace Valdezo.Dialog.MusicPlay
{
	[DisallowMultipleComponent]
	public class MusicPlayNoHpPopup : BaseDialog
	{
		//--------------------------------------------
		// メンバー変数
		//--------------------------------------------
		//TextLabel5
		[SerializeField]
		private GameObject TextLabel5 = null;
		//TextLabel6
		[SerializeField]
		private GameObject TextLabel6 = null;
		//TextLabel8
		[SerializeField]
		private GameObject TextLabel8 = null;
		//TextLabel9
		[SerializeField]
		private GameObject TextLabel9 = null;
		//TextLabel10
		[SerializeField]
		private GameObject TextLabel10 = null;
		//LuckStoneNum
		[SerializeField]
		private GameObject LuckStoneNum = null;
		//CancelButtonLabel
		[SerializeField]
		private GameObject CancelButtonLabel = null;

		/// <summary>
		/// Stone cost sent with the recovery request; it keeps this inspector value until
		/// _rewrite_stone reads it from the config.
		/// </summary>
		[SerializeField]
		private int needLuckStoneNum_  = 1;
		
		//必要ストーンの表示
		[SerializeField]
		private UILabel needLuckStone_;
		
		//回復後のLP表示
		[SerializeField]
		private UILabel recoveredLpLabel_;

		//回復後の上限LP表示
		[SerializeField]
		private UILabel maxLpLabel_;

		private Action healingStartAction_;
		private Action healingCompleteAction_;
		private Action cancelCompleteAction_;
		private Action closePopupAction_;

		
		// LP監視オブジェクト
		Valdezo.Scene.Common.UI.ProgressBar.PlayerStatusBar.LpManager lpManager_
				= new Valdezo.Scene.Common.UI.ProgressBar.PlayerStatusBar.LpManager(-1);


		//--------------------------------------------
		// コンストラクタ
		//--------------------------------------------
		public static readonly string PREFAB_PATH
				= "Prefab/Dialog/Dialogs/MusicPlay/MusicPlayNoHpPopup";
		/// <summary>
		/// Prefab of the confirmation shown after a successful heal.
		/// </summary>
		public static readonly string PREFAB_PATH_END_DIALOG
				= "Prefab/Dialog/Dialogs/MusicPlay/MusicPlayHealAfterPopup";
		//--------------------------------------------
		// その他
		//--------------------------------------------

		public void RegisterAction(Action closePopupAction)
		{
			// Unlike the callbacks cleared in OnAwake, this one is not reset there.
			closePopupAction_ = closePopupAction;
		}
		
		public override void CloseDialog(Action complete = null, Action beforeHide = null, bool isPlayCloseSe = false)
		{
			// Forwards only the given completion; no registered action is added on close here.
			base.CloseDialog(() =>
			                 {
				Valdezo.Utility.Utility.ExecuteAction(complete, false);
			}
			                 , beforeHide
			                 , isPlayCloseSe
			                 );
		}
		
		private void Update()
		{
			UpdateLpLabel();
		}
		
		//初期化
		protected override void OnAwake()
		{
			// テキスト取得
			TextLabel5.GetComponent<UILabel>().text = Localization.Get("Popup_MusicPlay_Mess5");
			TextLabel6.GetComponent<UILabel>().text = Localization.Get("Popup_MusicPlay_Mess6");
			TextLabel8.GetComponent<UILabel>().text = Localization.Get("Popup_MusicPlay_Mess8");
			CancelButtonLabel.GetComponent<UILabel>().text = Localization.Get("Popup_MusicPlay_Mess12");

			// Cleared on wake, so the matching setters must be called after the dialog wakes to
			// take effect.
			healingStartAction_ = null;
			healingCompleteAction_ = null;
			cancelCompleteAction_ = null;

		}
		
		// ラックストーン数の再表示
		public void _rewrite_stone()
		{
			// 所持ラックストーン数
			LuckStoneNum.GetComponent<UILabel>().text = DataManager.PlayerData.StoneInfo.StoneCount.ToString();
			
			//必要なラックストーンの数を表示する
			foreach(var conf in DataManager.MasterData.MasterConfig)
			{
				// There is no break, so if several rows share the cost id, the last one sets both
				// the label and the number.
				if(conf.Config_id==ValdezoConfig.MasterConfigId_LpFullRecoveryCost)
				{
					needLuckStone_.text = conf.Param.ToString();
					// int.Parse throws FormatException if Param is not an integer string.
					needLuckStoneNum_ = int.Parse(conf.Param);
				}
			}
		}
		
		public void OnExecHealing()
		{
			// SEの再生
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			
			RequestShopLpfullrecovery newItem = new RequestShopLpfullrecovery();
			
			// Uses whatever _rewrite_stone last stored, or the inspector default if it was never
			// called.
			newItem.PaidStone = needLuckStoneNum_;
			
			// Captured before the request is sent, so it describes LP as it was when the button
			// was pressed: with Lp 120 and LpMax 120 it is true and no follow-up runs.
			var alreadyFullRecovered = DataManager.PlayerData.PlayerInfo.Lp
				>= DataManager.PlayerData.PlayerInfo.LpMax;

			Singleton<ApiManager>.Instance.ShopLpfullrecovery(
				newItem, () => {

					if (!alreadyFullRecovered) {
						Debug.Log.Debug("- Success Healing -");
						// Runs only after a successful request where LP was below max. The header
						// and the after-heal popup are updated only once this second call
						// completes.
						Singleton<ApiManager>.Instance.PurchaseGetstone (() =>
                    {
							Valdezo.Scene.Common.UI.ProgressBar.PlayerStatusBar.UpdateLpAfterCompleteApi(
								Valdezo.Scene.Common.UI.ProgressBar.PlayerStatusBar.ApiLpStatus.Recovery
								, Scene.CommonUI.CommonUIManager.Instance_.UserStatusHeader_.HpBar_);
							Scene.CommonUI.CommonUIManager.Instance_.UserStatusHeader_.UpdateMonayStatus();
                        _execHealing();
					});
                    }
					else{
						Debug.Log.Debug("- Already FullRecoveried -");
					}
				});
					
			// Closes right after sending the request, without waiting for its response; the
			// callbacks above still run later.
			CloseDialog();
		}
			
		private void _execHealing()
		{
			Debug.Log.Debug("--- Exec Healing ---");
			// healingStartAction_ runs before the confirmation popup is created.
			Valdezo.Utility.Utility.ExecuteAction(healingStartAction_, false);

			var popup = DialogsManager.CreateDialog<MusicPlayHealAfterPopup>(PREFAB_PATH_END_DIALOG);
			popup.SetHealingComplete(healingCompleteAction_);
			// closePopupAction_ is handed on, so on the heal path it runs when the after-heal
			// popup closes rather than here.
			popup.SetMusicSelectUIButtonEnableAction(closePopupAction_);
			popup.OpenDialog();
		}
		
		public void SetHealingStart(Action healingStartAction)
		{
			healingStartAction_ = healingStartAction;
		}
		
		public void SetHealingComplete(Action healingCompleteAction)
		{
			healingCompleteAction_ = healingCompleteAction;
		}
		
		public void SetCancelComplete(Action cancelCompleteAction)
		{
			cancelCompleteAction_ = cancelCompleteAction;
		}

		public void OnCloseButton()
		{
			// ダイアログを閉じて実行
			CloseDialog(cancelCompleteAction_, null, true);
			// Called directly after the close request, not from its completion.
			Valdezo.Utility.Utility.ExecuteAction(closePopupAction_, false);
		}
		

		public override void TouchBackButtonOnHard()
		{
			OnCloseButton();
		}

		#region Lpに関する関数

		// 回復後のLP表示の更新
		private void UpdateLpLabel()
		{
			// Labels are rewritten only when the LP manager reports a change, not on every frame.
			if (lpManager_.CheckForUpdateOfLp())
			{
				// Shows the post-recovery LP that PlayerStatusBar computes, next to the maximum
				// written as a slash and LpMax, e.g. "/120".
				recoveredLpLabel_.text = Valdezo.Scene.Common.UI.ProgressBar.PlayerStatusBar.GetLpWhenRecovered().ToString();

				maxLpLabel_.text = "/" + DataManager.PlayerData.PlayerInfo.LpMax.ToString();

			}
		}
	#endregion
	}
}
