/*
 * Screen that lists the players found by a nickname search, sorted and with a count. On activation
 * it either builds the list from the search response already stored in DataManager or, after a
 * profile was opened from a row, runs the search again with the stored word. The static
 * searchWord_ and isMoveProfile_ carry that choice across screen changes; the search top screen
 * and the rows set them before switching screens.
 */
using System.Collections;
using Valdezo.Dialog.Friend;
using Valdezo.Dialog;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Friend.ScrollView;

namespace Valdezo.Scene.Friend.Search
{
	public class FriendNameSearchResultListDisplay : DisplayBase
	{
		private enum FriendPartsButtonList
        {
			RequestFriendButton,
			ArrowButton
		}

        /// <summary>
        /// Static, so the value survives the display being deactivated and activated again.
        /// </summary>
        public static bool isMoveProfile_ = false;
        protected override GameManager.Displays Displays_
        {
            get
            {
                return GameManager.Displays.FriendNameSearchResultList;
            }
        }
		public static string searchWord_ = string.Empty;
		[SerializeField]
		private UIPanel dialogYard_;
		[SerializeField]
		private UILabel userCountLabel_;
		[SerializeField]
		private ScrollViewFriendsSearchResultList scrollView_;
		[SerializeField]
		private GameObject gameObjectScrollView_;
		private List<FriendStatus> list_;

        protected override void OnAwake()
        {
			list_ = new List<FriendStatus>();
		}
		
		public void OnBackButton()
		{
			GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.FriendTop,null);
		}

		public void OnHomeButton()
		{
			GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.MyPageTop, null);
		}

		public override IEnumerator OnDeactivateStart()
		{
			list_.Clear();
			scrollView_.PanelUpdate(-1, false);
			yield return null;
			scrollView_.gameObject.SetActive(false);
			yield break;
		}

		public override IEnumerator OnDeactivateComplete()
		{
			yield break;
		}

		public override IEnumerator OnActivateStart()
		{
			gameObjectScrollView_.SetActive(true);

			if (isMoveProfile_)
            {
				ReCretateParts();
            }
            else
            {
				CreateUserParts();
			}
            

			yield break;
		}

        public override IEnumerator OnActivateComplete()
        {
			yield break;
        }

        public void CreateUserParts()
        {
			list_.Clear();
			DataManager.ResponseFriendSearchnickname.GuestInfoList.ForEach(guest => list_.Add(new FriendStatus(guest)));
			// The count is taken before sorting, which does not change it.
			userCountLabel_.text = list_.Count.ToString();
            // Sorts by shortest name first, then higher Level_, then higher UserCode_. For
            // example, "Ai" at level 5, "Bo" at level 9 and "Kaori" come out as Bo, Ai, Kaori.
            list_ = list_.OrderBy(status => status.Name_.Length).ThenByDescending(status => status.Level_).ThenByDescending(status => status.UserCode_).ToList();
			scrollView_.PanelActivate(list_, 0, false);
		}

		public void ReCretateParts()
        {
			RequestFriendSearchnickname requestFriendSearchnickname = new RequestFriendSearchnickname();
			requestFriendSearchnickname.SearchNickname = searchWord_;

			ApiManager.Instance.FriendSearchnickname(requestFriendSearchnickname, delegate ()
			{
				// When the repeated search finds nobody, the screen returns to friend top instead
				// of showing an empty list.
				if (DataManager.ResponseFriendSearchnickname.GuestInfoCount > 0)
				{
					list_.Clear();
					DataManager.ResponseFriendSearchnickname.GuestInfoList.ForEach(guest => list_.Add(new FriendStatus(guest)));
					userCountLabel_.text = list_.Count.ToString();
					list_ = list_.OrderBy(status => status.Name_.Length).ThenByDescending(status => status.Level_).ThenByDescending(status => status.UserCode_).ToList();
					scrollView_.PanelActivate(list_, 0, false);
				}
				else
				{
					GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.FriendTop, null);
				}
			});

		}

		public void SetIsMoveProfile(bool isMove)
        {
			isMoveProfile_ = isMove;
		}

		public void SetSearchWord(string word)
        {
			searchWord_ = word;
		}
	}
}
