/*
 * Turns a decoded server reply for the costume list into a costume count and a list of
 * CostumeInfo. The constructor decodes each byte-array key and hands the key and a value to
 * SetProperty, converting arrays first.
 */
using Valdezo.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サーバーレスポンスモデル：衣装一覧情報
/// </summary>
[Serializable]
public class ResponseCostumeList : BaseModel<ResponseCostumeList>
{
	/// <summary>
	/// 衣装数
	/// </summary>
	[SerializeField]
	private int costumeCount;
	/// <summary>
	/// 衣装一覧
	/// </summary>
	[SerializeField]
	private List<CostumeInfo> costumeList;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="param">レスポンス内容</param>
	public ResponseCostumeList(Dictionary<object, object> param = null)
	{
		if (param == null) return;

		foreach (KeyValuePair<object, object> pair in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
			// The branch is chosen by the value's type, not its key: any entry whose value is an
			// object[] becomes a CostumeInfo list, while the count goes through raw.
			if (pair.Value.GetType() == typeof(object[]))
			{
				List<CostumeInfo> list = new List<CostumeInfo>();
				foreach (object value in pair.Value as object[])
				{
					list.Add(new CostumeInfo(value as Dictionary<object, object>));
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
	/// 衣装数
	/// </summary>
	public int CostumeCount
	{
		set { this.costumeCount = value; }
		get { return this.costumeCount; }
	}

	/// <summary>
	/// 衣装一覧
	/// </summary>
	public List<CostumeInfo> CostumeList
	{
		set { this.costumeList = value; }
		get { return this.costumeList; }
	}
}
