/*
 * Reads the rival ranking reply, a key-value map, into this model. RankingPlayerList is the one
 * key converted, into a list of RankingPlayerInfo kept in array order. The event ID, total, own
 * index, start position and count are passed to SetProperty as they came.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

[System.Serializable]
public class ResponseEventSoulrankingGeteventrival : BaseModel<ResponseEventSoulrankingGeteventrival>
{
	//対象のイベントID
	[SerializeField]
	private int	eventId;		// int型
	//総件数
	[SerializeField]
	private int	totalCount;		// int型
	//Myインデックス
	[SerializeField]
	private int	myIndex;		// int型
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
	/// No conversion happens for a null map, so the ints stay 0 and the list stays null.
	/// </summary>
	public ResponseEventSoulrankingGeteventrival( Dictionary<object, object> param = null )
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
				// A missing array throws here, since a foreach over a null cast result raises a
				// NullReferenceException.
				foreach( object child in elem.Value as object[] )
				{
					data.Add( new RankingPlayerInfo( child as Dictionary<object, object> ) );
				}
				SetProperty( key, data );
			}
			else
			{
				// The key comparison above is case-sensitive, so a key differing only in case
				// lands here with its raw value.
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

	//総件数
	public int TotalCount
	{
		set { this.totalCount = value; }
		get { return this.totalCount; }
	}

	//Myインデックス
	public int MyIndex
	{
		set { this.myIndex = value; }
		get { return this.myIndex; }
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
		get { return this.rankingPlayerList; }
	}

}
