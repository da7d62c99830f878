/*
 * Shows the beginner popup about luck stones, loading its three images under popup id 10 and
 * filling a title that depends on how many stones the player holds. OpenDialog stores the optional
 * close callback, starts the texture loads and opens the base dialog; only when the open completes
 * are the contents shown and the title text computed. The inducement button fades to the
 * PayGachaTop display and closes without the callback, while OnCloseButton, also used by the
 * hardware back button, runs it before closing.
 */
using System;
using UnityEngine;
using Valdezo.Common;
using Valdezo.Scene;
using Valdezo.Data;
using Valdezo.Utility;

namespace Valdezo.Dialog.Beginner
{
    /// <summary>
    /// 幸運のジェムについてのポップアップ
    /// </summary>
    public class BeginnerLuckStonePopup : BaseDialog
    {
        /// <summary>
        /// ポップアップID
        /// </summary>
        public readonly static int popupId_ = 10;

        [SerializeField] public GameObject contents_ = null;        //! 内容表示するコンテンツ
        [SerializeField] public UILabel titleLabel_ = null;         //! タイトルラベル
        [SerializeField] public UITextureCacher backTextureCacher_ = null;  //! バック画像指定
        [SerializeField] public UITextureCacher petitTextureCacher_ = null;  //! プチ画像指定
        [SerializeField] public UITextureCacher balloonTextureCacher_ = null;  //! 吹き出し画像指定

        /// <summary>
        /// 閉じた際のデリゲート
        /// </summary>
        private System.Action closeAction_;

        /// <summary>
        /// 開く
        /// </summary>
        /// <param name="closeAction">閉じた際に実行するデリゲート</param>
        public void OpenDialog(System.Action closeAction = null)
        {
            // A null argument leaves any callback stored by an earlier call in place.
            if (closeAction != null)
            {
                this.closeAction_ = closeAction;
            }

            this.SetTexture();
            base.OpenDialog(() =>
            {
                this.contents_.SetActive(true);

                // The title is computed at open-complete time, so it reflects the stone count at
                // that moment rather than when OpenDialog was called.
                this.SetTitleLabel();
            });
        }

        /// <summary>
        /// ジェム誘導ボタン
        /// </summary>
        public void OnInducementButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.PayGachaTop, Color.black);
            CloseDialog();
        }

        /// <summary>
        /// ポップアップを閉じる
        /// </summary>
        public void OnCloseButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);

            if (this.closeAction_ != null)
            {
                this.closeAction_();
            }
            CloseDialog();
        }

        /// <summary>
        /// Hard端末の戻るボタンを押したときの処理
        /// </summary>
        public override void TouchBackButtonOnHard()
        {
            OnCloseButton();
        }

        /// <summary>
        /// タイトルラベルに数値を挿入する
        /// </summary>
        private void SetTitleLabel()
        {
            // Config 301 supplies a target stone count as text in Param; if the entry is missing,
            // control falls through to the "enough" text.
            MasterConfig stoneNumConfig = FindData.GetMasterConfig(301);
            if (stoneNumConfig != null)
            {
                // int.Parse throws a FormatException if Param is not a whole number. Example:
                // Param "50" with a StoneCount of 30 gives 20.
                int resultStone = int.Parse(stoneNumConfig.Param) - DataManager.PlayerData.StoneInfo.StoneCount;
                // Only a positive shortfall uses the "less" text with the count filled into its
                // {0} placeholder; with 50 target and 30 held, the label shows 20.
                if (0 < resultStone)
                {
                    this.titleLabel_.text = string.Format(Localization.Get("FirstPopup_Result_LuckStone_Less"), resultStone);
                    return;
                }
            }

            // Reached when the config is missing or the player already holds at least the target,
            // for example 50 or more stones against 50.
            this.titleLabel_.text = Localization.Get("FirstPopup_Result_LuckStone_Enough");
        }

        /// <summary>
        /// 貼り付けるテクスチャをセットする
        /// </summary>
        public void SetTexture()
        {
            this.backTextureCacher_.LoadTexture(BeginnerLuckStonePopup.popupId_.ToString());
            this.petitTextureCacher_.LoadTexture(BeginnerLuckStonePopup.popupId_.ToString());
            this.balloonTextureCacher_.LoadTexture(BeginnerLuckStonePopup.popupId_.ToString());
        }
    }
}
