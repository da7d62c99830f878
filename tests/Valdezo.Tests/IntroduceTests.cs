using System.Linq;
using Valdezo.Data;
using Valdezo.Scene.IntroduceAnimation;
using Xunit;
using Step = TutorialData.tutorialStatusType;

namespace Valdezo.Tests
{
    /// <summary>Job 23: whether the new card, costume and avatar introductions are shown, and the new items the login brings for them.</summary>
    public class IntroduceTests
    {
        [Theory]
        [InlineData(Step.GirlsGachaStart, 0)]
        [InlineData(Step.TutorialMyPageTop, 2)]
        [InlineData(Step.TutorialFinished, 2)]
        public void NoIntroductionBeforeTheTutorialReachesMyPage(Step step, int expected)
        {
            DataManager.UserPreference.TutorialState = step;
            DataManager.ResponseHomeLogin.NoticeNewItemCount = 2;

            Assert.Equal(expected, IntroduceJudgement.NewIntroduceJudgement());
        }

        [Fact]
        public void ANewCardAndCostumeFromTheGiftsAreIntroducedAtTheNextLoginUntilTheirReceipt()
        {
            PlayerHelpers.SignIn();
            Game.Call(done => ApiManager.Instance.TutorialClose(done));
            Game.Call(done => ApiManager.Instance.GiftGettaball(new RequestGiftGetlist { PlayerGiftIdList = new string[0], Unit = 10, EveryPage = 1, CardPage = 1, CostumePage = 1, OtherPage = 1 }, done));

            Game.Call(done => ApiManager.Instance.HomeLogin(done));
            var notices = DataManager.ResponseHomeLogin.NoticeNewItemList;
            Assert.Equal(2, DataManager.ResponseHomeLogin.NoticeNewItemCount);
            Assert.Equal(1003001, notices.Single(n => n.NoticeType == 3).InitCardId);
            Assert.Equal(200000202, notices.Single(n => n.NoticeType == 2).BodyCostumeId);

            Game.Call(done => ApiManager.Instance.NoticeReceipt(new RequestNoticeReceipt { Type = 1, ParamList = notices.Select(n => n.NoticeNewItemId).ToArray() }, done));
            Game.Call(done => ApiManager.Instance.HomeLogin(done));
            Assert.Equal(0, DataManager.ResponseHomeLogin.NoticeNewItemCount);
        }
    }
}
