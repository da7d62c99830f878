/*
 * Confirmation popup for one free gacha draw paid with friend points. SetUp writes the cost and
 * the player's current GachaPoint into both the normal and the not-enough label sets. The touch
 * handler then closes the popup and requests one free card, with the result going to the inherited
 * OnCallbackToParent.
 */
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.NGUIExtendTools;
using Valdezo.Scene.Avatar.Episode;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Gacha;
using UnityEngine;

namespace Valdezo.Dialog.Gacha
{
    /// <summary>
    /// 無料ガチャ1回『共通フリーガチャ専用』確認ポップアップ
    /// </summary>
    [DisallowMultipleComponent]
    public class FreeGachaOnePopup : GachaPopupBase
    {
        // フリーワンガチャラベル
        [SerializeField]
        private GameObject FreeOneGachaTextLabel = null;

        // フレンドポイント数ラベル
        [SerializeField]
        private GameObject HaveFriendPointLabel = null;

        // ボタンのポイントラベル
        [SerializeField]
        private GameObject ButtonPointLabel = null;

        // フレンドポイント不足ラベル
        [SerializeField]
        private GameObject NotEnoughTextLabel = null;

        // 不足しているフレンドポイント数のラベル
        [SerializeField]
        private GameObject NotEnoughFriendPointLabel = null;

        static public readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Gacha/Gacha_FreeOncePopup";

        public override void SetUp()
        {
            // The normal and not-enough texts receive the same sentence built from CostNum; e.g. a
            // cost of 200 puts 200 into both. Which set is visible is not decided here.
            this.FreeOneGachaTextLabel.GetComponent<UILabel>().text = ( "フレンド" + this.CostNum + "ptを使用して、フレンド勧誘を行います。" );
            this.HaveFriendPointLabel.GetComponent<UILabel>().text = DataManager.PlayerData.PlayerInfo.GachaPoint.ToString();
            this.ButtonPointLabel.GetComponent<UILabel>().text = this.CostNum + "pt";
            this.NotEnoughTextLabel.GetComponent<UILabel>().text = ( "フレンド" + this.CostNum + "ptを使用して、フレンド勧誘を行います。" );
            // Shows the player's current GachaPoint, the same value written to
            // HaveFriendPointLabel.
            this.NotEnoughFriendPointLabel.GetComponent<UILabel>().text = DataManager.PlayerData.PlayerInfo.GachaPoint.ToString();
        }

        /// <summary>
        /// フリーガチャ１回を引く場合の処理
        /// </summary>
        public void TouchFreeGachaOneTime()
        {
            MainSoundManager.Instance_.PlaySE("se_001_ok");

            Log.Debug("--- Play Free Gacha One Time ---");

            // The draw is queued as CloseDialog's second callback, so no request is sent from this
            // handler itself.
            CloseDialog(null, () => this.ExecFreeGachaOneTime());
        }

        /// <summary>
        /// フリーガチャ１回を引く
        /// </summary>
        private void ExecFreeGachaOneTime()
        {
            Log.Debug("--- Exec Free Gacha One Animation ---");

            // Requests one free card and routes the result to the inherited parent callback.
            Singleton<GachaParameter>.Instance.GetFreeGachaCard(1, this.OnCallbackToParent);
        }
    }
}
