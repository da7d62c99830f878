using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>The rules every server call and the title's update check rest on.</summary>
    public class NetworkErrorTests
    {
        [Theory]
        [InlineData("1.0.0", "1.0.1", true)]
        [InlineData("1.2.0", "1.10.0", true)]
        [InlineData("1.9.9", "2.0.0", true)]
        [InlineData("1.0.0", "1.0.0", false)]
        [InlineData("2.0.0", "1.9.9", false)]
        [InlineData("1.0.0.1", "1.0.0.2", false)]
        public void AppUpdateIsAskedOnlyWhenTheServersVersionIsNewer(string installed, string latest, bool update)
        {
            string held = DataManager.StatusServer.VA;
            EngineHost.JavaValues["versionName"] = installed;
            DataManager.StatusServer.VA = latest;
            try {
                Assert.Equal(update, DeviceUtility.IsUpdateApp());
            } finally {
                EngineHost.JavaValues["versionName"] = "1.0.0";
                DataManager.StatusServer.VA = held;
            }
        }

        /// <summary>The server stand-in's data folder, which Game.Server starts it on (its default, beside the tests); a file put there holds while it is there.</summary>
        private static readonly string ServerData = Path.Combine(AppContext.BaseDirectory, "data");

        /// <summary>
        /// A start while the server is under maintenance (its data folder's maintenance.tsv) shows the maintenance pop-up with the
        /// server's title and message and goes no further; once it is taken away the pop-up's Retry sends the start's call again and it goes on.
        /// </summary>
        [Fact]
        public void AStartDuringMaintenanceShowsTheMaintenancePopUpUntilItIsTakenAway()
        {
            PlayerHelpers.SignIn();
            File.WriteAllText(Path.Combine(ServerData, "maintenance.tsv"), "Maintenance\tBack at 15:00\n");
            bool titled = false;
            try {
                ApiManager.Instance.ManageTitle(() => titled = true);
                Game.RunUntil(() => PlayerHelpers.PopupShown);
                Assert.Equal("Maintenance", PlayerHelpers.PopupTitle);
                Assert.Equal("Back at 15:00", DataManager.StatusServer.B);
                Assert.False(titled);
            } finally {
                File.Delete(Path.Combine(ServerData, "maintenance.tsv"));
            }

            Assert.True(ValdezoPlayer.Taps.Tap("PopUp/Buttons", ValdezoPlayer.Taps.Targets()));
            Game.RunUntil(() => titled);
        }

        /// <summary>
        /// The title's tap (manage/getplayertoken) during maintenance shows the pop-up; once it is taken away, its Retry, whose check is a
        /// getplayertoken of its own, sends the tap's call again and it goes on.
        /// </summary>
        [Fact]
        public void TheTitlesTapDuringMaintenanceGoesOnAtRetryOnceItIsTakenAway()
        {
            PlayerHelpers.SignIn();
            File.WriteAllText(Path.Combine(ServerData, "maintenance.tsv"), "Maintenance\tBack at 15:00\n");
            bool tokened = false;
            try {
                ApiManager.Instance.GetPlayerToken(() => tokened = true);
                Game.RunUntil(() => PlayerHelpers.PopupShown);
                Assert.False(tokened);
            } finally {
                File.Delete(Path.Combine(ServerData, "maintenance.tsv"));
            }

            Assert.True(ValdezoPlayer.Taps.Tap("PopUp/Buttons", ValdezoPlayer.Taps.Targets()));
            Game.RunUntil(() => tokened);
        }

        /// <summary>A start of an app older than the server's minimum version (its data folder's min_app_version.tsv) shows the update pop-up and goes no further; the same version goes on.</summary>
        [Fact]
        public void AStartOfAnAppOlderThanTheServersMinimumShowsTheUpdatePopUp()
        {
            PlayerHelpers.SignIn();
            File.WriteAllText(Path.Combine(ServerData, "min_app_version.tsv"), "1.0.1\n");
            bool titled = false;
            try {
                ApiManager.Instance.ManageTitle(() => titled = true);
                Game.RunUntil(() => PlayerHelpers.PopupShown);
                Assert.Equal("App_Update_Title", PlayerHelpers.PopupTitle);
                Assert.False(titled);
                CommonUIManager.Instance_.PopUp_.Deactivate();
                EngineHost.JavaValues["versionName"] = "1.0.1";
                Game.Call(done => ApiManager.Instance.ManageTitle(done));
                Assert.False(PlayerHelpers.PopupShown);
            } finally {
                File.Delete(Path.Combine(ServerData, "min_app_version.tsv"));
                EngineHost.JavaValues["versionName"] = "1.0.0";
                DataManager.StatusServer.VA = string.Empty;
            }
        }

        [Theory]
        [InlineData("1.0.0", "1.0.0", true)]
        [InlineData("1.0.0", "1.0.0\r\n", true)]
        [InlineData("1.0.0", "1.0.1", false)]
        [InlineData("1.0.1", "1.0.0", false)]
        [InlineData("1.0", "1.0.0", true)]
        [InlineData("1.0.0", "1.0", true)]
        public void AppIsUnderReviewOnlyWhenItsVersionIsTheReviewedOne(string installed, string reviewed, bool underReview)
        {
            string held = DataManager.StatusServer.AA;
            EngineHost.JavaValues["versionName"] = installed;
            DataManager.StatusServer.AA = reviewed;
            try {
                Assert.Equal(underReview, DeviceUtility.IsNextUpdateApp());
            } finally {
                EngineHost.JavaValues["versionName"] = "1.0.0";
                DataManager.StatusServer.AA = held;
            }
        }
    }
}
