using Valdezo.Data;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Registration on the first boot, after the title check as the title screen calls them.</summary>
    public class RegistrationTests
    {
        [Fact]
        public void FirstBootRegistersThePlayerAndKeepsItsIdentity()
        {
            Game.Start();
            Game.Call(done => ApiManager.Instance.ManageTitle(done));
            Game.Call(done => ApiManager.Instance.ConnectionOnBoot(done));

            Assert.False(string.IsNullOrEmpty(DataManager.UserPreference.ClientId));
            Assert.False(string.IsNullOrEmpty(DataManager.PlayerToken));
        }
    }
}
