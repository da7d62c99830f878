/*
 * Shows one message in a costume warning dialog. SetUp(string) sets the label text, and closing
 * plays the close sound and closes with the inherited OnCloseEndAction. In the editor, OnValidate
 * logs when the message label is unset, but it skips the check during play and for inactive
 * components.
 */
using UnityEngine;
using Valdezo.Debug;

namespace Valdezo.Dialog.Costume
{
    public class CostumeSimpleWarningDialog : CostumeDialogBase
    {
		public static readonly string PREFAB_PATH = DIALOG_PREFAB_BASE_FOLDER_PATH + "Costume/CostumeSimpleWarningDialog";

        [SerializeField]
        private UILabel messageLabel_;

		#region editor

		private bool Valid()
		{
			if (messageLabel_ == null)
			{
				Log.WithStack("messageLabel_ have not been set");
				return false;
			}

			return true;
		}
		/// <summary>
		/// バリデートはゲーム中も勝手に走ってしまう。その対応
		/// </summary>
		private void OnValidate()
		{
			if(Application.isPlaying)
			{
				return;
			}

			if( NGUITools.GetActive(this) )
			{
				Valid();
			}
		}
		#endregion
		
		public override void SetUp()
		{
		}
		public override void OnClickClose()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
			CloseDialog(OnCloseEndAction);
		}
		public void SetUp(string message)
		{
			messageLabel_.text = message;
		}
    }
}
