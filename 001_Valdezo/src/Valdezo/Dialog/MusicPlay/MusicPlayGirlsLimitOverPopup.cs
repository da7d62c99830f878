/*
 * Shows a popup comparing the player's girl card count with the card limit. It offers closing, or
 * closing and fading to the graduation or lesson selection screen. Both the static texts and the
 * counts are set in OnAwake, so the numbers are captured once when the dialog wakes and are not
 * refreshed later. The two navigation handlers play the OK sound and pass their screen change to
 * CloseDialog as the completion callback, so the fade starts only after the close finishes.
 */
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene;

namespace Valdezo.Dialog.MusicPlay
{
	[DisallowMultipleComponent]
	public class MusicPlayGirlsLimitOverPopup:BaseDialog
	{
		//--------------------------------------------
		// メンバー変数
		//--------------------------------------------
		//TextLabel1
		[SerializeField]
		private GameObject TextLabel1 = null;
		//TextLabel2
		[SerializeField]
		private GameObject TextLabel2 = null;
		//CancelButtonLabel
		[SerializeField]
		private GameObject CancelButtonLabel = null;
		//SellButtonLabel
		[SerializeField]
		private GameObject SellButtonLabel = null;
		//PowerupButtonLabel
		[SerializeField]
		private GameObject PowerupButtonLabel = null;
		//GirlsNumLimitLabel
		[SerializeField]
		private GameObject GirlsNumLimitLabel = null;
		//GirlsNumLabel
		[SerializeField]
		private GameObject GirlsNumLabel = null;

		//--------------------------------------------
		// コンストラクタ
		//--------------------------------------------
		public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/MusicPlay/MusicPlayGirlsLimitOverPopup";
		//--------------------------------------------
		// その他
		//--------------------------------------------
		//初期化
		protected override void OnAwake()
		{
			// テキスト取得
			TextLabel1.GetComponent<UILabel>().text = Localization.Get("Popup_MusicPlay_Mess1");
			TextLabel2.GetComponent<UILabel>().text = Localization.Get("Popup_MusicPlay_Mess2");
			CancelButtonLabel.GetComponent<UILabel>().text = Localization.Get("Popup_MusicPlay_Mess12");
			SellButtonLabel.GetComponent<UILabel>().text = Localization.Get("Popup_MusicPlay_Mess14");
			PowerupButtonLabel.GetComponent<UILabel>().text = Localization.Get("Popup_MusicPlay_Mess15");
			
			// 『ガールズカード』の表示
			GirlsNumLimitLabel.GetComponent<UILabel>().text = '/' + DataManager.PlayerData.PlayerInfo.CardLimit.ToString();

			var cardList = DataManager.PlayerData.CardList;

			// The count is the current size of the player's card list.
			GirlsNumLabel.GetComponent<UILabel>().text = cardList.Count.ToString();

		}
		public void OnCloseButton()
		{
			// Only the dialog closes, with the close sound requested and no follow-up action.
			CloseDialog(null, null, true);
		}

		public void OnGraduateButton()
		{
			// SEの再生
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			// ダイアログを閉じて卒業画面へ遷移
			CloseDialog(_goGraduate);
		}
		
		private void _goGraduate()
		{
			// Runs as CloseDialog's completion from OnGraduateButton and fades through black to
			// graduation selection.
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.GirlsGraduationSelect, Color.black,true);
		}
		
		public void OnLessonButton()
		{
			// SEの再生
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			// ダイアログを閉じてレッスン選択画面へ遷移
			CloseDialog(_goLesson);
		}
		
		private void _goLesson()
		{
			// Runs as CloseDialog's completion from OnLessonButton and fades through black to
			// lesson base selection.
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.GirlsLessonBaseSelect, Color.black,true);
		}
	}
}
