/*
 * Describes one song in a lesson slot with its drop id and per-difficulty drops, filled from a
 * byte-keyed dictionary the same way LessonTimeInfo is.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LessonTimeMusicInfo : BaseModel<LessonTimeMusicInfo> {
	[SerializeField]
	private int musicId;
	[SerializeField]
	private int dropId;
	[SerializeField]
	private List<DifficultyDropInfo> difficultyDropList;
	
	public LessonTimeMusicInfo(Dictionary<System.Object, System.Object> param = null) {
		if (param == null) {
			return;
		}

		foreach(KeyValuePair<System.Object, System.Object> pair in param) {
			string key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
			// DifficultyDropList must arrive as an object[]. Each element is converted into a
			// DifficultyDropInfo before the typed list goes to SetProperty, while every other key
			// passes its raw value.
			if (key == "DifficultyDropList") {
				List<DifficultyDropInfo> list = new List<DifficultyDropInfo>();
				foreach(object li in pair.Value as object[]) {
					list.Add(new DifficultyDropInfo(li as Dictionary<System.Object, System.Object>));
				}
				SetProperty(key, list);
			}
			else {
				SetProperty(key, pair.Value);
			}
		}
	}
	public int MusicId {
		set { musicId = value; }
		get { return musicId; }
	}
	public int DropId {
		set { dropId = value; }
		get { return dropId; }
	}
	public List<DifficultyDropInfo> DifficultyDropList {
		set { difficultyDropList = value; }
		get { return difficultyDropList; }
	}
}
