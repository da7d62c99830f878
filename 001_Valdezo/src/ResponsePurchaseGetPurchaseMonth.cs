/*
 * Holds the purchase month reply: the regulation state, plus the birthday, amount purchased,
 * purchasable amount and notice start date when the reply has them. The constructor turns each
 * byte-array key into a string and passes it, with the unconverted value, to the inherited
 * SetProperty. Only keys present in the map are passed on, so a string field whose key is missing
 * keeps its default of null.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 購入月を取得時のレスポンスを扱います.
/// </summary>
public class ResponsePurchaseGetPurchaseMonth : BaseModel<ResponsePurchaseGetPurchaseMonth> 
{

	/// <summary>
	/// 購入規制
	/// </summary>
	[SerializeField]
	private int purchaseRegulation;

	/// <summary>
	/// 存在する場合は、誕生日
	/// </summary>
	[SerializeField]
	private string birthday;

	/// <summary>
	/// 存在する場合は、購入済額
	/// </summary>
	[SerializeField]
	private string purchaseTotal;

	/// <summary>
	/// 存在する場合は、購入可能額
	/// </summary>
	[SerializeField]
	private string purchaseThreshold;

	/// <summary>
	/// 購入規制あり時の告知開始日時
	/// </summary>
	[SerializeField]
	private string noticeStartDate;

	public ResponsePurchaseGetPurchaseMonth( Dictionary<object, object> param = null)
	{
		// A null map returns at once, leaving PurchaseRegulation at 0 and every string null.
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
	
	public int PurchaseRegulation
	{
		get
		{
			return this.purchaseRegulation;
		}
		
		set
		{
			this.purchaseRegulation = value;
		}
	}

	public string Birthday
	{
		get
		{
			return this.birthday;
		}
		
		set
		{
			this.birthday = value;
		}
	}

	/// <summary>
	/// Both amounts are strings, so callers must parse them before any arithmetic.
	/// </summary>
	public string PurchaseTotal
	{
		get
		{
			return this.purchaseTotal;
		}
		
		set
		{
			this.purchaseTotal = value;
		}
	}

	public string PurchaseThreshold
	{
		get
		{
			return this.purchaseThreshold;
		}
		
		set
		{
			this.purchaseThreshold = value;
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
