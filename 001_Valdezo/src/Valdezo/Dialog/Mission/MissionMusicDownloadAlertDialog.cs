/*
 * Dialog with two buttons: OK plays the confirm sound and fades to the title top display, and
 * cancel plays the cancel sound and closes the dialog. The Android hardware back key is routed
 * through a virtual hook that runs the cancel path unless a subclass overrides it.
 */
namespace Valdezo.Dialog.Mission
{
	using UnityEngine;
	using Valdezo.Scene;
	
	/// <summary>ミッション曲ダウンロードダイアログ</summary>
	public class MissionMusicDownloadAlertDialog : BaseDialog
	{
		public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Mission/MissionMusicDownloadAlertDialog";
		
		public void SetUp()
		{
		}
		
		
		/// <summary>OKボタン</summary>
		public void OnClickTitleBack()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TitleTop, Color.black);
		}


        /// <summary>キャンセルボタン</summary>
        public void OnCancelButton()
        {
            // The cancel sound plays before the dialog is closed.
            MainSoundManager.Instance_.PlaySE(SeConst.Cancel);
            CloseDialog();
        }

		
		/// <summary>Android:バックボタン押下処理</summary>
		public virtual void TouchBackButtonOnHardForDerived()
		{
            OnCancelButton();
		}
		
		#region 継承メソッド
		/// <summary>
		/// Android:バックボタン押下処理
		/// </summary>
		public override void TouchBackButtonOnHard()
		{
			// Goes through the virtual hook so a derived dialog can change back-key handling
			// without overriding this base method again.
			TouchBackButtonOnHardForDerived();
		}
		#endregion
	}
}
