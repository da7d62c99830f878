using System;

namespace Valdezo.Scene.InGame {

	/// <summary>
	/// ゲーム内曲マスタークラス
	/// </summary>
	[Serializable]
	public class IGMasterMusic {

		/// <summary>曲ID</summary>
		public int Music_id;
		/// <summary>採譜ファイルリソースID</summary>
		public int Music_recouce_id;
		/// <summary>タイプ</summary>
		public int Type;
		/// <summary>カテゴリー</summary>
		public int Category;
	}
}
