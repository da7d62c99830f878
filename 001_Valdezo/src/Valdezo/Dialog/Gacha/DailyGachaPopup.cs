/*
 * Confirmation popup for a paid gacha draw. SetGachaStatus fills the balance and description
 * labels and stores the status and page display time that the later draw needs, so it must run
 * before the draw button is pressed. Pressing draw closes the popup and then requests the card
 * through GachaParameter, reporting back through the inherited OnCallbackToParent. The buy button
 * instead fetches the shop list and either hands over to the purchase flow or opens a separate
 * popup when no products are listed.
 */
using Valdezo.CharacterInfo;
using Valdezo.Data;
using Valdezo.NGUIExtendTools;
using Valdezo.Scene.Avatar.Episode;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Gacha;
using Valdezo.Scene.Title;
using UnityEngine;

namespace Valdezo.Dialog.Gacha
{
    /// <summary>
    /// 1日1回無料引き直し『11回目ダイヤガチャ(赤字)専用』確認ポップアップ
    /// </summary>
    [DisallowMultipleComponent]
    public class DailyGachaPopup : GachaPopupBase
    {
        [SerializeField]
        private UILabel haveLabel = null;

        // 詳細
        [SerializeField]
        private UILabel detailLabel = null;

        /// <summary>
        /// Kept from SetGachaStatus so ExecPayGachaElevenTimes can pass its GachaId.
        /// </summary>
        private GachaStatus status;
        private int pageDisplayTime;
        static public readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Gacha/Gacha_Daily_ConfirmationPopup";

        /// <summary>
        /// ガチャステータスの設定
        /// </summary>
        /// <param name="status"> ガチャステータス </param>
        public void SetGachaStatus(GachaStatus status, int pageDisplayTime)
        {
            // ダイヤ
            StoneInfo stoneInfo = DataManager.PlayerData.StoneInfo;
            // The shown balance is the sum of the two stone balances, e.g. 300 paid plus 50
            // additional shows "350".
            haveLabel.text = (stoneInfo.PaidBalance + stoneInfo.AdditionalBalance).ToString();

            // 詳細
            detailLabel.text = MessageConverter.ConvertSpecialTag(status.Description);

            this.status = status;
            this.pageDisplayTime = pageDisplayTime;
        }

        /// <summary>
        /// ダイヤガチャを引く場合の処理
        /// </summary>
        public void PlayPayGachaElevenTimes()
        {
            // The draw is handed to CloseDialog as its second callback instead of being run
            // directly, so this handler itself sends nothing.
            CloseDialog(null, 
                () =>
                {
                    this.ExecPayGachaElevenTimes();
                }
            );
        }

        /// <summary>
        /// ダイヤガチャを引く
        /// </summary>
        private void ExecPayGachaElevenTimes()
        {
            MainSoundManager.Instance_.PlaySE("se_001_ok");

            // Uses the status and page display time saved in SetGachaStatus; if that was never
            // called, this.status is null here.
            Singleton<GachaParameter>.Instance.GetPayGachaCard(this.status.GachaId, 1, true, this.OnCallbackToParent, this.pageDisplayTime);
        }

        /// <summary>
        /// ストアへ遷移させ石を購入させる
        /// </summary>
        public void BuyLuckStone()
        {
            // 店舗情報取得APIと同時にトークンを発行する
            Singleton<ApiManager>.Instance.ShopList(() =>
            {
                // Stores the fresh shop list for the shop scene before deciding where to go.
                Scene.Shop.ShopParameter.Instance_.ShopInformation = DataManager.ResponseShopList;

                // A product count of 0 skips the purchase flow and opens an end popup while this
                // dialog stays open; any other count closes this dialog and calls
                // CallbackPurchase.
                if (DataManager.ResponseShopList.ProductCount != 0)
                {
                    CloseDialog(null, () =>
                    {
                        CallbackPurchase();
                    }
                    );
                }
                else
                {
                    BuyLuckStoneEndPopup dialog = DialogsManager.CreateDialog<BuyLuckStoneEndPopup>("Prefab/Dialog/Dialogs/BuyLuckStoneEndPopup");
                    // 結果モードで開く
                    dialog.OpenPopup();
                }
            }
            );

        }

        public override void SetPopupType(PopupType type)
        {
            // The base type is applied first, then the back button is placed at a fixed offset
            // that depends on the type.
            base.SetPopupType(type);
            
            //メニューの高さが回線状態で変化するため、位置を調整する
            this.SetbackButtonPosition(new Vector3(0, -265, 0), type);
        }
    }
}
