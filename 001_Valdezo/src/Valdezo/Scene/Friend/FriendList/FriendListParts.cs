using UnityEngine;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Scene.Friend.ScrollView;


namespace Valdezo.Scene.Friend.FriendList
{
	/// <summary>
	/// One friend row: opens the profile, starts a message or removes the friend.
	/// </summary>
	public class FriendListParts : ScrollRowBase
	{

		public UnityEngine.GameObject scrolView_;

		private UnityEngine.GameObject mGameObject_ = null;

		private UnityEngine.Transform mTransform_ = null;

		//	フレンド解除ポップアップ
		private Valdezo.Dialog.Friend.FriendCancelPopupDialog friendCancelPopupDialog_ = null;

		//	フレンドリストディスプレイ
		public GameObject friendListDisplay_ = null;
		private readonly string friendListDisplayTag_ = "FriendListDisplay";

		//	フレンドステータスクラス
		public FriendStatus FriendStatus_ {get; set;}

		//UIs

		public UILabel levelLabel_;
		
		public UILabel nameLabel_;

		public UISprite frameSprite_;
		
		public UISprite supportSkillIconSprite_;
		
		public UILabel commentLabel_;
		
		public UILabel supportSkillNameLabel_;
		
		public UILabel supportSkillDetailLabel_;

		public UISprite newMessageBadgeSprite_;

		public UILabel newMessageBadgeLabel_;

		public UIButton messageButton_;

		//-----------------------------------------------------
		//	ボタン
		//-----------------------------------------------------

		public UIButton bodyButton_;

		public override GameObject CachedGameObject_
		{
			get
			{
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
				// Same fixed row size as the approval rows.
				return new Vector2(550, 800);
			}
		}

		protected override void Awake()
		{
			mGameObject_ = gameObject;
			mTransform_ = transform;

			// Every handler below depends on this lookup, so the list display must be active and
			// tagged when the row wakes.
			friendListDisplay_ = GameObject.FindWithTag(friendListDisplayTag_);
		}

		//	ガールズカードのテキスチャを取得
		public void SetGirlCardTexture()
		{
			girlCardTexture_.StopLoad();
			//ガールズカードID
			girlCardTexture_.LoadTexture(FriendStatus_.SupportCardId_.ToString());
		}

		public Valdezo.Common.UITextureCacher girlCardTexture_;

		public void SetDepth(int baseDepth)
		{
		}

		//ーーーーーーーーーーーーーーーーーーーーーーー
		//	ボタンハンドラ
		//ーーーーーーーーーーーーーーーーーーーーーーー

		//	ダイレクトメール
		public void OnMessageButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);

			// The badge is cleared locally before leaving; it is not reloaded from the server
			// here.
			newMessageBadgeLabel_.text = string.Empty;
			newMessageBadgeSprite_.gameObject.SetActive(false);

			// The user code is handed to the list display, which keeps it for the message screen
			// to read.
			friendListDisplay_.GetComponent<FriendListDisplay>().messageSendUserId_ = FriendStatus_.UserCode_;

			//	メッセージトップへ遷移したい
			GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.MessageTop);
		}

		//フレンド解除
		public void OnFriendCancelButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);

			//解除ポップアップを生成
			OpenFriendCancelPopup();
		}

		//プロフィールを開く
		public void OnBodyButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			
			Log.DebugHR(FriendStatus_.UserCode_);
			//	プロフィールに渡すプレイヤーコードをセット
			DataManager.ProfilePrepareData.OtherPlayerCode_ = FriendStatus_.UserCode_;
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.ProfileOther,Color.black,false,
				() =>
				{
					// Sets the back target so that leaving the profile returns to the friend list.
					CommonUIManager.DisplayHeaderToUseInOnDestroy.SetBackTransitionData(new BackTransitionData(GameManager.Displays.FriendList,GameManager.TransitionType.Fade,Color.black));
				}
			);
		}

		//	フレンド解除ポップアップ
		private void OpenFriendCancelPopup()
		{
			//	フレンド解除ポップアップを生成
			friendCancelPopupDialog_ = Valdezo.Dialog.DialogsManager.CreateDialog<Valdezo.Dialog.Friend.FriendCancelPopupDialog>("Prefab/Dialog/Dialogs/FriendCancelPopupDialog");
			// Set replaces earlier handlers, so a reopened popup does not send the release twice.
			EventDelegate.Set(friendCancelPopupDialog_.OKButton_.onClick,OnFriendCancelButtonMethod);

			SetFriendCancelPopup();
		}

		private void SetFriendCancelPopup()
		{
			friendCancelPopupDialog_.OpenDialog(null,FriendStatus_);
		}

		private void CloseFriendCancelPopup()
		{
			friendCancelPopupDialog_.CloseDialog();
		}

		//フレンドリストから削除 ━ フレンドリリースAPIの発行
		private void OnFriendCancelButtonMethod()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);

			RequestFriendRelease request = new RequestFriendRelease();
			//フレンドリストの中のフレンドコード
			request.PlayerCode = FriendStatus_.UserCode_;
		
			// The popup stays open until the server replies, and closes only in the success
			// callback.
			Singleton<ApiManager>.Instance.FriendRelease(request,
				()=>
				{
					//	フレンド解除
					CommonUIManager.Instance_.CommonNotification_.SendNotification(Localization.Get("Common_Notification_FriendRemove"),Valdezo.Scene.CommonUI.Notifier.NotifyIconType.Info,GameManager.Displays.None);

					//	ゼロフレンドから再リクエストのため
					friendListDisplay_.GetComponent<FriendListDisplay>().CreateFriendListParts();

					CloseFriendCancelPopup();
				}
			);
		}

	}

}
