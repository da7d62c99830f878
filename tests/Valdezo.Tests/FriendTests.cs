/*
 * Exercises the friend features against the server by signing in two new players in turn and
 * switching DataManager.PlayerToken to act as either of them, since each SignIn leaves the newest
 * player signed in. Each server call goes through Game.Call, after which the tests read its
 * response at once. Screen tests rebuild the friend scene with RebuildFriendScene and drive its
 * display coroutines by hand (OnActivateStart, OnActivateComplete, MoveNext) rather than through a
 * transition. Private display fields are read by name through ValdezoPlayer.GameTypes.GetValue.
 * Every test that builds the friend scene destroys its root at its end, so the next build starts
 * fresh.
 */
using System.Linq;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.Friend;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Friend.FriendList;
using Valdezo.Scene.Friend.Message;
using Valdezo.Scene.Friend.ScrollView;
using Valdezo.Scene.Friend.Top;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Friends between two players: a request from the request popup and its approval, the limit popup of an approval at the friend limit, a message between friends, a request cancelled from its popup; the friend top's badges and new friends list; a player with none sees the empty list; the message screen left after a plate's close.</summary>
    public class FriendTests
    {
        [Fact]
        public void ARequestFromThePopupApprovedByTheOtherPlayerMakesThemFriends()
        {
            // The first player is the one who receives the request; its invite code serves as its
            // player code in the friend calls, and its token is kept so the test can act as it
            // later.
            PlayerHelpers.SignIn();
            string first = DataManager.PlayerData.InviteCode;
            string firstToken = DataManager.PlayerToken;
            // This SignIn replaces the signed-in player, so the calls until the token switch below
            // are made as the second player.
            PlayerHelpers.SignIn();
            string second = DataManager.PlayerData.InviteCode;

            // ProfileOther fills DataManager.ResponseProfileOther with the first player's profile,
            // which the popup is opened with.
            Game.Call(done => ApiManager.Instance.ProfileOther(new RequestProfileOther { PlayerCode = first }, done));
            var popup = DialogsManager.CreateDialog<FriendRequestPopupDialog>("Prefab/Dialog/Dialogs/FriendRequestPopupDialog", CommonUIManager.Instance_.gameObject);
            bool sent = false;
            // The response callback only raises sent; the test waits on that flag, not on the
            // popup closing.
            popup.OpenDialog(null, new FriendStatus(first, 0), response => sent = true, DataManager.ResponseProfileOther);
            // The request button is pressed only once the popup has reached DialogState.Show.
            Game.RunUntil(() => popup.State_ == DialogState.Show);
            popup.OnRequestButton();
            Game.RunUntil(() => sent);

            // Restoring the first token makes the following calls act as the first player without
            // a new sign-in.
            DataManager.PlayerToken = firstToken;
            Game.Call(done => ApiManager.Instance.FriendRecvapplylist(done));
            // Exactly one pending request, from the second player, shows the popup's request
            // reached the server.
            Assert.Equal(new[] { second }, DataManager.ResponseFriendRecvapplylist.GuestInfoList.Select(g => g.PlayerCode));
            // IsAccept = 1 approves the request, after which both players should be friends.
            Game.Call(done => ApiManager.Instance.FriendReplyapply(new RequestFriendReplyapply { PlayerCode = second, IsAccept = 1 }, done));
            Game.Call(done => ApiManager.Instance.FriendList(done));
            Assert.Equal(new[] { second }, DataManager.ResponseFriendList.FriendInfoList.Select(f => f.PlayerCode));
        }

        [Fact]
        public void TheFriendTopShowsABadgeWithItsCountAndTheNewFriendsOnlyWhereThereIsSomethingNew()
        {
            PlayerHelpers.SignIn();
            string first = DataManager.PlayerData.InviteCode;
            string firstToken = DataManager.PlayerToken;
            PlayerHelpers.SignIn();
            // The second player's request gives the first player one pending approval for the
            // badge to count.
            Game.Call(done => ApiManager.Instance.FriendSendapply(new RequestFriendSendapply { PlayerCode = first }, done));
            DataManager.PlayerToken = firstToken;
            var top = RebuildFriendScene<FriendTopDisplay>();
            // Both badge labels are private fields, read by name.
            var approval = (UILabel)ValdezoPlayer.GameTypes.GetValue(top, "approvalBadgeLabel_");
            var message = (UILabel)ValdezoPlayer.GameTypes.GetValue(top, "messageBadgeLabel_");

            // the screen is shown as a transition shows it: its start, then its children switched on
            top.gameObject.SetActive(true);
            // The badge text is filled while the start coroutine runs over later frames, so the
            // test waits for "1", the single request sent above.
            top.StartCoroutine(top.OnActivateStart());
            Game.RunUntil(() => approval.text == "1");
            // The display's own SetActive, called after its start, switches its children on; only
            // after it do the activeInHierarchy checks mean anything.
            top.SetActive(true);
            Assert.True(approval.gameObject.activeInHierarchy);
            // No message was sent, so the message badge stays hidden.
            Assert.False(message.gameObject.activeInHierarchy);
            // with no new friend, no list of them, nor once the screen is left
            var newFriends = (UnityEngine.Component)ValdezoPlayer.GameTypes.GetValue(top, "scrollViewNewFriendList_");
            Assert.False(newFriends.gameObject.activeInHierarchy);
            top.SetActive(false);
            // Only the first step of OnDeactivateComplete is run; the new friends list must still
            // be off after the screen is left.
            top.OnDeactivateComplete().MoveNext();
            Assert.False(newFriends.gameObject.activeInHierarchy);
            UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("FriendScene_UI Root"));
        }

        [Fact]
        public void ApprovingARequestAtTheFriendLimitOpensTheLimitPopupWithTheCount()
        {
            PlayerHelpers.SignIn();
            // A count equal to the limit puts the player at the friend limit before approving.
            DataManager.PlayerData.PlayerInfo.FriendCount = 1;
            DataManager.PlayerData.PlayerInfo.FriendLimit = 1;
            // DestroyImmediate, unlike Destroy, removes the old root before Build, so only the new
            // scene is in place.
            UnityEngine.Object.DestroyImmediate(UnityEngine.GameObject.Find("FriendScene_UI Root"));
            ScreenHelpers.SettledGameManager();
            ValdezoPlayer.SceneBuilder.Build("FriendScene");
            // A bare approval row on a new GameObject is used; only its approval button is
            // exercised.
            var row = new UnityEngine.GameObject().AddComponent<Valdezo.Scene.Friend.Approval.WaitOfApprovalListParts>();

            row.OnApprovalButton();
            FriendApprovalFailPopupDialog popup = null;
            // The popup appears later, so the test polls FindObjectOfType until one exists and is
            // shown.
            Game.RunUntil(() => (popup = UnityEngine.Object.FindObjectOfType<FriendApprovalFailPopupDialog>()) != null && popup.State_ == DialogState.Show);
            // The label ends in count/limit, here 1/1 from the values set above.
            Assert.Equal("現在のフレンド数  1/1", ((UILabel)ValdezoPlayer.GameTypes.GetValue(popup, "friendCountLabel_")).text);
            popup.OnCancelButton();
            UnityEngine.Object.Destroy(row.gameObject);
            UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("FriendScene_UI Root"));
        }

        [Fact]
        public void AMessageToAFriendReachesThemWithItsTextAndTime()
        {
            // TwoFriends leaves the first player signed in, so the message goes from the first
            // player to the second.
            var (first, firstToken, second, secondToken) = TwoFriends();
            Game.Call(done => ApiManager.Instance.MessageSendfriendmessage(new RequestMessageSendfriendmessage { PlayerCode = second, MessageText = "Hello" }, done));

            DataManager.PlayerToken = secondToken;
            Game.Call(done => ApiManager.Instance.MessageGetfriendmessage(new RequestMessageGetfriendmessage { PlayerCode = first }, done));
            var message = Assert.Single(DataManager.ResponseMessageGetfriendmessage.FriendMessageList);
            Assert.Equal("Hello", message.MessageText);
            // SendDate is compared in Unix seconds; the 60-second window covers the time between
            // sending and reading.
            long now = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Assert.InRange(message.SendDate, now - 60, now);
        }

        [Fact]
        public void TheMessageScreenLeftAfterAPlateWasClosedEmptiesItsListsAndLeaves()
        {
            // Only the friendship is needed; the returned codes and tokens are unused.
            TwoFriends();
            // The friend list is fetched before the scene is built, so its response already holds
            // the new friend.
            Game.Call(done => ApiManager.Instance.FriendList(done));
            var screen = RebuildFriendScene<MessageTopDisplay>();
            var messages = (ScrollViewMessage)ValdezoPlayer.GameTypes.GetValue(screen, "scrollViewMessage_");
            var friends = (ScrollViewMessageFriendList)ValdezoPlayer.GameTypes.GetValue(screen, "scrollViewMessageFriendList_");
            screen.gameObject.SetActive(true);
            // Each coroutine runs only to its first yield here; the waits below let the rest
            // happen over later frames.
            screen.OnActivateStart().MoveNext();
            screen.OnActivateComplete().MoveNext();
            // the friend's plate opens (no messages yet) and its view shows once the plate has slid in
            Game.RunUntil(() => ((UnityEngine.GameObject)ValdezoPlayer.GameTypes.GetValue(screen, "zeroMessageLabel_")).activeSelf);
            // The message view is waited for separately, since it shows only after the plate has
            // slid in.
            Game.RunUntil(() => messages.gameObject.activeSelf);

            screen.OnCloseButton();
            // The leaving coroutine is driven to its end, unlike the single steps above, so
            // everything it switches off is off before the check.
            var leave = screen.OnDeactivateStart();
            while (leave.MoveNext()) { }
            Assert.False(friends.gameObject.activeSelf);
            UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("FriendScene_UI Root"));
        }

        /// <summary>The friend whose plate is open tapped again in the message screen's list keeps the conversation shown (no new request is made for it).</summary>
        [Fact]
        public void TheOpenFriendTappedAgainKeepsTheConversationShown()
        {
            var (first, firstToken, second, secondToken) = TwoFriends();
            // The second player sends one message to the first, so the first player's conversation
            // holds exactly one.
            DataManager.PlayerToken = secondToken;
            Game.Call(done => ApiManager.Instance.MessageSendfriendmessage(new RequestMessageSendfriendmessage { PlayerCode = first, MessageText = "Hello" }, done));
            DataManager.PlayerToken = firstToken;
            Game.Call(done => ApiManager.Instance.FriendList(done));
            var screen = RebuildFriendScene<MessageTopDisplay>();
            // messageList_ is read as an IList so its count can be watched while frames run.
            var messages = (System.Collections.IList)ValdezoPlayer.GameTypes.GetValue(screen, "messageList_");
            var friends = (ScrollViewMessageFriendList)ValdezoPlayer.GameTypes.GetValue(screen, "scrollViewMessageFriendList_");
            screen.gameObject.SetActive(true);
            screen.OnActivateStart().MoveNext();
            screen.OnActivateComplete().MoveNext();
            // the friend's plate opens with the one message
            Game.RunUntil(() => messages.Count == 1);
            // Cell groups are flattened and cells without a FriendStatus_ skipped, to find the
            // plate of the friend already open.
            var cell = friends.CellGroupList_.SelectMany(group => group).First(c => c.FriendStatus_ != null && c.FriendStatus_.UserCode_ == second);

            screen.OnFriendCell(cell);
            // Thirty steps of 1/30 s run one simulated second for any reload to take effect.
            for (int frame = 0; frame < 30; frame++) { UnityEngine.EngineHost.Step(1f / 30); }

            // Still one message: the list was neither emptied nor filled again with a copy.
            Assert.Equal(1, messages.Count);
            UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("FriendScene_UI Root"));
        }

        [Fact]
        public void WithNoFriendsTheListGoesToTheEmptyScreenOnceTheSlideIntoItHasEnded()
        {
            // A new player has no friends, which is what leads the list to the empty screen.
            Game.SignIn();
            var game = ScreenHelpers.SettledGameManager();
            var resting = game.CurrentDisplay_;
            ValdezoPlayer.SceneBuilder.Build("FriendScene");
            var root = UnityEngine.GameObject.Find("FriendScene_UI Root");
            var list = root.GetComponentInChildren<FriendListDisplay>();
            var count = (UILabel)ValdezoPlayer.GameTypes.GetValue(list, "friendsLabel_");
            // IsTransition_ is set through reflection to mark the slide into the list as running
            // or ended.
            var transition = typeof(GameManager).GetProperty("IsTransition_");
            // the list asks for its friends as the slide into it opens it, and the answer (the count shown) comes before that slide ends
            ScreenHelpers.SetCurrentDisplay(game, GameManager.Displays.FriendList);
            // With the transition flag on, the list counts as still sliding in and must not leave
            // for the empty screen yet.
            transition.SetValue(game, true);
            // The count is cleared first so the wait below sees the answer to this request, not a
            // text left earlier.
            count.text = string.Empty;
            list.CreateFriendListParts();
            Game.RunUntil(() => count.text.Length > 0);
            // One frame runs while the slide is still marked as running; then the flag is cleared
            // to end it.
            UnityEngine.EngineHost.Step(1f / 30);
            transition.SetValue(game, false);

            // Only after the slide has ended may the display become ZeroFriendList, within five
            // seconds.
            Game.RunUntil(() => game.CurrentDisplay_ == GameManager.Displays.ZeroFriendList, 5);
            // The resting display is put back for the tests that follow.
            ScreenHelpers.SetCurrentDisplay(game, resting);
            UnityEngine.Object.Destroy(root);
        }

        [Fact]
        public void TheInviteCodeAPlayerOfLevelTenSeesTypedByAnotherRegistersTheInvitation()
        {
            PlayerHelpers.SignIn();
            string firstToken = DataManager.PlayerToken;
            // Level 10 is set on the local player data before the invite screen opens, as the case
            // requires.
            DataManager.PlayerData.PlayerInfo.Level = 10;
            var invite = OpenInvite();
            var code = (UILabel)ValdezoPlayer.GameTypes.GetValue(invite, "userInviteCodeLabel_");
            Game.RunUntil(() => code.text.Length > 0);
            // The invite code shown has 16 characters.
            Assert.Equal(16, code.text.Length);
            // A second player signs in and opens the invite screen of their own to type the first
            // player's code.
            PlayerHelpers.SignIn();
            string secondToken = DataManager.PlayerToken;
            invite = OpenInvite();

            Register(invite, code.text);
            FriendInviteSuccessPopup popup = null;
            Game.RunUntil(() => (popup = UnityEngine.Object.FindObjectOfType<FriendInviteSuccessPopup>()) != null && popup.State_ == DialogState.Show);
            // Closing the success popup leaves the input showing the text key
            // Invite_AlreadyRegistered.
            popup.OnOKButton();
            var input = (UIInput)ValdezoPlayer.GameTypes.GetValue(invite, "input_");
            Game.RunUntil(() => input.label.text == "Invite_AlreadyRegistered");
            Game.Call(done => ApiManager.Instance.InviteGetstatus(done));
            // IsRegistered is 1 for the player who typed the code.
            Assert.Equal(1, DataManager.ResponseInviteGetstatus.IsRegistered);
            DataManager.PlayerToken = firstToken;
            Game.Call(done => ApiManager.Instance.InviteGetstatus(done));
            // The code's owner counts one invitation.
            Assert.Equal(1, DataManager.ResponseInviteGetstatus.InviteCount);
            // The second player's token is restored, leaving the most recently signed-in player
            // current.
            DataManager.PlayerToken = secondToken;
            UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("FriendScene_UI Root"));
        }

        [Fact]
        public void AnInviteCodeOfNoPlayerIsRefused()
        {
            PlayerHelpers.SignIn();
            var invite = OpenInvite();

            // A 16-character code of the same shape as a real one, but of no player.
            Register(invite, "ABCDEF0123456789");
            FriendInviteFailPopup popup = null;
            Game.RunUntil(() => (popup = UnityEngine.Object.FindObjectOfType<FriendInviteFailPopup>()) != null && popup.State_ == DialogState.Show);
            Assert.Equal("Invite_Error_InvalidCode", ((UILabel)ValdezoPlayer.GameTypes.GetValue(popup, "messageLabel_")).text);
            Game.Call(done => ApiManager.Instance.InviteGetstatus(done));
            // A refused code leaves the player unregistered.
            Assert.Equal(0, DataManager.ResponseInviteGetstatus.IsRegistered);
            popup.OnOKButton();
            UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("FriendScene_UI Root"));
        }

        /// <summary>Two new players made friends (the second's request, the first's approval), the first signed in.</summary>
        private static (string first, string firstToken, string second, string secondToken) TwoFriends()
        {
            // The second player sends the request and the first approves, so TwoFriends ends with
            // the first player signed in.
            PlayerHelpers.SignIn();
            string first = DataManager.PlayerData.InviteCode;
            string firstToken = DataManager.PlayerToken;
            PlayerHelpers.SignIn();
            string second = DataManager.PlayerData.InviteCode;
            string secondToken = DataManager.PlayerToken;
            Game.Call(done => ApiManager.Instance.FriendSendapply(new RequestFriendSendapply { PlayerCode = first }, done));
            DataManager.PlayerToken = firstToken;
            Game.Call(done => ApiManager.Instance.FriendReplyapply(new RequestFriendReplyapply { PlayerCode = second, IsAccept = 1 }, done));
            return (first, firstToken, second, secondToken);
        }

        /// <summary>The friend scene built anew beside a settled game manager, and its display of the given kind.</summary>
        private static T RebuildFriendScene<T>() where T : UnityEngine.Component
        {
            // DestroyImmediate removes the old root at once, so the Find below returns the new
            // scene's root and not a root pending destruction.
            UnityEngine.Object.DestroyImmediate(UnityEngine.GameObject.Find("FriendScene_UI Root"));
            ScreenHelpers.SettledGameManager();
            ValdezoPlayer.SceneBuilder.Build("FriendScene");
            // Passing true also finds displays that start inactive.
            return UnityEngine.GameObject.Find("FriendScene_UI Root").GetComponentInChildren<T>(true);
        }

        /// <summary>The friend scene's invite screen as its opening leaves it once its status has come.</summary>
        private static Valdezo.Scene.Friend.Invite.FriendInviteDisplay OpenInvite()
        {
            var invite = RebuildFriendScene<Valdezo.Scene.Friend.Invite.FriendInviteDisplay>();
            var input = (UIInput)ValdezoPlayer.GameTypes.GetValue(invite, "input_");
            // The label is cleared so the wait below detects the text set by the screen's opening.
            input.label.text = string.Empty;
            invite.gameObject.SetActive(true);
            invite.SetActive(true);
            // Only the first step of the start coroutine runs; the status arrives over later
            // frames.
            invite.OnActivateStart().MoveNext();
            Game.RunUntil(() => input.label.text.Length > 0);
            return invite;
        }

        /// <summary>A code typed into the invite screen's input and its register button pressed, once typing has turned it on.</summary>
        private static void Register(Valdezo.Scene.Friend.Invite.FriendInviteDisplay invite, string code)
        {
            ((UIInput)ValdezoPlayer.GameTypes.GetValue(invite, "input_")).value = code;
            var regist = (UIButton)ValdezoPlayer.GameTypes.GetValue(invite, "registButton_");
            // Typing the code turns the register button on; the test checks it before pressing.
            Assert.True(regist.isEnabled);
            // EventDelegate.Execute runs the button's onClick handlers as a press would.
            EventDelegate.Execute(regist.onClick);
        }

        [Fact]
        public void ARequestCancelledFromItsPopupIsGoneForBothPlayers()
        {
            PlayerHelpers.SignIn();
            string first = DataManager.PlayerData.InviteCode;
            string firstToken = DataManager.PlayerToken;
            PlayerHelpers.SignIn();
            // The second player sends a request to the first, which the popup then cancels.
            Game.Call(done => ApiManager.Instance.FriendSendapply(new RequestFriendSendapply { PlayerCode = first }, done));

            var popup = DialogsManager.CreateDialog<FriendRequestCancelPopupDialog>("Prefab/Dialog/Dialogs/FriendRequestCancelPopupDialog", CommonUIManager.Instance_.gameObject);
            // The cancel popup is opened by the second player for the first player's code.
            popup.OpenDialog(null, new FriendStatus(first, 0));
            Game.RunUntil(() => popup.State_ == DialogState.Show);
            popup.OnRequestCancelButton();
            Game.Call(done => ApiManager.Instance.FriendSendapplylist(done));
            // The sender's list of sent requests is empty after the cancel.
            Assert.Empty(DataManager.ResponseFriendSendapplylist.GuestInfoList);

            DataManager.PlayerToken = firstToken;
            Game.Call(done => ApiManager.Instance.FriendRecvapplylist(done));
            // The receiver's list of pending requests is empty as well.
            Assert.Empty(DataManager.ResponseFriendRecvapplylist.GuestInfoList);
        }
    }
}
