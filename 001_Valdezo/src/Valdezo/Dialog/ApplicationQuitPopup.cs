/*
 * Quit confirmation popup. Cancel and the hardware back button both play the close sound and close
 * the popup. OK may first schedule a local notification for full LP recovery, then closes the
 * popup and quits the application.
 */
using UnityEngine;
using System;
using Valdezo.Scene;
using Valdezo.Utility;
using Valdezo.Data;

namespace Valdezo.Dialog
{
    /// <summary>
	/// Application quit popup.
	/// </summary>
	public class ApplicationQuitPopup : BaseDialog {

		public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/HomeDialog/ApplicationQuitPopup";

		public Action OnCloseEndAction;

		public override void TouchBackButtonOnHard()
		{
			OnCancelButton();
		}

		/// <summary>
		/// Raises the cancel button event.
		/// </summary>
		public void OnCancelButton()
		{
			MainSoundManager.Instance_.PlaySE("se_074_popupclose");
			CloseDialog(OnCloseEndAction);
		}

		/// <summary>
		/// オプションで「プッシュ通知」がONの場合は指定時間後に回復　プッシュ通知へ登録
		/// </summary>
		public void OnOkButton()
		{
			// オプションで「プッシュ通知」がONの場合は指定時間後に回復　プッシュ通知へ登録
			if (DataManager.PlayerToken != null &&
				DataManager.UserPreference.OptionStaminaNotificationFlag == 1 &&
				DataManager.MasterData.MasterConfig != null &&
				DataManager.MasterData.MasterConfig.Count > 0 &&
				DataManager.MasterData.MasterConfig[0] != null &&
				DataManager.MasterData.MasterConfig[0].Param != null
				)
			{
				PlayerInfo playerInfo = DataManager.PlayerData.PlayerInfo;
				// Example: LpRecoveryLast 120, LpMax 10, Lp 7 and config Param "300" give 120 +
				// (10 - 8) * 300 = 720. int.Parse throws when Param is not an integer.
				int afterSec = playerInfo.LpRecoveryLast + (playerInfo.LpMax - (playerInfo.Lp + 1)) * int.Parse(DataManager.MasterData.MasterConfig[0].Param);
				
				// The value is computed for any LP, but a notification is registered only while LP
				// is below its maximum.
				if (playerInfo.Lp < playerInfo.LpMax)
				{
					string text = Localization.Get("PushNotification_FullRecovery");
					PushControl.SetLocalNotification(afterSec, text, true, "drawable/statusbar", 0);

                    Dbg.Info("ApplicationQuitPopup SetPush. AfterSec:" + afterSec);
				}
			}
			CloseDialog(OnCloseEndAction);
			// Application.Quit is requested right after CloseDialog returns.
			Application.Quit();
		}
	}

}
