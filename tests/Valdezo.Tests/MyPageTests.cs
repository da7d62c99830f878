using System.Linq;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene.CommonUI;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Job 4: the home info the my page fetches shows in the common header and the menu's gift badge.</summary>
    public class MyPageTests
    {
        [Fact]
        public void HomeInfoShowsInTheHeaderAndTheGiftBadge()
        {
            Device.NewPlayer();
            DataManager.PlayerData.PlayerInfo = new PlayerInfo();
            Game.Call(done => ApiManager.Instance.HomeGethomeinfo(null, done));

            CommonUIManager.Instance_.UserStatusHeader_.UpdateUserStatus();
            Assert.True(Object.FindObjectOfType<MenuPanelController>().SetGiftBadge());
            Assert.Equal("2", label("CountLabel", "GiftCountBadge"));
            Assert.Equal("10,000", label("GalLabel", "UserStatusHeader"));
        }

        private static string label(string name, string parent)
        {
            return Object.FindObjectsOfType<UILabel>().Single(l => l.name == name && l.transform.parent.name == parent).text;
        }
    }
}
