using Valdezo.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サーバーレスポンスモデル：アルトイベント開催情報
/// </summary>
[Serializable]
public class ResponseEventGetopenevent : BaseModel<ResponseEventGetopenevent>
{
	/// <summary>
	/// アルトイベント情報
	/// </summary>
	[SerializeField]
	private ValdezoEvent valdezoEvent;
	/// <summary>
	/// アルトイベント獲得ポイント情報
	/// </summary>
	[SerializeField]
	private ValdezoEventSoul valdezoEventSoul;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="param">レスポンス内容</param>
	public ResponseEventGetopenevent(Dictionary<object, object> param = null)
	{
		// A null reply leaves both the event and the soul info null.
		if (param == null) return;

		foreach (KeyValuePair<object, object> pair in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
			if (key == "ValdezoEvent")
			{
				ValdezoEvent valdezoEvent = new ValdezoEvent(pair.Value as Dictionary<object, object>);
				SetProperty(key, valdezoEvent);
			}
			else if (key == "ValdezoEventSoul")
			{
				// The nested point data is built into an ValdezoEventSoul before storing.
				ValdezoEventSoul valdezoEventSoul = new ValdezoEventSoul(pair.Value as Dictionary<object, object>);
				SetProperty(key, valdezoEventSoul);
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
	/// アルトイベント獲得ポイント情報
	/// </summary>
	public ValdezoEventSoul ValdezoEventSoul
	{
		set { this.valdezoEventSoul = value; }
		get { return this.valdezoEventSoul; }
	}
}
