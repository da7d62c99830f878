/*
 * Holds one dated set of year, month, day, weekday, a count and a list of DailyMusicInfo built
 * from nested dictionaries, while every other decoded key passes straight to SetProperty.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

[Serializable]
public class DailyMusicSet : BaseModel<DailyMusicSet> {
		// 년
		[UnityEngine.SerializeField]
		int year;
		// 월
		[UnityEngine.SerializeField]
		int month;
		// 일
		[UnityEngine.SerializeField]
		int day;
		// 요일
		[UnityEngine.SerializeField]
		int dayOfWeek;
		// 오늘의 곡 수
		[UnityEngine.SerializeField]
		int dailyMusicCount;
		// 오늘의 곡
		[UnityEngine.SerializeField]
		List<DailyMusicInfo> dailyMusicList;

		public DailyMusicSet(Dictionary<object, object> param = null) {
				if (param == null) return;

				foreach (var p in param) {
						var key = p.Key as byte[];
						var name = ConvertUtility.ConvertByteToStringEncode(key);
						// The value must be an object[]; each element is cast to
						// Dictionary<object, object>, and one of another type reaches the
						// DailyMusicInfo constructor as null.
						if (name == "DailyMusicList") {
								var list = new List<DailyMusicInfo>();
								foreach (object Idx in (p.Value as object[])) {
										list.Add(new DailyMusicInfo(Idx as Dictionary<object, object>));
								}
								// DailyMusicCount is stored as received and is not compared with
								// the length of this list here.
								this.SetProperty(name, list);
						}
						else {
								this.SetProperty(name, p.Value);
						}
				}
		}

		/// <summary>
		/// The setters are private, so outside code can read these values but not change them.
		/// </summary>
		public int Year { get { return this.year; } private set { this.year = value; } }
		public int Month { get { return this.month; } private set { this.month = value; } }
		public int Day { get { return this.day; } private set { this.day = value; } }
		public int DayOfWeek { get { return this.dayOfWeek; } private set { this.dayOfWeek = value; } }
		public int DailyMusicCount { get { return this.dailyMusicCount; } private set { this.dailyMusicCount = value; } }
		public List<DailyMusicInfo> DailyMusicList { get { return this.dailyMusicList; } private set { this.dailyMusicList = value; } }
}
