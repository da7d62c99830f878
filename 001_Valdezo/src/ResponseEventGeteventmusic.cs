using Valdezo.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サーバーレスポンスモデル：アルトイベント曲情報
/// </summary>
[Serializable]
public class ResponseEventGeteventmusic : BaseModel<ResponseEventGeteventmusic>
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
	private ValdezoEventMusic valdezoEventMusic;
	/// <summary>
	/// スキップした場合のLP
	/// </summary>
	[SerializeField]
	private int paidLp;
	/// <summary>
	/// アルトイベント用プレイヤーLP情報
	/// </summary>
	[SerializeField]
	private PlayerLp playerLp;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="param">レスポンス内容</param>
	public ResponseEventGeteventmusic(Dictionary<object, object> param = null)
	{
		// A null reply leaves the LP values at zero and the event objects null.
		if (param == null) return;

		foreach (KeyValuePair<object, object> pair in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
			if (key == "ValdezoEvent")
			{
				// Each nested event object is built into its model type before storing, and each
				// is matched by exact key name.
				ValdezoEvent valdezoEvent = new ValdezoEvent(pair.Value as Dictionary<object, object>);
				SetProperty(key, valdezoEvent);
			}
			else if (key == "ValdezoEventMusic")
			{
				ValdezoEventMusic valdezoEventMusic = new ValdezoEventMusic(pair.Value as Dictionary<object, object>);
				SetProperty(key, valdezoEventMusic);
			}
			else if (key == "ValdezoEventPlayerLp")
			{
				// The reply key ValdezoEventPlayerLp matches the property name rather than the
				// playerLp field. Renaming either side of that pair changes which value is filled.
				PlayerLp playerLp = new PlayerLp(pair.Value as Dictionary<object, object>);
				SetProperty(key, playerLp);
			}
			else
			{
				// Other keys, including the skip LP amount, are stored as decoded raw values.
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
	public ValdezoEventMusic ValdezoEventMusic
	{
		set { this.valdezoEventMusic = value; }
		get { return this.valdezoEventMusic; }
	}

	/// <summary>
	/// スキップした場合のLP
	/// </summary>
	public int ValdezoEventPaidLp
	{
		set { this.paidLp = value; }
		get { return this.paidLp; }
	}

	/// <summary>
	/// アルトイベント用プレイヤーLP情報
	/// </summary>
	public PlayerLp ValdezoEventPlayerLp
	{
		set { this.playerLp = value; }
		get { return this.playerLp; }
	}
}
