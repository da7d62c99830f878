/*
 * Shows a popup for aggregation in progress, whose close button runs an action supplied by the
 * caller. SetCloseAction must be called before the button is pressed. Without it, OnClickClose
 * logs an error and the dialog stays open. The stored action is handed to CloseDialog.
 */
using Valdezo.Dialog;
using UnityEngine;

namespace Valdezo.Scene.EventScene
{
    /// <summary>
    /// 集計中ポップアップ
    /// </summary>
    public class EventAggregatePopup : BaseDialog
    {
        /// <summary>
        /// 閉じる時処理
        /// </summary>
        private System.Action closeAction;

        /// <summary>
        /// 閉じるアクションをセット
        /// </summary>
        /// <param name="complete">Complete.</param>
        public void SetCloseAction(System.Action complete)
        {
            closeAction = complete;
        }

        /// <summary>
        /// 閉じるへのイベントをセット
        /// </summary>
        public void OnClickClose()
        {
            if (closeAction == null)
            {
                Debug.Log.Error("Not been set 'closeAction' !!");
                return;
            }

            CloseDialog(closeAction, null, true);
        }
    }
}
