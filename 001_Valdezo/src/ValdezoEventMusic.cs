/*
 * Links an event to a music id at one difficulty. The constructor decodes each byte-array key to a
 * string and passes it with its value to the inherited SetProperty; a null dictionary leaves all
 * three ints at zero.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ValdezoEventMusic : BaseModel<ValdezoEventMusic>
{

	[SerializeField]
	private int eventId;
	[SerializeField]
	private int musicId;
	[SerializeField]
	private int difficulty;

	public ValdezoEventMusic(Dictionary<object, object> param = null)
	{
		if (param == null) return;

		foreach (KeyValuePair<object, object> kv in param)
		{
			var key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(kv.Key as byte[]);
			SetProperty(key, kv.Value);
		}
	}

	public int EventId { get { return eventId; } set { eventId = value; } }
	public int MusicId { get { return musicId; } set { musicId = value; } }
	public int Difficulty { get { return difficulty; } set { difficulty = value; } }
}
