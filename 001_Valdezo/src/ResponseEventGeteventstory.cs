using Valdezo.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サーバーレスポンスモデル：アルトイベントストーリ情報
/// </summary>
[Serializable]
public class ResponseEventGeteventstory : BaseModel<ResponseEventGeteventstory>
{
	/// <summary>
	/// アルトイベント情報
	/// </summary>
	[SerializeField]
	private ValdezoEvent valdezoEvent;
	/// <summary>
	/// アルトイベントストーリ情報
	/// </summary>
	[SerializeField]
	private List<ValdezoEventStory> valdezoEventStory;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="param">レスポンス内容</param>
	public ResponseEventGeteventstory(Dictionary<object, object> param = null)
	{
		// A null reply leaves the event and story list null.
		if (param == null) return;

		foreach (KeyValuePair<object, object> pair in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
			if (key == "ValdezoEvent")
			{
				ValdezoEvent valdezoEvent = new ValdezoEvent(pair.Value as Dictionary<object, object>);
				SetProperty(key, valdezoEvent);
			}
			else if (key == "ValdezoEventStory")
			{
				// Each story element is a nested dictionary and becomes one ValdezoEventStory, in
				// reply order. An empty array gives an empty list.
				List<ValdezoEventStory> list = new List<ValdezoEventStory>();
				foreach (object value in pair.Value as object[])
				{
					list.Add(new ValdezoEventStory(value as Dictionary<object, object>));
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
	/// アルトイベントストーリ情報
	/// </summary>
	public List<ValdezoEventStory> ValdezoEventStory
	{
		set { this.valdezoEventStory = value; }
		get { return this.valdezoEventStory; }
	}
}
