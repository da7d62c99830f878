using System;
using UnityEngine;
using Valdezo.Scene.Shop;
using Valdezo.Scene.Shop.ShopStoneList;

namespace Valdezo.Dialog.Gacha
{
    /// <summary>
    /// The stone products of the shop list as rows to buy from; closing it calls ParentCallBack.
    /// </summary>
    [DisallowMultipleComponent]
    public class PurchaseListPopup : BaseDialog
    {
        static public readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Shop/PurchaseListPopup";

        /// <summary>
        /// Runs when the list closes.
        /// </summary>
        public Action ParentCallBack;

        [SerializeField]
        private UIGrid grid_ = null;

        [SerializeField]
        private ShopBuyLuckStoneObject rowPrefab_ = null;

        /// <summary>
        /// Fetches the shop list when there is none yet, then shows one row a product.
        /// </summary>
        public override void OpenDialog(Action complete = null, Action beforeAnimation = null, bool isPlayOpenSe = false)
        {
            base.OpenDialog(complete, beforeAnimation, isPlayOpenSe);
            if (ShopParameter.Instance_.ShopInformation == null)
            {
                ApiManager.Instance.ShopList(() =>
                {
                    ShopParameter.Instance_.ShopInformation = Data.DataManager.ResponseShopList;
                    buildRows();
                });
                return;
            }
            buildRows();
        }

        private void buildRows()
        {
            foreach (ProductInfo product in ShopParameter.Instance_.ShopInformation.ProductList)
            {
                GameObject row = Instantiate(rowPrefab_.gameObject);
                row.transform.parent = grid_.transform;
                row.transform.localScale = Vector3.one;
                ShopBuyLuckStoneObject parts = row.GetComponent<ShopBuyLuckStoneObject>();
                parts.status_ = new BuyLuckStoneButtonStatus(product);
                parts.SetData();
            }
            grid_.Reposition();
        }

        public void OnCloseButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            CloseDialog(ParentCallBack, null, false);
        }
    }
}
