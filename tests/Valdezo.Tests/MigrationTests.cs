/*
 * Tests of account migration driven through the Device and Game helpers. A takeover runs in order:
 * upload on the old device, then on a fresh one ManageTitle, apply the id and code, Reregist with
 * the token the apply left, and download. The interchange test links the account through dialog
 * taps, and the clear-data test confirms two dialogs and restarts. The takeover helper turns the
 * apply's error callback into a return value.
 */
using UnityEngine;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.InterChange;
using Valdezo.Dialog.Title.ClearUserData;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Data takeover, issued on the old device and applied on a new one as PreTitle's transfer popup does it; the account interchange's link; clearing the user data.</summary>
    public class MigrationTests
    {
        [Fact]
        public void TakeoverCodeCarriesThePlayerToAFreshDevice()
        {
            Device.NewPlayer();
            string clientId = DataManager.UserPreference.ClientId, inviteCode = DataManager.PlayerData.InviteCode;
            // After the upload, PlayerData holds the migration id and token that the new device
            // will use.
            Game.Call(done => ApiManager.Instance.MigrationUpload(null, done));
            string id = DataManager.PlayerData.MigrationUserId, code = DataManager.PlayerData.MigrationToken;

            // Fresh stands for a new device with no stored player.
            Device.Fresh();
            Game.Call(done => ApiManager.Instance.ManageTitle(done));
            Game.Call(done => ApiManager.Instance.ParrotMigrationSetting(id, code, done, null));
            // The token passed here is the one the apply just stored in PlayerData, so Reregist
            // must come after it.
            Game.Call(done => ApiManager.Instance.Reregist(new RequestRegist { UserToken = DataManager.PlayerData.UserToken }, done));
            Game.Call(done => ApiManager.Instance.MigrationDownload(done));

            // A matching invite code shows that the same account arrived.
            Assert.Equal(inviteCode, DataManager.ResponseRegist.InviteCode);
            Assert.NotEqual(clientId, DataManager.ResponseRegist.ClientId);   // the new device's own: the old one's no longer signs in
        }

        [Fact]
        public void WrongTakeoverCodeReportsThePlatformsErrorAndKeepsTheAccount()
        {
            Device.NewPlayer();
            Game.Call(done => ApiManager.Instance.MigrationUpload(null, done));
            string id = DataManager.PlayerData.MigrationUserId, code = DataManager.PlayerData.MigrationToken;
            // A second player is created, and this is the account that tries the takeover. Its
            // token is saved for the checks below.
            Device.NewPlayer();
            string userToken = DataManager.PlayerData.UserToken;

            // Appending "0" makes the code wrong. The call reports "migration.notFound" and leaves
            // this device's token unchanged.
            Assert.Equal("migration.notFound", takeover(id, code + "0"));
            Assert.Equal(userToken, DataManager.PlayerData.UserToken);
            // The correct code returns null and replaces the token with the taken-over account's.
            Assert.Null(takeover(id, code));
            Assert.NotEqual(userToken, DataManager.PlayerData.UserToken);
        }

        [Fact]
        public void TheAccountInterchangesStartLinksTheAccountThatAFreshDevicesGameCenterThenTakesOver()
        {
            Device.NewPlayer();
            string inviteCode = DataManager.PlayerData.InviteCode;
            Device.Scene();
            try {
                // the other menu's account interchange finds no account linked and opens its start, whose buttons link it
                var start = DialogsManager.CreateDialog<StartAICDialog>(StartAICDialog.DIALOG_PREFAB_PATH);
                start.OpenDialog();
                // The tap must wait until the dialog is fully shown.
                Game.RunUntil(() => start.State_ == DialogState.Show);
                // Tap returns true only if a target named StartButton was found and tapped.
                Assert.True(ValdezoPlayer.Taps.Tap("StartButton", ValdezoPlayer.Taps.Targets()));
                CompleteAICDialog complete = null;
                // The predicate assigns complete as it polls, so the next lines can use the dialog
                // it found.
                Game.RunUntil(() => (complete = Object.FindObjectOfType<CompleteAICDialog>()) != null && complete.State_ == DialogState.Show);
                Assert.True(ValdezoPlayer.Taps.Tap("OkButton", ValdezoPlayer.Taps.Targets()));
                // A destroyed Unity object compares equal to null, so this wait ends when the
                // dialog closes.
                Game.RunUntil(() => complete == null);
            } finally {
                Device.LeaveScene();
            }

            Device.Fresh();
            Game.Call(done => ApiManager.Instance.ManageTitle(done));
            // A GameCenter takeover needs no id or code, only the account linked above.
            Game.Call(done => ApiManager.Instance.ParrotGameCenterMigrationApply(done, null));
            Game.Call(done => ApiManager.Instance.Reregist(new RequestRegist { UserToken = DataManager.PlayerData.UserToken }, done));
            Assert.Equal(inviteCode, DataManager.ResponseRegist.InviteCode);
        }

        [Fact]
        public void ClearingUserDataMakesTheNextStartRegisterANewPlayer()
        {
            Device.NewPlayer();
            string clientId = DataManager.UserPreference.ClientId;
            Device.Scene();
            var confirmation = DialogsManager.CreateDialog<ClearUserDataConfirmation>(ClearUserDataConfirmation.PREFAB_PATH);
            confirmation.OpenDialog(null, null, true);
            // The checkbox is ticked before Yes on each of the two confirmation dialogs.
            confirmation.OnClickCheackConfirmation();
            confirmation.OnClickYes();
            Game.RunUntil(() => Object.FindObjectOfType<ClearUserDataRealySure>() != null);
            var sure = Object.FindObjectOfType<ClearUserDataRealySure>();
            sure.OnClickCheackConfirmation();
            sure.OnClickYes();
            // An empty ClientId marks the user data as cleared.
            Game.RunUntil(() => string.IsNullOrEmpty(DataManager.UserPreference.ClientId));
            // The restart must load BootScene and nothing else.
            Assert.Equal(new[] { "BootScene" }, Device.RunUntilRestart());
            Game.Launch();

            // The boot connection registers again and stores a new ClientId that differs from the
            // cleared one.
            Game.Call(done => ApiManager.Instance.ConnectionOnBoot(done));
            Assert.False(string.IsNullOrEmpty(DataManager.UserPreference.ClientId));
            Assert.NotEqual(clientId, DataManager.UserPreference.ClientId);
        }

        /// <summary>The transfer popup's apply: null when taken over, else the platform's error code.</summary>
        private static string takeover(string id, string code)
        {
            string error = null;
            // The error handler records the platform's code and also calls done, so Game.Call
            // finishes on failure as well as on success.
            Game.Call(done => ApiManager.Instance.ParrotMigrationSetting(id, code, done, e => { error = e.code; done(); }));
            return error;
        }
    }
}
