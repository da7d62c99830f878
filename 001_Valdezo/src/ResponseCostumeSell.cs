/*
 * Turns a decoded server reply for selling costumes into a rose gal balance, player status, and
 * the IDs of the removed costumes. The constructor decodes each byte-array key, converts arrays to
 * string lists and the PlayerInfo dictionary to a PlayerInfo, and hands each result to
 * SetProperty.
 */
using Valdezo.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サーバーレスポンスモデル：衣装売却情報
/// </summary>
[Serializable]
public class ResponseCostumeSell : BaseModel<ResponseCostumeSell>
{
	/// <summary>
	/// ローズガル残高
	/// </summary>
	[SerializeField]
	private int roseGalCount;
	/// <summary>
	/// プレイヤーステータス情報
	/// </summary>
	[SerializeField]
	private PlayerInfo playerInfo;
	/// <summary>
	/// 削除した衣装ID
	/// </summary>
	[SerializeField]
	private List<string> deletedPlayerCostumeList;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="param">レスポンス内容</param>
	public ResponseCostumeSell(Dictionary<object, object> param = null)
	{
		if (param == null) return;

		foreach (KeyValuePair<object, object> pair in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
			// The array test runs before the key test, so any array-valued entry, whatever its
			// key, becomes a string list; an array under PlayerInfo would never reach the next
			// branch.
			if (pair.Value.GetType() == typeof(object[]))
			{
				List<string> list = new List<string>();
				foreach (object value in pair.Value as object[])
				{
					// Each element is a byte array decoded to one ID string, kept in reply order.
					list.Add(ConvertUtility.ConvertByteToStringEncode(value as byte[]));
				}
				SetProperty(key, list);
			}
			else if (key == "PlayerInfo")
			{
				PlayerInfo playerInfo = new PlayerInfo(pair.Value as Dictionary<object, object>);
				SetProperty(key, playerInfo);
			}
			else
			{
				SetProperty(key, pair.Value);
			}
		}
	}

	/// <summary>
	/// ローズガル残高
	/// </summary>
	public int RoseGalCount
	{
		set { this.roseGalCount = value; }
		get { return this.roseGalCount; }
	}

	/// <summary>
	/// プレイヤーステータス情報
	/// </summary>
	public PlayerInfo PlayerInfo
	{
		set { this.playerInfo = value; }
		get { return this.playerInfo; }
	}

	/// <summary>
	/// 削除した衣装ID
	/// </summary>
	public List<string> DeletedPlayerCostumeList
	{
		set { this.deletedPlayerCostumeList = value; }
		get { return this.deletedPlayerCostumeList; }
	}
}
