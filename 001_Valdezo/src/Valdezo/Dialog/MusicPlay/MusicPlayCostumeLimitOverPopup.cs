/*
 * Shows a popup telling the player how many costumes they hold against their costume limit. It
 * offers three ways out: close with no follow-up, or close and fade to the costume sell screen or
 * the costume power-up screen. Static texts are filled in OnAwake from localization keys. The
 * counts are read from player data in OnStart, so they reflect the data at the moment the dialog
 * starts. Each screen change is passed to CloseDialog as its completion callback, so the fade
 * begins only after the dialog has finished closing.
 */
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene;

namespace Valdezo.Dialog.MusicPlay
{
	[DisallowMultipleComponent]
	public class MusicPlayCostumeLimitOverPopup:BaseDialog
	{
		//--------------------------------------------
		// メンバー変数
		//--------------------------------------------
		//TextLabel3
		[SerializeField]
		private GameObject TextLabel3 = null;
		//TextLabel4
		[SerializeField]
		private GameObject TextLabel4 = null;
		//CancelButtonLabel
		[SerializeField]
		private GameObject CancelButtonLabel = null;
		//SellButtonLabel
		[SerializeField]
		private GameObject SellButtonLabel = null;
		//PowerupButtonLabel
		[SerializeField]
		private GameObject PowerupButtonLabel = null;
		//CostumeNumLimitLabel
		[SerializeField]
		private GameObject CostumeNumLimitLabel = null;
		//CostumeNumLabel
		[SerializeField]
		private GameObject CostumeNumLabel = null;

		//--------------------------------------------
		// コンストラクタ
		//--------------------------------------------
		public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/MusicPlay/MusicPlayCostumeLimitOverPopup";
		//--------------------------------------------
		// その他
		//--------------------------------------------
		//初期化
		protected override void OnAwake()
		{
			// テキスト取得
			TextLabel3.GetComponent<UILabel>().text = Localization.Get("Popup_MusicPlay_Mess3");
			TextLabel4.GetComponent<UILabel>().text = Localization.Get("Popup_MusicPlay_Mess4");
			CancelButtonLabel.GetComponent<UILabel>().text = Localization.Get("Popup_MusicPlay_Mess12");
			SellButtonLabel.GetComponent<UILabel>().text = Localization.Get("Popup_MusicPlay_Mess16");
			PowerupButtonLabel.GetComponent<UILabel>().text = Localization.Get("Popup_MusicPlay_Mess17");

		}
		protected override void OnStart()
		{
			// コスチュームの表示
			CostumeNumLimitLabel.GetComponent<UILabel>().text = '/' + DataManager.PlayerData.PlayerInfo.CostumeLimit.ToString();
			var costumeList = DataManager.PlayerData.CostumeList;

			// The shown count is the current length of the player's costume list, not a stored
			// counter.
			CostumeNumLabel.GetComponent<UILabel>().text = costumeList.Count.ToString();
		}

		public void OnCloseButton()
		{
			// Closes with no completion callback; the third argument asks BaseDialog to play its
			// close sound.
			CloseDialog(null, null, true);
		}

		public void OnSellButton()
		{
			// SEの再生
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			// ダイアログを閉じて売却画面へ遷移
			CloseDialog(_goSell);
		}
		
		private void _goSell()
		{
			// Fades through black to the sell screen; reached only as the completion of
			// CloseDialog in OnSellButton.
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.CostumeSellSelect, Color.black,true);
		}
		
		public void OnPowerUpButton()
		{
			// SEの再生
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			// ダイアログを閉じて強化画面へ遷移
			CloseDialog(_goPowerUp);
		}
		
		private void _goPowerUp()
		{
			// Same fade as _goSell, but to the power-up base selection screen.
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.CostumePowerUpBaseSelect, Color.black,true);
		}
	}
}
