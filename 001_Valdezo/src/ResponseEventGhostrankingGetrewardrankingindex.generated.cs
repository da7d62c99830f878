/*
 * Reads the ranking-reward index reply, a key-value map, into this model. A ValdezoEvent is built
 * from the event entry, the ranking-reward array becomes ValdezoEventRewardRanking objects in
 * order, and unmatched keys go to SetProperty untouched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

[System.Serializable]
public class ResponseEventGhostrankingGetrewardrankingindex : BaseModel<ResponseEventGhostrankingGetrewardrankingindex>
{
	//イベント　アクセス時用
	[SerializeField]
	private ValdezoEvent	valdezoEvent;		// ValdezoEvent型
	//イベント　ランキング報酬 アクセス時用
	[SerializeField]
	private List<ValdezoEventRewardRanking>	valdezoEventRewardRanking;		// List<ValdezoEventRewardRanking>型

	public ResponseEventGhostrankingGetrewardrankingindex( Dictionary<object, object> param = null )
	{
		if( param == null )
		{
			return;
		}
		
		foreach ( var elem in param )
		{
			// Each key is a byte array turned into a string and then compared exactly and
			// case-sensitively.
			string	key = ConvertUtility.ConvertByteToStringEncode( elem.Key as byte[] );
			if( key == "ValdezoEvent" )	//ValdezoEvent
			{
				ValdezoEvent	data = new ValdezoEvent( elem.Value as Dictionary<object, object> );
				SetProperty( key, data );
			}
			else if( key == "ValdezoEventRewardRanking" )	//List<ValdezoEventRewardRanking>
			{
				List<ValdezoEventRewardRanking>	data	= new List<ValdezoEventRewardRanking>();
				// A missing or non-array value throws here, while an empty array yields an empty
				// list.
				foreach( object child in elem.Value as object[] )
				{
					data.Add( new ValdezoEventRewardRanking( child as Dictionary<object, object> ) );
				}
				SetProperty( key, data );
			}
			else
			{
				// Any key other than the two above lands here unconverted.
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
