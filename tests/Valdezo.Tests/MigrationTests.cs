using Valdezo.Data;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Job 2: data takeover, issued on the old device and applied on a new one as PreTitle's transfer popup does it.</summary>
    public class MigrationTests
    {
        [Fact]
        public void TakeoverCodeCarriesThePlayerToAFreshDevice()
        {
            Device.NewPlayer();
            string clientId = DataManager.UserPreference.ClientId;
            Game.Call(done => ApiManager.Instance.MigrationUpload(null, done));
            string id = DataManager.PlayerData.MigrationUserId, code = DataManager.PlayerData.MigrationToken;

            Device.Fresh();
            Game.Call(done => ApiManager.Instance.ManageTitle(done));
            Game.Call(done => ApiManager.Instance.ParrotMigrationSetting(id, code, done, null));
            Game.Call(done => ApiManager.Instance.Reregist(new RequestRegist { UserToken = DataManager.PlayerData.UserToken }, done));
            Game.Call(done => ApiManager.Instance.MigrationDownload(done));

            Assert.Equal(clientId, DataManager.ResponseRegist.ClientId);
            Assert.Equal(clientId, DataManager.UserPreference.ClientId);
        }
    }
}
