/*
 * Holds a slice of a ranking that starts at a chosen position: music ID, collection date, start
 * index, player count and the player list. Each byte-array key is converted to a string. The
 * "RankingPlayerList" array of maps is rebuilt as RankingPlayerInfo objects, and other values pass
 * unchanged to the inherited SetProperty.
 */
using UnityEngine;
using System.Collections.Generic;
using Valdezo.Utility;

/// <summary>
/// 任意順位から指定した件数のランキング取得時のレスポンスを扱います.
/// </summary>
[System.Serializable]
public class ResponseRankingGetpart : BaseModel<ResponseRankingGetpart> 
{
	/// <summary>
	/// 楽曲ID
	/// </summary>
	[SerializeField]
	private int musicId;
	/// <summary>
	/// 集計日時
	/// </summary>
	[SerializeField]
	private string collectDate;
	/// <summary>
	/// 取得開始順位
	/// </summary>
	[SerializeField]
	private int indexStart;
	/// <summary>
	/// 指定した件数のランキングプレイヤー数
	/// </summary>
	[SerializeField]
	private int rankingPlayerCount;
	/// <summary>
	/// ランキングプレイヤー情報リスト
	/// </summary>
	[SerializeField]
	private List<RankingPlayerInfo> rankingPlayerList;
	
	
	public ResponseRankingGetpart( Dictionary<object, object> param = null)
	{
		// With no map the list stays null and indexStart stays 0.
		if (param == null)
		{
			return;
		}

		foreach (var p in param)
		{
			var key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(p.Key as byte[]);
			var val = p.Value;

			if (key == "RankingPlayerList")
			{
				var list = new List<RankingPlayerInfo>();
				// A value that is not an array becomes null through the as cast and makes this
				// loop throw, so the reply must hold an array here. An empty array gives an empty
				// list.
				foreach (var d in val as object[])
				{
					list.Add(new RankingPlayerInfo(d as Dictionary<object, object>));
				}
				SetProperty(key, list);
			}

			else
			{
				SetProperty(key, val);
			}
		}
	}		
	
	public int MusicId
	{
		get
		{
			return this.musicId;
		}
		
		set
		{
			this.musicId = value;
		}
	}

	public string CollectDate
	{
		get
		{
			return this.collectDate;
		}
		
		set
		{
			this.collectDate = value;
		}
	}

	public int IndexStart
	{
		get
		{
			return this.indexStart;
		}
		
		set
		{
			this.indexStart = value;
		}
	}

	public int RankingPlayerCount
	{
		get
		{
			return this.rankingPlayerCount;
		}
		
		set
		{
			this.rankingPlayerCount = value;
		}
	}

	public List<RankingPlayerInfo> RankingPlayerList
	{
		get
		{
			return this.rankingPlayerList;
		}
		
		set
		{
			this.rankingPlayerList = value;
		}
	}
}
