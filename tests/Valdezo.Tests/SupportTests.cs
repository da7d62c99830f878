/*
 * Each test drives one support feature and checks what it leaves behind: the callbacks, attached
 * file and error popup of the mail fallback; whether the review route checker asks for a review
 * after a route of displays; and the address the web view dialog loads. Tests that raise dialogs
 * enter Device.Scene first and leave it at the end.
 */
using System.IO;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Scene.Review;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Support mail on a device with no mail account, the review prompt's route check, the web view dialog.</summary>
    public class SupportTests
    {
        [Fact]
        public void SupportMailWithoutAMailAccountAttachesTheUserDataAndReportsFailure()
        {
            Device.NewPlayer();
            Device.Scene();
            bool sent = false, failed = false;
            // The asserts follow at once, so both callbacks and the saved attachment must be
            // settled by the time Show returns.
            new SupportMail().Show(() => sent = true, () => failed = true, new SupportMailSettings());

            Assert.True(failed);
            Assert.False(sent);
            // Exactly one userData file is expected in the temporary cache, written there for the
            // mail to attach.
            Assert.Single(Directory.GetFiles(Application.temporaryCachePath, "userData*.dat"));
            Assert.NotNull(Object.FindObjectOfType<MailSettingErrorPopup>());
            Device.LeaveScene();
        }

        /// <summary>
        /// Only status 1 with the route exactly PayGachaResult then MyPageTop asks; a different
        /// display, a missing one, one past the end, or status 0 each keeps it from asking.
        /// </summary>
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

        [Fact]
        public void TheReviewPromptAnsweredLaterAsksAgainAndAnsweredNoNeverAgain()
        {
            Screen.SignInWithMasterData();
            Device.Scene();
            ReviewRouteChecker checker = Singleton<ReviewRouteChecker>.Instance;
            // Each round fetches home info anew, so the next check reads the status the last
            // answer left: after Later the route asks again, and after Refuse it does not.
            foreach (string answer in new[] { "LaterButton", "RefuseButton", null }) {
                Game.Call(done => ApiManager.Instance.HomeGethomeinfo(null, done));
                checker.StartChecking();
                checker.PassedDisplay("PayGachaResult");
                checker.PassedDisplay("MyPageTop");
                if (answer == null) {
                    Assert.False(checker.CheckCompletedRoute(401));
                    break;
                }
                Assert.True(checker.CheckCompletedRoute(401));
                checker.OpenReviewPopup(401, "MyPageTop");
                ReviewPopup popup = Object.FindObjectOfType<ReviewPopup>();
                EventDelegate.Execute(Screen.Part<UIButton>(popup, answer).onClick);
                // A destroyed popup compares equal to null through Unity's own equality, so this
                // waits for the popup to close.
                Game.RunUntil(() => popup == null);
            }
            Device.LeaveScene();
        }

        [Theory]
        [InlineData("http://help.example/faq", "http://help.example/faq?d=60")]
        [InlineData("http://help.example/faq?tab=2", "http://help.example/faq?tab=2&d=60")]
        public void WebViewLoadsThePageWithTheGameMinuteAgainstStaleCaches(string page, string loaded)
        {
            Device.NewPlayer();
            Device.Scene();
            // 3600 seconds of game time is 60 minutes, the d=60 in the rows; it is added with ? or
            // & depending on whether the page already has a query.
            DataManager.GameTime = 3600;
            var dialog = DialogsManager.CreateDialog<SimpleWebViewDialog>(SimpleWebViewDialog.DialogPath);
            dialog.OpenDialog(page);
            UniWebView view = dialog.GetComponentInChildren<UniWebView>(true);
            Game.RunUntil(() => !string.IsNullOrEmpty(view.url));

            Assert.Equal(loaded, view.url);
            Device.LeaveScene();
        }
    }
}
