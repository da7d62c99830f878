/*
 * Carries a player's event challenge record: player, event and challenge ids and event points. The
 * constructor decodes each byte-array key of a raw dictionary to a string and passes it, with its
 * value unchanged, to the inherited SetProperty; a null dictionary leaves every field zero.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ValdezoEventChallengePlayer : BaseModel<ValdezoEventChallengePlayer>
{

	[SerializeField]
	private int playerId;
	[SerializeField]
	private int eventId;
	[SerializeField]
	private int challengeId;
	[SerializeField]
	private int eventPoint;

	public ValdezoEventChallengePlayer(Dictionary<object, object> param = null)
	{
		if (param == null) return;

		foreach (KeyValuePair<object, object> kv in param)
		{
			var key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(kv.Key as byte[]);
			SetProperty(key, kv.Value);
		}
	}

	public int PlayerId { get { return playerId; } set { playerId = value; } }
	public int EventId { get { return eventId; } set { eventId = value; } }
	public int ChallengeId { get { return challengeId; } set { challengeId = value; } }
	public int EventPoint { get { return eventPoint; } set { eventPoint = value; } }
}
