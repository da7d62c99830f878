/*
 * First step of the device-data reset. The Yes button starts disabled and is enabled only while
 * the checkbox flag is on; OnClickCheackConfirmation toggles the flag together with the check
 * mark. Yes logs the choice and passes OpenNextDialog to CloseDialog, and OpenNextDialog opens
 * ClearUserDataRealySure. No closes without further action.
 */
using UnityEngine;

namespace Valdezo.Dialog.Title.ClearUserData
{
    /// <summary>
    /// ユーザーデータク削除確認ダイアログ.
    /// </summary>
    public class ClearUserDataConfirmation : BaseDialog
    {
        /// <summary>選択チェックマークオブジェクト.</summary>
        [SerializeField]
        private GameObject cheackMarkObject_;

        /// <summary>Yesボタン.</summary>
        [SerializeField]
        private UIButton confirmationYesButton_;

        /// <summary>YESボタンが有効か.</summary>
        [SerializeField]
        private bool isDeleteUserDataConfirmation_;

        /// <summary>ボタンのデフォルト色.</summary>
        private Color defaultNormalColor_ = Color.white;

        /// <summary>アセットバンドルのパス.</summary>
        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Title/UserDataResetConfirmation_1";

        /// <summary>
        /// 起動メソッド.
        /// </summary>
        protected override void OnStart()
        {
            // The button's normal colour is saved before defaultColor is overwritten with the
            // disabled colour. In the reverse order the enabled look could not be restored when
            // the box is checked.
            base.OnStart();

            // Yesボタンのデフォルト色を保存.
            defaultNormalColor_ = confirmationYesButton_.defaultColor;
            // YESボタンを初期状態で無効にする.
            confirmationYesButton_.SetState(UIButtonColor.State.Disabled, true);
            // YESボタンのデフォルト色を無効状態にしておく
            confirmationYesButton_.defaultColor = confirmationYesButton_.disabledColor;
        }

        /// <summary>
        /// いいえボタン決定時コール.
        /// </summary>
        public void OnClickNo()
        {
            CloseDialog(null, null, true);
        }

        /// <summary>
        /// はいボタン決定時コール.
        /// </summary>
        public void OnClickYes()
        {
            // Yes does nothing unless the checkbox flag is on, whatever the button currently looks
            // like.
            if( isDeleteUserDataConfirmation_ != true )
            {
                // 確認ボックスチェックされていない.
                return;
            }

            // GA記録.
            var hashtable = new System.Collections.Hashtable();
            // clear_type 1 distinguishes this step from the title-screen cache clear, which logs 0
            // under the same event name.
            hashtable[ "clear_type" ] = 1; // 初期化確認での選択.
            LogManager logManager = Singleton<LogManager>.Instance;
            logManager.SetLog("cache_clear", hashtable);

            // 決定音.
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            // 次のダイアローグを表示する.
            CloseDialog(null, OpenNextDialog, true);
        }

        /// <summary>
        /// 確認ボックスが押された時.
        /// </summary>
        public void OnClickCheackConfirmation()
        {
            // 選択音.
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            // フラグを逆転させておく.
            isDeleteUserDataConfirmation_ = !isDeleteUserDataConfirmation_;

            // フラグがtrueならYesボタンを有効にする.
            if ( isDeleteUserDataConfirmation_ == true && confirmationYesButton_ != null )
            {
                // YESボタン有効化
                confirmationYesButton_.SetState(UIButtonColor.State.Normal, true);
                // YESボタンの色を有効状態に戻す.
                confirmationYesButton_.defaultColor = defaultNormalColor_;
            }
            // フラグをfalseならYesボタンを無効にする.
            else if ( isDeleteUserDataConfirmation_ == false && confirmationYesButton_ != null )
            {
                // YESボタン無効化
                confirmationYesButton_.SetState(UIButtonColor.State.Disabled, true);
                // YESボタンのデフォルト色を無効状態にしておく
                confirmationYesButton_.defaultColor = confirmationYesButton_.disabledColor;
            }

            // チェックマークの表示非表示を切り替え.
            if ( cheackMarkObject_ != null )
            {
                // The check mark mirrors the flag. The button and check-mark updates are each
                // skipped when their reference is not assigned.
                cheackMarkObject_.SetActive(isDeleteUserDataConfirmation_);
            }
        }

        /// <summary>
        /// 次のダイアログを開く.
        /// </summary>
        private void OpenNextDialog()
        {
            // 何重にも確認ダイアログを開かないように、ここでもボタンを無効化しておく.
            confirmationYesButton_.SetState(UIButtonColor.State.Disabled, true);

            // ユーザーデータ真の削除確認ダイアログを表示する.
            var popupDialog = DialogsManager
                    .CreateDialog<ClearUserDataRealySure>(ClearUserDataRealySure.PREFAB_PATH);
            // The second confirmation is a separate dialog created from its own prefab path; this
            // method returns right after opening it.
            popupDialog.OpenDialog();
        }
    }
}
