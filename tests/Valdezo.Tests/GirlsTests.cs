using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Valdezo.Data;
using Valdezo.Scene.Common.UI;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Home.Girls.Popup;
using Valdezo.Utility;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Job 13: girls (cards); one locked from her detail pop-up stays locked on the server, the lead girl, and the girl list's sort orders.</summary>
    public class GirlsTests : ScreenTest
    {
        private static PlayerCardInfo held(int cardId)
        {
            return DataManager.PlayerData.CardList.First(c => c.CardInfo.CardId == cardId);
        }

        /// <summary>A signed-in player's detail pop-up.</summary>
        private static GirlsDetailPopup detail()
        {
            Screen.SignInWithMasterData();
            return Screen.Dialog<GirlsDetailPopup>();
        }

        [Fact]
        public void AGirlLockedFromHerDetailStaysLockedOnTheServer()
        {
            var popup = detail();
            popup.ShowDetailPopup(held(1001001));
            Screen.Part<ProtectionSwitch>(popup, "ProtectionSwitch").OnClick();
            Game.RunUntil(() => held(1001001).CardInfo.ProtectFlg == 1, 5);

            DataManager.PlayerData.CardList.Clear();
            Game.Call(done => ApiManager.Instance.CardList(done));
            Assert.Equal(1, held(1001001).CardInfo.ProtectFlg);
            Assert.Equal(0, held(1002001).CardInfo.ProtectFlg);
        }

        [Fact]
        public void ANewLeadGirlCanNoLongerBeMadeLeadFromHerDetail()
        {
            var popup = detail();
            var support = Screen.Part<UIButton>(popup, "SupportButton");
            popup.ShowDetailPopup(held(1002001));
            Assert.True(support.isEnabled);

            var lead = new RequestHomeSetleadcard { PlayerCardId = held(1002001).CardInfo.PlayerCardId };
            Game.Call(done => ApiManager.Instance.HomeSetleadcard(lead, done));
            popup.ShowDetailPopup(held(1002001));
            Assert.False(support.isEnabled);
            popup.ShowDetailPopup(held(1001001));
            Assert.True(support.isEnabled);
        }

        /// <summary>A lesson's material icon as its prefab gives it: with no long press connected, its frames run.</summary>
        [Fact]
        public void AMaterialIconWithNoLongPressConnectedRunsItsFrames()
        {
            var icon = Screen.Dialog<Valdezo.Scene.Home.Girls.MaterialGirlIcon>();
            typeof(UiTouchForSwipe).GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(icon, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        /// <summary>Cards 1001001 and 1002001 (rarity 1) and 1003001 (rarity 2), with attack 300/200/100, level 1/5/3, life 10/30/20; rarity ties go to attack.</summary>
        [Theory]
        [InlineData(SortCondition.Rarity, SortOrder.Desc, new[] { 1003001, 1001001, 1002001 })]
        [InlineData(SortCondition.Rarity, SortOrder.Asc, new[] { 1002001, 1001001, 1003001 })]
        [InlineData(SortCondition.Level, SortOrder.Desc, new[] { 1002001, 1003001, 1001001 })]
        [InlineData(SortCondition.Level, SortOrder.Asc, new[] { 1001001, 1003001, 1002001 })]
        [InlineData(SortCondition.HitPoint, SortOrder.Desc, new[] { 1002001, 1003001, 1001001 })]
        [InlineData(SortCondition.Performance, SortOrder.Desc, new[] { 1001001, 1002001, 1003001 })]
        [InlineData(SortCondition.Performance, SortOrder.Asc, new[] { 1003001, 1002001, 1001001 })]
        public void TheGirlListSortsByTheChosenConditionAndOrder(SortCondition condition, SortOrder order, int[] expected)
        {
            Screen.SignInWithMasterData();
            Game.Call(done => ApiManager.Instance.GiftGettaball(new RequestGiftGetlist { PlayerGiftIdList = new string[0] }, done));
            var values = new Dictionary<int, int[]> { { 1001001, new[] { 300, 1, 10 } }, { 1002001, new[] { 200, 5, 30 } }, { 1003001, new[] { 100, 3, 20 } } };
            foreach (var pair in values) {
                held(pair.Key).CardInfo.Attack = pair.Value[0];
                held(pair.Key).CardInfo.Level = pair.Value[1];
                held(pair.Key).CardInfo.StageLp = pair.Value[2];
            }
            var sorted = SortUtility.GetSortGirls(SortDisplay.GirlsGirlList, values.Keys.Select(held).ToList(), new List<ValdezoAttribute> { ValdezoAttribute.All }, condition, order);
            Assert.Equal(expected, sorted.Select(c => c.CardInfo.CardId));
        }
    }
}
