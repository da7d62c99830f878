/*
 * Turns a decoded server reply for deleting a deck into the deck index. Each byte-array key is
 * decoded and passed with its raw value to SetProperty; a null reply leaves the index at zero.
 */
using Valdezo.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サーバーレスポンスモデル：デッキ削除情報
/// </summary>
[Serializable]
public class ResponseDeckDelete : BaseModel<ResponseDeckDelete>
{
	/// <summary>
	/// デッキインデックス（1〜100）
	/// </summary>
	[SerializeField]
	private int deckIndex;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="param">レスポンス内容</param>
	public ResponseDeckDelete(Dictionary<object, object> param = null)
	{
		if (param == null) return;

		foreach (KeyValuePair<object, object> pair in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
			SetProperty(key, pair.Value);
		}
	}

	/// <summary>
	/// デッキインデックス（1〜100）
	/// </summary>
	public int DeckIndex
	{
		set { this.deckIndex = value; }
		get { return this.deckIndex; }
	}
}
