/*
 * Holds per-song event settings: music id, difficulty, bonus experience, a base bonus gal and one
 * per score rank, a sort value and a list of soul requirements. The constructor decodes each key.
 * The NeedSoulList key is expanded from an object array into NeedSoulList instances, and every
 * other key goes to SetProperty with its raw value. ValdezoEventSoul builds one of these for each
 * element of its music list.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ValdezoEventMusicList : BaseModel<ValdezoEventMusicList>
{

	[SerializeField]
	private int musicId;
	[SerializeField]
	private int difficulty;
	[SerializeField]
	private int bonusExp;
	[SerializeField]
	private int bonusGal;
	[SerializeField]
	private int bonusGalScoreC;
	[SerializeField]
	private int bonusGalScoreB;
	[SerializeField]
	private int bonusGalScoreA;
	[SerializeField]
	private int bonusGalScoreS;
	[SerializeField]
	private int bonusGalScoreSS;
	[SerializeField]
	private int sortValue;
	[SerializeField]
	private List<NeedSoulList> needSoulList;

	public ValdezoEventMusicList(Dictionary<object, object> param = null)
	{
		if (param == null) return;

		foreach (KeyValuePair<object, object> kv in param)
		{
			var key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(kv.Key as byte[]);
			// The match is an exact, case-sensitive string comparison, so a key spelled
			// differently falls through to the raw branch.
			if (key == "NeedSoulList")
			{
				var lNeedSoulList = new List<NeedSoulList>();
				// The value must be an object array; anything else makes the as cast yield null
				// and the foreach throw.
				foreach (var obj in kv.Value as object[])
				{
					lNeedSoulList.Add(new NeedSoulList(obj as Dictionary<object, object>));
				}
				SetProperty(key, lNeedSoulList);
			}
			else
			{
				SetProperty(key, kv.Value);
			}
		}
	}

	public int MusicId { get { return musicId; } set { musicId = value; } }
	public int Difficulty { get { return difficulty; } set { difficulty = value; } }
	public int BonusExp { get { return bonusExp; } set { bonusExp = value; } }
	public int BonusGal { get { return bonusGal; } set { bonusGal = value; } }
	public int BonusGalScoreC { get { return bonusGalScoreC; } set { bonusGalScoreC = value; } }
	public int BonusGalScoreB { get { return bonusGalScoreB; } set { bonusGalScoreB = value; } }
	public int BonusGalScoreA { get { return bonusGalScoreA; } set { bonusGalScoreA = value; } }
	public int BonusGalScoreS { get { return bonusGalScoreS; } set { bonusGalScoreS = value; } }
	public int BonusGalScoreSS { get { return bonusGalScoreSS; } set { bonusGalScoreSS = value; } }
	public int SortValue { get { return sortValue; } set { sortValue = value; } }
	public List<NeedSoulList> NeedSoulList { get { return needSoulList; } set { needSoulList = value; } }
}
