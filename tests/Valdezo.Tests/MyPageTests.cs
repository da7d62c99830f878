using System.Linq;
using UnityEngine;
using Valdezo.Card;
using Valdezo.Common.My2dCardView;
using Valdezo.Common.StaticScripts;
using Valdezo.Data;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Home.Girls;
using Valdezo.Scene.Home.MyPage;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>The home info the my page fetches shows in the common header and the menu's gift badge; the card view and the banner panel.</summary>
    public class MyPageTests : ScreenTest
    {
        [Fact]
        public void HomeInfoShowsInTheHeaderAndTheGiftBadge()
        {
            Device.NewPlayer();
            DataManager.PlayerData.PlayerInfo = new PlayerInfo();
            Game.Call(done => ApiManager.Instance.HomeGethomeinfo(null, done));

            CommonUIManager.Instance_.UserStatusHeader_.UpdateUserStatus();
            Assert.True(CommonUIManager.Instance_.Menu_.GetComponentInChildren<MenuPanelController>(true).SetGiftBadge());
            Assert.Equal("3", label("CountLabel", "GiftCountBadge"));
            Assert.Equal("10,000", label("GalLabel", "UserStatus"));
        }

        /// <summary>
        /// Home's lesson-time countdown (a lesson ending in an hour and a half) goes on after the app is paused and resumed: the engine's
        /// resume notice at the start, before any pause, counts no time away, and a device clock an hour ahead of the game's (the server's)
        /// is not counted as time away either.
        /// </summary>
        [Fact]
        public void TheLessonTimeCountdownGoesOnAfterAPause()
        {
            Screen.SignInWithMasterData();
            int now = (int)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 3600;   // the game's time, an hour behind the device's
            string file = System.IO.Path.Combine(System.AppContext.BaseDirectory, "data", "lesson_time.tsv");
            System.IO.File.WriteAllText(file, "Morning lesson\t" + (now - 60) + "\t" + (now + 5400) + "\t1\t2\n");
            try {
                Game.Call(done => ApiManager.Instance.HomeGethomeinfo(null, done));
            } finally {
                System.IO.File.Delete(file);
            }
            int held = DataManager.GameTime;
            DataManager.GameTime = now;
            try {
                var home = Screen.Dialog<MyPageTopDisplay>();
                var countdown = Screen.Part<UILabel>(home, "LessonTimeLabel");
                EngineHost.Pause(false);   // as the engine tells a script at its start
                ValdezoPlayer.GameTypes.Call(home, "StartLessonTime");
                EngineHost.Pause(true);
                EngineHost.Pause(false);
                countdown.text = string.Empty;
                Game.RunUntil(() => countdown.text.Length > 0, 5);

                Assert.StartsWith("1:", countdown.text);
            } finally {
                DataManager.GameTime = held;
            }
        }

        /// <summary>The home's card view shows the unit chosen last: the first (0 as saved) is the server's unit 1.</summary>
        [Fact]
        public void TheCardViewShowsTheCardsOfTheUnitChosenLast()
        {
            Screen.NewPlayer();
            DataManager.UserPreference.LastSelectedDeckIndex = 0;
            var unit = DataManager.PlayerData.DeckList.Single(d => d.DeckInfo.DeckIndex == 1).DeckInfo;
            Assert.Equal(unit.PlayerCardIdList, My2dCardViewObj.GetTargetCardList().Select(c => c.PlayerCardId));
        }

        /// <summary>
        /// A touch on the card view plays the shown girl's line from her voice library: her talk line, heard at her detail
        /// (voice/noticecardlist), is there at a later start, whose card view fetches the library as it sets up.
        /// </summary>
        [Fact]
        public void ATouchOnTheCardViewPlaysTheGirlsLineHeardBefore()
        {
            Screen.SignInWithMasterData();
            CardVoiceLibraryManager.Instance.ClearData(true);   // lines an earlier test's player heard: a new player's device starts with none
            DataManager.UserPreference.LastSelectedDeckIndex = 0;
            foreach (var card in DataManager.PlayerData.CardList.Where(c => My2dCardViewObj.GetTargetCardList().Contains(c.CardInfo))) {
                Game.Call(done => CardVoiceLibraryManager.Instance.ApiSendServer(card, new GirlsUtility().GetSpeechSound(card.MasterCard.Group_id, 4), done));
            }
            CardVoiceLibraryManager.Instance.ClearData(true);   // a later start's
            var view = Screen.Dialog<My2dCardViewObj>();
            var marquee = CommonUIManager.Instance_.Marquee_;
            marquee.setMarqueeText(new[] { string.Empty }, Vector4.zero, Vector3.zero, 0, 0, Marquee.textType.Marquee, Marquee.textAline.Left, Marquee.actionType.Non, 1);   // as Home readies it
            var text = (UILabel)ValdezoPlayer.GameTypes.GetValue(marquee, "marqueeText_");
            view.StartCoroutine(view.SetUpTask(view));
            Game.RunUntil(() => text.text.Length > 0, 10);   // the shown girl's line as the view sets up

            text.text = string.Empty;
            Assert.True(ValdezoPlayer.Taps.Tap("TouchButton", ValdezoPlayer.Taps.Targets()));
            Assert.StartsWith("Hello, I'm", text.text);
        }

        /// <summary>The card view goes round: stepped right once for each of its girls, past the last it comes back to the girl shown first, whom a touch reaches.</summary>
        [Fact]
        public void TheCardViewGoesRoundPastItsLastGirl()
        {
            Screen.SignInWithMasterData();
            DataManager.UserPreference.LastSelectedDeckIndex = 0;
            var view = Screen.Dialog<My2dCardViewObj>();
            var panel = (My2dCardSlidePanel)ValdezoPlayer.GameTypes.GetValue(view, "slidePanel_");
            var container = Assert.Single(panel.GetComponentsInChildren<My2dCardSlidePanelContainer>(true));
            view.StartCoroutine(view.SetUpTask(view));
            Game.RunUntil(() => (bool)ValdezoPlayer.GameTypes.GetValue(panel, "isSetUped"), 10);
            var first = ValdezoPlayer.GameTypes.GetValue(container, "nowData");

            foreach (var card in My2dCardViewObj.GetTargetCardList()) {
                Assert.True(ValdezoPlayer.Taps.Tap("RightButton", ValdezoPlayer.Taps.Targets()));
                Game.RunUntil(() => !(bool)ValdezoPlayer.GameTypes.GetValue(panel, "isChangingCharacter"), 5);
            }
            Assert.Same(first, ValdezoPlayer.GameTypes.GetValue(container, "nowData"));
            Assert.True(ValdezoPlayer.Taps.Tap("TouchButton", ValdezoPlayer.Taps.Targets()));
        }

        /// <summary>A portrait hidden while its image loads (at a slide's end, or as the view is left) stays hidden when the image comes.</summary>
        [Fact]
        public void APortraitHiddenWhileItsImageLoadsStaysHidden()
        {
            Screen.SignInWithMasterData();
            DataManager.UserPreference.LastSelectedDeckIndex = 0;
            var view = Screen.Dialog<My2dCardViewObj>();
            var panel = (My2dCardSlidePanel)ValdezoPlayer.GameTypes.GetValue(view, "slidePanel_");
            var container = Assert.Single(panel.GetComponentsInChildren<My2dCardSlidePanelContainer>(true));
            var card = (Girls2dCardImage)ValdezoPlayer.GameTypes.GetValue(container, "girls2dCard");
            view.StartCoroutine(view.SetUpTask(view));
            Game.RunUntil(() => (bool)ValdezoPlayer.GameTypes.GetValue(panel, "isSetUped"), 10);
            Assert.Equal(0f, card.Alpha);   // still loading
            container.SetTextureVisible(false);
            Game.RunUntil(() => card.Alpha == 1f, 10);   // loaded
            Assert.False(((CharacterSimpleTexture)ValdezoPlayer.GameTypes.GetValue(card, "characterSimpleTexture")).CachedMeshRenderer.enabled);
        }

        /// <summary>Home left before its banners were set up (as in the first steps) puts its banner panel back on the first.</summary>
        [Fact]
        public void TheBannerPanelGoesBackToTheFirstBannerBeforeAnyIsSetUp()
        {
            var panel = Screen.Dialog<MyPageBannerSlidePanel>();
            panel.SetDefaultPosition();
            Assert.Equal(0, panel.currentPoint.x);
        }

        /// <summary>A banner whose link is shorter than a web page's prefix (the open event's, "event") is followed as the others are: the event's top is fetched.</summary>
        [Fact]
        public void ABannerWithAShortLinkIsFollowed()
        {
            PlayerHelpers.SignIn();
            Game.Call(done => ApiManager.Instance.EventGetopenevent(done));
            var game = ScreenHelpers.SettledGameManager();
            var resting = game.CurrentDisplay_;
            var transition = ScreenHelpers.RunningTransition(game);
            var home = Screen.Dialog<MyPageTopDisplay>();
            EngineHost.Step(1f / 30);
            var panel = (MyPageBannerSlidePanel)ValdezoPlayer.GameTypes.GetValue(home, "bannerSlidePanel_");
            panel.GetCenterSlideBoard().linkURL_ = "event";
            DataManager.ResponseEventGeteventtop = null;
            try {
                home.OnBannerClick();
                Game.RunUntil(() => DataManager.ResponseEventGeteventtop != null, 5);
            } finally {
                ScreenHelpers.DropTransitionBegunSince(game, transition, resting);
            }
        }

        private static string label(string name, string parent)
        {
            return CommonUIManager.Instance_.GetComponentsInChildren<UILabel>(true).Single(l => l.name == name && l.transform.parent.name == parent).text;
        }
    }
}
