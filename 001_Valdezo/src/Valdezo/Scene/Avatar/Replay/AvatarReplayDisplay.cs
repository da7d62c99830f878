/*
 * Screen for the avatar replay jacket list. When activation completes, it sets up the jacket
 * scroll view with a selection callback, and choosing a jacket slides to the replay music-select
 * display. The other lifecycle steps finish at once.
 */
using Valdezo.Scene.Avatar.ScrollView;
using System.Collections;
using UnityEngine;

namespace Valdezo.Scene.Avatar.Replay
{

	public class AvatarReplayDisplay : AvatarDisplayBase
	{

		[SerializeField]
		private ScrollViewAvatarReplayJacket scrollViewAvatarReplayJacket;


		#region オーバーライドメソッド群

		public override IEnumerator OnActivateStart()
		{
			yield break;
		}

		public override IEnumerator OnActivateComplete()
		{
			SetUp();
			yield break;
		}

		public override IEnumerator OnDeactivateStart()
		{
			yield break;
		}

		public override IEnumerator OnDeactivateComplete()
		{
			yield break;
		}

		/// <summary>
		/// この表示クラスをGameManager.Displaysとして解釈
		/// </summary>
		protected override GameManager.Displays Displays_
		{
			get
			{
				return GameManager.Displays.Avatar_Replay;
			}
		}

		private void SetUp()
		{
			// Runs on every completed activation, registering OnSelectJacket with the scroll view
			// again each time.
			scrollViewAvatarReplayJacket.SetUp(OnSelectJacket);

		}

		private void OnSelectJacket()
		{

			GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.Avatar_Replay_MusicSelect, null);
		}

		#endregion
	}

}
