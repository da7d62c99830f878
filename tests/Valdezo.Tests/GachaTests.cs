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
        public void PaidDrawFromItsPopupLandsTheCardAndCostsItsStones()
        {
            PopupHelpers.SignIn();
            int held = Held;
            int stones = DataManager.PlayerData.StoneInfo.StoneCount;
            Game.Call(done => GachaParameter.Instance.GetGachaStatus(done));
            var popup = DialogsManager.CreateDialog<PayGachaOnePopup>(PayGachaOnePopup.PREFAB_PATH, CommonUIManager.Instance_.gameObject);
            Game.Call(done => { popup.setCallback(done); popup.PlayPayGachaOneTime(); });
            Game.Call(done => GachaParameter.Instance.GetLackStone(done));

            Assert.Equal(held + 1, Held);
            Assert.Single(GachaParameter.Instance.GachaResultList);
            Assert.Equal(stones - GachaParameter.Instance.GetPayGachaStatus(0).Cost1, DataManager.PlayerData.StoneInfo.StoneCount);
        }

        [Fact]
        public void ElevenDrawsWithTooFewStonesAreRefusedWithAnErrorPopup()
        {
            PopupHelpers.SignIn();
            int held = Held;
            int stones = DataManager.PlayerData.StoneInfo.StoneCount;
            Game.Call(done => GachaParameter.Instance.GetGachaStatus(done));
            bool drawn = false;
            GachaParameter.Instance.GetPayGachaCard(GachaParameter.Instance.GetPayGachaStatus(0).GachaId, 11, false, () => drawn = true);
            Game.RunUntil(() => PopupHelpers.Shown);
            Game.Call(done => GachaParameter.Instance.GetLackStone(done));

            Assert.False(drawn);
            Assert.Equal(held, Held);
            Assert.Equal(stones, DataManager.PlayerData.StoneInfo.StoneCount);
        }

        [Theory]
        [InlineData(10, 50, 10, 50, true)]
        [InlineData(50, 50, 10, 50, false)]
        [InlineData(10, 50, 50, 50, false)]
        [InlineData(49, 50, 49, 50, true)]
        public void ADrawIsAllowedOnlyWhileCardsAndCostumesAreBelowTheirLimits(int cards, int cardLimit, int costumes, int costumeLimit, bool allowed)
        {
            PopupHelpers.SignIn();
            var info = DataManager.PlayerData.PlayerInfo;
            info.CardCount = cards;
            info.CardLimit = cardLimit;
            info.CostumeCount = costumes;
            info.CostumeLimit = costumeLimit;

            Assert.Equal(allowed, GachaResultBase.CheckGirlNumAndCostumeNum(CommonUIManager.Instance_.gameObject));
        }
    }
}
