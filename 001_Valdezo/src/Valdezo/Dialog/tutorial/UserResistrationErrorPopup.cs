/*
 * Error dialog for user registration. Its OK handler only closes it and passes no callbacks.
 */
using UnityEngine;

namespace Valdezo.Dialog.tutorial
{
    /// <summary>
    /// ユーザー登録エラー確認ダイアログ.
    /// </summary>
    public class UserResistrationErrorPopup : BaseDialog
    {
        public UIButton OKButton_;

        [SerializeField]
        /// <summary>ポップアップの注釈テキスト</summary>
        private UILabel CommentLabel_;


        /// <summary>
        /// OKを押したときのコールバック.
        /// </summary>
        public void OnOKButton()
        {
            CloseDialog(null, null, true);
        }
    }
}
