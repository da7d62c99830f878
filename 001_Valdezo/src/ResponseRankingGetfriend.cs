/*
 * Holds a ranking among friends for one music ID: start and collection dates, the total count, the
 * caller's own rank and a list of ranked players. The constructor converts each byte-array key to
 * a string. The "RankingPlayerList" value is an array of nested maps; each map is wrapped in a
 * RankingPlayerInfo and added in order to a new list. Every other value goes to the inherited
 * SetProperty unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
using Valdezo.Utility;

/// <summary>
/// フレンド間内のランキング情報取得時のレスポンスを扱います.
/// </summary>
[System.Serializable]
public class ResponseRankingGetfriend : BaseModel<ResponseRankingGetfriend> 
{
	/// <summary>
	/// 楽曲ID
	/// </summary>
	[SerializeField]
	private int musicId;
	/// <summary>
	/// 開始日時
	/// </summary>
	[SerializeField]
	private string startDate;
	/// <summary>
	/// 集計日時
	/// </summary>
	[SerializeField]
	private string collectDate;
	/// <summary>
	/// データ数
	/// </summary>
	[SerializeField]
	private int totalCount;
	/// <summary>
	/// 自分の順位
	/// </summary>
	[SerializeField]
	private int myIndex;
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
	
	
	public ResponseRankingGetfriend( Dictionary<object, object> param = null)
	{
		// A null map leaves rankingPlayerList null rather than empty, so callers must check it
		// before iterating.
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
				// The value must be an object array. The as cast gives null for any other type,
				// and a foreach over null throws.
				foreach (var d in val as object[])
				{
					// The list keeps the order of the server array, so index 0 is the first player
					// returned.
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

	public string StartDate
	{
		get
		{
			return this.startDate;
		}
		
		set
		{
			this.startDate = value;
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

	public int TotalCount
	{
		get
		{
			return this.totalCount;
		}
		
		set
		{
			this.totalCount = value;
		}
	}

	public int MyIndex
	{
		get
		{
			return this.myIndex;
		}
		
		set
		{
			this.myIndex = value;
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
