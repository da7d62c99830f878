/*
 * Turns a decoded server reply for one deck's details into a DeckDetail model. Keys are decoded
 * from byte arrays; the DeckDetail entry is built into a DeckDetail object and every other entry
 * goes raw to SetProperty.
 */
using Valdezo.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サーバーレスポンスモデル：デッキ詳細情報
/// </summary>
[Serializable]
public class ResponseDeckDetail : BaseModel<ResponseDeckDetail>
{
	/// <summary>
	/// デッキ情報
	/// </summary>
	[SerializeField]
	private DeckDetail deckDetail;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="param">レスポンス内容</param>
	public ResponseDeckDetail(Dictionary<object, object> param = null)
	{
		// A null reply leaves deckDetail null.
		if (param == null) return;

		foreach (KeyValuePair<object, object> pair in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
			if (key == "DeckDetail")
			{
				DeckDetail deckDetail = new DeckDetail(pair.Value as Dictionary<object, object>);
				SetProperty(key, deckDetail);
			}
			else
			{
				SetProperty(key, pair.Value);
			}
		}
	}

	/// <summary>
	/// デッキ情報
	/// </summary>
	public DeckDetail DeckDetail
	{
		set { this.deckDetail = value; }
		get { return this.deckDetail; }
	}
}
