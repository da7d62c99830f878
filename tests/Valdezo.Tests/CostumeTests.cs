using System.Collections.Generic;
using System.Linq;
using Valdezo.Data;
using Valdezo.Dialog.Costume;
using Valdezo.Scene.Common.UI;
using Valdezo.Scene.Costume;
using Valdezo.Utility;
using UnityEngine;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Costumes; one the first unit wears can't be sold, one protected from its detail dialog can't be sold, another sold from the confirm dialog goes for its sell price; the detail's level and max level; the limit break's result stars; a costume icon's long tap opening its detail; what is sellable and the power-up exp; the power-up result skipped during its gauge; the power-up material reset's reached level colour.</summary>
    public class CostumeTests : ScreenTest
    {
        private static PlayerCostumeInfo held(string id)
        {
            return DataManager.PlayerData.CostumeList.FirstOrDefault(c => c.CostumeInfo.PlayerCostumeId == id);
        }

        [Fact]
        public void AProtectedCostumeCantBeSoldAndASoldOneGoesForGal()
        {
            Screen.NewPlayer();
            // the first unit's girl wears costumes: they are in use and can't be sold
            var util = new CostumeUtility();
            Assert.False(util.IsSellable(held(DataManager.PlayerData.DeckList[0].DeckInfo.HeadPlayerCostumeId)));
            Screen.SignInWithMasterData();
            var free = DataManager.PlayerData.CostumeList.Where(util.IsSellable).Select(c => c.CostumeInfo.PlayerCostumeId).ToList();
            var kept = free[0];
            var sold = free[1];
            int price = held(sold).MasterCostume.Sell_price;
            var detail = Screen.Dialog<CostumeDetailDialog>();
            detail.SetUp(held(kept));
            Screen.Part<ProtectionSwitch>(detail, "ProtectionSwitch").OnClick();
            Game.RunUntil(() => held(kept).CostumeInfo.ProtectFlg == 1, 5);
            Assert.False(util.IsSellable(held(kept)));

            int gal = DataManager.PlayerData.PlayerInfo.GalCount;
            var sale = Screen.Dialog<CostumeSellConfirmDialog>();
            bool closed = false;
            sale.OnCloseEndAction = () => closed = true;
            sale.SetUp(new List<PlayerCostumeInfo> { held(sold) }, price);
            sale.OpenDialog();
            sale.OnClickClose();
            Game.RunUntil(() => closed, 5);

            Assert.NotNull(held(kept));
            Assert.Null(held(sold));
            Assert.Equal(gal + price, DataManager.PlayerData.PlayerInfo.GalCount);
        }

        /// <summary>The detail screen's board shows the baton's level and max level (a weapon's star gauge hidden, the board kept).</summary>
        [Fact]
        public void TheDetailShowsTheLevelAndMaxLevel()
        {
            Screen.SignInWithMasterData();
            var baton = DataManager.PlayerData.CostumeList.First(c => c.MasterCostume.Name == "Baton");
            CostumeScene.targetCostumeData.DetailData_.SetData(new List<PlayerCostumeInfo> { baton }, 0);
            var detail = Screen.Dialog<CostumeDetailDisplay>();
            // shown, as the transition to it shows it
            detail.SetActive(true);
            detail.StartCoroutine(detail.OnActivateStart());
            var board = Screen.Part<CostumeDetailSlideBoard>(detail, "ContainerList");
            Game.RunUntil(() => board.TempLevelLabel_.text != "", 5);
            Assert.True(board.TempLevelLabel_.gameObject.activeInHierarchy);
            Assert.Equal("Lv:1", board.TempLevelLabel_.text);
            Assert.Equal("/20", board.MaxLevelLabel_.text);
        }

        /// <summary>The baton's limit break (costume/limitbreak): its result colours two stars of three, the limit reached.</summary>
        [Fact]
        public void TheLimitBreaksResultSetsItsStars()
        {
            Screen.SignInWithMasterData();
            var baton = DataManager.PlayerData.CostumeList.First(c => c.MasterCostume.Name == "Baton");
            CostumeScene.targetCostumeData.ExceedLimitData.BaseCostume = baton;
            Game.Call(done => ApiManager.Instance.CostumeLimitbreak(new RequestCostumeLimitbreak { BasePlayerCostumeId = baton.CostumeInfo.PlayerCostumeId }, done));
            var result = Screen.Dialog<CostumeExceedLimitResultDisplay>();
            result.StartCoroutine(result.OnActivateStart());
            var stars = (List<UISprite>)ValdezoPlayer.GameTypes.GetValue(Screen.Part<RevolutionStar>(result, "RevolutionStar"), "starSpriteList_");
            Assert.Equal(new Color[] { ValdezoColor.Faint_Pink, ValdezoColor.Faint_Pink, ValdezoColor.Faint_Gray }, stars.Select(s => s.color).ToArray());
        }

        /// <summary>The power-up's result skipped during its gauge (SkipLevelUpButton) shows the costume after costume/upgrade: the loafers with a ribbon, 24 exp of 50.</summary>
        [Fact]
        public void APowerUpsResultSkippedDuringItsGaugeShowsTheCostumeAfterThePowerUp()
        {
            Screen.SignInWithMasterData();
            var data = CostumeScene.targetCostumeData.PowerUpData_;
            data.RefreshBase(DataManager.PlayerData.CostumeList.First(c => c.MasterCostume.Name == "Loafers").CostumeInfo.PlayerCostumeId);
            var ribbon = DataManager.PlayerData.CostumeList.Last(c => c.MasterCostume.Name == "Ribbon");
            data.MaterialCostumeList_.Add(ribbon);
            data.SetBeforeData();
            var upgrade = new RequestCostumeUpgrade { BasePlayerCostumeId = data.BaseCostume_.CostumeInfo.PlayerCostumeId, MaterialPlayerCostumeList = new[] { ribbon.CostumeInfo.PlayerCostumeId } };
            Game.Call(done => ApiManager.Instance.CostumeUpgrade(upgrade, done));
            data.UpgradeInfo_ = DataManager.ResponseCostumeUpgrade.UpgradeInfo;

            ScreenHelpers.SettledGameManager();
            var result = Screen.Dialog<CostumePowerUpResultDisplay>();
            // shown, as the transition to it shows it
            result.SetActive(true);
            result.StartCoroutine(result.OnActivateStart());
            result.StartCoroutine(result.OnActivateComplete());
            var gauge = Screen.Part<Valdezo.Scene.Common.UI.ProgressBar.PowerUpProgressBar>(result, "PowerUpProgressBar");
            Game.RunUntil(() => gauge.IsStockAnim_, 5);
            result.SkipLevelUpAnimation();
            Assert.Equal("24/50", Screen.Part<UILabel>(gauge, "ExpLabel").text);
        }

        /// <summary>The power-up's material select: three free costumes chosen raise the loafers' reached level (yellow); the reset button leaves the level as it is and its label in its own colour again.</summary>
        [Fact]
        public void APowerUpsMaterialsResetGivesTheReachedLevelItsOwnColourAgain()
        {
            Screen.SignInWithMasterData();
            var data = CostumeScene.targetCostumeData.PowerUpData_;
            data.RefreshBase(DataManager.PlayerData.CostumeList.First(c => c.MasterCostume.Name == "Loafers").CostumeInfo.PlayerCostumeId);
            // three free costumes: more exp than the loafers' first level holds
            data.MaterialCostumeList_.AddRange(DataManager.PlayerData.CostumeList.Where(c => c != data.BaseCostume_ && new CostumeUtility().IsSellable(c)).Take(3));

            ScreenHelpers.SettledGameManager();
            ValdezoPlayer.SceneBuilder.Build("CostumeScene");
            var root = GameObject.Find("CostumeScene_UI Root");
            try {
                var select = root.GetComponentInChildren<CostumePowerUpMaterialSelectDisplay>(true);
                var level = (UILabel)ValdezoPlayer.GameTypes.GetValue(select, "levelAchieveLabel_");
                var own = level.color;
                // shown, as the transition to it shows it
                select.SetActive(true);
                EngineHost.Step(1f / 30);   // its Start
                select.StartCoroutine(select.OnActivateStart());
                Game.RunUntil(() => level.text != "", 5);
                Assert.Equal(ValdezoColor.Faint_Yellow, level.color);

                select.OnResetButton();
                Assert.Equal(data.BaseCostume_.CostumeInfo.Level.ToString(), level.text);
                Assert.Equal(own, level.color);
            } finally {
                Object.DestroyImmediate(root);
            }
        }

        /// <summary>A costume icon's long tap (the unit screen's head slot, held as a long: line holds it) opens that costume's detail dialog.</summary>
        [Fact]
        public void ACostumeIconsLongTapOpensItsDetail()
        {
            Screen.SignInWithMasterData();
            ScreenHelpers.SettledGameManager();
            ValdezoPlayer.SceneBuilder.Build("FormUnitScene");
            var root = GameObject.Find("FormUnitScene_UI Root");
            CostumeDetailDialog detail = null;
            try {
                var top = root.GetComponentInChildren<Valdezo.Scene.FormUnit.FormUnitTopDisplay>(true);
                top.SetActive(true);
                EngineHost.Step(1f / 30);
                top.StartCoroutine(top.OnActivateStart());
                Assert.True(ValdezoPlayer.Taps.Tap("long:ContainerList/CostumeHeadIcon", ValdezoPlayer.Taps.Targets()));
                // two seconds held, then let go
                for (int i = 0; i < 70; i++) {
                    EngineHost.Step(1f / 30);
                    ValdezoPlayer.Taps.Release();
                }
                detail = Object.FindObjectOfType<CostumeDetailDialog>();
                Assert.Equal(DataManager.PlayerData.DeckList[0].DeckInfo.HeadPlayerCostumeId, detail.PlayerCostumeInfo_.CostumeInfo.PlayerCostumeId);
            } finally {
                if (detail != null) Object.DestroyImmediate(detail.gameObject);
                Object.DestroyImmediate(root);
            }
        }

        [Theory]
        [InlineData(false, false, 0, true)]
        [InlineData(true, false, 0, false)]
        [InlineData(false, true, 0, false)]
        [InlineData(false, false, 1, false)]
        public void OnlyACostumeNotWornNotInAUnitAndNotProtectedIsSellable(bool worn, bool inUnit, int protect, bool sellable)
        {
            Screen.NewPlayer();
            var costume = DataManager.PlayerData.CostumeList[0];
            costume.UseAvatar = worn;
            costume.UseDeck = inUnit;
            costume.CostumeInfo.ProtectFlg = protect;
            Assert.Equal(sellable, new CostumeUtility().IsSellable(costume));
        }
    
        private static PlayerCostumeInfo costume(int category, int exp)
        {
            return new PlayerCostumeInfo { MasterCostume = new MasterCostume { Category = category, Material_exp = exp } };
        }

        /// <summary>Power-up: each material gives its exp, a fifth more (rounded down) when its category is the base's.</summary>
        [Theory]
        [InlineData(new[] { 1 }, new[] { 55 }, 66)]
        [InlineData(new[] { 2 }, new[] { 55 }, 55)]
        [InlineData(new[] { 1, 2, 1 }, new[] { 20, 20, 7 }, 24 + 20 + 8)]
        public void APowerUpMaterialOfTheBasesCategoryGivesAFifthMoreExp(int[] categories, int[] exps, int total)
        {
            var materials = categories.Select((c, i) => costume(c, exps[i])).ToList();
            Assert.Equal(total, new CostumeUtility().GetTotalExp(costume(1, 0), materials));
        }
    }
}
