/*
 * Builds the ranking-reward response from a key-value map whose keys are byte arrays. The event
 * entry is wrapped in a ValdezoEvent, the reward-ranking array becomes a list of
 * ValdezoEventRewardRanking in array order, and any other key is handed to SetProperty with its
 * raw value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

[System.Serializable]
public class ResponseEventGhostrankingGetrewardrankingall : BaseModel<ResponseEventGhostrankingGetrewardrankingall>
{
	//イベント　アクセス時用
	[SerializeField]
	private ValdezoEvent	valdezoEvent;		// ValdezoEvent型
	//イベント　ランキング報酬 アクセス時用
	[SerializeField]
	private List<ValdezoEventRewardRanking>	valdezoEventRewardRanking;		// List<ValdezoEventRewardRanking>型

	/// <summary>
	/// With the default null map the constructor returns at once and both fields stay null.
	/// </summary>
	public ResponseEventGhostrankingGetrewardrankingall( Dictionary<object, object> param = null )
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
				// A value that is not an object array makes this foreach throw a
				// NullReferenceException.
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
		// Returns the stored instance, not a copy.
		get { return this.valdezoEvent; }
	}

	//イベント　ランキング報酬 アクセス時用
	public List<ValdezoEventRewardRanking> ValdezoEventRewardRanking
	{
		set { this.valdezoEventRewardRanking = value; }
		get { return this.valdezoEventRewardRanking; }
	}

}
