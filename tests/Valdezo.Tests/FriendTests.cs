using System.Linq;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.Friend;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Friend.FriendList;
using Valdezo.Scene.Friend.ScrollView;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Job 8: friends between two players: a request from the request popup and its approval, a message between friends, a request cancelled from its popup; a player with none sees the empty list.</summary>
    public class FriendTests
    {
        [Fact]
        public void ARequestFromThePopupApprovedByTheOtherPlayerMakesThemFriends()
        {
            PlayerHelpers.SignIn();
            string first = DataManager.PlayerData.InviteCode;
            string firstToken = DataManager.PlayerToken;
            PlayerHelpers.SignIn();
            string second = DataManager.PlayerData.InviteCode;

            Game.Call(done => ApiManager.Instance.ProfileOther(new RequestProfileOther { PlayerCode = first }, done));
            var popup = DialogsManager.CreateDialog<FriendRequestPopupDialog>("Prefab/Dialog/Dialogs/FriendRequestPopupDialog", CommonUIManager.Instance_.gameObject);
            bool sent = false;
            popup.OpenDialog(null, new FriendStatus(first, 0), response => sent = true, DataManager.ResponseProfileOther);
            Game.RunUntil(() => popup.State_ == DialogState.Show);
            popup.OnRequestButton();
            Game.RunUntil(() => sent);

            DataManager.PlayerToken = firstToken;
            Game.Call(done => ApiManager.Instance.FriendRecvapplylist(done));
            Assert.Equal(new[] { second }, DataManager.ResponseFriendRecvapplylist.GuestInfoList.Select(g => g.PlayerCode));
            Game.Call(done => ApiManager.Instance.FriendReplyapply(new RequestFriendReplyapply { PlayerCode = second, IsAccept = 1 }, done));
            Game.Call(done => ApiManager.Instance.FriendList(done));
            Assert.Equal(new[] { second }, DataManager.ResponseFriendList.FriendInfoList.Select(f => f.PlayerCode));
        }

        [Fact]
        public void AMessageToAFriendReachesThemWithItsTextAndTime()
        {
            PlayerHelpers.SignIn();
            string first = DataManager.PlayerData.InviteCode;
            string firstToken = DataManager.PlayerToken;
            PlayerHelpers.SignIn();
            string second = DataManager.PlayerData.InviteCode;
            string secondToken = DataManager.PlayerToken;
            Game.Call(done => ApiManager.Instance.FriendSendapply(new RequestFriendSendapply { PlayerCode = first }, done));
            DataManager.PlayerToken = firstToken;
            Game.Call(done => ApiManager.Instance.FriendReplyapply(new RequestFriendReplyapply { PlayerCode = second, IsAccept = 1 }, done));
            Game.Call(done => ApiManager.Instance.MessageSendfriendmessage(new RequestMessageSendfriendmessage { PlayerCode = second, MessageText = "Hello" }, done));

            DataManager.PlayerToken = secondToken;
            Game.Call(done => ApiManager.Instance.MessageGetfriendmessage(new RequestMessageGetfriendmessage { PlayerCode = first }, done));
            var message = Assert.Single(DataManager.ResponseMessageGetfriendmessage.FriendMessageList);
            Assert.Equal("Hello", message.MessageText);
            long now = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Assert.InRange(message.SendDate, now - 60, now);
        }

        [Fact]
        public void WithNoFriendsTheListGoesToTheEmptyScreenOnceTheSlideIntoItHasEnded()
        {
            Game.SignIn();
            var game = ScreenHelpers.SettledGameManager();
            var resting = game.CurrentDisplay_;
            ValdezoPlayer.SceneBuilder.Build("FriendScene");
            var root = UnityEngine.GameObject.Find("FriendScene_UI Root");
            var list = root.GetComponentInChildren<FriendListDisplay>();
            var count = (UILabel)ValdezoPlayer.GameTypes.GetValue(list, "friendsLabel_");
            var transition = typeof(GameManager).GetProperty("IsTransition_");
            // the list asks for its friends as the slide into it opens it, and the answer (the count shown) comes before that slide ends
            typeof(GameManager).GetProperty("CurrentDisplay_").SetValue(game, GameManager.Displays.FriendList);
            transition.SetValue(game, true);
            count.text = string.Empty;
            list.CreateFriendListParts();
            Game.RunUntil(() => count.text.Length > 0);
            UnityEngine.EngineHost.Step(1f / 30);
            transition.SetValue(game, false);

            Game.RunUntil(() => game.CurrentDisplay_ == GameManager.Displays.ZeroFriendList, 5);
            typeof(GameManager).GetProperty("CurrentDisplay_").SetValue(game, resting);
            UnityEngine.Object.Destroy(root);
        }

        [Fact]
        public void ARequestCancelledFromItsPopupIsGoneForBothPlayers()
        {
            PlayerHelpers.SignIn();
            string first = DataManager.PlayerData.InviteCode;
            string firstToken = DataManager.PlayerToken;
            PlayerHelpers.SignIn();
            Game.Call(done => ApiManager.Instance.FriendSendapply(new RequestFriendSendapply { PlayerCode = first }, done));

            var popup = DialogsManager.CreateDialog<FriendRequestCancelPopupDialog>("Prefab/Dialog/Dialogs/FriendRequestCancelPopupDialog", CommonUIManager.Instance_.gameObject);
            popup.OpenDialog(null, new FriendStatus(first, 0));
            Game.RunUntil(() => popup.State_ == DialogState.Show);
            popup.OnRequestCancelButton();
            Game.Call(done => ApiManager.Instance.FriendSendapplylist(done));
            Assert.Empty(DataManager.ResponseFriendSendapplylist.GuestInfoList);

            DataManager.PlayerToken = firstToken;
            Game.Call(done => ApiManager.Instance.FriendRecvapplylist(done));
            Assert.Empty(DataManager.ResponseFriendRecvapplylist.GuestInfoList);
        }
    }
}
