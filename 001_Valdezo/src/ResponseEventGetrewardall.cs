using Valdezo.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サーバーレスポンスモデル：アルトイベント報酬情報（全報酬）
/// </summary>
[Serializable]
public class ResponseEventGetrewardall : BaseModel<ResponseEventGetrewardall>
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
	/// コンストラクタ
	/// </summary>
	/// <param name="param">レスポンス内容</param>
	public ResponseEventGetrewardall(Dictionary<object, object> param = null)
	{
		// A null reply leaves the event and reward list null.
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
				// Each reward element is a nested dictionary and becomes one ValdezoEventReward, in
				// reply order. An empty array gives an empty list.
				List<ValdezoEventReward> list = new List<ValdezoEventReward>();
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
}
