using UnityEngine;
using System.Collections;
using Valdezo.Data;

namespace Valdezo.Scene.Friend.FriendList
{
	/// <summary>
	/// Shown when the friend list comes back empty; the count is always written as 0 over the
	/// limit.
	/// </summary>
	public class ZeroFriendListDisplay : Valdezo.Scene.DisplayBase
	{
		[SerializeField]
		private UILabel friendLabel_ = null;

		//	シーン内のディスプレイ遷移関数

		protected override GameManager.Displays Displays_
		{
			get
			{
				return GameManager.Displays.ZeroFriendList;
			}
		}
		
		protected override void OnAwake()
		{
			// Blank until activation fills in the current limit.
			friendLabel_.text = string.Empty;
		}

		//	フレンドリスト戻るボタン
		public void OnBackButton()
		{
			GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.FriendTop);
		}

		public void OnHomeButton()
		{
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop,Color.black,true);;
		}
		
		public override IEnumerator OnDeactivateStart()
		{
			
			yield break;
		}
		
		public override IEnumerator OnDeactivateComplete()
		{
			yield break;
		}
		
		public override IEnumerator OnActivateStart()
		{

			yield break;
		}
		
		public override IEnumerator OnActivateComplete()
		{
			// Filled in on each activation so a changed friend limit is shown.
			friendLabel_.text = "0/" + (DataManager.PlayerData.PlayerInfo.FriendLimit).ToString();

			yield break;
		}
	}
}
