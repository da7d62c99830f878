/*
 * Acceptable-use dialog. The apply button records agreement on first acceptance and then closes
 * with closeAction_. The policy button opens the rule page in a web-view dialog.
 */
using UnityEngine;

namespace Valdezo.Dialog.Policy
{
    /// <summary>
    /// ゲームプレイに際して守ってもらう対応策を示したダイアログ.
    /// </summary>
    public class acceptableUsePolicyForPrePopUp : BaseDialog
    {
        [SerializeField]
        private SimpleWebViewDialog simpleWebViewDialog_;

        [SerializeField]
        private UIPanel dialogYard_;

        /// <summary>
        /// 最低限のお約束ダイアログを閉じた後の切り替え先設定
        /// </summary>
        public System.Action closeAction_;

        /// <summary>
        /// 決定ボタン処理.
        /// </summary>
        public void pressedApplyButton()
        {
            // Runs only on first agreement. The tutorial state is reset to TutorialInit and
            // AgreementFlag is set before Save, so both are persisted together, and the tutorial
            // log is sent after saving. Later presses go straight to closing.
            if(!Valdezo.Data.DataManager.UserPreference.AgreementFlag)
            {
                // チュートリアルの状態を初期状態に設定する
                Valdezo.Data.DataManager.UserPreference.TutorialState = TutorialData.tutorialStatusType.TutorialInit;


                // この規約に同意したことの記録を残す
                Valdezo.Data.DataManager.UserPreference.AgreementFlag = true;


                // ユーザーデータの変更分を保存
                Utility.UserPreferenceUtility.Save(Valdezo.Data.DataManager.UserPreference);

                // チュートリアルログを送信する
                Singleton<LogManager>.Instance.SendTutorialLog();
            }

            // すでに同意した場合は、設定を上書きする必要はない

                // ダイアログを閉じる
                CloseDialog(closeAction_, null, false);

        }
    
        /// <summary>
        /// 規約ボタン押下時処理.
        /// </summary>
        public void pressedPolicyButton()
        {
            // The web view is parented to the panel on this dialog's parent transform. The page it
            // opens is UserPreference.Webview with "/rule.html" appended.
            dialogYard_  = transform.parent.GetComponent<UIPanel>();
            simpleWebViewDialog_ = DialogsManager.CreateDialog<SimpleWebViewDialog>(
                    "Prefab/Dialog/Dialogs/SimpleWebViewDialog",
                    dialogYard_.cachedGameObject);
            simpleWebViewDialog_.OpenDialog(Valdezo.Data.DataManager.UserPreference.Webview + "/rule.html");
        }
    }
}
