using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// プレイヤーのLP情報
/// </summary>
[System.Serializable]
public class PlayerLp : BaseModel<PlayerLp>
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="param">初期化データ</param>
	public PlayerLp(Dictionary<object, object> param = null)
	{
		// A null param leaves all four LP values at 0.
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

	/// <summary> LP </summary>
	[SerializeField]
	private int lp;

	/// <summary> LP最大値 </summary>
	[SerializeField]
	private int lpMax;

	/// <summary> LP回復量の時間更新 </summary>
	[SerializeField]
	private int lpUpdate;

	/// <summary> LP回復量の最終時間 </summary>
	[SerializeField]
	private int lpRecoveryLast;

	/// <summary> LP </summary>
	public int Lp
	{
		// This class holds the same four LP fields, under the same names, as PlayerInfo, in a
		// smaller model of its own.
		set { this.lp = value; }
		get { return this.lp; }
	}

	/// <summary> LP最大値 </summary>
	public int LpMax
	{
		set { this.lpMax = value; }
		get { return this.lpMax; }
	}

	/// <summary> LP回復量の時間更新 </summary>
	public int LpUpdate
	{
		set { this.lpUpdate = value; }
		get { return this.lpUpdate; }
	}

	/// <summary> LP回復量の最終時間 </summary>
	public int LpRecoveryLast
	{
		set { this.lpRecoveryLast = value; }
		get { return this.lpRecoveryLast; }
	}
}
