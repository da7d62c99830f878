using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.Gacha;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Gacha;
using Valdezo.Scene.Gacha.GachaResultDisplay;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Job 6: gacha draws as the gacha screens and their popups make them.</summary>
    public class GachaTests
    {
        private static int Held
        {
            get { return DataManager.PlayerData.CardList.Count + DataManager.PlayerData.CostumeList.Count; }
        }

        [Fact]
        public void PaidDrawFromItsPopupLandsTheCardAndTheStonesLeft()
        {
            PlayerHelpers.SignIn();
            int held = Held;
            int stones = DataManager.PlayerData.StoneInfo.StoneCount;
            Game.Call(done => GachaParameter.Instance.GetGachaStatus(done));
            var popup = DialogsManager.CreateDialog<PayGachaOnePopup>(PayGachaOnePopup.PREFAB_PATH, CommonUIManager.Instance_.gameObject);
            Game.Call(done => { popup.setCallback(done); popup.PlayPayGachaOneTime(); });

            Assert.Equal(held + 1, Held);
            Assert.Single(GachaParameter.Instance.GachaResultList);
            Assert.Equal(stones - GachaParameter.Instance.GetPayGachaStatus(0).Cost1, DataManager.PlayerData.StoneInfo.StoneCount);
        }

        [Fact]
        public void TheDailyDrawFromItsPopupIsTakenOnceADayAtTheDailyCost()
        {
            PlayerHelpers.SignIn();
            int held = Held;
            int stones = DataManager.PlayerData.StoneInfo.StoneCount;
            Game.Call(done => GachaParameter.Instance.GetGachaStatus(done));
            GachaStatus gacha = GachaParameter.Instance.GetPayGachaStatus(0);
            Assert.True(gacha.DailyOpenFlag);
            var popup = DialogsManager.CreateDialog<DailyGachaPopup>(DailyGachaPopup.PREFAB_PATH, CommonUIManager.Instance_.gameObject);
            popup.SetGachaStatus(gacha, DataManager.GameTime);
            Game.Call(done => { popup.setCallback(done); popup.PlayPayGachaElevenTimes(); });
            Game.Call(done => GachaParameter.Instance.GetGachaStatus(done));
            Game.Call(done => GachaParameter.Instance.GetLackStone(done));

            Assert.Equal(held + 1, Held);
            Assert.Equal(stones - gacha.DailyCost, DataManager.PlayerData.StoneInfo.StoneCount);
            Assert.False(GachaParameter.Instance.GetPayGachaStatus(0).DailyOpenFlag);
        }

        [Fact]
        public void ElevenDrawsWithTooFewStonesAreRefusedWithAnErrorPopup()
        {
            PlayerHelpers.SignIn();
            int held = Held;
            int stones = DataManager.PlayerData.StoneInfo.StoneCount;
            Game.Call(done => GachaParameter.Instance.GetGachaStatus(done));
            bool drawn = false;
            GachaParameter.Instance.GetPayGachaCard(GachaParameter.Instance.GetPayGachaStatus(0).GachaId, 11, false, () => drawn = true);
            Game.RunUntil(() => PlayerHelpers.PopupShown);
            Game.Call(done => GachaParameter.Instance.GetLackStone(done));

            Assert.False(drawn);
            Assert.Equal(held, Held);
            Assert.Equal(stones, DataManager.PlayerData.StoneInfo.StoneCount);
        }

        [Fact]
        public void TheFreeGachasFreeChanceDrawsOnceThenADrawWantsFriendPoints()
        {
            PlayerHelpers.SignIn();
            int held = Held;
            int stones = DataManager.PlayerData.StoneInfo.StoneCount;
            Game.Call(done => GachaParameter.Instance.GetGachaStatus(done));
            Assert.Equal(1, GachaParameter.Instance.FreeGachaStatus.FreeChance);
            Game.Call(done => GachaParameter.Instance.GetFreeGachaCard(1, done));
            Game.Call(done => GachaParameter.Instance.GetGachaStatus(done));
            Assert.Equal(0, GachaParameter.Instance.FreeGachaStatus.FreeChance);
            bool drawn = false;
            GachaParameter.Instance.GetFreeGachaCard(1, () => drawn = true);
            Game.RunUntil(() => PlayerHelpers.PopupShown);
            Game.Call(done => GachaParameter.Instance.GetLackStone(done));

            Assert.False(drawn);
            Assert.Equal(held + 1, Held);
            Assert.Equal(stones, DataManager.PlayerData.StoneInfo.StoneCount);
        }

        [Theory]
        [InlineData(10, 50, 10, 50, true)]
        [InlineData(50, 50, 10, 50, false)]
        [InlineData(10, 50, 50, 50, false)]
        [InlineData(49, 50, 49, 50, true)]
        public void ADrawIsAllowedOnlyWhileCardsAndCostumesAreBelowTheirLimits(int cards, int cardLimit, int costumes, int costumeLimit, bool allowed)
        {
            PlayerHelpers.SignIn();
            var info = DataManager.PlayerData.PlayerInfo;
            info.CardCount = cards;
            info.CardLimit = cardLimit;
            info.CostumeCount = costumes;
            info.CostumeLimit = costumeLimit;

            Assert.Equal(allowed, GachaResultBase.CheckGirlNumAndCostumeNum(CommonUIManager.Instance_.gameObject));
        }
    
        [Theory]
        [InlineData(3, 3, true)]
        [InlineData(4, 3, true)]
        [InlineData(2, 3, false)]
        [InlineData(0, 1, false)]
        public void TheTicketGachaIsOpenOnlyWhileTheHeldTicketsCoverADraw(int held, int cost, bool open)
        {
            PlayerHelpers.SignIn();
            Game.Call(done => GachaParameter.Instance.GetGachaStatus(done));
            GachaParameter.Instance.TicketGachaStatusList.Add(new GachaStatus { Type = 3, TicketItemId = 5, Cost1 = cost });
            DataManager.PlayerData.GachaTicketInfoList = held == 0 ? new List<TicketInfo>() : new List<TicketInfo> { new TicketInfo { TicketItemId = 5, TicketCount = held } };

            Assert.Equal(open, GachaParameter.Instance.HasAnyAvailableTicket());
        }
    }
}
