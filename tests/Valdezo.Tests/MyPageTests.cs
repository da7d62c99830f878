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
            Assert.True(CommonUIManager.Instance_.Menu_.GetComponentInChildren<MenuPanelController>(true).SetGiftBadge());
            Assert.Equal("2", label("CountLabel", "GiftCountBadge"));
            Assert.Equal("10,000", label("GalLabel", "UserStatus"));
        }

        private static string label(string name, string parent)
        {
            return CommonUIManager.Instance_.GetComponentsInChildren<UILabel>(true).Single(l => l.name == name && l.transform.parent.name == parent).text;
        }
    }
}
