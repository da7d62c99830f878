/*
 * Carries the settings for one event song play: music id, difficulty, the player's avatar id, the
 * challenge id and a background file name. The constructor decodes each byte-array key and passes
 * it with its raw value to SetProperty; a null dictionary leaves the ids zero and the file name
 * null.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ValdezoEventPlayMusic : BaseModel<ValdezoEventPlayMusic>
{

	[SerializeField]
	private int musicId;
	[SerializeField]
	private int difficulty;
	[SerializeField]
	private int playerAvatarId;
	[SerializeField]
	private int challengeId;
	[SerializeField]
	private string backGroundFileName;

	public ValdezoEventPlayMusic(Dictionary<object, object> param = null)
	{
		if (param == null) return;

		foreach (KeyValuePair<object, object> kv in param)
		{
			var key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(kv.Key as byte[]);
			SetProperty(key, kv.Value);
		}
	}

	public int MusicId { get { return musicId; } set { musicId = value; } }
	public int Difficulty { get { return difficulty; } set { difficulty = value; } }
	public int PlayerAvatarId { get { return playerAvatarId; } set { playerAvatarId = value; } }
	public int ChallengeId { get { return challengeId; } set { challengeId = value; } }
	public string BackGroundFileName { get { return backGroundFileName; } set { backGroundFileName = value; } }
}
