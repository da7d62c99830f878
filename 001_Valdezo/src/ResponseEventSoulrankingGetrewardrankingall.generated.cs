/*
 * Converts a key-value reply into the ranking-reward model. The event entry becomes a ValdezoEvent
 * and the reward-ranking array becomes a list of ValdezoEventRewardRanking kept in reply order.
 * Each result, converted or raw, is given to SetProperty under its key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

[System.Serializable]
public class ResponseEventSoulrankingGetrewardrankingall : BaseModel<ResponseEventSoulrankingGetrewardrankingall>
{
	//イベント　アクセス時用
	[SerializeField]
	private ValdezoEvent	valdezoEvent;		// ValdezoEvent型
	//イベント　ランキング報酬 アクセス時用
	[SerializeField]
	private List<ValdezoEventRewardRanking>	valdezoEventRewardRanking;		// List<ValdezoEventRewardRanking>型

	/// <summary>
	/// A null map, the default, skips parsing and leaves both fields null.
	/// </summary>
	public ResponseEventSoulrankingGetrewardrankingall( Dictionary<object, object> param = null )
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
			else if( key == "ValdezoEventRewardRanking" )	//List<ValdezoEventRewardRanking>
			{
				List<ValdezoEventRewardRanking>	data	= new List<ValdezoEventRewardRanking>();
				// Each non-dictionary element is passed to the constructor as null, and a
				// non-array value throws.
				foreach( object child in elem.Value as object[] )
				{
					data.Add( new ValdezoEventRewardRanking( child as Dictionary<object, object> ) );
				}
				SetProperty( key, data );
			}
			else
			{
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

	//イベント　ランキング報酬 アクセス時用
	public List<ValdezoEventRewardRanking> ValdezoEventRewardRanking
	{
		// Setting replaces the whole list.
		set { this.valdezoEventRewardRanking = value; }
		get { return this.valdezoEventRewardRanking; }
	}

}
