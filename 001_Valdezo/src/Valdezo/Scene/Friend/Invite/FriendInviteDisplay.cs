using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Debug;

namespace Valdezo.Scene.Friend.Invite
{
	// フレンド招待クラス
	public class FriendInviteDisplay : DisplayBase
	{
		public FriendInviteDisplay()
		{
		}

		//	シーン内のディスプレイ遷移関数

		protected override GameManager.Displays Displays_
		{
			get
			{
				return GameManager.Displays.FriendInvite;
			}
		}

		//	フレンド招待結果ポップアップ
		private Valdezo.Dialog.Friend.FriendInviteFailPopup inviteFailPopup_ = null;
		private Valdezo.Dialog.Friend.FriendInviteSuccessPopup inviteSuccessPopup_ = null;

		[SerializeField]
		private UIPanel dialogYard_ = null;

		//	入力フォーム
		[SerializeField]
		private UIInput input_ = null;

		//	ボタンまとめ
		[SerializeField]
		private UIButton copyButton_ = null;

		[SerializeField]
		private UIButton mailButton_ = null;

		[SerializeField]
		private UIButton twitterButton_ = null;

		[SerializeField]
		private UIButton lineButton_ = null;

		[SerializeField]
		private UIButton registButton_ = null;

		//	コードラベル
		[SerializeField]
		private UILabel userInviteCodeLabel_ = null;

		[SerializeField]
		private UILabel invitateSuccessLabel_ = null;

		[SerializeField]
		private UILabel overFiftyAlertLabel_ = null;

		[SerializeField]
		private UISprite underTenLevelNotice_ = null;


		/// <summary>
		/// Codes are exactly this many characters; the register button turns on only at this
		/// length.
		/// </summary>
		private readonly int inviteCodeLimit_ = 16;

		/// <summary>
		/// Players below this level cannot see their own code or share it.
		/// </summary>
		private readonly int inviteCodeAvailableLevel_ = 10;

		//	招待ボーナスの上限数
		private readonly int inviteBonusLimit_ = 50;

		//	入力フォーム変更時イベント
		public void OnInputChanged()
		{
			// The label is copied from the value by hand, and the register request reads the
			// label, so both must stay the same.
			input_.label.text = input_.value;

			//	入力された文字数がコードとイコールなら登録ボタンをオン
			if (input_.value.Length == inviteCodeLimit_)
			{
				registButton_.isEnabled = true;
			}
			else
			{
				registButton_.isEnabled = false;
			}
		}

		//	コピー
		public void OnCopyButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			// Copies the code from the last status response, not from the label.
			Valdezo.Utility.ClipboardUtility.SetClipboardText(DataManager.ResponseInviteGetstatus.InviteCode);
		}

		//	メール送信
		public void OnMailButton()
		{
			// Mail, tweet and LINE all fill the template with the label text, which is set only
			// when the player's level is high enough.
			Valdezo.Utility.SocialUtility.openMailer(string.Empty,
			                                      Localization.Get("Invite_MailTitle"),
			                                      string.Format(Localization.Get("Invite_MailSentence")
			                                      , userInviteCodeLabel_.text
			                                      , GetInviteSentenceUrl()));
		}

		//	ツイート
		public void OnTwitterButton()
		{
			Valdezo.Utility.SocialUtility.openTwitterWithBrowser(string.Format(Localization.Get("Invite_TwitterSentence")
			                                                                , userInviteCodeLabel_.text
			                                                                , GetInviteSentenceUrl()));
		}

		//	LINEで送る
		public void OnLineButton()
		{
			Valdezo.Utility.SocialUtility.openLine(string.Format(Localization.Get("Invite_LineSentence")
			                                                            , userInviteCodeLabel_.text
			                                                            , GetInviteSentenceUrl()));
		}

