/*
 * A plain data holder for one plate in the episode list. By default it has the title "title",
 * episode number 1, and a next story present.
 */
using UnityEngine;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.NGUIExtendTools;

namespace Valdezo.Scene.Avatar.Episode {
	/// <summary>
	/// エピソード一覧プレート用データ
	/// </summary>
	public sealed class EpisodePlateData {
		public int TournamentId;

		public int NextStoryReleaseLevel;

		public int MyLevel;
		
		public string Title = "title";

		public int EpisodeNumber = 1;

		// 次の開放キーストーリーがあるかないかのフラグ
		public bool IsNexStoryExist = true;
		
	}
}
