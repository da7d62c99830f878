/*
 * Turns a decoded server reply for a deck into a DeckInfo model. Keys are decoded from byte
 * arrays; the DeckInfo entry's nested dictionary becomes a DeckInfo object, and other entries go
 * raw to SetProperty.
 */
using Valdezo.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サーバーレスポンスモデル：デッキ情報
/// </summary>
[Serializable]
public class ResponseDeckInfo : BaseModel<ResponseDeckInfo>
{
	/// <summary>
	/// デッキレスポンス
	/// </summary>
	[SerializeField]
	private DeckInfo deckInfo;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="param">レスポンス内容</param>
	public ResponseDeckInfo(Dictionary<object, object> param = null)
	{
		if (param == null) return;

		foreach (KeyValuePair<object, object> pair in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
			// The match is exact and case-sensitive; a key spelled any other way takes the raw
			// branch.
			if (key == "DeckInfo")
			{
				DeckInfo deckInfo = new DeckInfo(pair.Value as Dictionary<object, object>);
				SetProperty(key, deckInfo);
			}
			else
			{
				SetProperty(key, pair.Value);
			}
		}
	}

	/// <summary>
	/// デッキレスポンス
	/// </summary>
	public DeckInfo DeckInfo
	{
		set { this.deckInfo = value; }
		get { return this.deckInfo; }
	}
}
