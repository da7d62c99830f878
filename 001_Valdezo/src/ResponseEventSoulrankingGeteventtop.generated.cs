/*
 * Turns the top-of-ranking reply into this model by walking the key-value map once. The
 * RankingPlayerList array becomes RankingPlayerInfo objects in order. Every other entry, including
 * the event ID, total, own index and start position, goes to SetProperty unconverted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

[System.Serializable]
public class ResponseEventSoulrankingGeteventtop : BaseModel<ResponseEventSoulrankingGeteventtop>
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
	/// Defaulting param to null lets the model be created empty.
	/// </summary>
	public ResponseEventSoulrankingGeteventtop( Dictionary<object, object> param = null )
	{
		if( param == null )
		{
			return;
		}
		
		foreach ( var elem in param )
		{
			// Map keys are expected as byte arrays, and a key that is not one is cast to null
			// before conversion.
			string	key = ConvertUtility.ConvertByteToStringEncode( elem.Key as byte[] );
			if( key == "RankingPlayerList" )	//List<RankingPlayerInfo>
			{
				List<RankingPlayerInfo>	data	= new List<RankingPlayerInfo>();
				foreach( object child in elem.Value as object[] )
				{
					// One RankingPlayerInfo is built per element, and an empty array gives an
					// empty list rather than null.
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
		// Returns the same list instance that was stored.
		get { return this.rankingPlayerList; }
	}

}
