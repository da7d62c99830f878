/*
 * Each test works the game's own objects directly: the first creates a PluginManager only if none
 * exists, opens two requests on one plugin and delivers the same JSON answer twice; the second
 * fetches the invite status, then presses the invite screen's copy button inside a scene that is
 * left afterwards; the third opens the clear-cache confirmation, answers yes and checks what
 * survives the restart.
 */
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.Title;
using Valdezo.Scene.Friend.Invite;
using Valdezo.Utility;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>The native side's answer reaches the plugin request it belongs to, once; the clipboard plugin gives back
    /// the text copied; the Android restart starts the app again from its boot scene.</summary>
    public class PluginTests
    {
        [Fact]
        public void PluginAnswerReachesItsRequestOnce()
        {
            // An earlier test may have left a PluginManager.instance, so a new object carrying the
            // component is made only when none exists.
            if (PluginManager.instance == null) {
                new GameObject("PluginManager").AddComponent<PluginManager>();
            }
            PluginManager manager = PluginManager.instance;
            var answers = new List<string>();
            int plugin = manager.LoadPlugin("PluginEarly", null);
            // The first request records answers unmarked; since the message names only the second
            // request's id, any unmarked entry would show the answer went to the wrong request.
            PluginManager.RequestInfo other = manager.CreateRequest(plugin, answers.Add);
            PluginManager.RequestInfo request = manager.CreateRequest(plugin, answer => answers.Add("mine " + answer));
            string message = "{\"requestId\":\"" + request.requestId + "\",\"errorCode\":0,\"result\":\"done\"}";

            // The same answer arrives twice; a single "mine done" in the list shows the second
            // delivery reaches no callback.
            manager.SendMessage("ResultPlugin", message);
            manager.SendMessage("ResultPlugin", message);

            Assert.Equal(new[] { "mine done" }, answers);
            Assert.NotEqual(other.requestId, request.requestId);
        }

        [Fact]
        public void TheInviteCodesCopyButtonPutsTheCodeOnTheClipboard()
        {
            PlayerHelpers.SignIn();
            // invite/getstatus fills DataManager.ResponseInviteGetstatus, whose InviteCode the
            // last assert compares with the clipboard.
            Game.Call(done => ApiManager.Instance.InviteGetstatus(done));

            Device.Scene();
            var display = new GameObject("FriendInviteDisplay");
            try {
                display.AddComponent<FriendInviteDisplay>().OnCopyButton();
            } finally {
                Object.Destroy(display);
                Device.LeaveScene();
            }

            Assert.False(string.IsNullOrEmpty(ClipboardUtility.GetClipboardText()));
            Assert.Equal(DataManager.ResponseInviteGetstatus.InviteCode, ClipboardUtility.GetClipboardText());
        }

        [Fact]
        public void ClearingTheCacheRestartsTheAppFromItsBootSceneWithNoneOfItsObjectsLeft()
        {
            PlayerHelpers.SignIn();
            Device.Scene();
            ApiManager api = ApiManager.Instance;
            // The object is marked to survive ordinary scene loads, so finding it gone after the
            // restart shows that the restart removes such objects too.
            var kept = new GameObject("Kept");
            Object.DontDestroyOnLoad(kept);
            var dialog = DialogsManager.CreateDialog<ClearCacheConfirmation>(ClearCacheConfirmation.PREFAB_PATH);
            dialog.OpenDialog(null, null, true);
            Game.RunUntil(() => dialog.State_ == DialogState.Show);

            dialog.OnClickYes();

            Assert.Equal(new[] { "BootScene" }, Device.RunUntilRestart());
            Assert.Empty(Object.FindObjectsOfType<GameObject>());
            // Unity's == treats a destroyed object as null, which is why this check uses == rather
            // than a reference test.
            Assert.True(kept == null);
            Assert.NotSame(api, ApiManager.Instance);
        }
    }
}
