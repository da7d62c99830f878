/*
 * Holds the purchasing user info reply: user ID, stone count, purchase enable flag, the notice
 * start and end times, and a server URL. Each decoded key is converted from bytes to a string and
 * forwarded, with its raw value, to the inherited SetProperty. Nothing is parsed here, so the
 * notice dates and the URL stay the strings the reply carried.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 購入ユーザ情報受取り時のレスポンスを扱います.
/// </summary>
[System.Serializable]
public class ResponsePurchaseGetinfo : BaseModel<ResponsePurchaseGetinfo>
{
	/// <summary>
	/// 購入ユーザの識別ID. CSから配布されているID
	/// </summary>
	[SerializeField]
	private string requestUserId;

	/// <summary>
	/// 石の所持数
	/// </summary>
	[SerializeField]
	private int stoneCount;

	/// <summary>
	/// 購入可否フラグ
	/// （0：設定なし　1：購入不可　2：購入可能）
	/// </summary>
	[SerializeField]
	private int requestEnable;

	/// <summary>
	/// 購入規制あり時の告知開始日時
	/// </summary>
	[SerializeField]
	private string noticeStartDate;

	/// <summary>
	/// 購入規制あり時の告知終了日時
	/// </summary>
	[SerializeField]
	private string noticeEndDate;

	/// <summary>
	/// サーバURL
	/// </summary>
	[SerializeField]
	private string requestUrl;

	
	
	public ResponsePurchaseGetinfo( Dictionary<object, object> param = null)
	{
		// With a null map requestEnable stays 0, which the field comment lists as not set, and
		// every string stays null.
		if (param == null)
		{
			return;
		}

		foreach (var p in param)
		{
			var key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(p.Key as byte[]);
			var val = p.Value;

			SetProperty(key, val);
		}
	}		
	
	public string RequestUserId
	{
		get
		{
			return this.requestUserId;
		}
		
		set
		{
			this.requestUserId = value;
		}
	}

	public int StoneCount
	{
		get
		{
			return this.stoneCount;
		}
		
		set
		{
			this.stoneCount = value;
		}
	}
	
	/// <summary>
	/// Per the field comment, 1 means purchase is disabled and 2 means enabled, so a nonzero value
	/// must not be read as enabled.
	/// </summary>
	public int RequestEnable
	{
		get
		{
			return this.requestEnable;
		}
		
		set
		{
			this.requestEnable = value;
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

	public string NoticeEndDate
	{
		get
		{
			return this.noticeEndDate;
		}
		
		set
		{
			this.noticeEndDate = value;
		}
	}

	public string RequestUrl
	{
		get
		{
			return this.requestUrl;
		}
		
		set
		{
			this.requestUrl = value;
		}
	}
}
