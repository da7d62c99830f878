/*
 * Asks the server for the friend top counts when the screen opens, waiting on a flag that the
 * callback clears. It then writes the friend count and the three badges and asks for the friend
 * list to fill the new-friend strip. OnActivateComplete wires the buttons to slide transitions,
 * and OnDeactivateComplete empties newFriendList_ and updates its scroll view. newFriendList_ is
 * filled inside the FriendList callback, so it may arrive after activation has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene.Friend.ScrollView;

namespace Valdezo.Scene.Friend.Top
{
    /// <summary>
    /// The friend top: the way into the friend list, the requests, the search, the messages and
    /// the invitation, with the counts still unseen, and the friends made since the last visit.
    /// </summary>
    public class FriendTopDisplay : DisplayBase
    {
        [SerializeField]
        private UILabel friendCountLabel_;

        [SerializeField]
        private UIButton friendListButton_;
        [SerializeField]
        private UIButton approvalButton_;
        [SerializeField]
        private UIButton requestButton_;
        [SerializeField]
        private UIButton searchButton_;
        [SerializeField]
        private UIButton messageButton_;
        [SerializeField]
        private UIButton inviteButton_;

        /// <summary>Unseen new friends, requests received and messages, each on its button.</summary>
        [SerializeField]
        private UILabel newFriendBadgeLabel_;
        [SerializeField]
        private UILabel approvalBadgeLabel_;
        [SerializeField]
        private UILabel messageBadgeLabel_;

        [SerializeField]
        private ScrollViewNewFriendList scrollViewNewFriendList_;

        /// <summary>
        /// Owned by this screen and handed to the scroll view; it is cleared on each
        /// SetNewFriendList call and on deactivation.
        /// </summary>
        private readonly List<FriendStatus> newFriendList_ = new List<FriendStatus>();

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.FriendTop; }
        }

        public override IEnumerator OnActivateStart()
        {
            // The coroutine yields one frame at a time until the FriendTop callback runs, so
            // nothing below reads ResponseFriendTop before the response is in.
            bool isConnecting = true;
            Singleton<ApiManager>.Instance.FriendTop(() => { isConnecting = false; });
            while (isConnecting)
            {
                yield return null;
            }

            ResponseFriendTop response = DataManager.ResponseFriendTop;
            // Example: 12 friends with a limit of 50 shows 12/50.
            friendCountLabel_.text = response.FriendCount + "/" + DataManager.PlayerData.PlayerInfo.FriendLimit;
            SetBadge(newFriendBadgeLabel_, response.UncheckFriendCount);
            SetBadge(approvalBadgeLabel_, response.UncheckRecvFriendApplyCount);
            SetBadge(messageBadgeLabel_, response.UncheckFriendMessageCount);

            // The unseen-friend count also decides how many friend list entries are taken as new.
            SetNewFriendList(response.UncheckFriendCount);
        }

        public override IEnumerator OnActivateComplete()
        {
            // EventDelegate.Set replaces any handler from an earlier activation, so each click
            // starts one transition. The message button's target is chosen from ResponseFriendTop
            // at the time of the click.
            EventDelegate.Set(friendListButton_.onClick, () => Transition(GameManager.Displays.FriendList));
            EventDelegate.Set(approvalButton_.onClick, () => Transition(GameManager.Displays.WaitOfApprovalList));
            EventDelegate.Set(requestButton_.onClick, () => Transition(GameManager.Displays.FriendRequestList));
            EventDelegate.Set(searchButton_.onClick, () => Transition(GameManager.Displays.FriendSearchTop));
            // the message screen lists the friends; with none, the empty one shows the count
            EventDelegate.Set(messageButton_.onClick, () => Transition(DataManager.ResponseFriendTop.FriendCount > 0
                ? GameManager.Displays.MessageTop : GameManager.Displays.ZeroFriendMessage));
            EventDelegate.Set(inviteButton_.onClick, () => Transition(GameManager.Displays.FriendInvite));
            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            // Emptied when the screen leaves, so the next visit rebuilds it from new responses.
            newFriendList_.Clear();
            scrollViewNewFriendList_.PanelUpdate(-1, false);
            yield break;
        }

        private void SetBadge(UILabel badgeLabel, int count)
        {
            // The text is set even for zero; a zero count only hides the badge.
            badgeLabel.text = count.ToString();
            badgeLabel.gameObject.SetActive(count > 0);
        }

        /// <summary>
        /// The friend list (kept for the message screen) holds the unseen friends first; they are listed.
        /// </summary>
        private void SetNewFriendList(int uncheckFriendCount)
        {
            newFriendList_.Clear();
            // The strip is hidden when there are no unseen friends, and no PanelActivate call
            // shows it again.
            scrollViewNewFriendList_.gameObject.SetActive(uncheckFriendCount > 0);
            Singleton<ApiManager>.Instance.FriendList(() =>
            {
                List<FriendInfo> friendList = DataManager.ResponseFriendList.FriendInfoList;
                // Takes at most uncheckFriendCount entries from the head of the list. With 3
                // unseen and 10 friends, entries 0 to 2 are added; with 3 unseen and 2 friends,
                // both are added; a null list adds none.
                for (int i = 0; friendList != null && i < friendList.Count && i < uncheckFriendCount; i++)
                {
                    newFriendList_.Add(new FriendStatus(friendList[i]));
                }
                // PanelActivate runs only when the count is above zero, matching when the strip
                // was made visible.
                if (uncheckFriendCount > 0)
                {
                    scrollViewNewFriendList_.PanelActivate(newFriendList_, 0);
                }
            });
        }

        private void Transition(GameManager.Displays display)
        {
            // Every button on this screen plays the OK sound and slides rather than fades.
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            GameManager.Instance_.SlideTransitionDisplay(display);
        }
    }
}
