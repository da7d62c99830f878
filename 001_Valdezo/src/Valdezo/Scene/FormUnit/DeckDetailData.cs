using System.Collections.Generic;

namespace Valdezo.Scene.FormUnit {

/// <summary>
/// デッキ情報を格納するクラス.
/// 格納する内容は、表示するデッキの内容,デッキ番号.
/// </summary>
public class DeckDetailData {
	/// <summary>
	/// 遷移先の画面で表示するデッキ情報.
	/// </summary>
	public List<PlayerDeckInfo> deckList_;

	/// <summary>
	/// 表示するデッキのデッキ番号.
	/// </summary>
	public int DeckNumber_ {get; set;}
}

}
