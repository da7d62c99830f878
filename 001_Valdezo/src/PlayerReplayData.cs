using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// ユーザーのプレイ詳細
/// </summary>
[System.Serializable]
public class PlayerReplayData : BaseModel<PlayerReplayData>
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="param">初期化データ</param>
	public PlayerReplayData(Dictionary<object, object> param = null)
	{
		// A null param leaves every int at 0 and fileName null.
		if (param == null)
		{
			return;
		}
		foreach (var data in param)
		{
			var keyString = ConvertUtility.ConvertByteToStringEncode(data.Key as byte[]);
			SetProperty(keyString, data.Value);
		}
	}

	/// <summary> 楽曲ID </summary>
	[SerializeField]
	private int musicId;
	/// <summary> 難易度 </summary>
	[SerializeField]
	private int difficulty;
	/// <summary> プレイした日時 </summary>
	[SerializeField]
	private int playDateTime;
	/// <summary> フルコンボフラグ </summary>
	[SerializeField]
	private int isFullCombo;
	/// <summary> コンボ数 </summary>
	[SerializeField]
	private int comboCount;
	/// <summary> スコア </summary>
	[SerializeField]
	private int score;
	/// <summary> ランク </summary>
	[SerializeField]
	private int rank;
	/// <summary> センターアバターID </summary>
	[SerializeField]
	private int centerAvatarId;
	/// <summary> 装備アバター（頭） </summary>
	[SerializeField]
	private int equipmentHead;
	/// <summary> 装備アバター（胴体） </summary>
	[SerializeField]
	private int equipmentBody;
	/// <summary> 装備アバター（足） </summary>
	[SerializeField]
	private int equipmentLeg;
	/// <summary> ロック </summary>
	[SerializeField]
	private int isLock;
	/// <summary> 譜面ファイル名 </summary>
	[SerializeField]
	private string fileName;

	/// <summary> 楽曲ID </summary>
	public int MusicId
	{
		get { return this.musicId; }
		set { this.musicId = value; }
	}

	/// <summary> 難易度 </summary>
	public int Difficulty
	{
		get { return this.difficulty; }
		set { this.difficulty = value; }
	}

	/// <summary> プレイした日時 </summary>
	public int PlayDateTime
	{
		// PlayDateTime is a plain int, not a DateTime, so it must be converted before it can be
		// treated as a date.
		get { return this.playDateTime; }
		set { this.playDateTime = value; }
	}

	/// <summary> フルコンボフラグ </summary>
	public int IsFullCombo
	{
		// IsFullCombo is an int, not a bool, so it must be compared with a number. It cannot stand
		// alone as a condition in C#.
		get { return this.isFullCombo; }
		set { this.isFullCombo = value; }
	}

	/// <summary> コンボ数 </summary>
	public int ComboCount
	{
		get { return this.comboCount; }
		set { this.comboCount = value; }
	}

	/// <summary> スコア </summary>
	public int Score
	{
		get { return this.score; }
		set { this.score = value; }
	}

	/// <summary> ランク </summary>
	public int Rank
	{
		get { return this.rank; }
		set { this.rank = value; }
	}

	/// <summary> センターアバターID </summary>
	public int CenterAvatarId
	{
		get { return this.centerAvatarId; }
		set { this.centerAvatarId = value; }
	}

	/// <summary> 装備アバター（頭） </summary>
	public int EquipmentHead
	{
		// Equipped avatar parts are ints, one per slot: head, body and leg.
		get { return this.equipmentHead; }
		set { this.equipmentHead = value; }
	}

	/// <summary> 装備アバター（胴体） </summary>
	public int EquipmentBody
	{
		get { return this.equipmentBody; }
		set { this.equipmentBody = value; }
	}

	/// <summary> 装備アバター（足） </summary>
	public int EquipmentLeg
	{
		get { return this.equipmentLeg; }
		set { this.equipmentLeg = value; }
	}

	/// <summary> ロック </summary>
	public int IsLock
	{
		// IsLock is also an int flag and is tested the same way as IsFullCombo.
		get { return this.isLock; }
		set { this.isLock = value; }
	}

	/// <summary> 譜面ファイル名 </summary>
	public string FileName
	{
		// FileName is the only string in this model and stays null until it is set.
		get { return this.fileName; }
		set { this.fileName = value; }
	}
}
