/*
 * Button data for one purchasable stone product, copied from a ProductInfo and paired with a
 * dialog flag that ScrollViewBuyButton passes to each cell as isDialog.
 */
using Valdezo.Scene.Common.UI.ScrollView;

namespace Valdezo.Scene.Shop {
    public class BuyLuckStoneButtonStatus {
        public ProductInfo info_;

        public bool is_dialog;

        /// <summary>
        /// Each product field is copied into its own settable property, and the source is kept in
        /// info_. dialog_flg defaults to true when it is omitted.
        /// </summary>
        public BuyLuckStoneButtonStatus(ProductInfo info, bool dialog_flg = true) {
            EarnedAmount_ = info.EarnedAmount;
            IsStockLimit_ = info.IsStockLimit;
            PaidAmount_ = info.PaidAmount;
            AdditionalAmount_ = info.AdditionalAmount;
            PriceJpy_ = info.PriceJpy;
            ProductId_ = info.ProductId;
            ProductName_ = info.ProductName;
            StockCount_ = info.StockCount;
            StockId_ = info.StockId;
            info_ = info;
            is_dialog = dialog_flg;
        }

        public int EarnedAmount_ { get; set; }
        public int IsStockLimit_ { get; set; }
        public int PaidAmount_ { get; set; }
        public int AdditionalAmount_ { get; set; }


        public int PriceJpy_ { get; set; }
        public string ProductId_ { get; set; }
        public string ProductName_ { get; set; }
        public int StockCount_ { get; set; }
        public int StockId_ { get; set; }
    }
}
