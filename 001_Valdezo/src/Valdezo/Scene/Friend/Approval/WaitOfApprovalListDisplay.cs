/*
 * Shows the list of users waiting for friend approval. On activation it clears the list, shows the
 * empty scroll view and requests the received applications. The callback builds one FriendStatus
 * per guest, with its position, sorts the list by BecomeFriendTime_, updates the count and
 * empty-list labels, and fills the scroll view again. Deactivation clears the list and hides the
 * scroll view one frame after updating it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Scene.Friend.ScrollView;
using UnityEngine;

namespace Valdezo.Scene.Friend.Approval
{
    public class WaitOfApprovalListDisplay : DisplayBase
    {
        private const string zeroLabelComment_ = "現在承認待ちのユーザーはいません";

        [SerializeField]
        private UIPanel dialogYard_;

        #region Scroll

        [SerializeField]
        private Scene.Friend.ScrollView.ScrollViewFriendApprovalList scrollViewFriendApprovalList_;

        [SerializeField]
        private GameObject gameObjectScrollView_;

        [SerializeField]
        private UILabel waitLabel_;

        [SerializeField]
        private UILabel zeroApprovalLabel_;

        public List<FriendStatus> waitList_;

        #endregion

        protected override GameManager.Displays Displays_ { get { return GameManager.Displays.WaitOfApprovalList; } }

        protected override void OnAwake()
        {
            waitList_ = new List<FriendStatus>();
        }

        public void OnBackButton()
        {
            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.FriendTop);
        }

        public void OnHomeButton()
        {
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop);
        }

        public void OnRequestingButton()
        {
            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.FriendRequestList);
        }

        public override IEnumerator OnDeactivateStart()
        {
            waitList_.Clear();
            this.scrollViewFriendApprovalList_.PanelUpdate();
            // Waits one frame after the panel update before hiding the scroll view.
            yield return null;

            gameObjectScrollView_.SetActive(false);
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        public override IEnumerator OnActivateStart()
        {
            // The empty-list label stays blank until the response arrives.
            zeroApprovalLabel_.text = string.Empty;
            gameObjectScrollView_.SetActive(true);
            CreateWaitOfApprovalListParts();
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            yield break;
        }

        public void CreateWaitOfApprovalListParts()
        {
            waitList_.Clear();
            // The scroll view is activated with an empty list first, so the previous contents are
            // gone while the request is pending.
            this.scrollViewFriendApprovalList_.PanelActivate(waitList_);

            Singleton<ApiManager>.Instance.FriendRecvapplylist(() =>
            {
                var guestInfoList = DataManager.ResponseFriendRecvapplylist.GuestInfoList;

                for (int i = 0; guestInfoList.Count > i; i++)
                {
                    waitList_.Add(new FriendStatus(
                        DataManager.ResponseFriendRecvapplylist.GuestInfoList[i], i
                    ));
                }

                waitList_.Sort((status0, status1) =>
                {
                    // Sorts ascending by BecomeFriendTime_, so the earlier time comes first.
                    return (int)(status0.BecomeFriendTime_ - status1.BecomeFriendTime_);
                });

                // The count is shown against a fixed 50; for example, 3 waiting users shows 3/50.
                waitLabel_.text = waitList_.Count.ToString() + "/50";
                if (waitList_.Count > 0)
                {
                    zeroApprovalLabel_.text = string.Empty;
                }
                else
                {
                    zeroApprovalLabel_.text = zeroLabelComment_;
                }
                
                this.scrollViewFriendApprovalList_.PanelActivate(waitList_);
            });
        }
    }
}
