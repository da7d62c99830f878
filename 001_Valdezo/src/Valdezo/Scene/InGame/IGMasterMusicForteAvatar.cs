using System;
using System.Collections.Generic;

namespace Valdezo.Scene.InGame {

	/// <summary>
	/// 曲ごとの楽曲得意キャラマスタークラス
	/// </summary>
	[Serializable]
	public class IGMasterMusicForteAvatar {

		/// <summary>特効アバターリスト</summary>
		public List<int> avatarList = new List<int>();
	}
}
