/*
 * Final device-data reset confirmation, using the same checkbox gating as
 * ClearUserDataConfirmation: Yes stays disabled until OnClickCheackConfirmation turns the flag on.
 * A confirmed Yes shows the spinner and runs UserDataDeleteTask, which stops all sound and then
 * clears the static selected-music state. It next deletes the stored user preference, loads a
 * fresh UserPreference and calls ValdezoPlugin.Restart. Once deletion begins, isUserDataDeleting
 * stays true and the hardware back button is ignored.
 */
using System.Collections;
using UnityEngine;
using Valdezo.Common;
using Valdezo.Utility;

namespace Valdezo.Dialog.Title.ClearUserData
{
    /// <summary>
    /// ユーザーデータ真の削除確認ダイアログ.
    /// </summary>
    public class ClearUserDataRealySure : BaseDialog
    {
        /// <summary>アセット削除中スピナーパネル.</summary>
        [SerializeField]
        private UIPanel spinnerPanel;

        /// <summary>選択チェックマークオブジェクト.</summary>
        [SerializeField]
        private GameObject cheackMarkObject_;

        /// <summary>Yesボタン.</summary>
        [SerializeField]
        private UIButton confirmationYesButton_;

        /// <summary>YESボタンが有効か.</summary>
        [SerializeField]
        private bool isDeleteUserDataConfirmation_;

        /// <summary>ユーザー情報削除フラグ</summary>
        private bool isUserDataDeleting = false;

        /// <summary>ボタンのデフォルト色.</summary>
        private Color defaultNormalColor_ = Color.white;

        /// <summary>アセットバンドルのパス.</summary>
        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Title/UserDataResetConfirmation_2";

        /// <summary>
        /// ハードの戻るボタンが押された.
        /// </summary>
        public override void TouchBackButtonOnHard()
        {
            // Closes only while the dialog is shown and before deletion has started.
            if( State_ == DialogState.Show && isUserDataDeleting == false )
            {
                // 何もせず、閉じる.
                CloseDialog(null, null, true);
            }
        }

        /// <summary>
        /// 起動メソッド.
        /// </summary>
        protected override void OnStart()
        {
            // As in the first confirmation, the normal colour is saved before the disabled colour
            // replaces it, and the spinner starts hidden.
            base.OnStart();

            // Yesボタンのデフォルト色を保存.
            defaultNormalColor_ = confirmationYesButton_.defaultColor;
            // YESボタンを初期状態で無効にする.
            confirmationYesButton_.SetState(UIButtonColor.State.Disabled, true);
            // YESボタンのデフォルト色を無効状態にしておく
            confirmationYesButton_.defaultColor = confirmationYesButton_.disabledColor;

            spinnerPanel.cachedGameObject.SetActive(false);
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
            // An unchecked box makes Yes a no-op. Unlike the first step, no analytics log is
            // written here.
            if( isDeleteUserDataConfirmation_ != true )
            {
                // 確認ボックスチェックされていない.
                return;
            }

            // 決定音.
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            // Set before the coroutine starts, so the back button cannot close the dialog
            // mid-deletion.
            isUserDataDeleting = true;
            spinnerPanel.cachedGameObject.SetActive(true);

            // アセット削除待つ.
            StartCoroutine(UserDataDeleteTask(() =>
            {
                // アセット削除が終わったら
                Plugins.ValdezoPlugin.Restart();
            }));           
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
                // Check-mark visibility follows the flag; unassigned references are skipped.
                cheackMarkObject_.SetActive(isDeleteUserDataConfirmation_);
            }
        }

        /// <summary>
        /// ユーザー情報削除タスク.
        /// </summary>
        /// <returns>コルーチンを返す.</returns>
        private IEnumerator UserDataDeleteTask(System.Action endCallback)
        {
      		//　1秒静止
            yield return new WaitForSeconds(1.0f);

            // アセット削除前に曲再生終了.
            yield return StartCoroutine(MainSoundManager.Instance_.ClearSoundAll());

            // 4秒静止
            yield return new WaitForSeconds(4f);

            // ユーザー情報削除.
            DeleteUserPreference();

      		//　1秒静止
            yield return new WaitForSeconds(1.0f);

            // After six seconds of fixed waits plus ClearSoundAll, the preference has been deleted
            // only once sound has fully stopped, and the callback then restarts.
            if( endCallback != null )
            {
                endCallback();
            }
        }

        /// <summary>
        /// ユーザー情報削除.
        /// </summary>
        private void DeleteUserPreference()
        {
            // Static selection state is reset first and the stored preference is removed next.
            // DataManager.UserPreference is then replaced with what
            // UserPreferenceUtility.Load(null) returns, so the in-memory object is not the
            // pre-deletion one.
            InitializeStaticValue();

            UserPreferenceUtility.ResetMarathonUserPreferenceDelete();
            Valdezo.Data.DataManager.UserPreference = UserPreferenceUtility.Load(null);
        }

        /// <summary>
        /// 静的な値の初期化を行う.
        /// </summary>
        private void InitializeStaticValue()
        {
            // Passes fixed arguments to MusicSelectScene.SetSelectedMusic to reset the
            // selected-music value.
            Valdezo.Scene.MusicSelect.MusicSelectScene.SetSelectedMusic(1 ,0 , Utility.PlayType.None, false);
        }

    }
}
