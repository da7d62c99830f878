/*
 * Turns a key-value map into the music-list response. The event entry becomes a ValdezoEvent, the
 * music array becomes a list of ValdezoEventMusicList, and the count travels as a plain value.
 * Every entry is handed to SetProperty under its converted key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

[System.Serializable]
public class ResponseEventSoulEventmusiclist : BaseModel<ResponseEventSoulEventmusiclist>
{
	//イベント　アクセス時用
	[SerializeField]
	private ValdezoEvent	valdezoEvent;		// ValdezoEvent型
	//ストーリー見れるリスト件数です。０か　１件
	[SerializeField]
	private int	valdezoEventMusicCount;		// int型
	//ストーリー見れるリスト
	[SerializeField]
	private List<ValdezoEventMusicList>	valdezoEventMusicList;		// List<ValdezoEventMusicList>型

	/// <summary>
	/// Called with no argument, the list stays null and the count stays 0.
	/// </summary>
	public ResponseEventSoulEventmusiclist( Dictionary<object, object> param = null )
	{
		if( param == null )
		{
			return;
		}
		
		foreach ( var elem in param )
		{
			string	key = ConvertUtility.ConvertByteToStringEncode( elem.Key as byte[] );
			if( key == "ValdezoEvent" )	//ValdezoEvent
			{
				ValdezoEvent	data = new ValdezoEvent( elem.Value as Dictionary<object, object> );
				SetProperty( key, data );
			}
			else if( key == "ValdezoEventMusicList" )	//List<ValdezoEventMusicList>
			{
				// Entries keep the reply order. Nothing here checks that the list length matches
				// ValdezoEventMusicCount.
				List<ValdezoEventMusicList>	data	= new List<ValdezoEventMusicList>();
				// A null or non-array value makes this foreach throw, and each child that is not a
				// dictionary is passed on as null.
				foreach( object child in elem.Value as object[] )
				{
					data.Add( new ValdezoEventMusicList( child as Dictionary<object, object> ) );
				}
				SetProperty( key, data );
			}
			else
			{
				// ValdezoEventMusicCount lands here as the raw value, with no conversion in this
				// constructor.
				SetProperty( key, elem.Value );
			}
		}
	}
	//イベント　アクセス時用
	public ValdezoEvent ValdezoEvent
	{
		set { this.valdezoEvent = value; }
		get { return this.valdezoEvent; }
	}

	//ストーリー見れるリスト件数です。０か　１件
	public int ValdezoEventMusicCount
	{
		set { this.valdezoEventMusicCount = value; }
		get { return this.valdezoEventMusicCount; }
	}

	//ストーリー見れるリスト
	public List<ValdezoEventMusicList> ValdezoEventMusicList
	{
		set { this.valdezoEventMusicList = value; }
		get { return this.valdezoEventMusicList; }
	}

}
