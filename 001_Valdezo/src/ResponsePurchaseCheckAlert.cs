/*
 * Carries the result of a purchase alert check: the regulation value, the month ID, the alert
 * display state and the purchasable amount. The constructor converts each byte-array key of the
 * decoded map to a string and passes it, with its value unconverted, to the inherited SetProperty.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 購入アラートチェック時のレスポンスを扱います.
/// </summary>
public class ResponsePurchaseCheckAlert : BaseModel<ResponsePurchaseCheckAlert> 
{
	/// <summary>
	///　購入規制 
	/// </summary>
	[SerializeField]
	private int purchaseRegulation;
	
	/// <summary>
	///　月ID 
	/// </summary>
	[SerializeField]
	private int purchaseMonthId;
	
	/// <summary>
	/// アラート確認状態ID 
	/// </summary>
	[SerializeField]
	private int alertDisp;
	
	/// <summary>
	/// 購入可能額
	/// </summary>
	[SerializeField]
	private string purchaseThreshold;
	
	/// <summary>
	///
	/// ResponsePurchaseCheckAlertのコンストラクタ
	///
	/// </summary>
	public ResponsePurchaseCheckAlert( Dictionary<object, object> param = null)
	{
		// Without a map every int stays 0 and PurchaseThreshold stays null, so a caller cannot
		// tell this case from a real reply of 0.
		if (param == null)
		{
			return;
		}

		foreach (var p in param)
		{
			// A key that is not a byte array reaches the converter as null, because the as cast
			// gives null.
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
	
	public int PurchaseMonthId
	{
		get
		{
			return this.purchaseMonthId;
		}
		
		set
		{
			this.purchaseMonthId = value;
		}
	}
	
	public int AlertDisp
	{
		get
		{
			return this.alertDisp;
		}
		
		set
		{
			this.alertDisp = value;
		}
	}
	
	/// <summary>
	/// The purchasable amount is kept as a string, so callers must parse it before comparing it
	/// with numbers.
	/// </summary>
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
	
}
