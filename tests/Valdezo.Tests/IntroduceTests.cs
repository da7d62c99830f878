using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.IntroduceAnimation;
using Xunit;
using Step = TutorialData.tutorialStatusType;

namespace Valdezo.Tests
{
    /// <summary>Job 23: a new card's or costume's notice leads from the introduction screen to its introduction.</summary>
    public class IntroduceTests
    {
        [Theory]
        [InlineData(1, GameManager.Displays.IntroduceAnimationCard)]
        [InlineData(2, GameManager.Displays.IntroduceAnimationCostume)]
        [InlineData(3, GameManager.Displays.IntroduceAnimationCard)]
        public void NoticeOpensTheIntroductionOfItsKind(int noticeType, GameManager.Displays expected)
        {
            Game.SignIn();
            var game = ScreenHelpers.SettledGameManager();
            DataManager.UserPreference.TutorialState = Step.TutorialFinished;
            DataManager.ResponseHomeLogin.NoticeNewItemList = new List<NoticeNewItemInfo> { new NoticeNewItemInfo { NoticeType = noticeType, NoticeNewItemId = 7 } };

            game.FadeTransitionDisplay(GameManager.Displays.IntroduceAnimationTop);
            Game.RunUntil(() => game.CurrentDisplay_ == GameManager.Displays.IntroduceAnimationTop);
            Game.RunUntil(() => game.CurrentDisplay_ != GameManager.Displays.IntroduceAnimationTop && !game.IsTransition_, 5);

            Assert.Equal(expected, game.CurrentDisplay_);
        }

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
