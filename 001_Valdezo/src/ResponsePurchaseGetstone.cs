/*
 * Holds the charged stone reply. Each byte-array key is converted to a string. The value under
 * "StoneInfo" is a nested map and is wrapped in a StoneInfo object; every other value goes to the
 * inherited SetProperty unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 課金石データ受取り時のレスポンスを扱います.
/// </summary>
[System.Serializable]
public class ResponsePurchaseGetstone : BaseModel<ResponsePurchaseGetstone>
{
	/// <summary>
	/// 課金石情報
	/// </summary>
	[SerializeField]
	private StoneInfo stoneInfo;
	/// <summary>
	/// 購入規制あり時の告知開始日時
	/// </summary>
	[SerializeField]
	private string noticeStartDate;
	
	
	public ResponsePurchaseGetstone( Dictionary<object, object> param = null)
	{
		if (param == null)
		{
			return;
		}

		foreach (var p in param)
		{
			var key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(p.Key as byte[]);
			var val = p.Value;

			// The comparison is exact and case-sensitive, and the key is spelled the same as the
			// StoneInfo property.
			if (key == "StoneInfo")
			{
				var stoneInfo = new StoneInfo(val as Dictionary<object, object>);
				SetProperty(key, stoneInfo);
			}

			else
			{
				SetProperty(key, val);
			}

		}
	}		
	
	public StoneInfo StoneInfo
	{
		get
		{
			return this.stoneInfo;
		}
		
		set
		{
			this.stoneInfo = value;
		}
	}
	
	public string NoticeStartDate
	{
		get
		{
			return this.noticeStartDate;
		}
		
		set
		{
			this.noticeStartDate = value;
		}
	}
}
