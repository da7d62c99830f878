/*
 * Friend search entry screen offering a search by player ID and a search by nickname. Each input's
 * change handler enables its button only for acceptable input: an ID of exactly nine characters,
 * or a non-empty nickname. A search tap disables its button and calls the server, then opens the
 * found profile or the result list, or shows a failure popup. When activation completes, the
 * inputs are cleared, the player's own invite code is shown, and two voice lines with marquee text
 * play in sequence. isMustVoiceStop_ and a current-display check stop that chain once the screen
 * is left.
 */
using Valdezo.Scene.CommonUI;
using System.Collections;
using UnityEngine;
using Valdezo.Scene.Friend.Search;
using Valdezo.Dialog.Friend;
using Valdezo.Dialog;
using Valdezo.Data;

namespace Valdezo.Scene.Friend.Search
{
	public class FriendSearchTopDisplay : DisplayBase
	{
		private const string firstVoiceName_ = "vp_12";
		private const string secondVoiceName_ = "vp_13";

		private readonly string idDefaultText_ = "IDを入力";
		private readonly string nameDefaultText_ = "ニックネームを入力";

		public UIPanel dialogYard_;
		/// <summary>
		/// Set while the screen deactivates, so the voice chain started in OnActivateComplete plays
		/// no further lines after leaving.
		/// </summary>
		private bool isMustVoiceStop_ = false;

		protected override GameManager.Displays Displays_
		{
			get
			{
				return GameManager.Displays.FriendSearchTop;
			}
		}

		[SerializeField]
		private UIInput idSearchInput_;
		[SerializeField]
		private GameObject idSearchButton_;
		[SerializeField]
		private UIInput nameSearchInput_;
		[SerializeField]
		private GameObject nameSearchButton_;
		private FriendIdSearchFailPopup idFailPopup_;
		private FriendNickNameSearchFailPopup nameSearchFailPopup_;

		[SerializeField]
		private UILabel userIDLabel_;
		[SerializeField]
		private FriendNameSearchResultListDisplay nameSearchResult_;

		protected override void OnAwake()
		{

		}
		public void OnBackButton()
		{
			GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.FriendTop, null);
		}

