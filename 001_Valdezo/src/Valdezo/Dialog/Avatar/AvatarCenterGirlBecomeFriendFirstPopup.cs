/*
 * Yes/no popup whose animation is held back until the caller is ready. SetUp stores the two
 * callbacks and deactivates the animator's game object; StartDialogAnimation reactivates that
 * object, which lets the animation play. Each button plays the popup-close sound and closes the
 * dialog, passing its own stored callback. When the popup is destroyed, the textures cached under
 * its key are cleared.
 */
using System;

using UnityEngine;

using Valdezo.Common;
using Valdezo.Utility;


namespace Valdezo.Dialog.Avatar
{
    public class AvatarCenterGirlBecomeFriendFirstPopup : BaseDialog
    {
        #region プロパティ
        #region キャッシュ
        /// <summary>
        /// Key under which this popup's TextureCacher entries are cleared in OnDestroy.
        /// </summary>
        static readonly string KEY_OF_CACHE = "AvatarCenterGirlBecomeFriendFirstPopup";
        #endregion

        #region プレハブ
        /// <summary>
        /// プレハブパス.
        /// </summary>
        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Avatar/AvatarCenterGirlBecomeFriendFirstPopup";
        #endregion

        #region インスペクターに公開する変数
        /// <summary>
        /// ダイアログアニメーション.
        /// </summary>
        [SerializeField]
        private Animator dialogAnimation_;
        #endregion

        #region メンバ変数
        /// <summary>
        /// 「はい」押下時の処理
        /// </summary>
        Action DecidedAction_;

        /// <summary>
        /// 「いいえ」押下時の処理
        /// </summary>
        Action CanceledAction_;
        #endregion //  メンバ変数
        #endregion // プロパティ


        #region 公開処理
        /// <summary>
        /// セットアップ
        /// </summary>
        /// <param name="decidedAction">「はい」押下時の処理</param>
        /// <param name="canceledAction">「いいえ」押下時の処理</param>
        public void SetUp(Action decidedAction = null, Action canceledAction = null)
        {
            // Both parameters default to null, and a later SetUp call replaces the earlier
            // callbacks.
            DecidedAction_ = decidedAction;
            CanceledAction_ = canceledAction;

            // Because the object is deactivated here, the animation does not start when the popup
            // opens; StartDialogAnimation must be called afterwards.
            dialogAnimation_.gameObject.SetActive(false);
        }

        /// <summary>
        /// ダイアログのアニメーションを開始します.
        /// 
        /// NOTE:
        /// YUKIの参加楽曲数テキストの文字数によってアニメーションが折り返すため、API取得完了後に呼んで上げる必要があります.
        /// </summary>
        public void StartDialogAnimation()
        {
            dialogAnimation_.gameObject.SetActive(true);
        }
        #endregion  // 公開処理

        /// <summary>
        /// 「はい」のボタンが押された時
        /// </summary>
        public void OnDecisionButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);

            CloseDialog(DecidedAction_);
        }

        /// <summary>
        /// 「いいえ」のボタンが押された時
        /// </summary>
        public void OnCancelButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);

            CloseDialog(CanceledAction_);
        }

        void OnDestroy()
        {
            // Runs whichever button closed the popup, and also when the popup is destroyed some
            // other way.
            TextureCacher.ClearByKey(KEY_OF_CACHE);
        }
    }
}
