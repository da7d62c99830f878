/*
 * Describes one event story episode: its id, event id string, the event score it is tied to, its
 * story number and a release date kept as a string. The constructor decodes each byte-array key
 * and passes it with its raw value to SetProperty; a null dictionary leaves ints zero and strings
 * null.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ValdezoEventStory : BaseModel<ValdezoEventStory>
{

	[SerializeField]
	private int eventStoryId;
	[SerializeField]
	private string eventId;
	[SerializeField]
	private int eventScore;
	[SerializeField]
	private int eventStoryNumber;
	[SerializeField]
	private string releaseDate;

	public ValdezoEventStory(Dictionary<object, object> param = null)
	{
		if (param == null) return;

		foreach (KeyValuePair<object, object> kv in param)
		{
			var key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(kv.Key as byte[]);
			SetProperty(key, kv.Value);
		}
	}

	public int EventStoryId { get { return eventStoryId; } set { eventStoryId = value; } }
	public string EventId { get { return eventId; } set { eventId = value; } }
	public int EventScore { get { return eventScore; } set { eventScore = value; } }
	public int EventStoryNumber { get { return eventStoryNumber; } set { eventStoryNumber = value; } }
	public string ReleaseDate { get { return releaseDate; } set { releaseDate = value; } }
}
