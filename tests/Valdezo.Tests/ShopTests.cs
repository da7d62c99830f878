/*
 * Purchase and stone-spend tests run against the game's own API calls. Each test signs in, fetches
 * the shop list and hands it to ShopParameter, and opens a shop dialog through DialogsManager or
 * Screen.Dialog. It then drives the dialog by taps or by calling its handlers, fetches the stone
 * count again and checks the player data. The two store tests run inside Device.Scene and leave it
 * in a finally block, so a failed assert does not leave the scene open for the next test.
 * ScreenTest's Dispose clears anything made with Screen.Dialog.
 */
using System.Linq;
using UnityEngine;
using Valdezo.Character;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.Gacha;
using Valdezo.Dialog.Shop;
using Valdezo.Purchase;
using Valdezo.Scene.Common.UI.ProgressBar;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Shop;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>The shop: a stone purchase, which the device's store never has as paid, and a limit extension bought with stones.</summary>
    public class ShopTests : ScreenTest
    {
        /// <summary>The shop's list as the shop holds it, and the device's store plug-in up, as the store's rows need them.</summary>
        private static void storeReady()
        {
            // The store's rows read the shop list from ShopParameter, not from the API response,
            // so it is copied across.
            Game.Call(done => ApiManager.Instance.ShopList(done));
            ShopParameter.Instance_.ShopInformation = DataManager.ResponseShopList;
            // At most one PluginManager is made here, so a manager left by an earlier test is
            // reused.
            if (PluginManager.instance == null) {
                new GameObject("PluginManager").AddComponent<PluginManager>();
            }
            PluginPurchase.CreatePlugin();
            // One step lets the components just added run their start-up before the store opens.
            EngineHost.Step(1.0f / 30);
        }

        /// <summary>The store opened in a scene's panel, as the event's no-stone pop-up opens it, and a row of it tapped.</summary>
        private static void tapAStoreRow()
        {
            var store = DialogsManager.CreateDialog<PurchaseListPopup>(PurchaseListPopup.PREFAB_PATH);
            store.OpenDialog();
            // The row is tapped only once the dialog has reached Show, so its rows are in place.
            Game.RunUntil(() => store.State_ == DialogState.Show);
            ValdezoPlayer.Taps.Tap("RowPrefab(Clone)", ValdezoPlayer.Taps.Targets());
        }

        [Fact]
        public void AnUnpaidStonePurchaseFromAStoreRowShowsThePurchaseErrorGivesNoStonesAndLeavesNothingToRecover()
        {
            PlayerHelpers.SignIn();
            int stones = DataManager.PlayerData.StoneInfo.StoneCount;
            // a player who gave the birth date at an earlier purchase (a new player's first one asks it: the next test)
            Game.Call(done => ApiManager.Instance.PurchaseSetbirthday(new RequestPurchaseSetbirthday { BirthYear = 1990, BirthMonth = 5, BirthDay = 20 }, done));
            storeReady();
            // Taken before the scene is entered, so recovery can still be run after the scene is
            // left.
            var purchase = PurchaseParameter.Instance_.GetPurchaseSequencer();
            Device.Scene();
            try {
                // The device's store answers that nothing was paid: the shop's own dialog, not the fatal error that leads back to the title.
                tapAStoreRow();
                PurchaseUserCancel dialog = null;
                // The assignment inside the predicate keeps the dialog it found for the asserts
                // that follow.
                Game.RunUntil(() => (dialog = Object.FindObjectOfType<PurchaseUserCancel>()) != null && dialog.State_ == DialogState.Show);
                Assert.Equal("PurchaseCaption_CommonError", Screen.Part<UILabel>(dialog, "Caption").text);
                Assert.EndsWith("(code :purchase.canceled)", Screen.Part<UILabel>(dialog, "ErrorLabel").text);
                Assert.False(PlayerHelpers.PopupShown);
                dialog.OnCloseButton();
            } finally {
                Device.LeaveScene();
            }
            bool recovered = false;
            // Recovery runs after the dialog is closed; an empty recovered list afterwards means
            // no unfinished purchase was found to replay.
            purchase.PurchaseRecovery(() => recovered = true);
            Game.RunUntil(() => recovered);
            Game.Call(done => ApiManager.Instance.PurchaseGetstone(done));

            Assert.Empty(NativePlatform.Recovery.recoveredList);
            Assert.False(DataManager.UnderPurchasing);
            // The stone count from the fresh PurchaseGetstone answer shows that the unpaid
            // purchase added no stones.
            Assert.Equal(stones, DataManager.PlayerData.StoneInfo.StoneCount);
        }

        [Fact]
        public void APurchaseOfAPlayerWithNoBirthDateTakesTheTypedOneThenGoesOnToTheStoresUnpaidAnswer()
        {
            PlayerHelpers.SignIn();
            storeReady();
            // a new player holds no birth date: the server asks for it
            Assert.Equal(0, ShopParameter.Instance_.ShopInformation.IsBirthdayRegist);
            Device.Scene();
            try {
                tapAStoreRow();
                PurchaseDialogAgeConfirm age = null;
                Game.RunUntil(() => (age = Object.FindObjectOfType<PurchaseDialogAgeConfirm>()) != null && age.State_ == DialogState.Show);
                // Each line goes to the tap helper: a "text:Name=value" line types the value into
                // the named input, and a bare name taps that button.
                foreach (var line in new[] { "text:YearInput=1990", "text:MonthInput=5", "text:DateInput=20", "RegistButton" }) {
                    Assert.True(ValdezoPlayer.Taps.Tap(line, ValdezoPlayer.Taps.Targets()));
                }
                PurchaseDialogAgeInputConfirm confirm = null;
                Game.RunUntil(() => (confirm = Object.FindObjectOfType<PurchaseDialogAgeInputConfirm>()) != null && confirm.State_ == DialogState.Show);
                Assert.True(ValdezoPlayer.Taps.Tap("ExecConfirmForm/OkButton", ValdezoPlayer.Taps.Targets()));
                PurchaseUserCancel dialog = null;
                Game.RunUntil(() => (dialog = Object.FindObjectOfType<PurchaseUserCancel>()) != null && dialog.State_ == DialogState.Show);
                Assert.Equal("PurchaseCaption_CommonError", Screen.Part<UILabel>(dialog, "Caption").text);
                dialog.OnCloseButton();
            } finally {
                Device.LeaveScene();
            }
            Game.Call(done => ApiManager.Instance.PurchaseGetPurchaseMonth(done));

            // The server keeps the typed date and gives it back unpadded, as year/month/day.
            Assert.Equal("1990/5/20", DataManager.ResponsePurchaseGetPurchaseMonth.Birthday);
            // The flag in the shop information went from the 0 asserted above to 1 once the typed
            // date was accepted.
            Assert.Equal(1, ShopParameter.Instance_.ShopInformation.IsBirthdayRegist);
        }

        [Fact]
        public void ACardLimitExtensionFromItsDialogRaisesTheLimitByItsUnitForItsStonesAndTheNextShowsTheSameMaximum()
        {
            PlayerHelpers.SignIn();
            int limit = DataManager.PlayerData.PlayerInfo.CardLimit;
            int stones = DataManager.PlayerData.StoneInfo.StoneCount;
            Game.Call(done => ApiManager.Instance.ShopList(done));
            ShopParameter.Instance_.ShopInformation = DataManager.ResponseShopList;
            var shop = ShopParameter.Instance_.ShopInformation;
            var dialog = DialogsManager.CreateDialog<ShopDialogGirlsFrameExtention>(ShopDialogGirlsFrameExtention.PREFAB_PATH, CommonUIManager.Instance_.gameObject);
            dialog.OpenDialog();
            Game.RunUntil(() => dialog.State_ == DialogState.Show);
            // Read before buying, so it is the maximum that a player at the old limit sees.
            string maximum = Screen.Part<UILabel>(dialog, "TextLabel_MaximumNum").text;
            dialog.OnExecGirlsFrameExtention();
            // A change in the limit is the sign that the server's answer has been applied to the
            // player data.
            Game.RunUntil(() => DataManager.PlayerData.PlayerInfo.CardLimit != limit);
            Game.Call(done => ApiManager.Instance.PurchaseGetstone(done));

            Assert.Equal(limit + shop.CardLimitUnit, DataManager.PlayerData.PlayerInfo.CardLimit);
            Assert.Equal(stones - shop.CardLimitStone, DataManager.PlayerData.StoneInfo.StoneCount);
            // the maximum takes off what was bought, so the next purchase's dialog shows the same
            Assert.Equal("(最大" + (limit + shop.CardLimitPurchaseRoof) + ")", maximum);
            // Waits for ShopParameter to hold a new shop information object, so the next dialog
            // reads the list as it stands after the purchase.
            Game.RunUntil(() => ShopParameter.Instance_.ShopInformation != shop, 5);
            var next = DialogsManager.CreateDialog<ShopDialogGirlsFrameExtention>(ShopDialogGirlsFrameExtention.PREFAB_PATH, CommonUIManager.Instance_.gameObject);
            next.OpenDialog();
            Game.RunUntil(() => next.State_ == DialogState.Show);
            // Compared as text with the first dialog's label, so both the number and its wording
            // must match.
            Assert.Equal(maximum, Screen.Part<UILabel>(next, "TextLabel_MaximumNum").text);
            next.OnCancelButton();
        }

        [Fact]
        public void AnLpRecoveryFromTheShopTopsDialogAddsTheMaxLpForItsStones()
        {
            PlayerHelpers.SignIn();
            ScreenHelpers.SettledGameManager();
            // The LP a full recovery leaves, read before the purchase so the wait below knows what
            // value to look for.
            int recovered = PlayerStatusBar.GetLpWhenRecovered();
            int stones = DataManager.PlayerData.StoneInfo.StoneCount;
            Game.Call(done => ApiManager.Instance.ShopList(done));
            ShopParameter.Instance_.ShopInformation = DataManager.ResponseShopList;
            var top = Screen.Dialog<ShopTopDisplay>();
            // A single MoveNext runs the activation routine only up to its first yield, by hand
            // rather than as a coroutine.
            top.OnActivateComplete().MoveNext();
            EventDelegate.Execute(Screen.Part<UIButton>(top, "LpRecoveryButton").onClick);
            var dialog = top.GetComponentInChildren<ShopDialogPhysicalHealing>(true);
            Game.RunUntil(() => dialog.State_ == DialogState.Show);
            dialog.OnExecHealing();
            // Waits for the LP to reach the recovered value, which shows that the server's answer
            // was applied.
            Game.RunUntil(() => DataManager.PlayerData.PlayerInfo.Lp == recovered);
            Game.Call(done => ApiManager.Instance.PurchaseGetstone(done));

            Assert.Equal(stones - DataManager.ResponseShopList.LpFullRecoveryStone, DataManager.PlayerData.StoneInfo.StoneCount);
        }

        /// <summary>The shop's girl first shows with her eyes open, once its renderer is up: the face layer drawn, not the blink.</summary>
        [Fact]
        public void TheShopsGirlFirstShowsWithHerEyesOpen()
        {
            var render = Screen.Dialog<ShopCharacterRender>();
            // The renderer's private face and main images each get a 1x1 texture, so it has
            // something to draw.
            var face = (UITexture)ValdezoPlayer.GameTypes.GetValue(render, "faceImg");
            ((UITexture)ValdezoPlayer.GameTypes.GetValue(render, "mainImg")).mainTexture = face.mainTexture = new Texture2D(1, 1);
            // Half alpha is neither fully shown nor hidden, so any change the renderer makes is
            // visible.
            face.alpha = 0.5f;
            Screen.Dialog<ShopGirlImage>();
            // Waits for the alpha to move off 0.5; the assert then needs it at 1, the face layer
            // fully drawn.
            Game.RunUntil(() => face.alpha != 0.5f, 2);
            Assert.Equal(1f, face.alpha);
        }
    }
}
