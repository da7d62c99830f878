/*
 * Creates at most one menu dialog at a time. OpenMenuDialog raises the MenuDialog modal and starts
 * a coroutine that loads the HomeDialog prefab, instantiates it under the current scene's panel
 * and starts its display. On completion the coroutine field is cleared, the modal is lowered and
 * the caller's callback runs. The stored instance blocks further opens until ClearInstance sets it
 * to null. CloseMenuDialog asks the instance to delete its display and then its main manager.
 */
using System;
using System.Collections;
using Valdezo.Scene.HomeDialog;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.CommonUI
{
    /// <summary>
    /// メニューダイアログの呼び出しを担当するクラス.
    /// </summary>
    public class MenuDialogController : MonoBehaviour
    {
        #region Private Field
        /// <summary>
        /// メニューのダイアログインスタンス.
        /// </summary>
        private HomeDialogManager menuDialogInstance_;

        /// <summary>
        /// /// ダイアログの生成処理のコルーチン状態保存用.
        /// </summary>
        private IEnumerator createDialogCoroutine_;
        #endregion

        #region Properties
        
        /// <summary>
        /// メニュー用Dialogのインスタンスを返す.
        /// </summary>
        public HomeDialogManager MenuDialog_ { get { return menuDialogInstance_; } }
        #endregion

        #region Method

        /// <summary>
        /// メニューダイアログを開く.
        /// </summary>
        /// <param name="target">開くダイアログ種別</param>
        /// <param name="action">ダイアログの特殊処理</param>
        /// <param name="createComplete">ダイアログ作成後のコールバック</param>
        /// <param name="actionTypeArray">ダイアログの特殊処理挿入先</param>
        public void OpenMenuDialog(
            HomeDialogDisplay target,
            Action action,
            Action createComplete = null,
            params SpesialProcessInTargetDisplay[] actionTypeArray)
        {
            // A live instance or a creation still in progress makes the call a no-op: no modal is
            // raised and createComplete is never run.
            if (menuDialogInstance_ != null || createDialogCoroutine_ != null)
            {
                return;
            }

            //モーダル表示
            CommonUIManager.Instance_.DialogsManager_.Modal_.SetActive(
                DialogsModalController.ModalType.MenuDialog,
                true);

            // The coroutine is stored before StartCoroutine so the guard above and CloseMenuDialog
            // see creation in progress until the completion lambda clears it.
            createDialogCoroutine_ = CreateManuDialog(
                    target,
                    actionTypeArray,
                    action,
                    () =>
                    {
                        // The field is cleared before the caller's callback runs, so that callback
                        // may already call CloseMenuDialog.
                        createDialogCoroutine_ = null;

                        //モーダル解除
                        CommonUIManager.Instance_.DialogsManager_.Modal_.SetActive(
                            DialogsModalController.ModalType.MenuDialog,
                            false);

                        Utility.Utility.ExecuteAction(createComplete);
                    });
            StartCoroutine(createDialogCoroutine_);
        }

        /// <summary>
        /// メニューダイアログを閉じる.
        /// </summary>
        public void CloseMenuDialog()
        {
            if (menuDialogInstance_ == null)
            {
                return;
            }

            // Closing is ignored while creation is still running, because the instance may not
            // have finished LoadDisplay.
            if (createDialogCoroutine_ != null)
            {
                return;
            }

            if (!menuDialogInstance_.IsShow)
            {
                return;
            }

            menuDialogInstance_.DeleteDisplay(() =>
                {
                    // The field is checked again when the callback runs, since ClearInstance can
                    // set it to null in between.
                    if (menuDialogInstance_ == null)
                    {
                        return;
                    }

                    menuDialogInstance_.DeleteMainManager();
                });
        }

        /// <summary>
        /// 参照破棄.
        /// </summary>
        public void ClearInstance()
        {
            // Only the reference is dropped and the dialog object is not destroyed; OpenMenuDialog
            // refuses to open until this has run.
            menuDialogInstance_ = null;
        }

        /// <summary>
        /// ダイアログを生成するメソッド.
        /// </summary>
        /// <param name="target">作成するダイアログの種類</param>
        /// <param name="actionTypeArray">ダイアログの特殊処理挿入先</param>
        /// <param name="action">ダイアログの特殊処理</param>
        /// <param name="createComplete">ダイアログ作成後のコールバック</param>
        /// <returns>IEnumerator</returns>
        private IEnumerator CreateManuDialog(
            HomeDialogDisplay target,
            SpesialProcessInTargetDisplay[] actionTypeArray,
            Action action,
            Action createComplete)
        {
            // Loads the dialog prefab asynchronously from the Resources path.
            var loadResouce = Resources.LoadAsync("Prefab/HomeDialog/Base/HomeDialog");
            if (!loadResouce.isDone)
            {
                yield return null;
            }

            // Prefab取得
            var menuDialogObj = Instantiate(loadResouce.asset, Vector3.zero, Quaternion.identity) as GameObject;
            // Assigning transform.parent keeps the world transform, so local scale is reset to one
            // on the next line to match the new parent.
            menuDialogObj.transform.parent = GameManager.Instance_.CurrentSceneManagerRef_.CachedPanel_.cachedTransform;
            menuDialogObj.transform.localScale = Vector3.one;

            // ダイアログの初期化処理を開始.
            menuDialogInstance_ = menuDialogObj.GetComponent<HomeDialogManager>();
            // The instance is stored before createComplete runs, so once creation ends the guard
            // in OpenMenuDialog sees an existing dialog.
            menuDialogInstance_.LoadDisplay(target, action, actionTypeArray);

            // createComplete here is always the lambda built in OpenMenuDialog.
            createComplete();
        }
        #endregion
    }
}
