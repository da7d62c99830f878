/*
 * Maps a key-value reply for the friend event ranking onto this model. Only RankingPlayerList
 * needs building, with one RankingPlayerInfo per array element in order. The event ID, counts and
 * index are handed to SetProperty as raw values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

[System.Serializable]
public class ResponseEventSoulrankingGeteventfriend : BaseModel<ResponseEventSoulrankingGeteventfriend>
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
	//ランキング情報取得の件数
	[SerializeField]
	private int	rankingPlayerCount;		// int型
	//ランキング情報のリスト
	[SerializeField]
	private List<RankingPlayerInfo>	rankingPlayerList;		// List<RankingPlayerInfo>型
	//フレンド情報取得の件数
	[SerializeField]
	private int	friendInfoCount;		// int型

	/// <summary>
	/// A null map leaves every int at 0 and the list null, so a missing reply reads as zeros and a
	/// null list.
	/// </summary>
	public ResponseEventSoulrankingGeteventfriend( Dictionary<object, object> param = null )
	{
		if( param == null )
		{
			return;
		}
		
		foreach ( var elem in param )
		{
			string	key = ConvertUtility.ConvertByteToStringEncode( elem.Key as byte[] );
			// Only this exact key is treated as a list, so any other key holding an array would go
			// to the else branch unconverted.
			if( key == "RankingPlayerList" )	//List<RankingPlayerInfo>
			{
				List<RankingPlayerInfo>	data	= new List<RankingPlayerInfo>();
				foreach( object child in elem.Value as object[] )
				{
					data.Add( new RankingPlayerInfo( child as Dictionary<object, object> ) );
				}
				SetProperty( key, data );
			}
			else
			{
				// The integer fields are all reached through this path, as raw objects.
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
		// The getter returns the stored list itself, not a copy.
		get { return this.rankingPlayerList; }
	}

	//フレンド情報取得の件数
	public int FriendInfoCount
	{
		set { this.friendInfoCount = value; }
		get { return this.friendInfoCount; }
	}

}
