/*
 * Shows the player's girl card count against the card limit in two labels, filled once in Awake
 * from DataManager.PlayerData. Each button plays a sound and closes the dialog, and the two
 * navigation buttons then fade to the girls lesson or girls graduation screen.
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
	public class GachaGirlsNumOverPopup : BaseDialog {

		[SerializeField]
		GameObject GirlsNumLimitLabel;
		[SerializeField]
		GameObject GirlsNumLabel;

		/// <summary>
		/// プレハブへのパス
		/// </summary>
		public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Gacha/Gacha_GirlPossessionNumOverPopup";

		/// <summary>
		/// インスタンス化された自身が呼ばれる時オブジェクトの挙動を設定していく
		/// </summary>
		void Awake ()
		{
			// The limit label carries the leading slash, so the pair reads as count/limit, e.g.
			// "48" and "/50".
			GirlsNumLimitLabel.GetComponent<UILabel> ().text = "/" + DataManager.PlayerData.PlayerInfo.CardLimit.ToString ();
			GirlsNumLabel.GetComponent<UILabel> ().text = DataManager.PlayerData.CardList.Count.ToString ();
		}

		public void OnCloseButton ()
		{
			MainSoundManager.Instance_.PlaySE ("se_074_popupclose");
			CloseDialog ();
		}

		public void OnPressGotoGirlsLesson ()
		{
			MainSoundManager.Instance_.PlaySE ("se_001_ok");
			// The popup is closed first, and only then does the black fade to the lesson base
			// selection start.
			CloseDialog ();
			GameManager.Instance_.FadeTransitionDisplay (GameManager.Displays.GirlsLessonBaseSelect, Color.black, false);
		}

		public void OnPressGotoGirlsGraduation ()
		{
			MainSoundManager.Instance_.PlaySE ("se_001_ok");
			CloseDialog ();
			GameManager.Instance_.FadeTransitionDisplay (GameManager.Displays.GirlsGraduationSelect, Color.black, false);
		}
}
}
