/*
 * Holds one stage's music id and difficulty together with the music, music-profile and stage
 * master records looked up for them at construction. It also maps score ranks to their score
 * thresholds from the stage record.
 */
using System;
using Valdezo.Debug;
using Valdezo.Utility;

namespace Valdezo.Scene.InGame {

	/// <summary>
	/// 曲のデータクラス
	/// </summary>
	[Serializable]
	public class InGameMusicData {

		#region プロパティー

		/// <summary>楽曲ID</summary>
		public int MusicId_ { get; private set; }

		/// <summary>難易度ID</summary>
		public int Difficulty_ { get; private set; }

		/// <summary>楽曲マスター情報</summary>
		public MasterMusic MasterMusic_ { get; private set; }

		/// <summary>楽曲データマスター情報</summary>
		public MasterMusicProfile MasterMusicProfile_ { get; private set; }

		/// <summary>ステージマスター情報</summary>
		public MasterStage MasterStage_ { get; private set; }

		#endregion

		#region コンストラクタ

		/// <summary>
		/// InGameMusicDataクラスのデフォルトコンストラクタ
		/// </summary>
		/// <param name="musicId">楽曲ID</param>
		/// <param name="difficulty">難易度ID</param>
		public InGameMusicData(int musicId, int difficulty) {
			MusicId_ = musicId;
			Difficulty_ = difficulty;
			// The music and profile records depend on the music id alone, while the stage record
			// depends on both the music id and the difficulty.
			MasterMusic_ = Valdezo.Utility.FindData.GetMasterMusic(MusicId_);
			MasterMusicProfile_ = Valdezo.Utility.FindData.GetMasterMusicProfile(MusicId_);
			MasterStage_ = Valdezo.Utility.FindData.GetMasterStage(MusicId_, Difficulty_);
		}
		#endregion

		#region メソッド(public)

		/// <summary>
		/// 任意スコアのランク量を返します
		/// </summary>
		/// <param name="scoreRank">ランク</param>
		/// <returns>ランク量</returns>
		public int GetScoreRankPoint(ScoreRank scoreRank) {
			// Only S, A, B and C have thresholds here, and any other rank returns 0. MasterStage_
			// is read without a check, so it must have been found.
			switch(scoreRank) {
				case ScoreRank.S:
					return MasterStage_.Score_target_s;
				case ScoreRank.A:
					return MasterStage_.Score_target_a;
				case ScoreRank.B:
					return MasterStage_.Score_target_b;
				case ScoreRank.C:
					return MasterStage_.Score_target_c;
			}
			return 0;
		}
		#endregion
	}
}
