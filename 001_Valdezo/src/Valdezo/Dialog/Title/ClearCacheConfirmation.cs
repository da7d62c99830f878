/*
 * Cache-clear confirmation dialog. No and the hardware back button close it. Yes logs the choice,
 * shows the spinner and starts AssetDeleteTask, which stops all sound, deletes assets and finally
 * calls ValdezoPlugin.Restart. isAssetDeleting is set on Yes and never cleared, so once deletion
 * starts the back button no longer closes the dialog.
 */
using System.Collections;
using UnityEngine;
using Valdezo.Common;
using Valdezo.Utility;

namespace Valdezo.Dialog.Title
{
    /// <summary>
    /// キャッシュクリア確認ダイアログ.
    /// </summary>
    public class ClearCacheConfirmation : BaseDialog
    {
        /// <summary>アセット削除中スピナーパネル.</summary>
        [SerializeField]
        private UIPanel spinnerPanel;

        /// <summary>アセット削除中フラグ.</summary>
        private bool isAssetDeleting = false;

        /// <summary>アセットバンドルのパス.</summary>
        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Title/ClearCacheConfirmation";

        /// <summary>
        /// 起動メソッド.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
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
            // GA記録.
            var hashtable           = new Hashtable();
            // clear_type 0 marks the title-screen choice; ClearUserDataConfirmation logs the same
            // "cache_clear" event with 1.
            hashtable["clear_type"] = 0; // タイトル画面での選択.
            LogManager logManager   = Singleton<LogManager>.Instance;
            logManager.SetLog("cache_clear", hashtable);

            Dbg.Info("clear cache.");

            // 決定音.
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            // Set before the coroutine starts, so the back button is blocked for the whole
            // deletion.
            isAssetDeleting = true;
            spinnerPanel.cachedGameObject.SetActive(true);

            // アセット削除待つ.
            StartCoroutine(AssetDeleteTask(() =>
            {
                // アセット削除が終わったら
                Plugins.ValdezoPlugin.Restart();
            }));
        }

        /// <summary>
        /// ハードの戻るボタンが押された.
        /// </summary>
        public override void TouchBackButtonOnHard()
        {
            // Ignored unless the dialog is in the Show state and no deletion is running.
            if( State_ == DialogState.Show && isAssetDeleting == false )
            {
                // 何もせず、閉じる.
                CloseDialog(null, null, true);
            }
        }

        /// <summary>
        /// アセット削除タスク.
        /// </summary>
        /// <returns>コルーチンを返す.</returns>
        private IEnumerator AssetDeleteTask(System.Action endCallback)
        {
      		//　1秒静止
            yield return new WaitForSeconds(1.0f);

            // アセット削除前に曲再生終了.
            yield return StartCoroutine(MainSoundManager.Instance_.ClearSoundAll());

            // ４秒待機.
            yield return new WaitForSeconds(4f);

            // アセット削除.
            UserPreferenceUtility.AssetDelete();

      		//　1秒静止
            yield return new WaitForSeconds(1.0f);

            // The fixed waits add up to six seconds plus however long ClearSoundAll takes. Assets
            // are deleted only after that sound coroutine has finished, and the callback runs
            // last.
            if( endCallback != null )
            {
                endCallback();
            }
        }
    }
}
