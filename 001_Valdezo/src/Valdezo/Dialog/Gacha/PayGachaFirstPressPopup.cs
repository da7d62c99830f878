/*
 * Drives the popup shown right after the paid gacha button is pressed, which offers an
 * eleven-draw. SetUp picks its texts by GachaParameter.Instance.Gacha11. When that value is 0, the
 * first-time description fills the fp and fs labels and the four p and s labels are blanked;
 * otherwise the normal and 11-draw descriptions fill the p and s pairs. Confirming closes the
 * popup and then requests 11 cards. The buy button fetches the shop list first, then either opens
 * an end popup when no product is listed or closes this popup and invokes CallbackPurchase.
 */
using Valdezo.Data;
using Valdezo.Scene.Avatar.Episode;
using Valdezo.Scene.Gacha;
using Valdezo.Scene.Gacha.PayGachaTop;
using Valdezo.Scene.Shop;
using Valdezo.Scene.Title;
using UnityEngine;

namespace Valdezo.Dialog.Gacha
{
    /// <summary>
    /// PayGacha用ボタンを押して直後のダイアログ
    /// </summary>
    [DisallowMultipleComponent]
    public class PayGachaFirstPressPopup : GachaPopupBase
    {
        
        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Gacha/Gacha_Pay11FirstPressPopup";

        [SerializeField]
        private UILabel p_label_text1;

        [SerializeField]
        private UILabel p_label_text2;

        [SerializeField]
        private UILabel s_label_text1;

        [SerializeField]
        private UILabel s_label_text2;

        [SerializeField]
        private UILabel fp_label_text1;

        [SerializeField]
        private UILabel fs_label_text1;

        /// <summary>
        /// ストーンを購入するボタン
        /// </summary>
        [SerializeField]
        private UIButton buyStoneButton_;

        /// <summary>
        /// 使用ストーン数表記 ボタン
        /// </summary>
        [SerializeField]
        private GameObject use_luckstone_button_label;

        /// <summary>
        /// 使用ストーン数表記 確認枠
        /// </summary>
        [SerializeField]
        private GameObject pratic_stone_num_label;

        /// <summary>
        /// 使用ストーン数表記 足りない枠
        /// </summary>
        [SerializeField]
        private GameObject shortage_stone_num_label;

        public override void SetUp()
        {
            var gachaStatus = GachaParameter.Instance.GetPayGachaStatus(PayGachaTopDisplay.CurrentlyBrowsingPayGachaIndex);
            // With no status for the browsed index, SetUp leaves every label as it was.
            if (gachaStatus != null)
            {
                // Only a Gacha11 value of exactly 0 selects the first-time text; any other value
                // takes the else branch.
                if (GachaParameter.Instance.Gacha11 == 0)
                {
                    var message = MessageConverter.ConvertSpecialTag(gachaStatus.DescriptionFirst);
                    fp_label_text1.text = message;
                    fs_label_text1.text = message;
                    // The p and s labels are cleared so that only the first-time text is visible;
                    // the else branch does not touch fp and fs.
                    p_label_text1.text = string.Empty;
                    p_label_text2.text = string.Empty;
                    s_label_text1.text = string.Empty;
                    s_label_text2.text = string.Empty;
                }
                else
                {
                    var firstMessage = MessageConverter.ConvertSpecialTag(gachaStatus.Description);
                    var secondMessage = MessageConverter.ConvertSpecialTag(gachaStatus.Description11);
                    p_label_text1.text = firstMessage;
                    p_label_text2.text = secondMessage;
                    s_label_text1.text = firstMessage;
                    s_label_text2.text = secondMessage;
                }
                // Both branches show Cost11, so the first-time draw also displays the eleven-draw
                // price.
                string numberOfConsumedStones = gachaStatus.Cost11.ToString();
                pratic_stone_num_label.GetComponent<UILabel>().text = numberOfConsumedStones;
                shortage_stone_num_label.GetComponent<UILabel>().text = numberOfConsumedStones;
                use_luckstone_button_label.GetComponent<UILabel>().text = numberOfConsumedStones;
            }
        }

        /// <summary>
        ///  閉じるボタン　押した時の処理
        /// </summary>
        public override void OnCloseButton()
        {
            MainSoundManager.Instance_.PlaySE("se_074_popupclose");
            // Plays the close sound first, then passes OnCloseEndAction as the delegate to run
            // once CloseDialog is done.
            CloseDialog(null, OnCloseEndAction);
        }

        /// <summary>
        /// PayGachaを11回引いた時の処理
        /// </summary>
        public void PlayPayGachaFirstTime()
        {
            CloseDialog(null, delegate
            {
                Exec();
            });
        }

        private void Exec()
        {
            MainSoundManager.Instance_.PlaySE("se_001_ok");
            // Requests 11 cards for the gacha id of the currently browsed index; the status is
            // looked up again at this point and is not kept from SetUp.
            GachaParameter.Instance.GetPayGachaCard(GachaParameter.Instance.GetPayGachaStatus(PayGachaTopDisplay.CurrentlyBrowsingPayGachaIndex).GachaId, 11, false, OnCallbackToParent);
        }

        /// <summary>
        /// 足りない枠の所持石購入ボタンが押された時の処理
        /// </summary>
        public void BuyLuckStone()
        {
            // The popup stays open while the shop list request runs; the branch below executes
            // only in the request's callback.
            ApiManager.Instance.ShopList(delegate
            {
                ShopParameter.Instance_.ShopInformation = DataManager.ResponseShopList;
                // With zero products in the response, a separate end popup is opened and this
                // popup is not closed; otherwise this popup closes and the purchase callback runs
                // from the close delegate.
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
            // After the base class applies the type, the back button is moved to y -265 for that
            // type.
            SetbackButtonPosition(new Vector3(0f, -265f, 0f), type);
        }
    }
}
