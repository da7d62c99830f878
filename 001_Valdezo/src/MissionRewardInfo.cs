using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// ミッション報酬情報
/// </summary>
[System.Serializable]
public class MissionRewardInfo : BaseModel<MissionRewardInfo>
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="param">初期化データ</param>
	public MissionRewardInfo(Dictionary<object, object> param = null)
	{
		// A null param leaves gainItemList null rather than an empty list, and every int at 0.
		if (param == null)
		{
			return;
		}
		foreach (var data in param)
		{
			var keyString = ConvertUtility.ConvertByteToStringEncode(data.Key as byte[]);
			// GainItemList is the one key rebuilt before storing: each raw dictionary becomes a
			// RewardItem, so the field never holds raw dictionaries.
			if (keyString == "GainItemList")
			{
				var value = new List<RewardItem>();
				// The value must arrive as object[]; anything else becomes null through the as
				// cast and the foreach throws NullReferenceException. An element that is not a
				// Dictionary reaches RewardItem as null.
				foreach (var item in data.Value as object[])
				{
					value.Add(new RewardItem(item as Dictionary<object, object>));
				}
				SetProperty(keyString, value);
			}
			else
			{
				SetProperty(keyString, data.Value);
			}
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
	/// <summary> 報酬の種類数 </summary>
	[SerializeField]
	private int gainItemCount;
	/// <summary> 報酬配列 </summary>
	[SerializeField]
	private List<RewardItem> gainItemList;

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

	/// <summary> 報酬の種類数 </summary>
	public int GainItemCount
	{
		// GainItemCount is stored as sent and is never recomputed from GainItemList, so the two
		// can differ.
		set { this.gainItemCount = value; }
		get { return this.gainItemCount; }
	}

	/// <summary> 報酬配列 </summary>
	public List<RewardItem> GainItemList
	{
		set { this.gainItemList = value; }
		get { return this.gainItemList; }
	}
}
