/*
 * Converts a key-value map into the full reward response. The event entry becomes a ValdezoEvent
 * and the reward array becomes a list of ValdezoEventReward, and each is stored through
 * SetProperty by key name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

[System.Serializable]
public class ResponseEventSoulGetrewardall : BaseModel<ResponseEventSoulGetrewardall>
{
	//イベント　アクセス時用
	[SerializeField]
	private ValdezoEvent	valdezoEvent;		// ValdezoEvent型
	/// <summary>
	/// Reward entries, filled from the "ValdezoEventReward" key.
	/// </summary>
	[SerializeField]
	private List<ValdezoEventReward>	valdezoEventReward;		// List<ValdezoEventReward>型

	public ResponseEventSoulGetrewardall( Dictionary<object, object> param = null )
	{
		if( param == null )
		{
			return;
		}
		
		foreach ( var elem in param )
		{
			// Keys arrive as byte arrays and are matched only after conversion to strings, so the
			// comparisons below are exact and case-sensitive.
			string	key = ConvertUtility.ConvertByteToStringEncode( elem.Key as byte[] );
			if( key == "ValdezoEvent" )	//ValdezoEvent
			{
				ValdezoEvent	data = new ValdezoEvent( elem.Value as Dictionary<object, object> );
				SetProperty( key, data );
			}
			else if( key == "ValdezoEventReward" )	//List<ValdezoEventReward>
			{
				List<ValdezoEventReward>	data	= new List<ValdezoEventReward>();
				// Rewards keep the array's order, and an empty array yields an empty list, not
				// null.
				foreach( object child in elem.Value as object[] )
				{
					data.Add( new ValdezoEventReward( child as Dictionary<object, object> ) );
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

	/// <summary>
	/// Setting this replaces the whole list reference.
	/// </summary>
	public List<ValdezoEventReward> ValdezoEventReward
	{
		set { this.valdezoEventReward = value; }
		get { return this.valdezoEventReward; }
	}

}
