using Valdezo.Data;
using Valdezo.Scene.tutorial;
using Valdezo.Utility;
using Xunit;
using Step = TutorialData.tutorialStatusType;

namespace Valdezo.Tests
{
    /// <summary>Job 22: the tutorial's steps as the screens record them on the server and in the saved settings.</summary>
    public class TutorialTests
    {
        [Fact]
        public void ReachedStepIsSentAndSaved()
        {
            Game.SignIn();

            Game.Call(done => tutorialScript.Logger4TutorialEvent(Step.CenterGirlChoise, done));

            Assert.Equal(Step.CenterGirlChoise, DataManager.UserPreference.TutorialState);
            Assert.Equal(Step.CenterGirlChoise, UserPreferenceUtility.Load().TutorialState);
        }

        [Fact]
        public void EarlierStepSendsNothingAndLastStepClosesTheTutorial()
        {
            Game.SignIn();
            Game.Call(done => tutorialScript.Logger4TutorialEvent(Step.GirlsGachaStart, done));

            bool called = false;
            tutorialScript.Logger4TutorialEvent(Step.CenterGirlChoise, () => called = true);
            Assert.True(called);
            Assert.Equal(Step.GirlsGachaStart, DataManager.UserPreference.TutorialState);

            Game.Call(done => tutorialScript.Logger4TutorialEvent(Step.TutorialFinished, done));
            Assert.True(UserPreferenceUtility.Load().TutorialClearFlag);
        }
    }
}
