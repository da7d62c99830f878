using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.Gift;
using Valdezo.Scene;
using Valdezo.Scene.Gift;
using Valdezo.Utility;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Gifts listed and received as the gift screen's all-tab button does it.</summary>
    public class GiftTests
    {
        [Fact]
        public void ReceivingEveryGiftAddsTheCardAndTheStones()
        {
            PlayerHelpers.SignIn();
            int stones = DataManager.PlayerData.StoneInfo.StoneCount;
            Game.Call(done => ApiManager.Instance.GiftAlltab(new RequestGiftAlltab { Unit = 10, EveryPage = 1, CardPage = 1, CostumePage = 1, OtherPage = 1 }, done));
            var gifts = DataManager.ResponseGiftAlltab.EveryTabInfo.GiftList;
            GiftInfo card = gifts.Single(g => g.Type == (int)GiftItemType.Card);
            GiftInfo stone = gifts.Single(g => g.Type == (int)GiftItemType.LuckStone);

            var request = new RequestGiftGetlist { PlayerGiftIdList = gifts.Select(g => g.PlayerGiftId).ToArray(), Unit = 10, EveryPage = 1, CardPage = 1, CostumePage = 1, OtherPage = 1 };
            Game.Call(done => ApiManager.Instance.GiftGettaball(request, () => ApiManager.Instance.PurchaseGetstone(done)));

            Assert.Contains(DataManager.PlayerData.CardList, c => c.CardInfo.CardId == card.ItemId);
            Assert.Equal(stones + stone.Count, DataManager.PlayerData.StoneInfo.StoneCount);
            Assert.Equal(3, DataManager.ResponseGiftGetlist.GainGiftCount);
        }

        [Fact]
        public void TheReceiveAllPopupListsEachGiftReceived()
        {
            Screen.SignInWithMasterData();
            ScreenHelpers.SettledGameManager();
            Game.Call(done => ApiManager.Instance.GiftAlltab(new RequestGiftAlltab { Unit = 10, EveryPage = 1, CardPage = 1, CostumePage = 1, OtherPage = 1 }, done));
            var gifts = DataManager.ResponseGiftAlltab.EveryTabInfo.GiftList;
            var request = new RequestGiftGetlist { PlayerGiftIdList = gifts.Select(g => g.PlayerGiftId).ToArray(), Unit = 10, EveryPage = 1, CardPage = 1, CostumePage = 1, OtherPage = 1 };
            Game.Call(done => ApiManager.Instance.GiftGettaball(request, done));
            ValdezoPlayer.SceneBuilder.Build("GiftScene");
            var root = GameObject.Find("GiftScene_UI Root");
            var top = root.GetComponentInChildren<GiftTopDisplay>(true);
            top.gameObject.SetActive(true);
            // as the receive-all button's answer leaves them: the gifts received, then the popup once no card waits for its download
            top.multiGetList_ = DataManager.ResponseGiftGetlist.GainGiftList.Select(g => new GiftStatus(g.Type, g.ItemId, g.Count)).ToList();
            top.CardResourceDownLoad(new System.Collections.Generic.List<int>());

            Valdezo.Dialog.Gift.GiftGetMultiPopup popup = null;
            Game.RunUntil(() => (popup = Object.FindObjectOfType<Valdezo.Dialog.Gift.GiftGetMultiPopup>()) != null && popup.State_ == Valdezo.Dialog.DialogState.Show);
            var rows = popup.GetComponentsInChildren<GetGiftParts>().Where(r => r.GiftStatus_ != null).ToList();
            Assert.Equal(gifts.Select(g => g.ItemId).OrderBy(i => i), rows.Select(r => r.GiftStatus_.ItemId_).OrderBy(i => i));
            Assert.All(rows, r => Assert.NotEmpty(r.label_.text));
            Object.Destroy(popup.gameObject);
            Object.Destroy(root);
        }

        /// <summary>
        /// The girls' tab's filter as its pop-up's buttons set it: orange, the colour of no gift, empties the list and turns the
        /// filter on; orange pressed again leaves no colour, so All comes back with the welcome girl and the filter off.
        /// </summary>
        [Fact]
        public void TheGirlsFilterListsOnlyTheGiftsOfTheColourTicked()
        {
            Screen.SignInWithMasterData();
            ScreenHelpers.SettledGameManager();
            ValdezoPlayer.SceneBuilder.Build("GiftScene");
            var root = GameObject.Find("GiftScene_UI Root");
            try {
                var top = root.GetComponentInChildren<GiftTopDisplay>(true);
                top.SetActive(true);
                EngineHost.Step(1f / 30);
                System.Action<string> tap = name => Assert.True(ValdezoPlayer.Taps.Tap(name, ValdezoPlayer.Taps.Targets()), name);
                tap("GirlTab");
                Game.RunUntil(() => top.girlGiftInfo_.giftList.Count == 1);
                foreach (var filter in new[] { "FilterOffButoon", "FilterOnButton" }) {
                    tap(filter);
                    Game.RunUntil(() => Object.FindObjectOfType<GiftGirlFilterPopup>()?.State_ == DialogState.Show);
                    tap("OrangeButton");
                    tap("OkButton");
                    Game.RunUntil(() => Object.FindObjectOfType<GiftGirlFilterPopup>() == null);
                    Game.RunUntil(() => top.girlGiftInfo_.giftList.Count == (filter == "FilterOffButoon" ? 0 : 1));
                    Assert.Equal(filter == "FilterOffButoon", Screen.Part<UIButton>(top, "FilterOnButton").gameObject.activeSelf);
                }
                Assert.Equal(1003001, top.girlGiftInfo_.giftList[0].ItemId_);
            } finally {
                Object.DestroyImmediate(root);
            }
        }

        /// <summary>
        /// A row's receive leaves the box as it was shown: the gifts left come back (gift/gettaball) in the box's order, newest
        /// first, on its page of 10.
        /// </summary>
        [Fact]
        public void AGiftReceivedByItsRowLeavesTheBoxInItsOrder()
        {
            Screen.SignInWithMasterData();
            ScreenHelpers.SettledGameManager();
            ValdezoPlayer.SceneBuilder.Build("GiftScene");
            var root = GameObject.Find("GiftScene_UI Root");
            try {
                var top = root.GetComponentInChildren<GiftTopDisplay>(true);
                top.SetActive(true);
                top.StartCoroutine(top.OnActivateComplete());
                Game.RunUntil(() => top.allGiftInfo_.giftList.Count == 3);
                var shown = top.allGiftInfo_.giftList.Select(g => g.PlayerGiftId_).ToList();

                Assert.True(ValdezoPlayer.Taps.Tap("GetButton", ValdezoPlayer.Taps.Targets()));
                Game.RunUntil(() => top.allGiftInfo_.giftList.Count == 2);
                var left = top.allGiftInfo_.giftList.Select(g => g.PlayerGiftId_).ToList();
                Assert.Equal(shown.Where(left.Contains), left);
                Assert.Equal("1/1", top.pageLabel_.text);
            } finally {
                Object.DestroyImmediate(root);
            }
        }

        /// <summary>
        /// Each entry reloads the gifts with the sort reset: after the sort button's oldest first, the next entry's gift/alltab
        /// lists them newest first again, under 新しい.
        /// </summary>
        [Fact]
        public void EachEntryListsTheGiftsNewestFirstAgain()
        {
            Screen.SignInWithMasterData();
            ScreenHelpers.SettledGameManager();
            ValdezoPlayer.SceneBuilder.Build("GiftScene");
            var root = GameObject.Find("GiftScene_UI Root");
            try {
                var top = root.GetComponentInChildren<GiftTopDisplay>(true);
                System.Func<List<string>> shown = () => top.allGiftInfo_.giftList.Select(g => g.PlayerGiftId_).ToList();
                top.SetActive(true);
                top.StartCoroutine(top.OnActivateComplete());
                Game.RunUntil(() => top.allGiftInfo_.giftList.Count == 3);
                var newest = shown();
                Assert.True(ValdezoPlayer.Taps.Tap("SortButton", ValdezoPlayer.Taps.Targets()));
                Game.RunUntil(() => shown().SequenceEqual(Enumerable.Reverse(newest)));

                var answered = DataManager.ResponseGiftAlltab;
                top.StartCoroutine(top.OnActivateComplete());
                Game.RunUntil(() => DataManager.ResponseGiftAlltab != answered);
                Assert.Equal(newest, shown());
                Assert.Equal("新しい", Screen.Part<UILabel>(top, "SortButtonLabel").text);
            } finally {
                Object.DestroyImmediate(root);
            }
        }

        /// <summary>The gifts' log button opens the log, which lists the gifts received, newest first (gift/allhistory).</summary>
        [Fact]
        public void TheLogButtonOpensTheLogOfTheGiftsReceived()
        {
            Screen.SignInWithMasterData();
            var game = ScreenHelpers.SettledGameManager();
            Game.Call(done => ApiManager.Instance.GiftAlltab(new RequestGiftAlltab { Unit = 10, EveryPage = 1, CardPage = 1, CostumePage = 1, OtherPage = 1 }, done));
            var gifts = DataManager.ResponseGiftAlltab.EveryTabInfo.GiftList.Select(g => g.PlayerGiftId).ToList();
            Game.Call(done => ApiManager.Instance.GiftGettaball(new RequestGiftGetlist { PlayerGiftIdList = gifts.ToArray(), Unit = 10, EveryPage = 1, CardPage = 1, CostumePage = 1, OtherPage = 1 }, done));
            ValdezoPlayer.SceneBuilder.Build("GiftScene");
            var root = GameObject.Find("GiftScene_UI Root");
            var transition = typeof(GameManager).GetProperty("IsTransition_");
            try {
                var top = root.GetComponentInChildren<GiftTopDisplay>(true);
                var log = root.GetComponentInChildren<GiftLogDisplay>(true);
                var logged = (List<GiftStatus>)ValdezoPlayer.GameTypes.GetValue(log, "logList_");
                top.SetActive(true);
                EngineHost.Step(1f / 30);
                // the slide the button asks for is left to the test's game manager, resting: the log opens as the slide opens it
                transition.SetValue(game, true);
                Assert.True(ValdezoPlayer.Taps.Tap("GiftLogButton", ValdezoPlayer.Taps.Targets()));
                log.SetActive(true);
                log.StartCoroutine(log.OnActivateStart());

                Game.RunUntil(() => logged.Count > 0);
                Assert.Equal(gifts, logged.Select(g => g.PlayerGiftId_));
            } finally {
                transition.SetValue(game, false);
                Object.DestroyImmediate(root);
            }
        }

        [Fact]
        public void GiftRowsFindTheScreenByItsTagAndTheirTemplateStaysOff()
        {
            Game.SignIn();
            ScreenHelpers.SettledGameManager();
            ValdezoPlayer.SceneBuilder.Build("GiftScene");
            var root = GameObject.Find("GiftScene_UI Root");
            var top = root.GetComponentInChildren<GiftTopDisplay>(true);
            var template = (GiftListParts)ValdezoPlayer.GameTypes.GetValue(top.scrollViewGiftList_, "cellPrefab_");
            top.gameObject.SetActive(true);   // as the screen and its list are when the list makes its rows
            top.scrollViewGiftList_.gameObject.SetActive(true);

            var row = Object.Instantiate(template);

            Assert.False(template.gameObject.activeInHierarchy);
            Assert.Same(top.gameObject, row.giftTop_);
            Object.Destroy(root);
            Object.Destroy(row.gameObject);
        }

        /// <summary>
        /// The receive-all pop-up's list moved to a later row, laid out three gifts a row as a grid of icons would be: its cells
        /// hold that row's gifts and the rows under it (a row's number is not a gift's index), every cell used.
        /// </summary>
        [Fact]
        public void AListOfThreeARowMovedToALaterRowHoldsThatRowsGifts()
        {
            var list = GiftGrid();
            try {
                list.SetScrollPositionByIndex(15);
                Assert.Subset(new HashSet<int>(Held(list)), new HashSet<int>(Enumerable.Range(45, 15)));
                Assert.Equal(list.CellGroupList_.Sum(g => g.Count), Held(list).Count);
            } finally {
                Object.DestroyImmediate(list.gameObject);
            }
        }

        /// <summary>The same list, which scrolls down, set at its end: it shows its last row, not its top.</summary>
        [Fact]
        public void AListSetAtItsEndShowsItsLastRow()
        {
            var list = GiftGrid();
            try {
                list.SetScrollPositionEnd();
                Assert.Contains(59, Held(list));
                Assert.DoesNotContain(0, Held(list));
            } finally {
                Object.DestroyImmediate(list.gameObject);
            }
        }

        /// <summary>The receive-all pop-up's list, three a row, holding 60 gifts (20 rows).</summary>
        private static ScrollViewGetGiftList GiftGrid()
        {
            var go = new GameObject("ScrollViewGetGiftList");
            go.SetActive(false);
            var list = (ScrollViewGetGiftList)ValdezoPlayer.Wiring.AddWired(go, typeof(ScrollViewGetGiftList), new List<Component>());
            list.MaxCellMember = 3;
            go.SetActive(true);
            list.PanelActivate(Enumerable.Range(1, 60).Select(i => new GiftStatus(i.ToString(), (int)GiftItemType.Gal, 0, i, System.DateTime.Now, 0, "")).ToList());
            return list;
        }

        /// <summary>The indexes of the gifts the list's cells hold.</summary>
        private static List<int> Held(ScrollViewGetGiftList list)
        {
            return list.CellGroupList_.SelectMany(g => g).Select(c => c.Index_).Where(i => i >= 0).ToList();
        }
    }
}
