using Valdezo.Data;
using Valdezo.Scene.IntroduceAnimation;
using Xunit;
using Step = TutorialData.tutorialStatusType;

namespace Valdezo.Tests
{
    /// <summary>Job 23: whether the new card, costume and avatar introductions are shown.</summary>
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
    }
}
