/*
 * Turns a decoded server reply for the deck list into a deck count and a list of DeckInfo. Each
 * byte-array key is decoded; the DeckList array is converted element by element, and other
 * entries, such as the count, go raw to SetProperty.
 */
using Valdezo.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サーバーレスポンスモデル：デッキ一覧情報
/// </summary>
[Serializable]
public class ResponseDeckList : BaseModel<ResponseDeckList>
{
	/// <summary>
	/// デッキ数
	/// </summary>
	[SerializeField]
	private int deckCount;
	/// <summary>
	/// デッキ一覧
	/// </summary>
	[SerializeField]
	private List<DeckInfo> deckList;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="param">レスポンス内容</param>
	public ResponseDeckList(Dictionary<object, object> param = null)
	{
		if (param == null) return;

		foreach (KeyValuePair<object, object> pair in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
			if (key == "DeckList")
			{
				List<DeckInfo> list = new List<DeckInfo>();
				// Each element must be a nested dictionary; one DeckInfo is built per element in
				// reply order, and an empty array gives an empty list.
				foreach (object value in pair.Value as object[])
				{
					list.Add(new DeckInfo(value as Dictionary<object, object>));
				}
				SetProperty(key, list);
			}
			else
			{
				SetProperty(key, pair.Value);
			}
		}
	}

	/// <summary>
	/// デッキ数
	/// </summary>
	public int DeckCount
	{
		set { this.deckCount = value; }
		get { return this.deckCount; }
	}

	/// <summary>
	/// デッキ一覧
	/// </summary>
	public List<DeckInfo> DeckList
	{
		set { this.deckList = value; }
		get { return this.deckList; }
	}
}
