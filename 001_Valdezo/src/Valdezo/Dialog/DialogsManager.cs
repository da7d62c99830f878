/*
 * Keeps the list of registered dialogs and does three jobs with it: creating dialogs from
 * Resources prefabs, computing panel depths so a dialog sits above the others, and deciding
 * whether the shared modal background is shown. Instance is set in Awake, but the static
 * CreateDialog overloads go through CommonUIManager.Instance_.DialogsManager_. Creating a dialog
 * sets isCreatingDialog_ and refreshes the modal so it shows during creation, and every exit path
 * clears the flag and refreshes again. Entries are added through RegisterDialogManager and removed
 * by RemovedElementDialogList. Destroyed entries are pruned during depth and modal queries.
 */
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using System;
using System.Collections.Generic;
using UnityEngine;

using Object = UnityEngine.Object;

namespace Valdezo.Dialog
{
    [RequireComponent(typeof(UIPanel))]
    public class DialogsManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy; the static CreateDialog overloads do not use this
        /// field.
        /// </summary>
        public static DialogsManager Instance;

        /// <summary>
        /// The lowest depth GetDialogPanelDepthThanTop returns, even when no other dialog is
        /// registered.
        /// </summary>
        [SerializeField]
        private int dialogPanelMinimumDepth_ = 30;

        /// <summary>
        /// Can hold destroyed dialogs: Unity's overloaded == makes them compare equal to null,
        /// which the null checks and RemoveAll calls rely on to skip and prune them.
        /// </summary>
        List<BaseDialog> dialogList_ = new List<BaseDialog>();

        [SerializeField]
        DialogsModalController modal_;

        /// <summary>
        /// While true, SetupModalLayer keeps the modal background shown regardless of the dialogs'
        /// states.
        /// </summary>
        private bool isCreatingDialog_ = false;
        /// <summary>
        /// Set by DialogBase.OpenDialog before it forces the modal on; while true, SetupModalLayer
        /// also keeps the modal shown.
        /// </summary>
        internal bool isOpeningDialog_ = false;

        #region Getter/ Setter

        public int DialogPanelMinimumDepth_
        {
            get { return dialogPanelMinimumDepth_; }
            set { dialogPanelMinimumDepth_ = value; }
        }
        
        /// <summary>
        /// ダイアログ専用背景
        /// </summary>
        public DialogsModalController Modal_
        {
            get { return modal_; }
        }

        /// <summary>
        /// 開いているダイアログの数を取得
        /// </summary>
        public int DialogListCount_
        {
            get { return dialogList_.Count; }
        }

        #endregion

        #region MonoBehaviour

        private void Awake()
        {
            /// ダイアログは1層目は背景、その他がダイアログとして動作する仕組みのため、
            /// 事前に背景を非表示にしておく
            modal_.SetActive(DialogsModalController.ModalType.Dialogs, false);

            Instance = this;
        }

        private void OnDestroy()
        {
            Instance = null;
        }

        #endregion

        #region Create Dialog

        /// <summary>
        /// ダイアログシステムにダイアログを登録する
        /// 登録しないと、ダイアログシステム周りがうまく機能しない
        /// </summary>
        /// <param name="dialog"></param>
        public void RegisterDialogManager(BaseDialog dialog)
        {
            // Duplicates are not checked, so registering a dialog twice adds two entries;
            // RemovedElementDialogList removes all of them.
            dialogList_.Add(dialog);
        }

