using UnityEngine;

namespace Valdezo.Dialog.dataTransferPopUp
{
    /// <summary>
    /// 引き継ぎ１次確認ダイアログ.
    /// </summary>
    public class dataTransfer1stPopUp : BaseDialog
    {
        [SerializeField]
        /// <summary>ダイアログの本体</summary>
        private UIPanel dialogYard_;


        [SerializeField]
        /// <summary>決定ボタン</summary>
        private UIButton applyButton_;

        /// <summary>
        /// 決定ボタン処理.
        /// </summary>
        private System.Action onApplyAction_;
        /// <summary>
        /// 取消ボタン処理.
        /// </summary>
        private System.Action onCancelAction_;

        /// <summary>
        /// ボタン処理設定.
        /// </summary>
        public void SetAction(System.Action onApply, System.Action onCancel)
        {
            // Either action may be null; the cancel path tolerates that only insofar as
            // CloseDialog does.
            onApplyAction_  = onApply;
            onCancelAction_ = onCancel;
        }

        /// <summary>
        /// 決定ボタンのactive処理.
        /// </summary>
        /// <param name="enable">true: 有効、false: 無効.</param>
        public void SetApplyButtonEnable(bool enable)
        {
            // Lets the caller block confirmation until its own condition is met.
            applyButton_.isEnabled = enable;
        }


        /// <summary>
        /// 決定ボタン押下時処理.
        /// </summary>
        public void pressedApplyButton()
        {
            // 次の処理はセットされたものを提示する.
            if (onApplyAction_ != null) onApplyAction_();
        }

        /// <summary>
        /// 取消ボタン押下時処理.
        /// </summary>
        public void pressedRejectButton()
        {
            // このダイアログを消すだけで終了.
            CloseDialog(onCancelAction_, null, false);
        }

        /// <summary>
        /// ハードの戻るボタンが押された.
        /// </summary>
        public override void TouchBackButtonOnHard()
        {
            // このダイアログを消すだけで終了.
            pressedRejectButton();
        }
    }
}
