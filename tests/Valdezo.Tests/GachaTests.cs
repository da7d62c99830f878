/*
 * Exercises gacha draws and the invitation centre against the server, mostly by creating each
 * popup through DialogsManager and calling its buttons or play methods directly. Held sums cards
 * and costumes, so a draw landing either kind raises it by one. Refusals are checked by waiting
 * for PlayerHelpers.PopupShown, then confirming that neither the holdings nor the stone count
 * changed. The invitation centre tests first load downloads, avatar model data and costume tables
 * through SignInInASceneWithTheGirlsModels and leave the scene in finally blocks.
 */
using System.Collections.Generic;
using System.Linq;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.Gacha;
using Valdezo.Dialog.Gacha.InvitationCenter;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Gacha;
using Valdezo.Scene.Gacha.GachaResultDisplay;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Gacha draws as the gacha screens and their popups make them.</summary>
    public class GachaTests
    {
        /// <summary>
        /// Cards and costumes together, since a draw may land either.
        /// </summary>
        private static int Held
        {
            get { return DataManager.PlayerData.CardList.Count + DataManager.PlayerData.CostumeList.Count; }
        }

        /// <summary>A signed-in player in a scene, with the downloads, the avatar model list and the costume tables that the invitation centre's girls load from.</summary>
        private static void SignInInASceneWithTheGirlsModels()
        {
            Screen.SignInWithMasterData();
            // The download runs to completion before the avatar and costume data are read.
            Game.Call(done => Singleton<AssetDownloadManager>.Instance.Download(done, Valdezo.Utility.DownloadShow.Full, Valdezo.Utility.DownloadType.All, false, null, "1"));
            Game.Call(done => Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarModelInfomations.Instance.LoadAvatarIdModelInfomationList(done));
            Game.Call(done => CsvFile.Instance.StartCoroutine(CsvFile.Instance.LoadCpkCsvWithoutAndroidEffect(done)));
            // The scene is entered only once every load above has finished.
            Device.Scene();
        }

        [Fact]
        public void PaidDrawFromItsPopupLandsTheCardAndTheStonesLeft()
        {
            PlayerHelpers.SignIn();
            int held = Held;
            int stones = DataManager.PlayerData.StoneInfo.StoneCount;
            Game.Call(done => GachaParameter.Instance.GetGachaStatus(done));
            var popup = DialogsManager.CreateDialog<PayGachaOnePopup>(PayGachaOnePopup.PREFAB_PATH, CommonUIManager.Instance_.gameObject);
            // The callback is set before the draw starts, so Game.Call returns only when the draw
            // has ended.
            Game.Call(done => { popup.setCallback(done); popup.PlayPayGachaOneTime(); });

            Assert.Equal(held + 1, Held);
            Assert.Single(GachaParameter.Instance.GachaResultList);
            // The stones fall by Cost1 of the first paid gacha, the price of one draw.
            Assert.Equal(stones - GachaParameter.Instance.GetPayGachaStatus(0).Cost1, DataManager.PlayerData.StoneInfo.StoneCount);
        }

        /// <summary>The draw's animation screen, once shown, plays its animation (the sequencer starts it), whose touch leads on to the result.</summary>
        [Fact]
        public void TheDrawsAnimationScreenPlaysItsAnimation()
        {
            Screen.SignInWithMasterData();
            Game.Call(done => GachaParameter.Instance.GetGachaStatus(done));
            var popup = DialogsManager.CreateDialog<PayGachaOnePopup>(PayGachaOnePopup.PREFAB_PATH, CommonUIManager.Instance_.gameObject);
            Game.Call(done => { popup.setCallback(done); popup.PlayPayGachaOneTime(); });
            // The old gacha scene root is removed at once so the build below leaves a single root
            // to find.
            UnityEngine.Object.DestroyImmediate(UnityEngine.GameObject.Find("GachaScene_UIRoot"));
            ScreenHelpers.SettledGameManager();
            ValdezoPlayer.SceneBuilder.Build("GachaScene");
            var root = UnityEngine.GameObject.Find("GachaScene_UIRoot");
            try {
                var screen = root.GetComponentInChildren<Valdezo.Scene.Gacha.GachaAnimation.GachaAnimationDisplay>(true);
                // The draw type is set before activation, so the screen plays the single paid
                // draw's animation.
                screen.GachaType = Valdezo.Scene.Gacha.GachaAnimation.GachaAnimationDisplay.GType.PayOnce;
                screen.gameObject.SetActive(true);
                screen.OnActivateStart().MoveNext();
                screen.OnActivateComplete().MoveNext();
                var animate = (UnityEngine.GameObject)ValdezoPlayer.GameTypes.GetValue(screen, "Animate");

                // The Animator's isStart flag is waited for within five seconds; the sequencer
                // sets it once the screen is shown.
                Game.RunUntil(() => animate.GetComponent<UnityEngine.Animator>().GetBool("isStart"), 5);
            } finally {
                UnityEngine.Object.DestroyImmediate(root);
            }
        }

        [Fact]
        public void TheDailyDrawFromItsPopupIsTakenOnceADayAtTheDailyCost()
        {
            PlayerHelpers.SignIn();
            int held = Held;
            int stones = DataManager.PlayerData.StoneInfo.StoneCount;
            Game.Call(done => GachaParameter.Instance.GetGachaStatus(done));
            GachaStatus gacha = GachaParameter.Instance.GetPayGachaStatus(0);
            // A new player's first paid gacha has its daily draw open.
            Assert.True(gacha.DailyOpenFlag);
            var popup = DialogsManager.CreateDialog<DailyGachaPopup>(DailyGachaPopup.PREFAB_PATH, CommonUIManager.Instance_.gameObject);
            // The popup is given the gacha status and the current game time.
            popup.SetGachaStatus(gacha, DataManager.GameTime);
            // The daily draw starts through PlayPayGachaElevenTimes; the assertions below expect a
            // single new item from it.
            Game.Call(done => { popup.setCallback(done); popup.PlayPayGachaElevenTimes(); });
            // The status is fetched again so DailyOpenFlag reflects the draw just taken.
            Game.Call(done => GachaParameter.Instance.GetGachaStatus(done));
            Game.Call(done => GachaParameter.Instance.GetLackStone(done));

            Assert.Equal(held + 1, Held);
            Assert.Equal(stones - gacha.DailyCost, DataManager.PlayerData.StoneInfo.StoneCount);
            // After one daily draw the daily chance is closed.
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
            // Eleven draws are asked for; the callback raises drawn only if the draw goes through.
            GachaParameter.Instance.GetPayGachaCard(GachaParameter.Instance.GetPayGachaStatus(0).GachaId, 11, false, () => drawn = true);
            // The error popup shows that the server refused the draw.
            Game.RunUntil(() => PlayerHelpers.PopupShown);
            Game.Call(done => GachaParameter.Instance.GetLackStone(done));

            Assert.False(drawn);
            Assert.Equal(held, Held);
            // A refused draw changes neither the holdings nor the stones.
            Assert.Equal(stones, DataManager.PlayerData.StoneInfo.StoneCount);
        }

        /// <summary>
        /// The paid result's draw-again eleven (PayGachaResultDisplay.PayGachaEleven) opens PayGachaElevenPopup, whose PlayButton
        /// asks gacha/lot for 11 draws, as the gacha top's eleven does (a new player's stones, short of Cost11, are refused).
        /// </summary>
        [Fact]
        public void TheDrawAgainElevenPopupAsksForElevenDraws()
        {
            PlayerHelpers.SignIn();
            Game.Call(done => GachaParameter.Instance.GetGachaStatus(done));
            var popup = DialogsManager.CreateDialog<PayGachaElevenPopup>(PayGachaElevenPopup.PREFAB_PATH, CommonUIManager.Instance_.gameObject);
            popup.SetUp();
            // The PlayButton's onClick handlers run directly, as a tap would.
            EventDelegate.Execute(Screen.Part<UIButton>(popup, "PlayButton").onClick);
            Game.RunUntil(() => PlayerHelpers.PopupShown);

            // GachaLotNum records the eleven draws asked for, although the server refuses them.
            Assert.Equal(11, GachaParameter.Instance.GachaLotNum);
        }

        [Fact]
        public void TheFreeGachasFreeChanceDrawsOnceThenADrawWantsFriendPoints()
        {
            PlayerHelpers.SignIn();
            int held = Held;
            int stones = DataManager.PlayerData.StoneInfo.StoneCount;
            Game.Call(done => GachaParameter.Instance.GetGachaStatus(done));
            // A new player has one free chance.
            Assert.Equal(1, GachaParameter.Instance.FreeGachaStatus.FreeChance);
            Game.Call(done => GachaParameter.Instance.GetFreeGachaCard(1, done));
            Game.Call(done => GachaParameter.Instance.GetGachaStatus(done));
            // The free draw used the chance, leaving 0.
            Assert.Equal(0, GachaParameter.Instance.FreeGachaStatus.FreeChance);
            bool drawn = false;
            // With no free chance left this draw wants friend points and is refused with a popup.
            GachaParameter.Instance.GetFreeGachaCard(1, () => drawn = true);
            Game.RunUntil(() => PlayerHelpers.PopupShown);
            Game.Call(done => GachaParameter.Instance.GetLackStone(done));

            Assert.False(drawn);
            // Only the first free draw added an item, and no stones were spent.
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

            // Either count at its limit refuses the draw: 50 of 50 cards or 50 of 50 costumes
            // returns false, while 49 of 50 for both returns true.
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
            // A ticket gacha of type 3 is added, taking ticket item 5 at cost tickets a draw.
            GachaParameter.Instance.TicketGachaStatusList.Add(new GachaStatus { Type = 3, TicketItemId = 5, Cost1 = cost });
            // Holding none is given as an empty ticket list, not as an entry with a count of 0.
            DataManager.PlayerData.GachaTicketInfoList = held == 0 ? new List<TicketInfo>() : new List<TicketInfo> { new TicketInfo { TicketItemId = 5, TicketCount = held } };

            // Open when held tickets reach the cost: 3 of 3 and 4 of 3 are open, 2 of 3 and 0 of 1
            // are not.
            Assert.Equal(open, GachaParameter.Instance.HasAnyAvailableTicket());
        }

        /// <summary>
        /// The invitation centre lists the girls of master_avatar_choices the player lacks (a new player holds Aoi, her first
        /// girl, counted in AvatarInviteCount against the 3 of AvatarInviteLimit). A girl's confirm pop-up shows her name and,
        /// once her model is up, invites her (avatar/invite): she is held and off the list, and one invite is left.
        /// </summary>
        [Fact]
        public void TheInvitationCentreInvitesAGirlFromHerConfirmPopUp()
        {
            SignInInASceneWithTheGirlsModels();
            var game = GameManager.Instance_;
            var resting = game.CurrentDisplay_;
            try {
                // as the centre's screen reads them when it opens
                var centre = GachaParameter.Instance;
                // Reads the choices, the master avatars and the player's avatars in the order the
                // centre's screen does, and returns the names listed.
                System.Func<IEnumerable<string>> listed = () => {
                    centre.GetMstAvatarChoices();
                    centre.GetMasterAvatarList();
                    Game.Call(done => centre.GetPlayerAvatarList(done));
                    return centre.AvatarCharacters.Select(c => c.Character_name).ToList();
                };
                Assert.Equal(new[] { "Rin", "Mio" }, listed());

                // The second listed girl is selected, the one the popup is then expected to name.
                centre.SelectCharacterID = centre.AvatarCharacters[1].Character_id;
                var popup = DialogsManager.CreateDialog<CenterInvitationConfirmPopUp>(CenterInvitationConfirmPopUp.PREFAB_PATH);
                popup.OpenDialog(null, null, false);
                // The popup is ready once shown and its private isAvatarStanbyOk flag is set, that
                // is once the girl's model is up.
                Game.RunUntil(() => popup.State_ == DialogState.Show && (bool)ValdezoPlayer.GameTypes.GetValue(popup, "isAvatarStanbyOk"));
                Assert.Equal("Mio", Screen.Part<UILabel>(popup, "CharacterNameLabel").text);
                Assert.True(Screen.Part<UIButton>(popup, "InviteButton_Image").isEnabled);
                // the invite's answer fades to the result screen: here, the screen already shown
                ScreenHelpers.SetCurrentDisplay(game, GameManager.Displays.InvitationCenterResult);
                popup.TouchInvitation();
                // The wait ends once the invited girl is among the player's avatars.
                Game.RunUntil(() => DataManager.PlayerData.AvatarList.Any(a => a.MasterAvatar.Name == "Mio"));
                // The centre records the player avatar id of the girl just invited.
                Assert.Equal(DataManager.PlayerData.AvatarList.Single(a => a.MasterAvatar.Name == "Mio").AvatarInfo.PlayerAvatarId, centre.InvitePlayerAvatarID);

                // The invited girl has left the list.
                Assert.Equal(new[] { "Rin" }, listed());
                var info = DataManager.PlayerData.PlayerInfo;
                // Of the three invites one is left.
                Assert.Equal(1, info.AvatarInviteLimit - info.AvatarInviteCount);
            } finally {
                // The resting display is restored and the scene left even if an assertion fails.
                ScreenHelpers.SetCurrentDisplay(game, resting);
                Device.LeaveScene();
            }
        }

        /// <summary>
        /// The back key closes the invitation centre's confirm pop-up as its close button does: the screen's close callback
        /// (the centre's screen sets it, to take back its pop-up and menu) runs.
        /// </summary>
        [Fact]
        public void TheBackKeyClosesTheCentresConfirmPopUpWithTheScreensCloseCallback()
        {
            SignInInASceneWithTheGirlsModels();
            try {
                var centre = GachaParameter.Instance;
                centre.GetMstAvatarChoices();
                centre.GetMasterAvatarList();
                Game.Call(done => centre.GetPlayerAvatarList(done));
                centre.SelectCharacterID = centre.AvatarCharacters[0].Character_id;
                int closed = 0;
                var popup = DialogsManager.CreateDialog<CenterInvitationConfirmPopUp>(CenterInvitationConfirmPopUp.PREFAB_PATH);
                // The counter shows how many times the close callback runs.
                popup.CloseCallBack = () => closed++;
                popup.OpenDialog(null, null, false);
                Game.RunUntil(() => popup.State_ == DialogState.Show && (bool)ValdezoPlayer.GameTypes.GetValue(popup, "isAvatarStanbyOk"));
                popup.TouchBackButtonOnHard();
                // The back key runs the close callback exactly once.
                Game.RunUntil(() => closed == 1);
            } finally {
                Device.LeaveScene();
            }
        }

        /// <summary>
        /// The ticket gacha (a new player holds 2 of its tickets) draws from its pop-up for a ticket: 2, 1, then 0 left, each draw
        /// a girl or a costume held; with none left the pop-up opens on its no-ticket view and draws nothing.
        /// </summary>
        [Fact]
        public void TheTicketGachaTakesATicketADrawUntilNoneIsLeft()
        {
            PlayerHelpers.SignIn();
            int held = Held;
            Game.Call(done => GachaParameter.Instance.GetGachaStatus(done));
            // The first ticket gacha, whose tickets a new player holds two of.
            GachaStatus gacha = GachaParameter.Instance.GetTicketGachaStatus(0);
            // A new popup is made for each draw, each set to one draw of the given ticket gacha.
            System.Func<TicketGachaPopup> popup = () => {
                var dialog = DialogsManager.CreateDialog<TicketGachaPopup>(TicketGachaPopup.PREFAB_PATH, CommonUIManager.Instance_.gameObject);
                dialog.PlayNum = 1;
                dialog.SetUp(Valdezo.Scene.Gacha.GachaAnimation.GachaAnimationDisplay.GType.TicketOnce, gacha);
                return dialog;
            };
            // Two passes: the ticket count is 2 before the first draw and 1 before the second.
            for (int tickets = 2; tickets > 0; tickets--) {
                Assert.Equal(tickets, GachaParameter.Instance.GetTicketInfoByTicketId(gacha.TicketItemId).TicketCount);
                var dialog = popup();
                // The execute button's handlers run directly; Game.Call waits for the draw's
                // callback.
                Game.Call(done => { dialog.setCallback(done); EventDelegate.Execute(Screen.Part<UIButton>(dialog, "ExecuteButton").onClick); });
            }
            Assert.Equal(0, GachaParameter.Instance.GetTicketInfoByTicketId(gacha.TicketItemId).TicketCount);
            // Two draws landed two items and used both tickets.
            Assert.Equal(held + 2, Held);

            var empty = popup();
            // With no ticket left, the popup opens on its alert container and its draw container
            // is hidden.
            Assert.True(Screen.Part<UnityEngine.Transform>(empty, "AlertPopupContainer").gameObject.activeSelf);
            Assert.False(Screen.Part<UnityEngine.Transform>(empty, "PopupContainer").gameObject.activeSelf);
        }
    }
}
