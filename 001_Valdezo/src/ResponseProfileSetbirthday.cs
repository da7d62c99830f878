/*
 * Reads the birthday registration reply from a decoded map. Each byte-array key is converted to a
 * string and passed, with its raw value, to the inherited SetProperty. Month and day are kept as
 * two separate ints.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// プロフィール誕生日登録時のレスポンスを扱います.
/// </summary>
[System.Serializable]
public class ResponseProfileSetbirthday : BaseModel<ResponseProfileSetbirthday>
{
	/// <summary>
	/// 誕生日（月）. 
	/// </summary>
	[SerializeField]
	private int birthMonth;
	
	/// <summary>
	/// 誕生日（日）. 
	/// </summary>
	[SerializeField]
	private int birthDay;
	
	
	public ResponseProfileSetbirthday( Dictionary<object, object> param = null)
	{
		// With no map both BirthMonth and BirthDay stay at their default of 0.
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
	
	public int BirthMonth
	{
		get
		{
			return this.birthMonth;
		}
		
		set
		{
			this.birthMonth = value;
		}
	}

	public int BirthDay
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
