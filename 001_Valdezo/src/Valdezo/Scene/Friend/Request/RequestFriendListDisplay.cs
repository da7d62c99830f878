/*
 * Lists the friend requests the player has sent. Each activation clears the zero label and calls
 * CreateRequestFriendListParts, which binds an empty list to the scroll view and requests the
 * sent-apply list. In the callback it fills requestList_, orders it, writes the count label and
 * the empty-state text, and rebinds the view. Deactivation empties the list, updates the view with
 * -1 and hides the scroll view one frame later. The back button slides to FriendTop and the home
 * button fades to MyPageTop.
 */
namespace Valdezo.Scene.Friend.Request
{
    using Valdezo.Data;
    using Valdezo.Dialog;
    using Valdezo.Scene.Friend.ScrollView;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// <see cref="RequestFriendListDisplay"/>.
    /// </summary>
    public class RequestFriendListDisplay : DisplayBase
    {
        /// ゼロコメント.
        private const string zeroLabelComment_ = "現在申請中のユーザーはいません";

        #region SerializeField

        [SerializeField]
        private UIPanel dialogYard_;

        [SerializeField]
        private ScrollViewFriendRequestList scrollViewFriendRequestList_ = null;

        [SerializeField]
        private GameObject gameObjectScrollView_ = null;

        [SerializeField]
        private UILabel requestsLabel_ = null;

        /// <summary>
        /// 申請が0件の時のラベル.
        /// </summary>
        [SerializeField]
        private UILabel zeroRequestLabel_ = null;
        #endregion

        /// <summary>
        /// フレンドリスト一覧.
        /// </summary>
        private List<FriendStatus> requestList_ = new List<FriendStatus>();

        /// <summary>
        /// <see cref="RequestFriendListDisplay"/>.
        /// </summary>
        protected override GameManager.Displays Displays_
        {
            get
            {
                return GameManager.Displays.FriendRequestList;
            }
        }

        #region private

        /// <summary>
        /// スタート関数.
        /// </summary>
        protected override void OnAwake()
        {
            // requestList_ is already created at its declaration; it is created again here on
            // awake and afterwards only cleared.
            requestList_ = new List<FriendStatus>();
        }
        #endregion

        /// <summary>
        /// 戻るボタンを押した.
        /// </summary>
        public void OnBackButton()
        {
            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.FriendTop);
        }

        /// <summary>
        /// マイページボタンを押した.
        /// </summary>
        public void OnHomeButton()
        {
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop, Color.black);
        }

        /// <summary>
        /// 非アクティブになる時.
        /// </summary>
        /// <returns>戻り値.</returns>
        public override IEnumerator OnDeactivateStart()
        {
            // The list is emptied and the view updated with -1 before the one-frame wait; the
            // scroll view is hidden only after the wait.
            requestList_.Clear();
            scrollViewFriendRequestList_.PanelUpdate(-1, false);
            yield return null;

            gameObjectScrollView_.SetActive(false);
        }

        /// <summary>
        /// 非アクティブになった時.
        /// </summary>
        /// <returns>戻り値.</returns>
        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        /// <summary>
        /// アクティブになる前.
        /// </summary>
        /// <returns>戻り値.</returns>
        public override IEnumerator OnActivateStart()
        {
            // なんらかの表示が残ってると困るのでクリアしておく。
            zeroRequestLabel_.text = string.Empty;

            // The scroll view is switched back on before the request so that the refreshed list
            // has somewhere to show.
            gameObjectScrollView_.SetActive(true);

            CreateRequestFriendListParts();
            yield break;
        }

        /// <summary>
        /// アクティブになった後.
        /// </summary>
        /// <returns>戻り値.</returns>
        public override IEnumerator OnActivateComplete()
        {
            yield break;
        }

        /// <summary>
        /// リクエストの表示をする.
        /// </summary>
        public void CreateRequestFriendListParts()
        {
            // Emptied first so that a repeated call does not append to earlier results.
            requestList_.Clear();

            // スクロールの妙ん中で前のリストを反映させないようにしておく
            scrollViewFriendRequestList_.PanelActivate(requestList_, 0);

            // 申請した一覧.
            Singleton<ApiManager>.Instance.FriendSendapplylist(() =>
            {
                // 枠に表示するデータに。
                for (int i = 0; i < DataManager.ResponseFriendSendapplylist.GuestInfoList.Count; i++)
                {
                    // Each entry also receives its position i in the response.
                    requestList_.Add(new FriendStatus(DataManager.ResponseFriendSendapplylist.GuestInfoList[i], i));
                }

                // Sorts by BecomeFriendTime_, after the int cast, in descending order; the Reverse
                // below turns this into ascending order, so times 10, 30, 20 end up as 10, 20, 30.
                // List.Sort is not stable, so entries with equal times have no fixed order.
                requestList_.Sort((FriendStatus status0, FriendStatus status1) =>
                {
                    return (int)status1.BecomeFriendTime_ - (int)status0.BecomeFriendTime_;
                });

                // 申請可能人数の表示.
                requestsLabel_.text
                    = DataManager.ResponseFriendSendapplylist.GuestInfoCount.ToString()
                      + "/50";

                // The zero label is set only in the callback, so it stays empty from
                // OnActivateStart until the reply arrives.
                if (requestList_.Count > 0)
                {
                    zeroRequestLabel_.text = string.Empty;
                }
                else
                {
                    zeroRequestLabel_.text = zeroLabelComment_;
                }

                requestList_.Reverse();

                // The view is rebound at index 0 to the same list, now filled and ordered.
                scrollViewFriendRequestList_.PanelActivate(requestList_, 0);
            });
        }
    }
}
