using System;
using UnityEngine;
using TalsaRa;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.Shop;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Purchase
{
    /// <summary>
    /// Buys stones: the platform's purchase of the product through the store, and only once the
    /// platform has the transaction as charged, the stones' registration on the game server. Recovery finishes the
    /// purchases the store left open. DataManager.UnderPurchasing holds while either runs.
    /// </summary>
    public class PurchaseSequencer : MonoBehaviour
    {
        /// <summary>
        /// The panel the shop's dialogs open on.
        /// </summary>
        public UIPanel base_panel;

        /// <summary>
        /// Buys one product; onEnd runs after the stones are registered and the balance read again.
        /// The store's plug-in is created when missing, as Home does; when the platform does not have
        /// the purchase as paid, nothing is given.
        /// </summary>
        public void StartPurchase(ProductInfo product, Action onEnd)
        {
            if (DataManager.UnderPurchasing)
            {
                return;
            }
            if (PluginPurchase.instance == null)
            {
                PluginPurchase.CreatePlugin();
            }
            DataManager.UnderPurchasing = true;
            CommonUIManager.Instance_.Spinner_.Active();

            NativePlatformApi.Purchase(product.ProductId, product.ProductId, purchase =>
            {
                register(product, purchase.tid, () => finish(onEnd), fail);
            }, fail);
        }

        /// <summary>
        /// Registers the stones of every purchase the platform recovered as paid.
        /// </summary>
        public void PurchaseRecovery(Action onEnd)
        {
            DataManager.UnderPurchasing = true;
            NativePlatformApi.Recovery(recovery =>
            {
                registerRecovered(0, onEnd);
            }, error =>
            {
                fail(error);
                if (onEnd != null)
                {
                    onEnd();
                }
            });
        }

        private void registerRecovered(int index, Action onEnd)
        {
            var recovered = NativePlatform.Recovery.recoveredList;
            if (recovered == null || index >= recovered.Count)
            {
                finish(onEnd);
                return;
            }
            ProductInfo product = null;
            if (Valdezo.Scene.Shop.ShopParameter.Instance_.ShopInformation != null)
            {
                product = Valdezo.Scene.Shop.ShopParameter.Instance_.ShopInformation.ProductList.Find(p => p.ProductId == recovered[index].productId);
            }
            if (product == null)
            {
                registerRecovered(index + 1, onEnd);
                return;
            }
            Action next = () => registerRecovered(index + 1, onEnd);
            register(product, recovered[index].tid, next, error => next());
        }

        /// <summary>
        /// Asks the platform for the transaction's state; only a charged one has its stones
        /// registered and the balance read again before done; anything else goes to refused, with no
        /// stones.
        /// </summary>
        private void register(ProductInfo product, string transactionId, Action done, Action<ErrorDto> refused)
        {
            NativePlatformManager platform = NativePlatformManager.Instance;
            platform.tid = transactionId;
            var state = new NativePlatform.PurchaseGetRequest(dto =>
            {
                if (dto.status == "charged")
                {
                    registerPaid(product, transactionId, done);
                    return;
                }
                var unpaid = new ErrorDto();
                unpaid.code = "purchase.unpaid";
                unpaid.detail = dto.status;
                refused(unpaid);
            }, refused);
            platform.Connect(platform.Request<NativePlatform.PurchaseGetRequest, NativePlatform.PurchaseGetResponse, NativePlatform.PurchaseGetResponse.Dto>(state));
        }

        private void registerPaid(ProductInfo product, string transactionId, Action done)
        {
            var request = new RequestShopBuystoneregist();
            request.StockId = product.StockId;
            request.ProductId = product.ProductId;
            request.PaidJpy = product.PriceJpy;
            request.PaidAmount = product.PaidAmount;
            request.EarnedAmount = product.EarnedAmount;
            request.AdditionalAmount = product.AdditionalAmount;
            request.TransactionId = transactionId;
            ApiManager.Instance.ShopBuystoneregist(request, () => ApiManager.Instance.PurchaseGetstone(done));
        }

        private void finish(Action onEnd)
        {
            DataManager.UnderPurchasing = false;
            CommonUIManager.Instance_.Spinner_.Deactive();
            if (onEnd != null)
            {
                onEnd();
            }
        }

        /// <summary>
        /// A purchase the store or the platform did not complete: the shop's purchase error with
        /// its code, and no stones.
        /// </summary>
        private void fail(ErrorDto error)
        {
            DataManager.UnderPurchasing = false;
            CommonUIManager.Instance_.Spinner_.Deactive();
            var dialog = DialogsManager.CreateDialog<PurchaseUserCancel>(PurchaseUserCancel.PREFAB_PATH, base_panel != null ? base_panel.gameObject : null);
            dialog.ErrorChangeLabelCommon(error.code);
            dialog.OpenDialog();
        }
    }
}
