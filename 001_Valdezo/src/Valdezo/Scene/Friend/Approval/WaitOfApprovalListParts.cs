using UnityEngine;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Scene.Friend.ScrollView;

namespace Valdezo.Scene.Friend.Approval
{
	/// <summary>
	/// One row in the pending-request scroll view; each button handler acts on the request held in
	/// FriendStatus_.
	/// </summary>
	public class WaitOfApprovalListParts : ScrollRowBase
	{

		public Valdezo.Common.UITextureCacher girlCardTexture_;

		//	承認リストディスプレイ
		private GameObject waitOfApprovalDisplay_ = null;
		/// <summary>
		/// Awake looks the list display up by this tag, so that display must carry the tag or the
		/// reply callbacks cannot rebuild the list.
		/// </summary>
		readonly private string waitOfApprovalDisplayTag_ = "WaitOfApprovalListDisplay";

		public UILabel levelLabel_;

		public UILabel nameLabel_;

		public UISprite supportSkillIconSprite_;

		public UILabel commentLabel_;

		public UILabel supportSkillNameLabel_;

		public UILabel supportSkillDetailLabel_;

		public UITexture modelTexture_;

		private GameObject mGameObject_ = null;

		private Transform mTransform_ = null;

		public FriendStatus FriendStatus_;

		public override GameObject CachedGameObject_
		{
			get
			{
				// The Unity null check also catches a destroyed object, so the cache is refetched
				// rather than returning a dead reference.
				if ( !mGameObject_ )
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
				if ( !mTransform_ )
				{
					mTransform_ = transform;
				}
				return mTransform_;
			}
		}

		//	サイズを取得
		public override Vector2 Size_
		{
			get
			{
				// Fixed row size used by the scroll view for layout, whatever the prefab's real
				// bounds.
				return new Vector2(550, 800);
			}
		}


		//-----------------------------------------------------
		//	ボタン
		//-----------------------------------------------------

		public UIButton bodyButton_;

		public int nowFriend_;

		public int maxFriend_;


		protected override void Awake()
		{
			mGameObject_ = gameObject;
			mTransform_ = transform;

			// FindWithTag returns only an active object, so this row must wake while the list
			// display is active or the later refresh will fail.
			waitOfApprovalDisplay_ = GameObject.FindWithTag(waitOfApprovalDisplayTag_);
		}


		//外部から深度を受け取る
		public void SetDepth(int baseDepth)
		{
		}


		//承認と拒否の選択
		public void OnApprovalButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);

