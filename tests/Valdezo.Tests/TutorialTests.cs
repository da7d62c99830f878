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
            DataManager.UserPreference.TutorialState = Step.TutorialInit;   // a fresh install's (the settings object outlives a test)

            Game.Call(done => tutorialScript.Logger4TutorialEvent(Step.CenterGirlChoise, done));

            Assert.Equal(Step.CenterGirlChoise, DataManager.UserPreference.TutorialState);
            Assert.Equal(Step.CenterGirlChoise, UserPreferenceUtility.Load().TutorialState);
        }

        [Fact]
        public void EarlierOrSameStepSendsNothingAndLastStepClosesTheTutorial()
        {
            Game.SignIn();
            DataManager.UserPreference.TutorialState = Step.TutorialInit;
            Game.Call(done => tutorialScript.Logger4TutorialEvent(Step.GirlsGachaStart, done));

            // an earlier step, or the same again, goes on at once without a request
            foreach (var step in new[] { Step.CenterGirlChoise, Step.GirlsGachaStart })
            {
                bool called = false;
                tutorialScript.Logger4TutorialEvent(step, () => called = true);
                Assert.True(called);
            }
            Assert.Equal(Step.GirlsGachaStart, DataManager.UserPreference.TutorialState);

            Game.Call(done => tutorialScript.Logger4TutorialEvent(Step.TutorialFinished, done));
            Assert.True(UserPreferenceUtility.Load().TutorialClearFlag);
        }
    }
}
