/*
 * Drives the single-draw confirmation popup for a paid gacha. SetUp reads the browsed gacha's
 * status and writes its converted description to both the p and s labels. It writes the one-draw
 * cost to the button label, the in-sentence label and the shortage label. Confirming closes the
 * popup and then requests one card. The buy button fetches the shop list, then either opens an end
 * popup when the list has no products or closes this popup and invokes CallbackPurchase.
 */
using Valdezo.Data;
using Valdezo.Scene.Avatar.Episode;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Gacha;
using Valdezo.Scene.Gacha.PayGachaTop;
using Valdezo.Scene.Shop;
using Valdezo.Scene.Title;
using UnityEngine;

namespace Valdezo.Dialog.Gacha
{
    /// <summary>
    /// PayGacha用1連の確認ダイアログ
    /// </summary>
    [DisallowMultipleComponent]
    public class PayGachaOnePopup : GachaPopupBase
    {
        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Gacha/Gacha_PayConfirmationPopup";

        [SerializeField]
        private UILabel p_label;

        [SerializeField]
        private UILabel s_label;

        /// <summary>
        /// ストーンを購入するボタン
        /// </summary>
        [SerializeField]
        private UIButton buyStoneButton_;

        /// <summary>
        /// 使用ストーン数表記 ボタン
        /// </summary>
        [SerializeField]
        private GameObject use_text_one_play_num_label;

        /// <summary>
        /// 使用ストーン数表記 文中
        /// </summary>
        [SerializeField]
        private GameObject use_one_play_label;

        /// <summary>
        /// 足りない場合の使用ストーン数
        /// </summary>
        [SerializeField]
        private UILabel needLuckStone_;

        public override void SetUp()
        {
            var gachaStatus = GachaParameter.Instance.GetPayGachaStatus(PayGachaTopDisplay.CurrentlyBrowsingPayGachaIndex);
            // A null status leaves every label untouched.
            if (gachaStatus != null)
            {
                var message = MessageConverter.ConvertSpecialTag(gachaStatus.Description);
                p_label.text = message;
                s_label.text = message;
                // Cost1 goes to three places: the button, the sentence text and the needed-stone
                // count in the shortage frame.
                use_text_one_play_num_label.GetComponent<UILabel>().text = gachaStatus.Cost1.ToString();
                use_one_play_label.GetComponent<UILabel>().text = gachaStatus.Cost1.ToString();
                needLuckStone_.text = gachaStatus.Cost1.ToString();
            }
        }

        /// <summary>
        ///  閉じるボタン　押した時の処理
        /// </summary>
        public override void OnCloseButton()
        {
            // Closes without playing a sound and passes OnCloseEndAction as the delegate to run
            // after closing.
            CloseDialog(null, OnCloseEndAction);
        }

        /// <summary>
        /// PayGachaを1回引いた時の処理
        /// </summary>
        public void PlayPayGachaOneTime()
        {
            CloseDialog(null, delegate
            {
                Exec();
            });
        }

        private void Exec()
        {
            MainSoundManager.Instance_.PlaySE("se_001_ok");
            // Requests a count of 1 with the flag false; the gacha id is looked up again by the
            // currently browsed index when the button is pressed.
            GachaParameter.Instance.GetPayGachaCard(GachaParameter.Instance.GetPayGachaStatus(PayGachaTopDisplay.CurrentlyBrowsingPayGachaIndex).GachaId, 1, false, OnCallbackToParent);
        }

        /// <summary>
        /// 足りない枠の所持石購入ボタンが押された時の処理
        /// </summary>
        public void BuyLuckStone()
        {
            ApiManager.Instance.ShopList(delegate
            {
                ShopParameter.Instance_.ShopInformation = DataManager.ResponseShopList;
                // With zero products the end popup opens and this popup stays open; otherwise this
                // popup closes and the purchase callback runs from the close delegate.
                if (DataManager.ResponseShopList.ProductCount == 0)
                {
                    BuyLuckStoneEndPopup buyLuckStoneEndPopup = DialogsManager.CreateDialog<BuyLuckStoneEndPopup>("Prefab/Dialog/Dialogs/BuyLuckStoneEndPopup");
                    buyLuckStoneEndPopup.OpenPopup(null);
                }
                else
                {
                    CloseDialog(null, delegate
                    {
                        CallbackPurchase.Invoke();
                    });
                }
            });
        }

        public override void SetPopupType(PopupType type)
        {
            base.SetPopupType(type);
            // The back button is placed at y -265 after the base class applies the type.
            SetbackButtonPosition(new Vector3(0f, -265f, 0f), type);
        }
    }
}
