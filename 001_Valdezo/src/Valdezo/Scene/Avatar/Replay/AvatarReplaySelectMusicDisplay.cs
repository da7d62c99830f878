/*
 * Screen for choosing replay music. When activation completes, it fills the music scroll view and
 * shows a ReplayMusicImage built from a random number. In the editor it logs an error for the
 * first inspector reference left unassigned. The other lifecycle steps finish at once.
 */
using Valdezo.Scene.Avatar.ScrollView;
using System.Collections;
using UnityEngine;

namespace Valdezo.Scene.Avatar.Replay
{

	public class AvatarReplaySelectMusicDisplay : AvatarDisplayBase
	{

		[SerializeField]
		private ScrollViewAvatarReplayMusic scrollViewAvatarReplayMusic;

		[SerializeField]
		private ReplayMusicImage replayMusicImage;

		#region 初期化処理

		/// <summary>
		/// Returns at the first missing reference, so only one error is logged per check.
		/// </summary>
		private bool Valid()
		{
			if (scrollViewAvatarReplayMusic == null)
			{
				Debug.Log.Error("scrollViewAvatarReplayMusic is not set.");
				return false;
			}

			if (replayMusicImage == null)
			{
				Debug.Log.Error("replayMusicImage is not set.");
				return false;
			}

			return true;
		}

		private void OnValidate()
		{
			if (!Application.isPlaying && NGUITools.GetActive(this))
			{
				this.Valid();
			}
		}

		#endregion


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
				return GameManager.Displays.Avatar_Replay_MusicSelect;
			}
		}

		private void SetUp()
		{
			scrollViewAvatarReplayMusic.SetUp();

			// Random.Range with int arguments excludes the maximum, so the number is 0 to 99;
			// ReplayMusicImage shows it as label text.
			replayMusicImage.SetUp(UnityEngine.Random.Range(0, 100));
		}

		#endregion
	}

}
