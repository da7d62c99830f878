using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// ミッション情報
/// </summary>
[System.Serializable]
public class MissionInfo : BaseModel<MissionInfo>
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="param">初期化データ</param>
	public MissionInfo(Dictionary<object, object> param = null)
	{
		// A null param leaves every field at its default, 0 for each int, so a blank mission can
		// still be built.
		if (param == null)
		{
			return;
		}
		foreach (var data in param)
		{
			// A key that is not a byte[] becomes null through the as cast and reaches the
			// converter as null.
			var keyString = ConvertUtility.ConvertByteToStringEncode(data.Key as byte[]);
			SetProperty(keyString, data.Value);
		}
	}

	/// <summary> ミッションID </summary>
	[SerializeField]
	private int missionId;
	/// <summary> ステータス </summary>
	[SerializeField]
	private int status;
	/// <summary> 開放日時 </summary>
	[SerializeField]
	private int openTime;
	/// <summary> 期限切れとなる時刻 </summary>
	[SerializeField]
	private int limitedEndTime;

	/// <summary> ミッションID </summary>
	public int MissionId
	{
		set { this.missionId = value; }
		get { return this.missionId; }
	}

	/// <summary> ステータス </summary>
	public int Status
	{
		set { this.status = value; }
		get { return this.status; }
	}

	/// <summary> 開放日時 </summary>
	public int OpenTime
	{
		set { this.openTime = value; }
		get { return this.openTime; }
	}

	/// <summary> 期限切れとなる時刻 </summary>
	public int LimitedEndTime
	{
		set { this.limitedEndTime = value; }
		get { return this.limitedEndTime; }
	}

	/// <summary>
	/// 更新
	/// </summary>
	/// <param name="origin"><see cref="MissionInfo"/></param>
	/// <param name="update"><see cref="MissionInfo"/></param>
	public static void OverwriteData(MissionInfo origin, MissionInfo update)
	{
		// MissionId is never copied, so origin keeps its own identity. A null origin or update
		// throws NullReferenceException.
		origin.Status = update.Status;
		origin.OpenTime = update.OpenTime;
		origin.LimitedEndTime = update.LimitedEndTime;
	}
}
