using System.Linq;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Jobs 1 and 4: the rules every server call and the title's update check rest on.</summary>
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

        [Theory]
        [InlineData("1.0.0", "1.0.0", true)]
        [InlineData("1.0.0", "1.0.0\r\n", true)]
        [InlineData("1.0.0", "1.0.1", false)]
        [InlineData("1.0.1", "1.0.0", false)]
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
