/*
 * Second data-transfer notice. setPopupNotice fills the message label, and the apply button or the
 * hardware back button closes the dialog with the action set by SetCloseAction.
 */
using UnityEngine;

namespace Valdezo.Dialog.dataTransferPopUp
{
    /// <summary>
    /// 引き継ぎ２次確認ダイアログ.
    /// </summary>
    public class dataTransfer2ndPopUp : BaseDialog
    {
        [SerializeField]
        /// <summary>ダイアログの本体</summary>
        private UIPanel dialogYard_;

        [SerializeField]
        /// <summary>成否の問いかけ文</summary>
        private UILabel popupNotice_;


        /// <summary>
        /// ダイアログを閉じた後の、ゲームへの影響をスクリプトでセット
        /// </summary>
        private System.Action onCloseAction_;

        /// <summary>
        /// ダイアログを閉じた後の、ゲームへの影響をセット
        /// </summary>
        public void SetCloseAction(System.Action onClose)
        {
            // Replaces any earlier action; if this is never called, closing passes null.
            onCloseAction_  = onClose;
        }
        /// <summary>
        /// LabelにStringをセット
        /// </summary>
        public void setPopupNotice(string _string)
        {
            // Null or empty text clears the label rather than leaving the previous message.
            if(!string.IsNullOrEmpty(_string))
            {
                popupNotice_.text = _string;
            }
            // nullまたは空文字なら、文字は表示されない
            else
            {
                popupNotice_.text = string.Empty;
            }
        }

        /// <summary>
        /// 決定ボタン押下時処理.
        /// </summary>
        public void pressedApplyButton()
        {
            // ダイアログを閉じた後にセットされた処理を実行.
            CloseDialog(onCloseAction_, null, false);
        }

        /// <summary>
        /// ハードの戻るボタンが押された.
        /// </summary>
        public override void TouchBackButtonOnHard()
        {
            // Back behaves exactly like apply, so the close action runs either way.
            pressedApplyButton();
        }
    }
}
