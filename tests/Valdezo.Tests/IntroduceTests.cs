/*
 * Tests of new-item introductions. They check that the introduction judgement respects the
 * tutorial state, that gifts give new-item notices at login until a receipt clears them, that the
 * card screen consumes a limited-card notice, and that the top drops a notice of an unknown kind.
 * Each test first seeds the shared DataManager state, either through sign-in and API helpers or by
 * writing ResponseHomeLogin directly. Only then does it build the scene or run a coroutine by
 * hand.
 */
using System.Linq;
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.IntroduceAnimation;
using Xunit;
using Step = TutorialData.tutorialStatusType;

namespace Valdezo.Tests
{
    /// <summary>Whether the new card, costume and avatar introductions are shown, and the new items the login brings for them.</summary>
    public class IntroduceTests : ScreenTest
    {
        /// <summary>
        /// With a count of 2, GirlsGachaStart gives 0, while TutorialMyPageTop and TutorialFinished
        /// both return the full count of 2.
        /// </summary>
        [Theory]
        [InlineData(Step.GirlsGachaStart, 0)]
        [InlineData(Step.TutorialMyPageTop, 2)]
        [InlineData(Step.TutorialFinished, 2)]
        public void NoIntroductionBeforeTheTutorialReachesMyPage(Step step, int expected)
        {
            DataManager.UserPreference.TutorialState = step;
            // Only the count is seeded here, and the notice list is left as sign-in left it.
            DataManager.ResponseHomeLogin.NoticeNewItemCount = 2;

            Assert.Equal(expected, IntroduceJudgement.NewIntroduceJudgement());
        }

        [Fact]
        public void ANewCardAndCostumeFromTheGiftsAreIntroducedAtTheNextLoginUntilTheirReceipt()
        {
            PlayerHelpers.SignIn();
            Game.Call(done => ApiManager.Instance.TutorialClose(done));
            // No gift ids are listed here, yet the next login is expected to report the card and
            // the costume as new.
            Game.Call(done => ApiManager.Instance.GiftGettaball(new RequestGiftGetlist { PlayerGiftIdList = new string[0], Unit = 10, EveryPage = 1, CardPage = 1, CostumePage = 1, OtherPage = 1 }, done));

            Game.Call(done => ApiManager.Instance.HomeLogin(done));
            var notices = DataManager.ResponseHomeLogin.NoticeNewItemList;
            Assert.Equal(2, DataManager.ResponseHomeLogin.NoticeNewItemCount);
            // Single throws unless exactly one notice of kind 3 and one of kind 2 are present, so
            // a duplicate notice fails the test.
            Assert.Equal(1003001, notices.Single(n => n.NoticeType == 3).InitCardId);
            Assert.Equal(200000202, notices.Single(n => n.NoticeType == 2).BodyCostumeId);

            // Every notice id goes into one receipt call. The login after it must then report a
            // count of 0.
            Game.Call(done => ApiManager.Instance.NoticeReceipt(new RequestNoticeReceipt { Type = 1, ParamList = notices.Select(n => n.NoticeNewItemId).ToArray() }, done));
            Game.Call(done => ApiManager.Instance.HomeLogin(done));
            Assert.Equal(0, DataManager.ResponseHomeLogin.NoticeNewItemCount);
        }

        /// <summary>A limited card's notice (kind 1), which the top sends to the card screen, introduces that card there: her name shows and the notice is taken.</summary>
        [Fact]
        public void ALimitedCardsNoticeIntroducesTheCardOnTheCardScreen()
        {
            Screen.SignInWithMasterData();
            // The notice and its count are seeded before the scene is built, so the scene reads
            // them when it starts.
            DataManager.ResponseHomeLogin.NoticeNewItemList.Add(new NoticeNewItemInfo { NoticeType = AnimationNoticeType.Limit, InitCardId = 1003001, EvolveCardId = 1003001, CharacterId = 1 });
            DataManager.ResponseHomeLogin.NoticeNewItemCount = 1;
            ScreenHelpers.SettledGameManager();
            ValdezoPlayer.SceneBuilder.Build("IntroduceAnimationScene");
            var root = UnityEngine.GameObject.Find("IntroduceAnimationScene_UI Root");
            try {
                var card = root.GetComponentInChildren<Valdezo.Scene.IntroduceAnimation.NewCard.NewCardAnimationDisplay>(true);
                // The hidden AnimationObject is read through the reflection helper. It is fetched
                // before the coroutine starts, and the wait polls it.
                var shown = (UnityEngine.GameObject)ValdezoPlayer.GameTypes.GetValue(card, "AnimationObject");
                // OnActivateStart is driven by hand instead of by the scene's own activation.
                card.StartCoroutine(card.OnActivateStart());
                Game.RunUntil(() => shown.activeSelf, 10);
                Assert.Equal("Aoi", ((UILabel)ValdezoPlayer.GameTypes.GetValue(card, "CharacterName")).text);
                // An empty list shows that the screen took the notice, not merely displayed it.
                Assert.Empty(DataManager.ResponseHomeLogin.NoticeNewItemList);
            } finally {
                // The root is destroyed even if an assertion fails, so later tests cannot find
                // this scene's UI.
                UnityEngine.Object.DestroyImmediate(root);
            }
        }

        /// <summary>A notice of a kind the game does not know is dropped with its count: Home then shows, not the introductions again on an empty list.</summary>
        [Fact]
        public void ANoticeOfAnUnknownKindIsDroppedAndHomeShowsNext()
        {
            PlayerHelpers.SignIn();
            DataManager.UserPreference.TutorialState = Step.TutorialFinished;
            // Kind 9 is a notice type the top does not handle.
            DataManager.ResponseHomeLogin.NoticeNewItemList.Add(new NoticeNewItemInfo { NoticeType = 9 });
            DataManager.ResponseHomeLogin.NoticeNewItemCount = 1;
            var game = ScreenHelpers.SettledGameManager();
            // The current display is saved so the finally block can restore it for later tests.
            var resting = game.CurrentDisplay_;
            ScreenHelpers.SetCurrentDisplay(game, GameManager.Displays.MyPageTop);   // its fade Home is then not run
            try {
                var top = Screen.Dialog<IntroduceAnimationDisplayTop>();
                top.StartCoroutine(top.OnActivateComplete());
                // The wait ends once the top has dropped the unknown notice, with a limit of 5.
                Game.RunUntil(() => DataManager.ResponseHomeLogin.NoticeNewItemList.Count == 0, 5);
            } finally {
                ScreenHelpers.SetCurrentDisplay(game, resting);
            }
            // With the list now empty, a transition from GirlsTop to MyPageTop stays MyPageTop and
            // is not turned back into the introductions.
            Assert.Equal(GameManager.Displays.MyPageTop, GameManangerTransitionCommndeer.CommndeerTransition(GameManager.Displays.GirlsTop, GameManager.Displays.MyPageTop));
        }
    }
}
