using System.Linq;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.Shop;
using Valdezo.Purchase;
using Valdezo.Scene.Common.UI.ProgressBar;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Shop;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Job 7: the shop: a stone purchase, which the device's store never has as paid, and a limit extension bought with stones.</summary>
    public class ShopTests : ScreenTest
    {
        [Fact]
        public void AnUnpaidStonePurchaseGivesNoStonesAndLeavesNothingToRecover()
        {
            PlayerHelpers.SignIn();
            int stones = DataManager.PlayerData.StoneInfo.StoneCount;
            Game.Call(done => ApiManager.Instance.ShopList(done));
            ShopParameter.Instance_.ShopInformation = DataManager.ResponseShopList;
            if (PluginManager.instance == null) {
                new GameObject("PluginManager").AddComponent<PluginManager>();
            }
            PluginPurchase.CreatePlugin();
            EngineHost.Step(1.0f / 30);
            bool ended = false;
            var purchase = new GameObject("Purchase").AddComponent<PurchaseSequencer>();
            // The device's store answers that nothing was paid.
            purchase.StartPurchase(DataManager.ResponseShopList.ProductList[0], () => ended = true);
            Game.RunUntil(() => PlayerHelpers.PopupShown);
            bool recovered = false;
            purchase.PurchaseRecovery(() => recovered = true);
            Game.RunUntil(() => recovered);
            Game.Call(done => ApiManager.Instance.PurchaseGetstone(done));

            Assert.Equal("Error_Parrot_Title", PlayerHelpers.PopupTitle);
            // The message's shown buttons carry its actions.
            Assert.All(CommonUIManager.Instance_.PopUp_.GetComponentsInChildren<UIButton>().Where(b => b.name.StartsWith("Buttons")), b => Assert.NotEmpty(b.onClick));
            Assert.False(ended);
            Assert.Empty(NativePlatform.Recovery.recoveredList);
            Assert.False(DataManager.UnderPurchasing);
            Assert.Equal(stones, DataManager.PlayerData.StoneInfo.StoneCount);
        }

        [Fact]
        public void ACardLimitExtensionFromItsDialogRaisesTheLimitByItsUnitForItsStones()
        {
            PlayerHelpers.SignIn();
            int limit = DataManager.PlayerData.PlayerInfo.CardLimit;
            int stones = DataManager.PlayerData.StoneInfo.StoneCount;
            Game.Call(done => ApiManager.Instance.ShopList(done));
            ShopParameter.Instance_.ShopInformation = DataManager.ResponseShopList;
            var dialog = DialogsManager.CreateDialog<ShopDialogGirlsFrameExtention>(ShopDialogGirlsFrameExtention.PREFAB_PATH, CommonUIManager.Instance_.gameObject);
            dialog.OpenDialog();
            Game.RunUntil(() => dialog.State_ == DialogState.Show);
            dialog.OnExecGirlsFrameExtention();
            Game.RunUntil(() => DataManager.PlayerData.PlayerInfo.CardLimit != limit);
            Game.Call(done => ApiManager.Instance.PurchaseGetstone(done));

            Assert.Equal(limit + DataManager.ResponseShopList.CardLimitUnit, DataManager.PlayerData.PlayerInfo.CardLimit);
            Assert.Equal(stones - DataManager.ResponseShopList.CardLimitStone, DataManager.PlayerData.StoneInfo.StoneCount);
        }

        [Fact]
        public void AnLpRecoveryFromTheShopTopsDialogAddsTheMaxLpForItsStones()
        {
            PlayerHelpers.SignIn();
            ScreenHelpers.SettledGameManager();
            int recovered = PlayerStatusBar.GetLpWhenRecovered();
            int stones = DataManager.PlayerData.StoneInfo.StoneCount;
            Game.Call(done => ApiManager.Instance.ShopList(done));
            ShopParameter.Instance_.ShopInformation = DataManager.ResponseShopList;
            var top = Screen.Dialog<ShopTopDisplay>();
            top.OnActivateComplete().MoveNext();
            EventDelegate.Execute(Screen.Part<UIButton>(top, "LpRecoveryButton").onClick);
            var dialog = top.GetComponentInChildren<ShopDialogPhysicalHealing>(true);
            Game.RunUntil(() => dialog.State_ == DialogState.Show);
            dialog.OnExecHealing();
            Game.RunUntil(() => DataManager.PlayerData.PlayerInfo.Lp == recovered);
            Game.Call(done => ApiManager.Instance.PurchaseGetstone(done));

            Assert.Equal(stones - DataManager.ResponseShopList.LpFullRecoveryStone, DataManager.PlayerData.StoneInfo.StoneCount);
        }
    }
}