			//友達人数がいっぱいかどうかを判定
			if(DataManager.PlayerData.PlayerInfo.FriendCount >= DataManager.PlayerData.PlayerInfo.FriendLimit)
			{
				OpenFriendApprovalFailPopup();
			}
			else
			{
				OpenFriendApprovalPopup();
			}
		}

		public void OnCancelButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);

			OpenFriendRefusalPopup();
		}

		public void OnBodyButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);

			//	プロフィールに渡すプレイヤーコードをセット
			//フレンド申請しているのでユーザーコード
			DataManager.ProfilePrepareData.OtherPlayerCode_ = FriendStatus_.UserCode_;
			// The callback sets the back target so that leaving the profile returns to this
			// approval list with a fade.
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.ProfileOther,Color.black,false,
				() =>
				{
					CommonUIManager.DisplayHeaderToUseInOnDestroy.SetBackTransitionData(new BackTransitionData(GameManager.Displays.WaitOfApprovalList,GameManager.TransitionType.Fade,Color.black));
				}
			);
		}

		//承認──承認APIの発行
		public void OnApprovalOKButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);

			RequestFriendReplyapply request = new RequestFriendReplyapply();
			//コミュニケーションコードをセット
			request.PlayerCode = FriendStatus_.UserCode_;
			// 1 accepts the request; the same API refuses with 0.
			request.IsAccept = 1;

			Log.DebugHR(FriendStatus_.UserCode_);

			Singleton<ApiManager>.Instance.FriendReplyapply(request,
				()=>
				{
					//	フレンド承認
					if(DataManager.ResponseFriendReplyapply.Result == 4)
					{
						// The short delay lets the approval popup close first, since the close
						// below runs in this same callback.
						Invoke("OpenFriendApprovalErrorPopup",0.3f);
					}
					else
					{
						CommonUIManager.Instance_.CommonNotification_.SendNotification(Localization.Get("Common_Notification_FriendApprove"),Valdezo.Scene.CommonUI.Notifier.NotifyIconType.Info,GameManager.Displays.None);
					}
					//ーーーーーーーーーーーーーーーーーーーーーーーーーーーー

					waitOfApprovalDisplay_.GetComponent<WaitOfApprovalListDisplay>().CreateWaitOfApprovalListParts();
					CloseFriendApprovalPopup();
				}
			);
		}

		//拒否──承認APIの発行
		public void OnRefusalOKButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			
			RequestFriendReplyapply request = new RequestFriendReplyapply();
			//コミュニケーションコードをセット
			request.PlayerCode = FriendStatus_.UserCode_;
			// 0 refuses the request; the approve path sends 1.
			request.IsAccept = 0;
			
			Log.DebugHR(FriendStatus_.UserCode_);

			Singleton<ApiManager>.Instance.FriendReplyapply(request,
				()=>
				{
					//	フレンド拒否の通知
					CommonUIManager.Instance_.CommonNotification_.SendNotification(Localization.Get("Common_Notification_FriendRefuse"),Valdezo.Scene.CommonUI.Notifier.NotifyIconType.Info,GameManager.Displays.None);
					//ーーーーーーーーーーーーーーーーーーーーーーーーーーーー

					waitOfApprovalDisplay_.GetComponent<WaitOfApprovalListDisplay>().CreateWaitOfApprovalListParts();
					CloseFriendRefusalPopup();
				}
			);
		}


		//	フレンド承認ポップアップ
		private Valdezo.Dialog.Friend.FriendApprovalPopupDialog friendApprovalPopupDialog_ = null;

		private void OpenFriendApprovalPopup()
		{
			friendApprovalPopupDialog_ = Valdezo.Dialog.DialogsManager.CreateDialog<Valdezo.Dialog.Friend.FriendApprovalPopupDialog>("Prefab/Dialog/Dialogs/FriendApprovalPopupDialog");

			// Set replaces any earlier handler, so one OK press sends only one reply.
			EventDelegate.Set(friendApprovalPopupDialog_.approvalButton_.onClick,OnApprovalOKButton);
			SetFriendApprovalPopup();
		}

		private void SetFriendApprovalPopup()
		{
			friendApprovalPopupDialog_.OpenDialog(null,FriendStatus_);
		}

		private void CloseFriendApprovalPopup()
		{
			friendApprovalPopupDialog_.CloseDialog();
		}

		//	フレンド拒否ポップアップ
		private Valdezo.Dialog.Friend.FriendRefusalPopupDialog friendRefusalPopupDialog_ = null;

		private void OpenFriendRefusalPopup()
		{
			friendRefusalPopupDialog_ = Valdezo.Dialog.DialogsManager.CreateDialog<Valdezo.Dialog.Friend.FriendRefusalPopupDialog>("Prefab/Dialog/Dialogs/FriendRefusalPopupDialog");

			EventDelegate.Set(friendRefusalPopupDialog_.RefusalButton_.onClick,OnRefusalOKButton);
			SetFriendRefusalPopup();
		}


		private void SetFriendRefusalPopup()
		{
			friendRefusalPopupDialog_.OpenDialog(null,FriendStatus_);
		}

		private void CloseFriendRefusalPopup()
		{
			friendRefusalPopupDialog_.CloseDialog();
		}

		//	フレンド承認失敗ポップアップ
		private Valdezo.Dialog.Friend.FriendApprovalFailPopupDialog friendApprovalFailPopupDialog_ = null;

		/// <summary>
		/// Opens with no confirm handler, so it only informs the player that the friend limit is
		/// reached.
		/// </summary>
		private void OpenFriendApprovalFailPopup()
		{
			//	フレンド承認失敗ポップアップ
			friendApprovalFailPopupDialog_ = Valdezo.Dialog.DialogsManager.CreateDialog<Valdezo.Dialog.Friend.FriendApprovalFailPopupDialog>("Prefab/Dialog/Dialogs/FriendApprovalFailPopupDialog");

			SetFriendApprovalFailPopup();
		}

		private void SetFriendApprovalFailPopup()
		{
			friendApprovalFailPopupDialog_.OpenDialog(null);
		}

		//	フレンドエラーポップアップ
		private Valdezo.Dialog.Friend.FriendApprovalErrorPopupDialog friendApprovalErrorPopupDialog_ = null;
		
		/// <summary>
		/// Called by name through Invoke, so renaming it breaks the delayed call.
		/// </summary>
		private void OpenFriendApprovalErrorPopup()
		{
			//	フレンドエラーポップアップを生成
			friendApprovalErrorPopupDialog_ = Valdezo.Dialog.DialogsManager.CreateDialog<Valdezo.Dialog.Friend.FriendApprovalErrorPopupDialog>("Prefab/Dialog/Dialogs/FriendApprovalErrorPopupDialog");
				
			friendApprovalErrorPopupDialog_.OpenDialog();
		}
		
		private void CloseFriendApprovalErrorPopup()
		{
			friendApprovalErrorPopupDialog_.CloseDialog();
		}


		//	ガールズカードのテキスチャを取得
		public void SetGirlCardTexture()
		{
			girlCardTexture_.StopLoad();
			// The texture is keyed by the support card id as a string; stopping first keeps a slow
			// earlier load from overwriting this one.
			girlCardTexture_.LoadTexture(FriendStatus_.SupportCardId_.ToString());
		}
	}
}
