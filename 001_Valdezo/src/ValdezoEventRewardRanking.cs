/*
 * Holds eight integer fields of an event ranking reward, each with a plain get/set property. The
 * constructor fills them from a key/value dictionary whose keys arrive as byte arrays, and the
 * class is marked serializable.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Valdezo.Utility;

[Serializable]
public class ValdezoEventRewardRanking : BaseModel<ValdezoEventRewardRanking> {

	[SerializeField]
	private int eventRewardId;

	[SerializeField]
	private int eventId;

	[SerializeField]
	private int rankHigh;

	[SerializeField]
	private int rankLower;

	[SerializeField]
	private int rewardType;

	[SerializeField]
	private int rewardId;

	[SerializeField]
	private int rewardCount;

	[SerializeField]
	private int nextPoint;

	public ValdezoEventRewardRanking( Dictionary<object, object> param = null ) {

		// A null dictionary leaves every field at 0.
		if ( param == null )
			return;

		foreach ( KeyValuePair<object, object> o in param ) {
			// Each key is decoded from byte[] to a string and passed with its raw value to the
			// inherited SetProperty, in the dictionary's enumeration order.
			string tmpString = ConvertUtility.ConvertByteToStringEncode( o.Key as byte[] );
			SetProperty( tmpString, o.Value );
		}
	}

	public int EventRewardId{
		get{ return eventRewardId; }
		set{ eventRewardId = value; }
	}

	public int EventId{
		get{ return eventId; }
		set{ eventId = value; }
	}

	public int RankHigh{
		get{ return rankHigh; }
		set{ rankHigh = value; }
	}

	public int RankLower{
		get{ return rankLower; }
		set{ rankLower = value; }
	}

	public int RewardId{
		get{ return rewardId; }
		set{ rewardId = value; }
	}

	public int RewardType{
		get{ return rewardType; }
		set{ rewardType = value; }
	}

	public int RewardCount{
		get{ return rewardCount; }
		set{ rewardCount = value; }
	}

	public int NextPoint{
		get{ return nextPoint; }
		set{ nextPoint = value; }
	}
}
