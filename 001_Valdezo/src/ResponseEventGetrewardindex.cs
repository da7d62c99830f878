/*
 * Turns a decoded server reply for the event reward index into event details, a reward list, and a
 * display status. The constructor decodes each byte-array key. It builds a ValdezoEvent from the
 * ValdezoEvent dictionary and a ValdezoEventReward list from its array, and passes the display
 * status and any other key raw to SetProperty.
 */
using Valdezo.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サーバーレスポンスモデル：アルトイベント報酬情報
/// </summary>
[Serializable]
public class ResponseEventGetrewardindex : BaseModel<ResponseEventGetrewardindex>
{
	/// <summary>
	/// アルトイベント情報
	/// </summary>
	[SerializeField]
	private ValdezoEvent valdezoEvent;
	/// <summary>
	/// アルトイベント報酬情報
	/// </summary>
	[SerializeField]
	private List<ValdezoEventReward> valdezoEventReward;
	/// <summary>
	/// 表示ステータス
	/// </summary>
	[SerializeField]
	private int valdezoEventRewardDisplayStatus;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="param">レスポンス内容</param>
	public ResponseEventGetrewardindex(Dictionary<object, object> param = null)
	{
		// A null reply leaves both objects null and the status zero.
		if (param == null) return;

		foreach (KeyValuePair<object, object> pair in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
			if (key == "ValdezoEvent")
			{
				ValdezoEvent valdezoEvent = new ValdezoEvent(pair.Value as Dictionary<object, object>);
				SetProperty(key, valdezoEvent);
			}
			else if (key == "ValdezoEventReward")
			{
				List<ValdezoEventReward> list = new List<ValdezoEventReward>();
				// Each array element must be a nested dictionary; rewards keep reply order, and an
				// empty array gives an empty list.
				foreach (object value in pair.Value as object[])
				{
					list.Add(new ValdezoEventReward(value as Dictionary<object, object>));
				}
				SetProperty(key, list);
			}
			else
			{
				SetProperty(key, pair.Value);
			}
		}
	}

	/// <summary>
	/// アルトイベント情報
	/// </summary>
	public ValdezoEvent ValdezoEvent
	{
		set { this.valdezoEvent = value; }
		get { return this.valdezoEvent; }
	}

	/// <summary>
	/// アルトイベント報酬情報
	/// </summary>
	public List<ValdezoEventReward> ValdezoEventReward
	{
		set { this.valdezoEventReward = value; }
		get { return this.valdezoEventReward; }
	}

	/// <summary>
	/// 表示ステータス
	/// </summary>
	public int ValdezoEventRewardDisplayStatus
	{
		set { this.valdezoEventRewardDisplayStatus = value; }
		get { return this.valdezoEventRewardDisplayStatus; }
	}
}
