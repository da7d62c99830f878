/*
 * Builds a lesson time slot from a decoded dictionary with byte-array keys. Most keys go straight
 * to the inherited SetProperty. The music list, however, arrives as an object array of nested
 * dictionaries, and each one is turned into a LessonTimeMusicInfo, which in turn expands its own
 * drop list.
 */
using System.Collections.Generic;

[System.Serializable]
public class LessonTimeInfo : BaseModel<LessonTimeInfo> {
	[UnityEngine.SerializeField]
	private int lessonTimeId;
	[UnityEngine.SerializeField]
	private int groupStartTime;
	[UnityEngine.SerializeField]
	private int groupEndTime;
	[UnityEngine.SerializeField]
	private int patternId;
	[UnityEngine.SerializeField]
	private string name;
	[UnityEngine.SerializeField]
	private int startTime;
	[UnityEngine.SerializeField]
	private int endTime;
	[UnityEngine.SerializeField]
	private List<LessonTimeMusicInfo> lessonTimeMusicList;
	
	public LessonTimeInfo(Dictionary<System.Object, System.Object> param = null) {
		if (param == null) {
			return;
		}

		foreach(KeyValuePair<System.Object, System.Object> pair in param) {
			string key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
			// The value must be an object[]; otherwise the as cast yields null and the foreach
			// throws. A non-dictionary element casts to null and so gives a LessonTimeMusicInfo
			// with default fields.
			if (key == "LessonTimeMusicList") {
				List<LessonTimeMusicInfo> list = new List<LessonTimeMusicInfo>();
				foreach(object li in pair.Value as object[]) {
					list.Add(new LessonTimeMusicInfo(li as Dictionary<System.Object, System.Object>));
				}
				// The converted list, not the raw array, is handed to SetProperty under the same
				// key.
				SetProperty(key, list);
			}
			else {
				SetProperty(key, pair.Value);
			}
		}
	}
	public int LessonTimeId {
		set { lessonTimeId = value; }
		get { return lessonTimeId; }
	}
	public int GroupStartTime {
		set { groupStartTime = value; }
		get { return groupStartTime; }
	}
	public int GroupEndTime {
		set { groupEndTime = value; }
		get { return groupEndTime; }
	}
	public int PatternId {
		set { patternId = value; }
		get { return patternId; }
	}
	public string Name {
		set { name = value; }
		get { return name; }
	}
	public int StartTime {
		set { startTime = value; }
		get { return startTime; }
	}
	public int EndTime {
		set { endTime = value; }
		get { return endTime; }
	}
	public List<LessonTimeMusicInfo> LessonTimeMusicList {
		set { lessonTimeMusicList = value; }
		get { return lessonTimeMusicList; }
	}
}
