using Valdezo.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サーバーレスポンスモデル：アルトイベントゴースト失敗情報
/// </summary>
[Serializable]
public class ResponseEventGhostGameover : BaseModel<ResponseEventGhostGameover>
{
	/// <summary>
	/// アルトイベント情報
	/// </summary>
	[SerializeField]
	private ValdezoEvent valdezoEvent;
	/// <summary>
	/// Status value from the ValdezoEventGhostStatus key, stored as decoded.
	/// </summary>
	[SerializeField]
	private int valdezoEventGhostStatus;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="param">レスポンス内容</param>
	public ResponseEventGhostGameover(Dictionary<object, object> param = null)
	{
		// A null reply leaves the event null and the status at zero.
		if (param == null) return;

		foreach (KeyValuePair<object, object> pair in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
			if (key == "ValdezoEvent")
			{
				// Only the event is built into a model. The status and any other key are stored
				// raw.
				ValdezoEvent valdezoEvent = new ValdezoEvent(pair.Value as Dictionary<object, object>);
				SetProperty(key, valdezoEvent);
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
	/// Zero when the reply is null or has no ValdezoEventGhostStatus key.
	/// </summary>
	public int ValdezoEventGhostStatus
	{
		set { this.valdezoEventGhostStatus = value; }
		get { return this.valdezoEventGhostStatus; }
	}
}
