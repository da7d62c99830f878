/*
 * Aggregates a player's event soul state: a list of ValdezoEventNeedLpList entries, the event song
 * list, per-stage player records and the soul count. The constructor decodes each byte-array key.
 * Three known list keys have their object-array values expanded element by element into typed
 * model lists before SetProperty. Every other key is passed through raw. Each element is cast to a
 * dictionary and handed to the element type's constructor.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ValdezoEventSoul : BaseModel<ValdezoEventSoul>
{

	[SerializeField]
	private List<ValdezoEventNeedLpList> valdezoEventNeedLpList;
	[SerializeField]
	private List<ValdezoEventMusicList> valdezoEventMusicList;
	[SerializeField]
	private List<ValdezoEventPlayerStageInfo> valdezoEventPlayerStageList;
	/// <summary>
	/// The note souls the player holds.
	/// </summary>
	[SerializeField]
	private int eventSoul;

	public ValdezoEventSoul(Dictionary<object, object> param = null)
	{
		if (param == null) return;

		foreach (KeyValuePair<object, object> kv in param)
		{
			var key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(kv.Key as byte[]);
			// Keys are compared exactly and case-sensitively; a list key with other spelling would
			// reach the raw branch still holding its object array.
			if (key == "ValdezoEventNeedLpList")
			{
				var lValdezoEventNeedLpList = new List<ValdezoEventNeedLpList>();
				// Each list value must be an object array: a different type makes the as cast null
				// and the foreach throw, and an empty array yields an empty list. Two array
				// entries, for example, give a two-item list in the same order.
				foreach (var obj in kv.Value as object[])
				{
					lValdezoEventNeedLpList.Add(new ValdezoEventNeedLpList(obj as Dictionary<object, object>));
				}
				SetProperty(key, lValdezoEventNeedLpList);
			}
			else if (key == "ValdezoEventMusicList")
			{
				var lValdezoEventMusicList = new List<ValdezoEventMusicList>();
				foreach (var obj in kv.Value as object[])
				{
					lValdezoEventMusicList.Add(new ValdezoEventMusicList(obj as Dictionary<object, object>));
				}
				SetProperty(key, lValdezoEventMusicList);
			}
			else if (key == "ValdezoEventPlayerStageList")
			{
				// Each element of this key becomes an ValdezoEventPlayerStageInfo, so the list's
				// element type and the key name both have to match the property.
				var lValdezoEventPlayerStageList = new List<ValdezoEventPlayerStageInfo>();
				foreach (var obj in kv.Value as object[])
				{
					lValdezoEventPlayerStageList.Add(new ValdezoEventPlayerStageInfo(obj as Dictionary<object, object>));
				}
				SetProperty(key, lValdezoEventPlayerStageList);
			}
			else
			{
				SetProperty(key, kv.Value);
			}
		}
	}

	public List<ValdezoEventNeedLpList> ValdezoEventNeedLpList { get { return valdezoEventNeedLpList; } set { valdezoEventNeedLpList = value; } }
	public List<ValdezoEventMusicList> ValdezoEventMusicList { get { return valdezoEventMusicList; } set { valdezoEventMusicList = value; } }
	public List<ValdezoEventPlayerStageInfo> ValdezoEventPlayerStageList { get { return valdezoEventPlayerStageList; } set { valdezoEventPlayerStageList = value; } }
	public int EventSoul { get { return eventSoul; } set { eventSoul = value; } }
}
