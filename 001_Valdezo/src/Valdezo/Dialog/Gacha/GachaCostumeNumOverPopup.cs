/*
 * Shows the player's costume count against the costume limit in two labels, filled once in Awake
 * from DataManager.PlayerData. Its buttons play a sound and then either close the dialog or fade
 * to the costume sell or costume power-up screen.
 */
using UnityEngine;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Scene.CommonUI;
using UniLinq;
using Valdezo.Utility;
using Valdezo.Scene;
using Valdezo.Network;

namespace Valdezo.Dialog.Gacha {
[DisallowMultipleComponent]
	public class GachaCostumeNumOverPopup : BaseDialog {

		[SerializeField]
		GameObject CostumeNumLimitLabel;
		[SerializeField]
		GameObject CostumeNumLabel;

		/// <summary>
		/// プレハブへのパス
		/// </summary>
		public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Gacha/Gacha_CostumePossessionNumOverPopup";

		/// <summary>
		/// インスタンス化された自身が呼ばれる時オブジェクトの挙動を設定していく
		/// </summary>
		void Awake ()
		{
			// The slash sits in the limit label, so the two labels read together as count/limit,
			// e.g. "95" and "/100".
			CostumeNumLimitLabel.GetComponent<UILabel> ().text = "/" + DataManager.PlayerData.PlayerInfo.CostumeLimit.ToString ();
			CostumeNumLabel.GetComponent<UILabel> ().text = DataManager.PlayerData.CostumeList.Count.ToString ();
		}

		public void OnCloseButton ()
		{
			MainSoundManager.Instance_.PlaySE ("se_074_popupclose");
			CloseDialog ();
		}

		public void PressToCosutumeSell ()
		{
			MainSoundManager.Instance_.PlaySE ("se_001_ok");
			// The screen change is a black fade through GameManager, with CloseDialog not called
			// on this path.
			GameManager.Instance_.FadeTransitionDisplay (GameManager.Displays.CostumeSellSelect, Color.black, false);
		}

		public void PressToCostumePowerUp ()
		{
			MainSoundManager.Instance_.PlaySE ("se_001_ok");
			GameManager.Instance_.FadeTransitionDisplay (GameManager.Displays.CostumePowerUpBaseSelect, Color.black, false);
		}
}
}
