using Valdezo.Data;
using Valdezo.Utility;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>The title's login on a later start, in the order TitleSceneTopDisplay calls it, lands in PlayerData; a saved step at odds with the clear flag closes the tutorial.</summary>
    public class TitleTests : ScreenTest
    {
        [Fact]
        public void LaterStartSignsTheSavedPlayerInAndLoadsItsHome()
        {
            Device.NewPlayer();
            string clientId = DataManager.UserPreference.ClientId, firstToken = DataManager.PlayerToken;
            DataManager.UserPreference = UserPreferenceUtility.Load();
            DataManager.PlayerToken = null;
            DataManager.PlayerData.CardList.Clear();
            DataManager.PlayerData.NickName = null;
            DataManager.GameTime = 0;

            Game.Call(done => ApiManager.Instance.ManageTitle(done));
            // The title makes the boot connection, which asks for the player token, only while no game time is set (TitleSceneTopDisplay.ApiCallConnectionOnBoot).
            Assert.Equal(0, DataManager.GameTime);
            Game.Call(done => ApiManager.Instance.ConnectionOnBoot(done));
            Assert.NotEqual(0, DataManager.GameTime);
            Game.Call(done => ApiManager.Instance.HomeLogin(done));
            Game.Call(done => ApiManager.Instance.ProfileGet(done));

            Assert.Equal(clientId, DataManager.UserPreference.ClientId);
            Assert.NotEqual(firstToken, DataManager.PlayerToken);
            Assert.Equal(7, DataManager.PlayerData.CardList.Count);
            Assert.Equal("Player", DataManager.PlayerData.NickName);
        }

        /// <summary>A start whose saved step is the tutorial's completion screen with its clear flag off (the app closed between the two saves) closes the tutorial after the login.</summary>
        [Fact]
        public void AStepPastTheTutorialWithItsClearFlagOffClosesTheTutorial()
        {
            Screen.SignInWithMasterData();
            ScreenHelpers.SettledGameManager();
            DataManager.UserPreference.TutorialState = TutorialData.tutorialStatusType.TutorialCompleteScreen1;
            DataManager.UserPreference.TutorialClearFlag = false;
            var title = Screen.Dialog<Valdezo.Scene.Title.TitleSceneTopDisplay>();
            // the title's step after the login; the fade on throws, as the test's game manager rests at its boot
            Record.Exception(() => typeof(Valdezo.Scene.Title.TitleSceneTopDisplay).GetMethod("tutorialAction", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(title, null));
            Game.RunUntil(() => DataManager.UserPreference.TutorialClearFlag, 5);
            Assert.True(UserPreferenceUtility.Load().TutorialClearFlag);
        }
    }
}
