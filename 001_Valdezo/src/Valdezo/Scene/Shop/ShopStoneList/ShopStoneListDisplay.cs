/*
 * Shows the stone products on sale and the player's stone balances each time the stone list
 * display is activated. OnActivateStart first waits for ShopParameter to fetch the shop list. It
 * then writes the balances, rebuilds one button status per product and hands the list to the
 * scroll view, which is taken down in OnDeactivateComplete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Data;

namespace Valdezo.Scene.Shop.ShopStoneList
{
    /// <summary>
    /// The stone products to buy, one row a product; the purchase itself runs in the row.
    /// </summary>
    public class ShopStoneListDisplay : DisplayBase
    {
        [SerializeField]
        private ScrollViewBuyButton scrollViewBuyButton_;

        [SerializeField]
        private UILabel paidBalanceLabel_;

        [SerializeField]
        private UILabel earnedBalanceLabel_;

        /// <summary>
        /// Cleared and refilled on every activation, so products from an earlier visit do not pile
        /// up.
        /// </summary>
        private readonly List<BuyLuckStoneButtonStatus> productList_ = new List<BuyLuckStoneButtonStatus>();

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.ShopStoneList; }
        }

        public override IEnumerator OnActivateStart()
        {
            // Must finish before ProductList is read, since ShopInformation is set only in the
            // server callback.
            yield return StartCoroutine(ShopParameter.Instance_.LoadShopList());

            StoneInfo stoneInfo = DataManager.PlayerData.StoneInfo;
            // The paid and additional balances share one label: 100 paid plus 20 additional shows
            // 120.
            paidBalanceLabel_.text = (stoneInfo.PaidBalance + stoneInfo.AdditionalBalance).ToString();
            earnedBalanceLabel_.text = stoneInfo.EarnedBalance.ToString();

            productList_.Clear();
            foreach (ProductInfo product in ShopParameter.Instance_.ShopInformation.ProductList)
            {
                productList_.Add(new BuyLuckStoneButtonStatus(product, false));
            }
            scrollViewBuyButton_.PanelActivate(productList_, 0);
        }

        public override IEnumerator OnActivateComplete()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            scrollViewBuyButton_.PanelDeactivate();
            yield break;
        }
    }
}
