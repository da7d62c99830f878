/*
 * Holds a player's record on one event stage, keyed by music id and difficulty: target ranks, best
 * combo and score, play, clear and full-combo counts, mirror rate and last play date. The
 * constructor decodes each key and passes it with its raw value to SetProperty. ValdezoEventSoul
 * creates one per element of its stage list, casting each element to a dictionary. An element that
 * is not a dictionary arrives here as null and yields an instance with every field at its default.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ValdezoEventPlayerStageInfo : BaseModel<ValdezoEventPlayerStageInfo>
{

	[SerializeField]
	private int musicId;
	[SerializeField]
	private int difficulty;
	[SerializeField]
	private int targetRankScore;
	[SerializeField]
	private int targetRankCombo;
	[SerializeField]
	private int targetRankClear;
	[SerializeField]
	private int targetRankMirror;
	[SerializeField]
	private int highCombo;
	[SerializeField]
	private int highScore;
	[SerializeField]
	private int highScoreCount;
	[SerializeField]
	private int playCount;
	[SerializeField]
	private int clearCount;
	/// <summary>
	/// The play date is kept as the string received, with no parsing to a date type.
	/// </summary>
	[SerializeField]
	private string playDate;
	[SerializeField]
	private int fullFullCount;
	[SerializeField]
	private int highMirrorRate;
	[SerializeField]
	private int fullComboCount;
	[SerializeField]
	private int musicRecouceId;

	public ValdezoEventPlayerStageInfo(Dictionary<object, object> param = null)
	{
		// Returning early keeps all counts at zero and playDate null.
		if (param == null) return;

		foreach (KeyValuePair<object, object> kv in param)
		{
			var key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(kv.Key as byte[]);
			SetProperty(key, kv.Value);
		}
	}

	public int MusicId { get { return musicId; } set { musicId = value; } }
	public int Difficulty { get { return difficulty; } set { difficulty = value; } }
	public int TargetRankScore { get { return targetRankScore; } set { targetRankScore = value; } }
	public int TargetRankCombo { get { return targetRankCombo; } set { targetRankCombo = value; } }
	public int TargetRankClear { get { return targetRankClear; } set { targetRankClear = value; } }
	public int TargetRankMirror { get { return targetRankMirror; } set { targetRankMirror = value; } }
	public int HighCombo { get { return highCombo; } set { highCombo = value; } }
	public int HighScore { get { return highScore; } set { highScore = value; } }
	public int HighScoreCount { get { return highScoreCount; } set { highScoreCount = value; } }
	public int PlayCount { get { return playCount; } set { playCount = value; } }
	public int ClearCount { get { return clearCount; } set { clearCount = value; } }
	public string PlayDate { get { return playDate; } set { playDate = value; } }
	public int FullFullCount { get { return fullFullCount; } set { fullFullCount = value; } }
	public int HighMirrorRate { get { return highMirrorRate; } set { highMirrorRate = value; } }
	public int FullComboCount { get { return fullComboCount; } set { fullComboCount = value; } }
	public int MusicRecouceId { get { return musicRecouceId; } set { musicRecouceId = value; } }
}
