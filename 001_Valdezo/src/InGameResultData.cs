/*
 * Records the values from before a play along with its judgement counts, and can also remember a
 * song and difficulty to preselect afterwards. Set refills the eleven start and judgement values
 * in one call. SetMusicSelect is the only way to store the preselect song and difficulty, and it
 * raises IsInitMusicSelect_ along with them.
 */
using UnityEngine;

[System.Serializable]
public class InGameResultData : BaseModel<InGamePrepareData> {
	[SerializeField]
	private int startLevel_;
	[SerializeField]
	private int startExp_;
	[SerializeField]
	private int startMaxExp_;
	[SerializeField]
	private int resultMiss_;
	[SerializeField]
	private int resultBad_;
	[SerializeField]
	private int resultGood_;
	[SerializeField]
	private int resultGreat_;
	[SerializeField]
	private int resultPerfect_;
	[SerializeField]
	private bool isPerfectCombo_;
	[SerializeField]
	private string playerAvatarId_;
	[SerializeField]
	private DeckInfo playerDeckInfo_;
	[SerializeField]
	private int initMusicId_;
	[SerializeField]
	private int initDifficulty_;
	[SerializeField]
	private bool isInitMusicSelect_;
	[SerializeField]
	private int startGalCount_;
	[SerializeField]
	private int startGachaPoint_;
	[SerializeField]
	private int oldTotalMusicScore_;

	/// <summary>
	/// Both constructors clear the preselect flag; fields not assigned keep their type defaults of
	/// zero, false or null.
	/// </summary>
	public InGameResultData() {
		isInitMusicSelect_ = false;
	}

	/// <summary>
	/// Assigns the same eleven values as Set; the perfect-combo flag, deck, old total score and
	/// preselect song stay at their defaults.
	/// </summary>
	public InGameResultData(
			int startLevel,
			int startExp,
			int startMaxExp,
			int resultMiss,
			int resultBad,
			int resultGood,
			int resultGreat,
			int resultPerfect,
			string playerAvatarId,
			int startGalCount,
			int startGachaPoint) {
		this.startLevel_ = startLevel;
		this.startExp_ = startExp;
		this.startMaxExp_ = startMaxExp;
		this.resultMiss_ = resultMiss;
		this.resultBad_ = resultBad;
		this.resultGood_ = resultGood;
		this.resultGreat_ = resultGreat;
		this.resultPerfect_ = resultPerfect;
		this.playerAvatarId_ = playerAvatarId;
		this.startGalCount_ = startGalCount;
		this.startGachaPoint_ = startGachaPoint;
		isInitMusicSelect_ = false;
	}

	public int StartGalCount_ {
		set { startGalCount_ = value; }
		get { return startGalCount_; }
	}
	public int StartGachaPoint_ {
		set { startGachaPoint_ = value; }
		get { return startGachaPoint_; }
	}

	public int StartLevel_ {
		set { startLevel_ = value; }
		get { return startLevel_; }
	}

	public int StartExp_ {
		set { startExp_ = value; }
		get { return startExp_; }
	}

	public int StartMaxExp_ {
		set { startMaxExp_ = value; }
		get { return startMaxExp_; }
	}

	public int ResultMiss_ {
		set { resultMiss_ = value; }
		get { return resultMiss_; }
	}

	public int ResultBad_ {
		set { resultBad_ = value; }
		get { return resultBad_; }
	}

	public int ResultGood_ {
		set { resultGood_ = value; }
		get { return resultGood_; }
	}

	public int ResultGreat_ {
		set { resultGreat_ = value; }
		get { return resultGreat_; }
	}

	public int ResultPerfect_ {
		set { resultPerfect_ = value; }
		get { return resultPerfect_; }
	}

	public bool IsPerfectCombo_ {
		set { isPerfectCombo_ = value; }
		get { return isPerfectCombo_; }
	}

	public string PlayerAvatarId_ {
		get { return playerAvatarId_; }
		set { playerAvatarId_ = value; }
	}

	public DeckInfo PlayerDeckInfo_ {
		get { return playerDeckInfo_; }
		set { playerDeckInfo_ = value; }
	}

	/// <summary>
	/// Read-only: initMusicId_ and initDifficulty_ change only through SetMusicSelect.
	/// </summary>
	public int InitMusicID_ {
		get { return initMusicId_; }
	}

	public int InitDifficulty_ {
		get { return initDifficulty_; }
	}

	/// <summary>
	/// Setting this to false hides the preselect without clearing InitMusicID_ or InitDifficulty_,
	/// so setting it back to true reuses the last stored pair.
	/// </summary>
	public bool IsInitMusicSelect_ {
		set { isInitMusicSelect_ = value; }
		get { return isInitMusicSelect_; }
	}

	public int OldTotalMusicScore_ {
		set { oldTotalMusicScore_ = value; }
		get { return oldTotalMusicScore_; }
	}

	/// <summary>
	/// Overwrites only the eleven start and judgement values. The preselect flag, song, difficulty,
	/// deck, perfect-combo flag and old total score are left untouched, so the object can be
	/// refilled without losing a pending preselect.
	/// </summary>
	public void Set(
			int startLevel,
			int startExp,
			int startMaxExp,
			int resultMiss,
			int resultBad,
			int resultGood,
			int resultGreat,
			int resultPerfect,
			string playerAvatarId,
			int startGalCount,
			int startGachaPoint) {

		this.startLevel_ = startLevel;
		this.startExp_ = startExp;
		this.startMaxExp_ = startMaxExp;
		this.resultMiss_ = resultMiss;
		this.resultBad_ = resultBad;
		this.resultGood_ = resultGood;
		this.resultGreat_ = resultGreat;
		this.resultPerfect_ = resultPerfect;
		this.playerAvatarId_ = playerAvatarId;
		this.startGalCount_ = startGalCount;
		this.startGachaPoint_ = startGachaPoint;
	}

	/// <summary>
	/// Stores the song and difficulty together and sets the flag; for example, SetMusicSelect(12,
	/// 2) makes IsInitMusicSelect_ true, InitMusicID_ 12 and InitDifficulty_ 2.
	/// </summary>
	public void SetMusicSelect(int music_id, int difficulty) {
		this.initMusicId_ = music_id;
		this.initDifficulty_ = difficulty;
		this.isInitMusicSelect_ = true;
	}

}
