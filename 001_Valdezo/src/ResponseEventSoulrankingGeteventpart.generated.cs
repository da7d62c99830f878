/*
 * Fills the partial-ranking response from a key-value map. The RankingPlayerList array is rebuilt
 * as RankingPlayerInfo objects in array order, and every other entry reaches SetProperty
 * unconverted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

[System.Serializable]
public class ResponseEventSoulrankingGeteventpart : BaseModel<ResponseEventSoulrankingGeteventpart>
{
	//対象のイベントID
	[SerializeField]
	private int	eventId;		// int型
	//ランキング情報取得の開始位置
	[SerializeField]
	private int	indexStart;		// int型
	//ランキング情報取得の件数
	[SerializeField]
	private int	rankingPlayerCount;		// int型
	//ランキング情報のリスト
	[SerializeField]
	private List<RankingPlayerInfo>	rankingPlayerList;		// List<RankingPlayerInfo>型

	/// <summary>
	/// Passing null, or nothing, skips all parsing.
	/// </summary>
	public ResponseEventSoulrankingGeteventpart( Dictionary<object, object> param = null )
	{
		if( param == null )
		{
			return;
		}
		
		foreach ( var elem in param )
		{
			string	key = ConvertUtility.ConvertByteToStringEncode( elem.Key as byte[] );
			if( key == "RankingPlayerList" )	//List<RankingPlayerInfo>
			{
				List<RankingPlayerInfo>	data	= new List<RankingPlayerInfo>();
				// Each element is cast to a dictionary. A non-dictionary element reaches the
				// RankingPlayerInfo constructor as null, and a non-array value makes this loop
				// throw.
				foreach( object child in elem.Value as object[] )
				{
					data.Add( new RankingPlayerInfo( child as Dictionary<object, object> ) );
				}
				SetProperty( key, data );
			}
			else
			{
				SetProperty( key, elem.Value );
			}
		}
	}
	//対象のイベントID
	public int EventId
	{
		set { this.eventId = value; }
		get { return this.eventId; }
	}

	//ランキング情報取得の開始位置
	public int IndexStart
	{
		set { this.indexStart = value; }
		get { return this.indexStart; }
	}

	//ランキング情報取得の件数
	public int RankingPlayerCount
	{
		set { this.rankingPlayerCount = value; }
		get { return this.rankingPlayerCount; }
	}

	//ランキング情報のリスト
	public List<RankingPlayerInfo> RankingPlayerList
	{
		set { this.rankingPlayerList = value; }
		// Assigning replaces the list reference, and nothing here checks it against
		// RankingPlayerCount.
		get { return this.rankingPlayerList; }
	}

}
