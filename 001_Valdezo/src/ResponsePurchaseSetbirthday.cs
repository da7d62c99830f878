/*
 * Holds the purchase birthday registration reply, where the birthday is one string rather than the
 * separate month and day ints of ResponseProfileSetbirthday. Each byte-array key becomes a string
 * and goes, with its raw value, to the inherited SetProperty.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 誕生日登録時のレスポンスを扱います.
/// </summary>
[System.Serializable]
public class ResponsePurchaseSetbirthday : BaseModel<ResponsePurchaseSetbirthday> 
{

	/// <summary>
	/// ユーザの誕生日
	/// </summary>
	[SerializeField]
	private string birthDay;

	public ResponsePurchaseSetbirthday( Dictionary<object, object> param = null)
	{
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
	
	public string BirthDay
	{
		get
		{
			return this.birthDay;
		}
		
		set
		{
			this.birthDay = value;
		}
	}
}