		//	登録
		public void OnRegistButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			ApiCallInviteSendcode();
		}

		// ホームに戻る
		public void OnHomeButton()
		{

			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop, Color.black, false);
		}

		protected override void OnAwake()
		{
			base.OnAwake();
		}

		public override IEnumerator OnDeactivateStart()
		{
			copyButton_.isEnabled = false;
			registButton_.isEnabled = false;

			yield break;
		}

		public override IEnumerator OnDeactivateComplete()
		{
			input_.label.text = string.Empty;
			input_.value = string.Empty;

			yield break;
		}

		public override IEnumerator OnActivateStart()
		{
			// The request is asynchronous, so the button reset below runs before this callback
			// does.
			Singleton<ApiManager>.Instance.InviteGetstatus(
				() =>
				{
					ResponseInviteGetstatus response = DataManager.ResponseInviteGetstatus;

					if (DataManager.PlayerData.PlayerInfo.Level >= inviteCodeAvailableLevel_)
					{
						userInviteCodeLabel_.text = response.InviteCode;

						underTenLevelNotice_.gameObject.SetActive(false);

						copyButton_.isEnabled = true;
					}
					else
					{
						// Below the level limit every share button is disabled and the code label
						// is left untouched.
						copyButton_.isEnabled = false;
						lineButton_.isEnabled = false;
						twitterButton_.isEnabled = false;
						mailButton_.isEnabled = false;

						underTenLevelNotice_.gameObject.SetActive(true);
					}


					int inviteCount = DataManager.ResponseInviteGetstatus.InviteCount;
					invitateSuccessLabel_.text = string.Format(Localization.Get("Invite_SucceededCount"), inviteCount);

					if (inviteCount >= inviteBonusLimit_)
					{
						// The alert is only ever turned on here, never off.
						overFiftyAlertLabel_.gameObject.SetActive(true);
					}

					if (DataManager.ResponseInviteGetstatus.IsRegistered == 1)
					{
						input_.label.text = string.Format(Localization.Get("Invite_AlreadyRegistered"));

						// Turning off the collider blocks new input once a code has been
						// registered.
						input_.GetComponent<BoxCollider>().enabled = false;
					}
					else
					{
						input_.label.text = string.Format(Localization.Get("Invite_Leeding"));
					}

				}
			);

			registButton_.isEnabled = false;

			yield break;
		}

		public override IEnumerator OnActivateComplete()
		{
			yield break;
		}

		private void ApiCallInviteSendcode()
		{
			RequestInviteSendcode request = new RequestInviteSendcode();

			//	友達コードをセット
			request.InviteCode = input_.label.text;

			Log.DebugHR("FriendCode = " + request.InviteCode);

			Singleton<ApiManager>.Instance.InviteSendcode(request, ()=>{OpenInviteSuccessPopup();});
		}

		private void CloseInviteFailPopup()
		{
		}

		private void OpenInviteSuccessPopup()
		{
			ResponseInviteSendcode response = DataManager.ResponseInviteSendcode;

			// Result 2 means an invalid code and 4 means the player's own code; any other result
			// counts as success.
			if (response.Result == 2)
			{
				inviteFailPopup_ = Valdezo.Dialog.DialogsManager.CreateDialog<Valdezo.Dialog.Friend.FriendInviteFailPopup>("Prefab/Dialog/Dialogs/FriendInvite/FriendInviteFailPopup",dialogYard_.cachedGameObject);
				inviteFailPopup_.OpenDialog(null,null);

				inviteFailPopup_.SetUp(string.Format(Localization.Get("Invite_Error_InvalidCode")),CloseInviteFailPopup);
			}
			else if (response.Result == 4)
			{
				inviteFailPopup_ = Valdezo.Dialog.DialogsManager.CreateDialog<Valdezo.Dialog.Friend.FriendInviteFailPopup>("Prefab/Dialog/Dialogs/FriendInvite/FriendInviteFailPopup",dialogYard_.cachedGameObject);
				inviteFailPopup_.OpenDialog(null,null);

				inviteFailPopup_.SetUp(string.Format(Localization.Get("Invite_Error_Myself")),CloseInviteFailPopup);
			}
			else
			{
				inviteSuccessPopup_ = Valdezo.Dialog.DialogsManager.CreateDialog<Valdezo.Dialog.Friend.FriendInviteSuccessPopup>("Prefab/Dialog/Dialogs/FriendInvite/FriendInviteSuccessPopup",dialogYard_.cachedGameObject);
				inviteSuccessPopup_.OpenDialog(null,null);

				inviteSuccessPopup_.SetUp(CloseInviteSuccessPopup);
			}
		}

		/// <summary>
		/// After success, input is locked and the register button turned off, matching the
		/// already-registered state.
		/// </summary>
		private void CloseInviteSuccessPopup()
		{
			Log.DebugFJ("CloseInviteSuccessPopup");
			input_.label.text = string.Format(Localization.Get("Invite_AlreadyRegistered"));

			registButton_.isEnabled = false;

			input_.GetComponent<BoxCollider>().enabled = false;
		}

		private string GetInviteSentenceUrl()
		{
			return "https://lp.game.example/";
		}
	}
}