        /// <summary>
        /// Each failure path clears isCreatingDialog_ and calls SetupModalLayer before returning
        /// null, so the modal forced on at the start does not stay up after a failed creation.
        /// </summary>
        T createDialog<T>(string path, GameObject parent, DialogAnimationParam? animationParam) where T : BaseDialog
        {
            // フラグを立てて操作できなくする
            isCreatingDialog_ = true;
            SetupModalLayer();

            // A null parent falls back to the current scene manager's panel object; if there is no
            // scene manager, creation stops here.
            if (parent == null)
            {
                if (GameManager.Instance_.CurrentSceneManagerRef_ == null)
                {
                    //GameManagerのCurrentSceneManagerRef_がnullの場合は処理を終了する
                    isCreatingDialog_ = false;
                    SetupModalLayer();
                    Valdezo.Debug.Log.Error("警告：親のGameObjectが見つかりません。もしくはGameManager.Instance_.CurrentSceneManagerRef_が見つかりません。");
                    return null;
                }
                else
                {
                    parent = GameManager.Instance_.CurrentSceneManagerRef_.CachedPanel_.cachedGameObject;
                }
            }
            // ダイアログのプレハブ取り出し
            var dialogPrefab = Resources.Load(path);
            if (dialogPrefab == null)
            {
                Valdezo.Debug.Log.Error("ResourceLoad Error : 指定した場所のリソースが見つからないか、ファイルが破損しています。(path: " + path + ")");
                isCreatingDialog_ = false;
                SetupModalLayer();
                return null;
            }

            // ダイアログのプレハブを生成
            var dialogObject = Object.Instantiate(dialogPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            if (dialogObject == null)
            {
                Valdezo.Debug.Log.Error("警告 : ダイアログが作成できません。path = " + path);
                isCreatingDialog_ = false;
                SetupModalLayer();
                return null;
            }
            // The suffix is the count of registered dialogs: with two entries the object becomes
            // its prefab name plus (Clone)-2, since Instantiate already appends (Clone).
            dialogObject.name += "-" + DialogListCount_;

            // ダイアログのコンポーネントを取得
            var dialog = dialogObject.GetComponent<T>();
            if (dialog == null)
            {
                Valdezo.Debug.Log.Error("警告 : コンポーネントが取得できません。path = " + path);
                isCreatingDialog_ = false;
                SetupModalLayer();
                return null;
            }

            dialog.ClosedAutoDestroyFlg_ = true;
            
            // The nullable parameter picks the Initialize overload, and the one-argument
            // Initialize runs when no animation parameters were given.
            if (animationParam.HasValue)
            {
                dialog.Initialize(parent, (DialogAnimationParam)animationParam);
            }
            else
            {
                dialog.Initialize(parent);
            }

            // Clearing the flag before SetupModalLayer lets the modal fall back to the top
            // dialog's state.
            isCreatingDialog_ = false;
            SetupModalLayer();

            return dialog;
        }

        /// <summary>
        /// ダイアログの生成
        /// </summary>
        /// <param name="dialogPath">ダイアログプレハブのパス</param>
        public static T CreateDialog<T>(string dialogPath) where T : BaseDialog
        {
            // All four overloads forward to the CommonUIManager's instance, passing null for
            // whichever of parent and animation parameters they omit.
            return CommonUIManager.Instance_.DialogsManager_.createDialog<T>(dialogPath, null, null);
        }

        /// <summary>
        /// ダイアログの生成
        /// </summary>
        /// <param name="dialogPath">ダイアログプレハブのパス</param>
        /// <param name="animationParam">ダイアログのアニメーションのパラメータ</param>
        public static T CreateDialog<T>(string dialogPath, DialogAnimationParam animationParam) where T : BaseDialog
        {
            return CommonUIManager.Instance_.DialogsManager_.createDialog<T>(dialogPath, null, animationParam);
        }

        /// <summary>
        /// ダイアログの生成
        /// </summary>
        /// <param name="dialogPath">ダイアログプレハブのパス</param>
        /// <param name="parent">親Object</param>
        public static T CreateDialog<T>(string dialogPath, GameObject parent) where T : BaseDialog
        {
            return CommonUIManager.Instance_.DialogsManager_.createDialog<T>(dialogPath, parent, null);
        }

        /// <summary>
        /// ダイアログの生成
        /// </summary>
        /// <param name="dialogPath">ダイアログプレハブのパス</param>
        /// <param name="parent">親Object</param>
        /// <param name="animationParam">ダイアログのアニメーションのパラメータ</param>
        public static T CreateDialog<T>(string dialogPath, GameObject parent, DialogAnimationParam animationParam) where T : BaseDialog
        {
            return CommonUIManager.Instance_.DialogsManager_.createDialog<T>(dialogPath, parent, animationParam);
        }

        #endregion

        #region Dialog Layer (Depth)

        /// <summary>
        /// Returns one above the highest top depth among the other registered dialogs that are not
        /// Ending, but never less than dialogPanelMinimumDepth_. With a minimum of 30 and others at
        /// 32 and 40, 32 raises the result to 33 and 40 raises it to 41; a lone dialog at 20 leaves
        /// 30. The caller itself is skipped, so its own depth cannot push it higher.
        /// </summary>
        public int GetDialogPanelDepthThanTop(BaseDialog self)
        {
            int minimumZ = dialogPanelMinimumDepth_;

            foreach (var dialog in dialogList_)
            {
                if (dialog == null)
                {
                    continue;
                }
                
                if (dialog.State_ == DialogState.Ending)
                {
                    continue;
                }

                if (dialog == self)
                {
                    continue;
                }

                if (minimumZ <= dialog.GetPanelTopDepth())
                {
                    minimumZ = dialog.GetPanelTopDepth() + 1;
                }
            }

            // 破棄されているダイアログをリストから除外
            dialogList_.RemoveAll(s => s == null);

            return minimumZ;
        }

        public void ReplacePackDialogPanelDepthThanTop()
        { 
        }

        #endregion

        #region Modal

        /// <summary>
        /// Checks run in priority order. Creating or opening keeps the modal shown; otherwise it
        /// follows the highest-depth dialog, shown only while that dialog is BeingProcessed, and
        /// hidden when no dialog is left. isForcingFlag only turns the modal on first, so a later
        /// branch can still hide it in the same call.
        /// </summary>
        public void SetupModalLayer(bool isForcingFlag = false)
        {
            if (isForcingFlag)
            {
                modal_.SetActive(DialogsModalController.ModalType.Dialogs, true);
            }

            if (isCreatingDialog_)
            {
                modal_.SetActive(DialogsModalController.ModalType.Dialogs, true);
                return;
            }
            
            if (isOpeningDialog_)
            {
                modal_.SetActive(DialogsModalController.ModalType.Dialogs, true);
                return;
            }

            // Ending dialogs are included here, because GetMaxDepthDialog is called without
            // isActiveOnly.
            var dialog = GetMaxDepthDialog();
            if (dialog == null)
            {
                modal_.SetActive(DialogsModalController.ModalType.Dialogs, false);
            }
            else
            {
                if (dialog.State_ == DialogState.BeingProcessed)
                {
                    modal_.SetActive(DialogsModalController.ModalType.Dialogs, true);
                }
                else
                {
                    modal_.SetActive(DialogsModalController.ModalType.Dialogs, false);
                }
            }

            // 破棄されているダイアログをリストから除外
            dialogList_.RemoveAll(s => s == null);
        }

        /// <summary>
        /// Picks the dialog with the highest GetPanelTopDepth; on equal depths the earlier list
        /// entry wins because the comparison is strict. Returns null for an empty list, or when
        /// every entry is destroyed or, with isActiveOnly, Ending.
        /// </summary>
        public BaseDialog GetMaxDepthDialog(bool isActiveOnly = false)
        {
            BaseDialog topDialog = null;

            if (dialogList_ != null && dialogList_.Count > 0)
            {
                foreach (var dialog in dialogList_)
                {
                    if (dialog == null)
                    {
                        continue;
                    }

                    if (isActiveOnly == true)
                    {
                        if (dialog.State_ == DialogState.Ending)
                        {
                            continue;
                        }
                    }

                    if (topDialog == null)
                    {
                        topDialog = dialog;
                        continue;
                    }
                    else if (topDialog.GetPanelTopDepth() < dialog.GetPanelTopDepth())
                    {
                        topDialog = dialog;
                    }

                    var temp1 = dialog.GetPanelTopDepth();
                }
            }

            return topDialog;
        }

        /// <summary>
        /// Removes every entry equal to targetDialog, then asks Unity to unload assets that nothing
        /// references any more.
        /// </summary>
        public void RemovedElementDialogList(BaseDialog targetDialog)
        { 
            dialogList_.RemoveAll(s => s == targetDialog);
            Resources.UnloadUnusedAssets();
        }

        #endregion

        #region HardButton Methods

        /// <summary>
        /// True if any live entry is either still active itself or not yet Ending; only dialogs
        /// that are both Ending and inactive are ignored.
        /// </summary>
        public bool IsDialogActive
        {
            get
            {
                for(int i = 0, Length = dialogList_.Count; i < Length; i++)
                {
                    var dialog = dialogList_[i];
                    if (dialog == null)
                        continue;
                    if (dialog.gameObject.activeSelf || dialog.State_ != DialogState.Ending)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Androidのバックボタンが押された時の挙動
        /// </summary>
        public bool TouchBackButtonOnHard()
        {
            // Ending dialogs are skipped, so a dialog in the middle of closing does not take the
            // press.
            var topDialog = GetMaxDepthDialog(true);
            if (topDialog != null)
            {
                if (topDialog.State_ != DialogState.BeingProcessed)
                {
                    topDialog.TouchBackButtonOnHard();
                }
                // Returns true even when the top dialog is BeingProcessed and the press is
                // ignored, so the caller treats the press as handled while a dialog is up.
                return true;
            }

            return false;
        }

        #endregion
    }
}