		public void OnHomeButton()
		{
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop, Color.black, false, null);
		}

		public void OnIDSearchButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);

			RequestFriendSearchid requestFriendSearchid = new RequestFriendSearchid();
			requestFriendSearchid.SearchPlayerCode = idSearchInput_.value;

			// Disabled during the request to block repeated taps. After a failure it stays off
			// until the input changes, since only OnIDSearchInputChanged enables it again.
			idSearchButton_.GetComponent<UIButton>().isEnabled = false;

			ApiManager.Instance.FriendSearchid(requestFriendSearchid,delegate()
			{
				// A Result of 0 is the found case; any other value shows the ID failure popup.
				if(DataManager.ResponseFriendSearchid.Result == 0)
                {
					DataManager.ProfilePrepareData.OtherPlayerCode_ = DataManager.ResponseFriendSearchid.PlayerCode;
					GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.ProfileOther, Color.black, false, delegate ()
					{
						CommonUIManager.DisplayHeaderToUseInOnDestroy.SetBackTransitionData(new BackTransitionData(GameManager.Displays.FriendSearchTop, GameManager.TransitionType.Fade, new Color?(Color.black)));
					});
				}
				else
                {
					OpenIdSearchFailItemPopup();
				}
			});
		}

		public void OnNameSearchButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);

			RequestFriendSearchnickname requestFriendSearchnickname = new RequestFriendSearchnickname();
			requestFriendSearchnickname.SearchNickname = nameSearchInput_.value;
			// The word and a cleared profile flag are stored on the result display before the
			// call, so that screen builds from this fresh response and does not search again.
			nameSearchResult_.SetSearchWord(nameSearchInput_.value);
			nameSearchResult_.SetIsMoveProfile(false);

			nameSearchButton_.GetComponent<UIButton>().isEnabled = false;

			ApiManager.Instance.FriendSearchnickname(requestFriendSearchnickname, delegate ()
			{
				// Only a non-empty result moves on to the list screen; zero matches keep the user
				// here and show a popup.
				if (DataManager.ResponseFriendSearchnickname.GuestInfoCount > 0)
				{
					GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.FriendNameSearchResultList, null);
				}
				else
				{
					OpenNameSearchFailItemPopup();
				}
			});
		}

		public override IEnumerator OnDeactivateStart()
		{
			isMustVoiceStop_ = true;
			// Both buttons are disabled when leaving and again when entering; they are enabled
			// only through the input change handlers.
			idSearchButton_.GetComponent<UIButton>().isEnabled = false;
			nameSearchButton_.GetComponent<UIButton>().isEnabled = false;
			// Stops the current voice, while the flag set above keeps a pending SecondVoicePlay
			// callback from starting another line.
			MainSoundManager.Instance_.StopVoice(true);
			Marquee_.setActivate(false);
			yield break;
		}
		public override IEnumerator OnDeactivateComplete()
		{
			yield break;
		}

		public override IEnumerator OnActivateStart()
		{
			isMustVoiceStop_ = false;
			idSearchButton_.GetComponent<UIButton>().isEnabled = false;
			nameSearchButton_.GetComponent<UIButton>().isEnabled = false;
			yield break;
		}

        public override IEnumerator OnActivateComplete()
        {
			SetMarqeeAndVoice();
			// Resets both inputs each time the screen finishes opening, so text from an earlier
			// visit is not shown.
			idSearchInput_.value = string.Empty;
			nameSearchInput_.value = string.Empty;
			idSearchInput_.defaultText = idDefaultText_;
			nameSearchInput_.defaultText = nameDefaultText_;
			userIDLabel_.text = DataManager.PlayerData.InviteCode;
			yield break;
		}

        public void OnIDSearchInputChanged()
        {
			idSearchInput_.label.text = idSearchInput_.value;
			// Only the length is checked here: exactly 9 characters enables the button, while 8 or
			// 10 leave it disabled.
			if(idSearchInput_.value.Length == 9)
            {
				idSearchButton_.GetComponent<UIButton>().isEnabled = true;
			}
			else
			{
				idSearchButton_.GetComponent<UIButton>().isEnabled = false;
			}
		}

		public void OnNameSearchInputChanged()
		{
			nameSearchInput_.label.text = nameSearchInput_.value;
			if (nameSearchInput_.value.Length > 0)
			{
				nameSearchButton_.GetComponent<UIButton>().isEnabled = true;
			}
			else
			{
				nameSearchButton_.GetComponent<UIButton>().isEnabled = false;
			}
		}

		private void FirstVoicePlay()
		{
			if(isMustVoiceStop_)
            {// フラグがTrueならボイスを流さない。
				return;
            }

			// SecondVoicePlay is passed as the completion callback, so the second line follows the
			// first.
			MainSoundManager.Instance_.PlayVoice(firstVoiceName_, new System.Action(SecondVoicePlay));
			string[] marqueeText = new string[1] { "お友達は見つかりましたかぁ？" };
			Marquee_.setMarqueeText(marqueeText, new Vector4(0f, 969f, 1920.0f, 112.0f), new Vector3(0.75f, 0.2f, 0.8f), 340.0f, 1266.0f, Marquee.textType.Text, Marquee.textAline.Left, Marquee.actionType.Non, 4, 0, 34);
			Marquee_.setActivate(true);
		}

		private void SecondVoicePlay()
		{
			// This callback runs when the first voice ends, possibly after the screen has changed,
			// so both the current display and the stop flag are checked.
			if(GameManager.Instance_.CurrentDisplay_ != GameManager.Displays.FriendSearchTop)
            {//フレンド検索トップにいなかったら再生しない
				return;
            }

			if (isMustVoiceStop_)
			{// フラグがTrueならボイスを流さない。
				return;
			}

			MainSoundManager.Instance_.PlayVoice(secondVoiceName_, null);
			string[] marqueeText = new string[1] { "もっと友達増やさないとですね～" };
			Marquee_.setMarqueeText(marqueeText, new Vector4(0f, 969f, 1920.0f, 112.0f), new Vector3(0.75f, 0.2f, 0.8f), 340.0f, 1266.0f, Marquee.textType.Text, Marquee.textAline.Left, Marquee.actionType.FadeIn, 4, 0, 34);
			Marquee_.fadeInRequest(0.5f);
			Marquee_.setActivate(true);
		}

		private void SetMarqeeAndVoice()
		{
			FirstVoicePlay();
		}

		private void OpenIdSearchFailItemPopup()
		{
			// Each failure creates a new popup under the dialog yard panel, and the field keeps
			// only the latest one.
			idFailPopup_ = DialogsManager.CreateDialog<FriendIdSearchFailPopup>("Prefab/Dialog/Dialogs/Friend/IdSearchFailItemPopup", dialogYard_.cachedGameObject);
			idFailPopup_.OpenDialog(null, null, false);
		}

		private void CloseIdSearchFailItemPopup()
		{
			idFailPopup_.CloseDialog(null, null, false);
		}

		private void OpenNameSearchFailItemPopup()
		{
			nameSearchFailPopup_ = DialogsManager.CreateDialog<FriendNickNameSearchFailPopup>("Prefab/Dialog/Dialogs/Friend/NickNameSearchFailItemPopup", dialogYard_.cachedGameObject);
			nameSearchFailPopup_.OpenDialog(null, null, false);
		}

		private void CloseNameSearchFailItemPopup()
		{
			nameSearchFailPopup_.CloseDialog(null, null, false);
		}
	}
}
