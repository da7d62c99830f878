/*
 * Describes one event reward: its id, the event it belongs to, the event point it is tied to and
 * the reward's type, id and count. The constructor decodes each byte-array key and hands it with
 * its raw value to SetProperty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ValdezoEventReward : BaseModel<ValdezoEventReward>
{

	[SerializeField]
	private int eventRewardId;
	/// <summary>
	/// Unlike the int event ids of the music and character models, eventId here is a string.
	/// </summary>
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

	public ValdezoEventReward(Dictionary<object, object> param = null)
	{
		if (param == null) return;

		foreach (KeyValuePair<object, object> kv in param)
		{
			var key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(kv.Key as byte[]);
			SetProperty(key, kv.Value);
		}
	}

	public int EventRewardId { get { return eventRewardId; } set { eventRewardId = value; } }
	public string EventId { get { return eventId; } set { eventId = value; } }
	public int EventPoint { get { return eventPoint; } set { eventPoint = value; } }
	public int RewardType { get { return rewardType; } set { rewardType = value; } }
	public int RewardId { get { return rewardId; } set { rewardId = value; } }
	public int RewardCount { get { return rewardCount; } set { rewardCount = value; } }
}
