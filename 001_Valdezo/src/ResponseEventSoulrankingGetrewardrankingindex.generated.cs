/*
 * Fills the ranking-reward index model from a key-value map, walked once in its enumeration order.
 * The event entry is wrapped as ValdezoEvent, the reward-ranking array is rebuilt element by
 * element as ValdezoEventRewardRanking, and other keys reach SetProperty raw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

[System.Serializable]
public class ResponseEventSoulrankingGetrewardrankingindex : BaseModel<ResponseEventSoulrankingGetrewardrankingindex>
{
	//イベント　アクセス時用
	[SerializeField]
	private ValdezoEvent	valdezoEvent;		// ValdezoEvent型
	//イベント　ランキング報酬 アクセス時用
	[SerializeField]
	private List<ValdezoEventRewardRanking>	valdezoEventRewardRanking;		// List<ValdezoEventRewardRanking>型

	/// <summary>
	/// Called without a map, it returns before reading anything.
	/// </summary>
	public ResponseEventSoulrankingGetrewardrankingindex( Dictionary<object, object> param = null )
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
				// This loop needs an object array, and anything else makes it throw.
				foreach( object child in elem.Value as object[] )
				{
					data.Add( new ValdezoEventRewardRanking( child as Dictionary<object, object> ) );
				}
				SetProperty( key, data );
			}
			else
			{
				// The key matches above are exact, so an unexpected spelling falls through to
				// here.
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
		set { this.valdezoEventRewardRanking = value; }
		get { return this.valdezoEventRewardRanking; }
	}

}
