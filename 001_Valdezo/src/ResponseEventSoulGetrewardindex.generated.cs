/*
 * Builds the reward-index response from a key-value map. It wraps the event entry as ValdezoEvent
 * and the earned-reward array as a list of ValdezoEventReward, and stores the display flag without
 * conversion. Entries are processed in the map's enumeration order, each through SetProperty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

[System.Serializable]
public class ResponseEventSoulGetrewardindex : BaseModel<ResponseEventSoulGetrewardindex>
{
	//イベント　アクセス時用
	[SerializeField]
	private ValdezoEvent	valdezoEvent;		// ValdezoEvent型
	//　獲得報酬情報
	[SerializeField]
	private List<ValdezoEventReward>	valdezoEventReward;		// List<ValdezoEventReward>型
	//イベント報酬ボタン表示フラグ0:非表示1:表示
	[SerializeField]
	private int	valdezoEventRewardDisplayStatus;		// int型

	/// <summary>
	/// A null map returns at once with the flag left at 0.
	/// </summary>
	public ResponseEventSoulGetrewardindex( Dictionary<object, object> param = null )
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
			else if( key == "ValdezoEventReward" )	//List<ValdezoEventReward>
			{
				List<ValdezoEventReward>	data	= new List<ValdezoEventReward>();
				// The value must be an object array or the foreach throws.
				foreach( object child in elem.Value as object[] )
				{
					data.Add( new ValdezoEventReward( child as Dictionary<object, object> ) );
				}
				SetProperty( key, data );
			}
			else
			{
				// ValdezoEventRewardDisplayStatus takes this path, so it reaches SetProperty as
				// the raw object rather than a converted int.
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

	//　獲得報酬情報
	public List<ValdezoEventReward> ValdezoEventReward
	{
		set { this.valdezoEventReward = value; }
		get { return this.valdezoEventReward; }
	}

	//イベント報酬ボタン表示フラグ0:非表示1:表示
	public int ValdezoEventRewardDisplayStatus
	{
		set { this.valdezoEventRewardDisplayStatus = value; }
		get { return this.valdezoEventRewardDisplayStatus; }
	}

}
