using Valdezo.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サーバーレスポンスモデル：アルトイベントTOP情報
/// </summary>
[Serializable]
public class ResponseEventGeteventtop : BaseModel<ResponseEventGeteventtop>
{
	/// <summary>
	/// アルトイベント情報
	/// </summary>
	[SerializeField]
	private ValdezoEvent valdezoEvent;
	/// <summary>
	/// アルトイベントキャラクタ情報
	/// </summary>
	[SerializeField]
	private List<ValdezoEventCharacter> valdezoEventCharacter;
	/// <summary>
	/// アルトイベントキャラクタポイント合計値
	/// </summary>
	[SerializeField]
	private int valdezoEventCharacterCount;
	/// <summary>
	/// アルトイベント衣装情報
	/// </summary>
	[SerializeField]
	private List<ValdezoEventCostume> valdezoEventCostume;
	/// <summary>
	/// アルトイベント衣装ポイント合計値
	/// </summary>
	[SerializeField]
	private int valdezoEventCostumeCount;
	/// <summary>
	/// アルトイベント自人名譜順位
	/// </summary>
	[SerializeField]
	private int valdezoEventMyRank;
	/// <summary>
	/// アルトイベントストーリ情報
	/// </summary>
	[SerializeField]
	private List<ValdezoEventStory> valdezoEventStory;
	/// <summary>
	/// Full reward list for the event top page, built from the ValdezoEventRewardAll key.
	/// </summary>
	[SerializeField]
	private List<ValdezoEventRewardAll> valdezoEventRewardAll;
	/// <summary>
	/// Reward list built from the ValdezoEventRewardSort key, kept in reply order.
	/// </summary>
	[SerializeField]
	private List<ValdezoEventRewardSort> valdezoEventRewardSort;
	/// <summary>
	/// List built from the ValdezoEventNeedLpList key, one entry per reply element.
	/// </summary>
	[SerializeField]
	private List<ValdezoEventNeedLpList> valdezoEventNeedLpList;
	/// <summary>
	/// ダブルプレイ倍数
	/// </summary>
	[SerializeField]
	private int valdezoEventDoublePlayMultiple;
	/// <summary>
	/// イベント告知クリックステータス
	/// </summary>
	[SerializeField]
	private int valdezoEventRewardDisplayStatus;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="param">レスポンス内容</param>
	public ResponseEventGeteventtop(Dictionary<object, object> param = null)
	{
		// A null reply leaves every count, rank and status at zero and every list and object null.
		if (param == null) return;

		foreach (KeyValuePair<object, object> pair in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
			// Each list key below builds its own element type. A new list key in the reply needs
			// its own branch here, or it falls through and is stored as a raw object array.
			if (key == "ValdezoEvent")
			{
				ValdezoEvent valdezoEvent = new ValdezoEvent(pair.Value as Dictionary<object, object>);
				SetProperty(key, valdezoEvent);
			}
			else if (key == "ValdezoEventCharacter")
			{
				List<ValdezoEventCharacter> list = new List<ValdezoEventCharacter>();
				// Character entries are built one per dictionary in reply order. The point total
				// arrives separately as ValdezoEventCharacterCount and is not summed from this list.
				foreach (object value in pair.Value as object[])
				{
					list.Add(new ValdezoEventCharacter(value as Dictionary<object, object>));
				}
				SetProperty(key, list);
			}
			else if (key == "ValdezoEventCostume")
			{
				List<ValdezoEventCostume> list = new List<ValdezoEventCostume>();
				// Costume entries are built the same way. Their total comes from
				// ValdezoEventCostumeCount in the reply.
				foreach (object value in pair.Value as object[])
				{
					list.Add(new ValdezoEventCostume(value as Dictionary<object, object>));
				}
				SetProperty(key, list);
			}
			else if (key == "ValdezoEventStory")
			{
				List<ValdezoEventStory> list = new List<ValdezoEventStory>();
				foreach (object value in pair.Value as object[])
				{
					list.Add(new ValdezoEventStory(value as Dictionary<object, object>));
				}
				SetProperty(key, list);
			}
			else if (key == "ValdezoEventRewardAll")
			{
				List<ValdezoEventRewardAll> list = new List<ValdezoEventRewardAll>();
				foreach (object value in pair.Value as object[])
				{
					list.Add(new ValdezoEventRewardAll(value as Dictionary<object, object>));
				}
				SetProperty(key, list);
			}
			else if (key == "ValdezoEventRewardSort")
			{
				List<ValdezoEventRewardSort> list = new List<ValdezoEventRewardSort>();
				foreach (object value in pair.Value as object[])
				{
					list.Add(new ValdezoEventRewardSort(value as Dictionary<object, object>));
				}
				SetProperty(key, list);
			}
			else if (key == "ValdezoEventNeedLpList")
			{
				List<ValdezoEventNeedLpList> list = new List<ValdezoEventNeedLpList>();
				foreach (object value in pair.Value as object[])
				{
					list.Add(new ValdezoEventNeedLpList(value as Dictionary<object, object>));
				}
				SetProperty(key, list);
			}
			else
			{
				// Scalar values such as rank, the double-play multiple and the display status are
				// stored as decoded raw values.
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
	/// アルトイベントキャラクタ情報
	/// </summary>
	public List<ValdezoEventCharacter> ValdezoEventCharacter
	{
		set { this.valdezoEventCharacter = value; }
		get { return this.valdezoEventCharacter; }
	}

	/// <summary>
	/// アルトイベントキャラクタポイント合計値
	/// </summary>
	public int ValdezoEventCharacterCount
	{
		set { this.valdezoEventCharacterCount = value; }
		get { return this.valdezoEventCharacterCount; }
	}

	/// <summary>
	/// アルトイベント衣装情報
	/// </summary>
	public List<ValdezoEventCostume> ValdezoEventCostume
	{
		set { this.valdezoEventCostume = value; }
		get { return this.valdezoEventCostume; }
	}

	/// <summary>
	/// アルトイベント衣装ポイント合計値
	/// </summary>
	public int ValdezoEventCostumeCount
	{
		set { this.valdezoEventCostumeCount = value; }
		get { return this.valdezoEventCostumeCount; }
	}

	/// <summary>
	/// アルトイベント自人名譜順位
	/// </summary>
	public int ValdezoEventMyRank
	{
		set { this.valdezoEventMyRank = value; }
		get { return this.valdezoEventMyRank; }
	}

	/// <summary>
	/// アルトイベントストーリ情報
	/// </summary>
	public List<ValdezoEventStory> ValdezoEventStory
	{
		set { this.valdezoEventStory = value; }
		get { return this.valdezoEventStory; }
	}

	/// <summary>
	/// Full reward list, filled from the ValdezoEventRewardAll key.
	/// </summary>
	public List<ValdezoEventRewardAll> ValdezoEventRewardAll
	{
		set { this.valdezoEventRewardAll = value; }
		get { return this.valdezoEventRewardAll; }
	}

	/// <summary>
	/// Reward list filled from the ValdezoEventRewardSort key.
	/// </summary>
	public List<ValdezoEventRewardSort> ValdezoEventRewardSort
	{
		set { this.valdezoEventRewardSort = value; }
		get { return this.valdezoEventRewardSort; }
	}

	/// <summary>
	/// List filled from the ValdezoEventNeedLpList key.
	/// </summary>
	public List<ValdezoEventNeedLpList> ValdezoEventNeedLpList
	{
		set { this.valdezoEventNeedLpList = value; }
		get { return this.valdezoEventNeedLpList; }
	}

	/// <summary>
	/// ダブルプレイ倍数
	/// </summary>
	public int ValdezoEventDoublePlayMultiple
	{
		set { this.valdezoEventDoublePlayMultiple = value; }
		get { return this.valdezoEventDoublePlayMultiple; }
	}

	/// <summary>
	/// イベント告知クリックステータス
	/// </summary>
	public int ValdezoEventRewardDisplayStatus
	{
		set { this.valdezoEventRewardDisplayStatus = value; }
		get { return this.valdezoEventRewardDisplayStatus; }
	}
}
