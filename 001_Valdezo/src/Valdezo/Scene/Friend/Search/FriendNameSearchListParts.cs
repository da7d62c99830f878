/*
 * One row in the nickname search result list, showing a found player with options to send a friend
 * request or open that player's profile. A request tap compares the player's friend count with the
 * limit and opens either a request dialog or a failure dialog. Confirming the request sends the
 * apply call; its callback posts a notification, makes the result display search again, and closes
 * the dialog. The handlers share FriendStatus_ and the result display found in Awake, so both must
 * be present before any button is used.
 */
using UnityEngine;
using Valdezo.Dialog.Friend;
using Valdezo.Dialog;
using Valdezo.Data;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Common;
using Valdezo.Scene.Friend.ScrollView;

namespace Valdezo.Scene.Friend.Search
{
	public class FriendNameSearchListParts : ScrollRowBase
	{
		/// <summary>
		/// Scene object name that Awake passes to GameObject.Find to reach the result list display.
		/// </summary>
		private readonly string resultDisplayName_ = "FriendNameSearchResultListDisplay";
		public UITextureCacher girlCardTexture_;

		private GameObject resultDisplay_;
		private FriendRequestPopupDialog friendRequestPopupDialog_;
		private FriendRequestFailPopup friendRequestFailPopup_;
		public GameObject dialogYard_;

		public UIButton bodyButton_;
		public UILabel levelLabel_;
		public UILabel nameLabel_;
		public UISprite supportSkillIconSprite_;
		public UILabel commentLabel_;
		public UILabel supportSkillNameLabel_;
		public UILabel supportSkillDetailLabel_;
		private GameObject mGameObject_;
		private Transform mTransform_;

		public FriendStatus FriendStatus_;
		private enum PartsOrder
		{
			topBackGroundSpriteOrder_,
			middleBackGroundSpriteOrder_,
			bottomBackGroundSpriteOrder_,
			levelLabelOrder_,
			nameLabelOrder_,
			readerGirlSpriteOrder_,
			readSkillIconSpriteOrder_,
			commentLabelOrder_,
			readSkillNameLabelOrder_,
			readSkillDetailLabelOrder_,
			arrowButtonSpriteOrder_,
			friendRequestSpriteOrder,
			modelSpriteOrder_,
		}

		public override GameObject CachedGameObject_
		{
			get
			{
				// Unity's object check treats a destroyed object as false, so the cache refills
				// after the reference is lost.
				if (!mGameObject_)
				{
					mGameObject_ = gameObject;
				}
				return mGameObject_;
			}
		}

		public override Transform CachedTransform_
		{
			get
			{
				if (!mTransform_)
				{
					mTransform_ = transform;
				}
				return mTransform_;
			}
		}

		public override Vector2 Size_
		{
			get
			{
				// Fixed row size for the scroll layout, 550 by 800 whatever the content.
				return new Vector2(550, 800);
			}
		}

		protected override void Awake()
		{
			mGameObject_ = base.gameObject;
			mTransform_ = base.transform;
			resultDisplay_ = GameObject.Find(resultDisplayName_);
		}

		public void SetDepth(int baseDepth)
		{
		}

		public void OnFriendRequestButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen, null);
			// A count equal to the limit already counts as full; for example, 50 of 50 opens the
			// failure popup.
			if (DataManager.PlayerData.PlayerInfo.FriendCount < DataManager.PlayerData.PlayerInfo.FriendLimit)
            {
				OpenFriendRequestPopup();
			}
			else
            {
				OpenFriendRequestFailPopup();
            }
		}

		private void OnRequestButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
			RequestFriendSendapply requestFriendSendapply = new RequestFriendSendapply();
			requestFriendSendapply.PlayerCode = FriendStatus_.UserCode_;

			ApiManager.Instance.FriendSendapply(requestFriendSendapply, delegate ()
			{
				CommonUIManager.Instance_.CommonNotification_.SendNotification(Localization.Get("Common_Notification_FriendApply"), Notifier.NotifyIconType.Info, GameManager.Displays.None);
				// Re-running the nickname search rebuilds the whole result list from the new
				// response. If no players come back, ReCretateParts leaves for the friend top
				// screen.
				resultDisplay_.GetComponent<FriendNameSearchResultListDisplay>().ReCretateParts();
				CloseFriendRequestPopup();
			});
		}

		public void OnBodyButton()
        {
			// This flag makes the result display re-run the search when it is activated again,
			// instead of reusing the stored response.
			resultDisplay_.GetComponent<FriendNameSearchResultListDisplay>().SetIsMoveProfile(true);
			MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
			DataManager.ProfilePrepareData.OtherPlayerCode_ = FriendStatus_.UserCode_;
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.ProfileOther, Color.black, false, delegate ()
			{
				// Runs after the fade and registers the search result list as the back target, so
				// leaving the profile returns here with a black fade.
				CommonUIManager.DisplayHeaderToUseInOnDestroy.SetBackTransitionData(new BackTransitionData(GameManager.Displays.FriendNameSearchResultList, GameManager.TransitionType.Fade, new Color?(Color.black)));
			});
		}

		private void OpenFriendRequestPopup()
		{
			friendRequestPopupDialog_ = DialogsManager.CreateDialog<FriendRequestPopupDialog>("Prefab/Dialog/Dialogs/FriendRequestPopupDialog", dialogYard_);
			// EventDelegate.Set replaces any handlers already on the new dialog's request button,
			// so OnRequestButton is the only one that fires.
			EventDelegate.Set(friendRequestPopupDialog_.requestButton_.onClick, new EventDelegate.Callback(OnRequestButton));
			SetFriendFriendRequestPopup();
		}

		private void SetFriendFriendRequestPopup()
		{
			friendRequestPopupDialog_.OpenDialog(null, FriendStatus_, null);
		}

		private void CloseFriendRequestPopup()
		{
			friendRequestPopupDialog_.CloseDialog(null, null, false);
		}

		private void OpenFriendRequestFailPopup()
		{
			friendRequestFailPopup_ = DialogsManager.CreateDialog<FriendRequestFailPopup>("Prefab/Dialog/Dialogs/FriendRequestFailPopupDialog", dialogYard_);
			SetFriendRequestFailPopup();
		}

		private void SetFriendRequestFailPopup()
		{
			// The failure popup opens only after the player status call returns.
			ApiManager.Instance.PlayerGetStatus(delegate ()
			{
				friendRequestFailPopup_.OpenDialog(null);
			});
		}

		private void CloseFriendRequestFailPopup()
		{
			friendRequestFailPopup_.CloseDialog(null, null, false);
		}

		public void SetGirlCardTexture()
        {
			// Stops any texture load still running for an earlier card before loading this row's
			// support card, which is keyed by the card id as text.
			girlCardTexture_.StopLoad();
			girlCardTexture_.LoadTexture(FriendStatus_.SupportCardId_.ToString(), null, null, null);
		}
	}
}
