/*
 * Confirmation popup closed by its button or the hardware back key. Closing hands the
 * healing-complete callback to CloseDialog and directly afterwards runs the music-select enable
 * callback.
 */
using UnityEngine;
using System;

namespace Valdezo.Dialog.MusicPlay
{
	[DisallowMultipleComponent]
	public class MusicPlayHealAfterPopup:BaseDialog
	{
		//--------------------------------------------
		// メンバー変数
		//--------------------------------------------
		//TextLabel7
		[SerializeField]
		private GameObject TextLabel7 = null;
		//OKButtonLabel
		[SerializeField]
		private GameObject OKButtonLabel = null;
			
		private Action healingCompleteAction_;
		private Action musicSelectUiButtonEnabaleAction_;
		
		//--------------------------------------------
		// コンストラクタ
		//--------------------------------------------
		public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/MusicPlay/MusicPlayHealAfterPopup";
		//--------------------------------------------
		// その他
		//--------------------------------------------
		//初期化
		protected override void OnAwake()
		{
			// テキスト取得
			TextLabel7.GetComponent<UILabel>().text = Localization.Get("Popup_MusicPlay_Mess7");
			OKButtonLabel.GetComponent<UILabel>().text = Localization.Get("Popup_MusicPlay_Mess18");
			// Only the healing callback is cleared here, so SetHealingComplete must be called
			// after the dialog wakes or its value is lost.
			healingCompleteAction_ = null;
		}

		//回復し終えた時のアクションセット
		public void SetHealingComplete(Action healingCompleteAction)
		{
			healingCompleteAction_ = healingCompleteAction;
		}

		public void SetMusicSelectUIButtonEnableAction(Action musicSelectUiButtonEnabaleAction)
		{
			musicSelectUiButtonEnabaleAction_ = musicSelectUiButtonEnabaleAction;
		}
		
		public void OnCloseButton()
		{
			// ダイアログを閉じて実行
			CloseDialog(healingCompleteAction_, null, true);
			// Runs right after the close request rather than inside its completion, so it does not
			// wait for the close to finish.
			Valdezo.Utility.Utility.ExecuteAction(musicSelectUiButtonEnabaleAction_, false);
		}
		

		public override void TouchBackButtonOnHard()
		{
			// Routes the hardware back key through the same close path, so neither callback is
			// skipped.
			OnCloseButton();
		}
	}
}
