/*
 * Fills a shop purchase entry from its status, registering paid plus earned stones with the yen
 * price and copying the product ID and purchase info.
 */
using UnityEngine;

namespace Valdezo.Scene.Shop
{
	public static class BuyLuckStoneButtonBuilder
	{
		public static void SetData(this ShopStoneList.ShopBuyLuckStoneObject parts)
		{
			parts.ItemRegist( parts.status_.PaidAmount_
			                 + parts.status_.EarnedAmount_
			                 , parts.status_.PriceJpy_
                             );

			parts.ProductID = parts.status_.ProductId_;
			parts.ProductPurchaseInfo = parts.status_.info_;

			// A zero earned amount leaves the bonus badge and label as they were.
			if( parts.status_.EarnedAmount_ != 0)
			{
				parts.BounusTextLabel.text = parts.status_.EarnedAmount_ + "個分お得♪";
				parts.BounusBatch.SetActive(true);
			}
		}

		
		
	}
}
