using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Friend.ScrollView;
using Valdezo.Debug;

namespace Valdezo.Scene.Friend.FriendList
{
	public class FriendListDisplay : DisplayBase
	{

		//パーツからのメッセージで使用
		public string messageSendUserId_ = null;

		[SerializeField]
		private UIPanel dialogYard_ = null;

		//現在フレンド人数ラベル
		[SerializeField]
		private UILabel friendsLabel_ = null;
		
		//フレンドリストスクロールビュー
		[SerializeField]
		private GameObject gameObjectScrollViewFriendList_ = null;

		//メッセージフレンドリストスクロールビュー
		[SerializeField]
		private GameObject gameObjectScrollViewMessageFriendList_ = null;

		//Gomチャットリストスクロールビュー
		[SerializeField]
		private GameObject gameobjectScrollViewMessageList_ = null;

		[SerializeField]
		private ScrollViewFriendList scrollViewFriendList_;

		//リプレース関数参照用
		public List<FriendStatus> partslist_;


		//ーーーーーーーーーーーーーーーーーーーーーー
		//	シーン内のディスプレイ遷移関数
		//ーーーーーーーーーーーーーーーーーーーーーー

		protected override GameManager.Displays Displays_
		{
			get
			{
				return GameManager.Displays.FriendList;
			}
		}

		protected override void OnAwake()
		{
			partslist_ = new List<FriendStatus>();

		}

		/// <summary>
		/// Clearing the list and calling PanelUpdate(-1) before hiding leaves the scroll view empty
		/// for the next activation.
		/// </summary>
		public override IEnumerator OnDeactivateStart()
		{
			//フレンドリストのクリアとスクロールビューの初期化
			partslist_.Clear();
			scrollViewFriendList_.PanelUpdate(-1);
			
			// Waits one frame so the panel update can apply before the object is deactivated.
			yield return null;
			
			gameObjectScrollViewFriendList_.SetActive(false);
		}

		public override IEnumerator OnDeactivateComplete()
		{
			yield break;
		}

		public override IEnumerator OnActivateStart()
		{
			//	フレンドリストをアクティブ再び化します
			gameObjectScrollViewFriendList_.SetActive(true);

			// Blanks the count until the reply arrives, so no stale figure is shown.
			friendsLabel_.text = string.Empty;

			CreateFriendListParts();

			yield break;
		}

		public override IEnumerator OnActivateComplete()
		{
			yield break;
		}

		//フレンドリストを作る	===============================================================================================
		//通知でフレンドリストを生成したいのでパブリックに変更
		public void CreateFriendListParts()
		{
			// Cleared before the request as well, since rows call this again after a removal and
			// would otherwise add duplicates.
			partslist_.Clear();

			Singleton<ApiManager>.Instance.FriendList(
				()=>
				{
					//	フレンドリスト
					List<FriendInfo> friendList = DataManager.ResponseFriendList.FriendInfoList;

					//	0人でなかったら
					if(DataManager.ResponseFriendList.FriendInfoCount > 0)
					{
						//	フレンド表示パーツ作成
						friendList.ForEach(friend =>
						{
							//	リプレース用リスト
							partslist_.Add(new Valdezo.Scene.Friend.ScrollView.FriendStatus(friend));

						});

						//	フレンド人数ラベル表示
						friendsLabel_.text = (DataManager.ResponseFriendList.FriendInfoCount).ToString() + "/" + (DataManager.PlayerData.PlayerInfo.FriendLimit).ToString();

						// Rows are built only when the server reports at least one friend.
						scrollViewFriendList_.PanelActivate(partslist_);
					}
					else
					{
						//	フレンド人数ラベル表示
						friendsLabel_.text = (DataManager.ResponseFriendList.FriendInfoCount).ToString() + "/" + (DataManager.PlayerData.PlayerInfo.FriendLimit).ToString();

						// With zero friends the display switches to a separate empty screen
						// instead of showing an empty scroll view.
						StartCoroutine(SlideToZeroFriendList());
					}
				}
			);
		}

		/// <summary>
		/// The reply can arrive while the slide into this display still runs, and a slide asked
		/// for then is dropped, so the one to the empty screen waits for it to end.
		/// </summary>
		private IEnumerator SlideToZeroFriendList()
		{
			//遷移中だったら、遷移が終わるまで待つ
			while (GameManager.Instance_.IsTransition_)
			{
				yield return null;
			}
			GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.ZeroFriendList);
		}
	}
}
