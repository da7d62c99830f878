using System.IO;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Scene.Review;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Job 24: support mail and the review prompt's route check, on a device with no mail account.</summary>
    public class SupportTests
    {
        [Fact]
        public void SupportMailWithoutAMailAccountAttachesTheUserDataAndReportsFailure()
        {
            Device.NewPlayer();
            GameObject home = Device.Scene();
            bool sent = false, failed = false;
            new SupportMail().Show(() => sent = true, () => failed = true, new SupportMailSettings());

            Assert.True(failed);
            Assert.False(sent);
            Assert.Single(Directory.GetFiles(Application.temporaryCachePath, "userData*.dat"));
            Assert.NotNull(Object.FindObjectOfType<MailSettingErrorPopup>());
            Object.Destroy(home);
        }

        [Theory]
        [InlineData(1, true, "PayGachaResult", "MyPageTop")]
        [InlineData(1, false, "PayGachaResult", "GiftTop")]
        [InlineData(1, false, "PayGachaResult")]
        [InlineData(1, false, "PayGachaResult", "MyPageTop", "GiftTop")]
        [InlineData(0, false, "PayGachaResult", "MyPageTop")]
        public void ReviewIsAskedOnlyAfterTheTriggersRouteExactly(int reviewPopupStatus, bool asked, params string[] route)
        {
            DataManager.PlayerData.ReviewPopupStatus = reviewPopupStatus;
            ReviewRouteChecker checker = Singleton<ReviewRouteChecker>.Instance;
            checker.StartChecking();
            foreach (string display in route) {
                checker.PassedDisplay(display);
            }

            Assert.Equal(asked, checker.CheckCompletedRoute(401));
        }
    }
}
