using Valdezo.Data;
using Valdezo.Utility;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Job 1: the title's login on a later start, in the order TitleSceneTopDisplay calls it, lands in PlayerData.</summary>
    public class TitleTests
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
    }
}
