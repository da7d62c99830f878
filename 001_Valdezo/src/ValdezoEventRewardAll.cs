/*
 * Holds a reward record with the same six fields and types as ValdezoEventReward, the string
 * eventId included, filled from a raw dictionary by the constructor.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ValdezoEventRewardAll : BaseModel<ValdezoEventRewardAll>
{

	[SerializeField]
	private int eventRewardId;
	[SerializeField]
	private string eventId;
	[SerializeField]
	private int eventPoint;
	[SerializeField]
	private int rewardType;
	[SerializeField]
	private int rewardId;
	[SerializeField]
	private int rewardCount;

	/// <summary>
	/// This fills the fields the same way as ValdezoEventReward, one SetProperty call per key/value
	/// pair. A null param leaves the defaults.
	/// </summary>
	public ValdezoEventRewardAll(Dictionary<object, object> param = null)
	{
		if (param == null) return;

		foreach (KeyValuePair<object, object> kv in param)
		{
			// A key that isn't a byte array reaches the decoder as null through the as cast.
			var key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(kv.Key as byte[]);
			SetProperty(key, kv.Value);
		}
	}

	/// <summary>
	/// Properties are plain pass-throughs, so values set after construction replace whatever the
	/// dictionary supplied.
	/// </summary>
	public int EventRewardId { get { return eventRewardId; } set { eventRewardId = value; } }
	public string EventId { get { return eventId; } set { eventId = value; } }
	public int EventPoint { get { return eventPoint; } set { eventPoint = value; } }
	public int RewardType { get { return rewardType; } set { rewardType = value; } }
	public int RewardId { get { return rewardId; } set { rewardId = value; } }
	public int RewardCount { get { return rewardCount; } set { rewardCount = value; } }
}
