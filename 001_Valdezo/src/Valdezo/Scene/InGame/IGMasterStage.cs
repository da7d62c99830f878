using System;
using UnityEngine;

namespace Valdezo.Scene.InGame {

	/// <summary>
	/// ステージマスタークラス
	/// </summary>
	[Serializable]
	public class IGMasterStage {

		/// <summary>楽曲ID</summary>
		public int	musicId_;
		/// <summary>難易度ID</summary>
		public int	difficulty_;
		/// <summary>LP</summary>
		public int	needLp_;

		/// <summary>スコアレベル:C</summary>
		public int	scoreTargetC_;
		/// <summary>スコアレベル:B</summary>
		public int	scoreTargetB_;
		/// <summary>スコアレベル:A</summary>
		public int	scoreTargetA_;
		/// <summary>スコアレベル:S</summary>
		public int	scoreTargetS_;
		/// <summary>スコアレベル:SS</summary>
		public int	scoreTargetSS_;

		/// <summary>コンボ数:C</summary>
		public int	comboTargetC_;
		/// <summary>コンボ数:B</summary>
		public int	comboTargetB_;
		/// <summary>コンボ数:A</summary>
		public int	comboTargetA_;
		/// <summary>コンボ数:S</summary>
		public int	comboTargetS_;

		/// <summary>クリアゲージ(%) :C</summary>
		public int	clearTargetC_;
		/// <summary>クリアゲージ(%) :B</summary>
		public int	clearTargetB_;
		/// <summary>クリアゲージ(%) :A</summary>
		public int	clearTargetA_;
		/// <summary>クリアゲージ(%) :S</summary>
		public int	clearTargetS_;

		/// <summary>ミラー玉:C</summary>
		public int	mirrorTargetC_;
		/// <summary>ミラー玉:B</summary>
		public int	mirrorTargetB_;
		/// <summary>ミラー玉:A</summary>
		public int	mirrorTargetA_;
		/// <summary>ミラー玉:S</summary>
		public int	mirrorTargetS_;

		/// <summary>ミラー玉ボーナス数</summary>
		public int	mirrorBallCount_;
	}
}
