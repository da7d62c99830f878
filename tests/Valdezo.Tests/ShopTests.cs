using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Purchase;
using Valdezo.Scene.Shop;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Job 7: the shop's products and a stone purchase, which the store never has as paid.</summary>
    public class ShopTests
    {
        [Fact]
        public void AnUnpaidStonePurchaseGivesNoStones()
        {
            PopupHelpers.SignIn();
            int stones = DataManager.PlayerData.StoneInfo.StoneCount;
            Game.Call(done => ApiManager.Instance.ShopList(done));
            ShopParameter.Instance_.ShopInformation = DataManager.ResponseShopList;
            if (PluginManager.instance == null) {
                new GameObject("PluginManager").AddComponent<PluginManager>();
            }
            PluginPurchase.CreatePlugin();
            EngineHost.Step(1.0f / 30);
            bool ended = false;
            new GameObject("Purchase").AddComponent<PurchaseSequencer>().StartPurchase(DataManager.ResponseShopList.ProductList[0], () => ended = true);
            Game.RunUntil(() => StorePayment() != null);
            // The device's store answers that nothing was paid.
            PluginManager.instance.SendMessage("ResultPlugin", "{\"requestId\":\"" + StorePayment().requestId + "\",\"result\":\"{\\\"error\\\":{\\\"code\\\":\\\"purchase.unpaid\\\"}}\"}");
            Game.RunUntil(() => PopupHelpers.Shown);
            Game.Call(done => ApiManager.Instance.PurchaseGetstone(done));

            Assert.Equal("Error_Parrot_Title", PopupHelpers.Title);
            Assert.False(ended);
            Assert.False(DataManager.UnderPurchasing);
            Assert.Equal(stones, DataManager.PlayerData.StoneInfo.StoneCount);
        }

        /// <summary>The payment the store has been asked for and not yet answered (PluginManager's pending request of the purchase plugin).</summary>
        private static PluginManager.RequestInfo StorePayment()
        {
            var pending = (List<PluginManager.RequestInfo>)typeof(PluginManager).GetField("_requestInfoList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(PluginManager.instance);
            return pending.FirstOrDefault(r => r.action != null && r.action.Target is NativePlatform.PaymentRequest);
        }
    }
}
