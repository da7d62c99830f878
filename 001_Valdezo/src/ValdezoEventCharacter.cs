/*
 * Describes a character tied to an event: its id, a title, a voice file name and a lottery group
 * id. The constructor decodes each byte-array key and hands key and raw value to the inherited
 * SetProperty, one call per entry.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ValdezoEventCharacter : BaseModel<ValdezoEventCharacter>
{

	[SerializeField]
	private int eventId;
	[SerializeField]
	private int characterId;
	[SerializeField]
	private string title;
	[SerializeField]
	private string voiceFile;
	[SerializeField]
	private int lotteryGroupId;

	public ValdezoEventCharacter(Dictionary<object, object> param = null)
	{
		// Without a dictionary, title and voiceFile stay null and the ids stay zero.
		if (param == null) return;

		foreach (KeyValuePair<object, object> kv in param)
		{
			var key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(kv.Key as byte[]);
			SetProperty(key, kv.Value);
		}
	}

	public int EventId { get { return eventId; } set { eventId = value; } }
	public int CharacterId { get { return characterId; } set { characterId = value; } }
	public string Title { get { return title; } set { title = value; } }
	public string VoiceFile { get { return voiceFile; } set { voiceFile = value; } }
	public int LotteryGroupId { get { return lotteryGroupId; } set { lotteryGroupId = value; } }
}
