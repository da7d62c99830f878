using System.Linq;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Dialog.FormUnit;
using Valdezo.Scene.FormUnit;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Unit editing; a unit renamed in its dialog is stored by the server and read back, its order, its clearing, its costumes picked in the costume change, and the unit's working copy.</summary>
    public class FormUnitTests : ScreenTest
    {
        /// <summary>A signed-in player with one unit of five slots (the first card in the first), and the unit screens' working copy of it.</summary>
        private static string[] signInWithUnit()
        {
            Screen.NewPlayer();
            var cards = new[] { DataManager.PlayerData.CardList[0].CardInfo.PlayerCardId, DataManager.PlayerData.CardList[1].CardInfo.PlayerCardId };
            var unit = new RequestDeckUpdate { DeckIndex = 1, Name = "Unit 1", PlayerCardIdList = new[] { cards[0], "", "", "", "" } };
            Game.Call(done => ApiManager.Instance.DeckUpdate(unit, done));
            Game.Call(done => ApiManager.Instance.DeckList(done));
            FormUnitScene.tempDeckData.SetUp();
            return cards;
        }

        [Fact]
        public void ARenamedUnitIsStoredByTheServerAndReadBack()
        {
            signInWithUnit();
            var dialog = Screen.Dialog<FormUnitEditNameDialog>();
            dialog.SetUp();
            bool closed = false;
            dialog.OnCloseEndAction = () => closed = true;
            dialog.OpenDialog();
            Screen.Part<UILabel>(dialog, "DeckNameLabel").text = "Stars";
            dialog.OnChangeInput();
            dialog.OnClickDecision();
            Game.RunUntil(() => closed, 5);

            DataManager.PlayerData.DeckList.Clear();
            Game.Call(done => ApiManager.Instance.DeckList(done));
            var unit = DataManager.PlayerData.DeckList.First().DeckInfo;
            Assert.Equal("Stars", unit.Name);
            Assert.Equal(5, unit.PlayerCardIdList.Count);
        }

        [Theory]
        [InlineData("Unit 1", false)]
        [InlineData("", false)]
        [InlineData("Unit 2", true)]
        public void TheRenameIsDecidedOnlyForANewNonEmptyName(string name, bool enabled)
        {
            signInWithUnit();
            var dialog = Screen.Dialog<FormUnitEditNameDialog>();
            dialog.SetUp();
            dialog.OpenDialog();
            // typed into the name's input as the player types a text line
            Assert.True(ValdezoPlayer.Taps.Tap("text:DeckNameLabel=" + name, ValdezoPlayer.Taps.Targets()));
            Assert.Equal(enabled, Screen.Part<UIButton>(dialog, "DecideButton").isEnabled);
        }

        [Fact]
        public void ChoosingTheCardAlreadyInASlotEmptiesTheSlot()
        {
            var cards = signInWithUnit();
            var unit = FormUnitScene.tempDeckData;
            unit.TargetGirlIndex_ = 1;
            unit.SetTargetGirlId(cards[1]);
            Assert.Equal(cards[1], unit.GetTargetGirlId());
            Assert.True(unit.TargetEdited_);

            unit.SetTargetGirlId(cards[1]);
            Assert.Equal(string.Empty, unit.GetTargetGirlId());
        }

        /// <summary>A girl and a costume put in the working copy leave the player's unit as it was until the unit is sent.</summary>
        [Fact]
        public void EditsInTheWorkingCopyLeaveThePlayersUnitUntilSent()
        {
            var cards = signInWithUnit();
            var held = DataManager.PlayerData.DeckList.First().DeckInfo;
            var head = held.HeadPlayerCostumeId;
            var unit = FormUnitScene.tempDeckData;
            unit.TargetGirlIndex_ = 1;
            unit.SetTargetGirlId(cards[1]);
            unit.SetTargetHeadCostumeId(DataManager.PlayerData.CostumeList[0].CostumeInfo.PlayerCostumeId);

            Assert.Equal(new[] { cards[0], "", "", "", "" }, held.PlayerCardIdList);
            Assert.Equal(head, held.HeadPlayerCostumeId);
        }
    
        /// <summary>
        /// The unit screen as its scene gives it: the first unit's seven girls on the board, the arrow to the new
        /// player's second unit, its leader slot's tap and a row of the girl list put that girl in the slot.
        /// </summary>
        [Fact]
        public void ASlotOfTheSecondUnitTakesTheGirlTappedInTheList()
        {
            Screen.SignInWithMasterData();
            var game = ScreenHelpers.SettledGameManager();
            var resting = game.CurrentDisplay_;
            var transition = ScreenHelpers.RunningTransition(game);
            ValdezoPlayer.SceneBuilder.Build("FormUnitScene");
            var root = GameObject.Find("FormUnitScene_UI Root");
            try {
                var top = root.GetComponentInChildren<FormUnitTopDisplay>(true);
                var list = root.GetComponentInChildren<FormUnitSelectGirlDisplay>(true);
                top.SetActive(true);
                list.SetActive(true);
                EngineHost.Step(1f / 30);   // their Start
                top.StartCoroutine(top.OnActivateStart());
                Assert.True(ValdezoPlayer.Taps.Tap("RightArrowButton", ValdezoPlayer.Taps.Targets()));
                // the slides to the girl list and back throw where the test's game manager rests at its boot; begun from a display an earlier test left, they are dropped at its end
                Assert.True(ValdezoPlayer.Taps.Tap("ContainerList/LeaderGirlIcon", ValdezoPlayer.Taps.Targets()));
                list.StartCoroutine(list.OnActivateStart());
                Assert.True(ValdezoPlayer.Taps.Tap("CellPrefab(Clone)#1", ValdezoPlayer.Taps.Targets()));

                var unit = FormUnitScene.tempDeckData;
                Assert.Equal((2, 0), (unit.GetTargetDeckData().DeckInfo.DeckIndex, unit.TargetGirlIndex_));
                Assert.Contains(DataManager.PlayerData.CardList, c => c.CardInfo.PlayerCardId == unit.GetTargetGirlId());
            } finally {
                Object.DestroyImmediate(root);
                ScreenHelpers.DropTransitionBegunSince(game, transition, resting);
            }
        }

        /// <summary>
        /// The unit screen's costume slot opens the costume change, whose row picked and decided goes into the unit, which the
        /// unit screen sends (deck/update) and the server keeps.
        /// </summary>
        [Fact]
        public void AHeadPickedInTheCostumeChangeIsStoredWithTheUnit()
        {
            Screen.SignInWithMasterData();
            var game = ScreenHelpers.SettledGameManager();
            var resting = game.CurrentDisplay_;
            var transition = ScreenHelpers.RunningTransition(game);
            ValdezoPlayer.SceneBuilder.Build("FormUnitScene");
            var root = GameObject.Find("FormUnitScene_UI Root");
            try {
                var top = root.GetComponentInChildren<FormUnitTopDisplay>(true);
                var change = root.GetComponentInChildren<FormUnitChangeCostumeDisplay>(true);
                top.SetActive(true);
                change.SetActive(true);
                EngineHost.Step(1f / 30);
                top.StartCoroutine(top.OnActivateStart());
                top.StartCoroutine(top.OnActivateComplete());
                Assert.True(ValdezoPlayer.Taps.Tap("RightArrowButton", ValdezoPlayer.Taps.Targets()));
                // the slides to the costume change and back throw where the test's game manager rests at its boot; begun from a display an earlier test left, they are dropped at its end
                Assert.True(ValdezoPlayer.Taps.Tap("ContainerList/CostumeHeadIcon", ValdezoPlayer.Taps.Targets()));
                change.StartCoroutine(change.OnActivateStart());
                Assert.True(ValdezoPlayer.Taps.Tap("CellPrefab(Clone)#1", ValdezoPlayer.Taps.Targets()));
                Assert.True(ValdezoPlayer.Taps.Tap("DecideButton", ValdezoPlayer.Taps.Targets()));
                var head = FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.HeadPlayerCostumeId;
                DataManager.ResponseDeckUpdate = null;
                top.StartCoroutine(top.OnActivateStart());
                Game.RunUntil(() => DataManager.ResponseDeckUpdate != null, 5);

                DataManager.PlayerData.DeckList.Clear();
                Game.Call(done => ApiManager.Instance.DeckList(done));
                Assert.Equal(1, DataManager.PlayerData.CostumeList.Single(c => c.CostumeInfo.PlayerCostumeId == head).MasterCostume.Position);
                Assert.Equal(head, DataManager.PlayerData.DeckList[1].DeckInfo.HeadPlayerCostumeId);
            } finally {
                Object.DestroyImmediate(root);
                ScreenHelpers.DropTransitionBegunSince(game, transition, resting);
            }
        }

        /// <summary>The order screen as its scene gives it: the first girl dragged onto the second swaps them and offers the decision.</summary>
        [Fact]
        public void AGirlDraggedOntoAnotherSwapsTheOrder()
        {
            Screen.SignInWithMasterData();
            ScreenHelpers.SettledGameManager();
            ValdezoPlayer.SceneBuilder.Build("FormUnitScene");
            var root = GameObject.Find("FormUnitScene_UI Root");
            try {
                var order = root.GetComponentInChildren<FormUnitChangeOrderDisplay>(true);
                order.SetActive(true);
                EngineHost.Step(1f / 30);
                var cards = DataManager.PlayerData.DeckList[0].DeckInfo.PlayerCardIdList.ToList();
                order.StartCoroutine(order.OnActivateStart());
                Assert.True(ValdezoPlayer.Taps.Tap("drag:OrderCellList#1=OrderCellList1#2", ValdezoPlayer.Taps.Targets()));
                Assert.Equal(new[] { cards[1], cards[0] }.Concat(cards.Skip(2)), order.ChangeOrderDeckInfo_.PlayerCardIdList);
                Assert.True(Screen.Part<UIButton>(order, "DecideButton").isEnabled);
            } finally {
                Object.DestroyImmediate(root);
            }
        }

        [Fact]
        public void AClearedUnitKeepsItsPlacesEmpty()
        {
            signInWithUnit();
            Game.Call(done => ApiManager.Instance.DeckDelete(new RequestDeckDelete { DeckIndex = 1 }, done));
            Assert.Equal(new[] { "", "", "", "", "" }, DataManager.PlayerData.DeckList.First().DeckInfo.PlayerCardIdList);

            Game.Call(done => ApiManager.Instance.DeckList(done));
            Assert.Equal(new[] { "", "", "", "", "" }, DataManager.PlayerData.DeckList.First().DeckInfo.PlayerCardIdList);
        }

        /// <summary>Paging through three units wraps around at both ends.</summary>
        [Theory]
        [InlineData("R", 1)]
        [InlineData("L", 2)]
        [InlineData("RRR", 0)]
        [InlineData("LLR", 2)]
        public void PagingThroughTheUnitsWrapsAround(string moves, int index)
        {
            Screen.NewPlayer();
            for (int i = 1; i <= 3; i++) {
                var unit = new RequestDeckUpdate { DeckIndex = i, Name = "Unit " + i, PlayerCardIdList = new[] { "", "", "", "", "" } };
                Game.Call(done => ApiManager.Instance.DeckUpdate(unit, done));
            }
            Game.Call(done => ApiManager.Instance.DeckList(done));
            FormUnitScene.tempDeckData.SetUp();
            foreach (char move in moves) {
                if (move == 'R') {
                    FormUnitScene.tempDeckData.MoveRight();
                } else {
                    FormUnitScene.tempDeckData.MoveLeft();
                }
            }
            Assert.Equal("Unit " + (index + 1), FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.Name);
        }
    }
}
