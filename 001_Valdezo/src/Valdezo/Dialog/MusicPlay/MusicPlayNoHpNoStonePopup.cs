/*
 * Shown when the player lacks both LP and luck stones; it displays owned and required stone counts
 * and lets the player open the stone shop or cancel. OnExecHealing fetches the shop list. When
 * products exist, it closes this dialog and opens the purchase list once the close completes;
 * otherwise it opens an end popup over this one. A repayment notice date from either the shop
 * response or the title response hides the buy button instead. Every close goes through the
 * overridden CloseDialog, which runs the caller's completion and then the action given to
 * RegisterAction.
 */
using UnityEngine;
using Valdezo.Data;
using Valdezo.Utility;
using System;

namespace Valdezo.Dialog.MusicPlay
{
	[DisallowMultipleComponent]
	public class MusicPlayNoHpNoStonePopup:BaseDialog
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
		//TextLabel11
		[SerializeField]
		private GameObject TextLabel11 = null;
		//CancelButtonLabel
		[SerializeField]
		private GameObject CancelButtonLabel = null;
		//ストーンを購入する
		[SerializeField]
		private UIButton buyStoneButton_;
		
		//必要ストーンの表示
		[SerializeField]
		private UILabel needLuckStone_;
		
		//所持ストーンの表示
		[SerializeField]
		private UILabel playerLuckSton_;

		[SerializeField]
		private UIButton backButton;
		
		//返済開始日の表示
		[SerializeField]
		private UILabel repaymentLabel;

		[SerializeField]
		private UIButton buyButton;
		

		private Action cancelCompleteAction_;
		private Action purchaseCloseCompleteAction_;
		private Action closeCompleteAction_;

		//--------------------------------------------
		// コンストラクタ
		//--------------------------------------------
		public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/MusicPlay/MusicPlayNoHpNoStonePopup";
		//--------------------------------------------
		// その他
		//--------------------------------------------
		//初期化
		protected override void OnAwake()
		{
			// テキスト取得
			TextLabel5.GetComponent<UILabel>().text = Localization.Get("Popup_MusicPlay_Mess5");
			TextLabel6.GetComponent<UILabel>().text = Localization.Get("Popup_MusicPlay_Mess6");
			TextLabel8.GetComponent<UILabel>().text = Localization.Get("Popup_MusicPlay_Mess8");
			TextLabel11.GetComponent<UILabel>().text = Localization.Get("Popup_MusicPlay_Mess11");
			CancelButtonLabel.GetComponent<UILabel>().text = Localization.Get("Popup_MusicPlay_Mess12");
			
			// The shop response is checked first; the title response is consulted only when the
			// shop has no notice date.
			if (!string.IsNullOrEmpty(DataManager.ResponseShopList.NoticeStartDate))
			{
					repaymentLabel.gameObject.SetActive(true);
					// The localized Shop_Repayment text is used as a format string, with the
					// notice date as its first argument.
					repaymentLabel.text = string.Format(Localization.Get("Shop_Repayment"), DataManager.ResponseShopList.NoticeStartDate);
					buyButton.gameObject.SetActive(false);
					// With the buy button hidden, the back button is moved to a fixed position in
					// the layout.
					backButton.gameObject.transform.localPosition = new Vector3(0,-258,0);
			}
			else if (!string.IsNullOrEmpty(DataManager.ResponseManageTitle.NoticeStartDate))
			{
					repaymentLabel.gameObject.SetActive(true);
					repaymentLabel.text = string.Format(Localization.Get("Shop_Repayment"), DataManager.ResponseManageTitle.NoticeStartDate);
					buyButton.gameObject.SetActive(false);
					backButton.gameObject.transform.localPosition = new Vector3(0,-258,0);
			}
	
			// These two are cleared in OnAwake while closeCompleteAction_ is not, so
			// SetCancelComplete and SetPurchaseCloseComplete must be called after the dialog
			// wakes.
			cancelCompleteAction_ = null;
			purchaseCloseCompleteAction_ = null;

		}

		public void RegisterAction(Action closeCompleteAction)
		{
			closeCompleteAction_ = closeCompleteAction;
		}

		public override void CloseDialog(Action complete = null, Action beforeHide = null, bool isPlayCloseSe = false)
		{
			// Wraps the completion so that, on every close path, the caller's action runs first
			// and the registered close action second.
			base.CloseDialog(() =>
			                 {
				Valdezo.Utility.Utility.ExecuteAction(complete, false);
				Valdezo.Utility.Utility.ExecuteAction(closeCompleteAction_, false);
			}
			                 , beforeHide
			                 , isPlayCloseSe
			                 );
		}
		
		public void _rewrite_stone()
		{
			//所持ストーンの表示
			playerLuckSton_.text = DataManager.PlayerData.StoneInfo.StoneCount.ToString();

			//必要なラックストーンの数を表示する
			foreach(var conf in DataManager.MasterData.MasterConfig)
			{
				// Stops at the first config row with the full-recovery cost id; if none matches,
				// the label keeps its previous text.
				if(conf.Config_id==ValdezoConfig.MasterConfigId_LpFullRecoveryCost)
				{
					needLuckStone_.text = conf.Param.ToString();
					break;
				}
			}
		}

		public void OnExecHealing()
		{


			// The branch below runs in the request's completion callback and reads
			// DataManager.ResponseShopList there.
			Singleton<ApiManager>.Instance.ShopList( ()=>
			           {
				
					// Copies the shop response into the shared ShopParameter instance.
					Valdezo.Scene.Shop.ShopParameter.Instance_.ShopInformation = Data.DataManager.ResponseShopList;
				
				// With products available, this dialog closes first and the purchase list opens
				// from the close callback. With none, this dialog stays open and the end popup is
				// shown on top of it.
				if(DataManager.ResponseShopList.ProductCount != 0)
				{
					CloseDialog(this._open_purchase_popup);
				}
				else
				{
					Valdezo.Scene.Title.BuyLuckStoneEndPopup popup = DialogsManager.CreateDialog<Valdezo.Scene.Title.BuyLuckStoneEndPopup>("Prefab/Dialog/Dialogs/BuyLuckStoneEndPopup");
												popup.OpenPopup( null );
				}
		
			});
				
			
		}
		
		private void _open_purchase_popup()
		{
				
			Valdezo.Dialog.Gacha.PurchaseListPopup purchaseListPopup = 
			DialogsManager.CreateDialog<Valdezo.Dialog.Gacha.PurchaseListPopup >(Valdezo.Dialog.Gacha.PurchaseListPopup.PREFAB_PATH);
				
				// Reads purchaseCloseCompleteAction_ at this moment, so it must be set before the
				// heal button is pressed.
				purchaseListPopup.ParentCallBack = purchaseCloseCompleteAction_;

				//SEの再生
				MainSoundManager.Instance_.PlaySE(SeConst.Ok);
				
				//画面を開く
				purchaseListPopup.OpenDialog(null, null);

		}

		public void SetCancelComplete(Action cancelCompleteAction)
		{
			cancelCompleteAction_ = cancelCompleteAction;
		}
		
		public void SetPurchaseCloseComplete(Action purchaseCloseCompleteAction)
		{
			purchaseCloseCompleteAction_ = purchaseCloseCompleteAction;
		}
		
		public void OnCloseButton()
		{
			// ダイアログを閉じて実行
			CloseDialog(cancelCompleteAction_, null, true);
		}
	}
}
