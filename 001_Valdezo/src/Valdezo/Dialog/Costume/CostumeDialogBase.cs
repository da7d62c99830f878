/*
 * Base for costume dialogs: it holds the prefab folder path and two caller callbacks, and gives
 * close and cancel buttons default behaviour with different sounds. OnClickClose closes with
 * OnCloseEndAction and OnCancelButton closes with OnCancelAction. The hardware back button always
 * goes through TouchBackButtonOnHardForDerived, which cancels unless a derived dialog overrides
 * it. Derived dialogs must implement the parameterless SetUp.
 */
using System;
using Valdezo.Common;
using Valdezo.Scene;
using Valdezo.Utility;
using UnityEngine;
using Object = UnityEngine.Object;
using Valdezo.Scene.Costume;

namespace Valdezo.Dialog.Costume
{
    public abstract class CostumeDialogBase : BaseDialog
    {
        // ダイアログ用プレハブの参照BASEパス
        protected static readonly string DIALOG_PREFAB_BASE_FOLDER_PATH = "Prefab/Dialog/Dialogs/";

        /// <summary>
        /// Passed as the close-complete action by OnClickClose; either callback may be left null by
        /// the caller.
        /// </summary>
        public Action OnCloseEndAction;
        public Action OnCancelAction;

        /// <summary>
        /// 閉じた際に呼ばれる
        /// </summary>
        public virtual void OnClickClose()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            this.CloseDialog(this.OnCloseEndAction);
        }

        /// <summary>
        /// キャンセルボタンを押した時に呼ばれる
        /// </summary>
        public virtual void OnCancelButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Cancel);
            this.CloseDialog(this.OnCancelAction);
        }

        /// <summary>
        /// Hard戻るボタンを押下された時に呼ばれるメソッドの派生用クラス
        /// </summary>
        public virtual void TouchBackButtonOnHardForDerived()
        {
            // By default the hardware back button cancels, so OnCancelAction, not
            // OnCloseEndAction, runs.
            OnCancelButton(); // 戻るボタンは戻る扱いにしておく。
        }

        /// <summary>
        /// Hard戻るボタンを押下された場合に呼ばれます。
        /// </summary>
        public override void TouchBackButtonOnHard()
        {
            // Sealed into one path so derived classes change back-button handling only through
            // TouchBackButtonOnHardForDerived.
            this.TouchBackButtonOnHardForDerived();
        }

        /// <summary>
        /// ポップアップダイアログ派生クラスに対して、初期化処理を呼び出します。
        /// </summary>
        public abstract void SetUp();
    }
}
