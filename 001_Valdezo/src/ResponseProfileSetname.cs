/*
 * Holds the name registration reply: last name, first name and nickname. The constructor walks the
 * decoded map, converts each byte-array key to a string and forwards key and raw value to the
 * inherited SetProperty. No value is checked here, so the 20-character limits noted on the fields
 * are not applied by this class.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// プロフィール名前登録時のレスポンスを扱います.
/// </summary>
[System.Serializable]
public class ResponseProfileSetname : BaseModel<ResponseProfileSetname>
{
	/// <summary>
	/// ユーザの姓. (最大20文字)
	/// </summary>
	[SerializeField]
	private string lastName;
	
	/// <summary>
	/// ユーザの名. (最大20文字)
	/// </summary>
	[SerializeField]
	private string firstName;
	
	/// <summary>
	/// ユーザのニックネーム. (最大20文字)
	/// </summary>
	[SerializeField]
	private string nickName;
	
	
	public ResponseProfileSetname( Dictionary<object, object> param = null)
	{
		// With no map all three names stay null.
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
	
	public string LastName
	{
		get
		{
			return this.lastName;
		}
		
		set
		{
			this.lastName = value;
		}
	}
	
	public string FirstName
	{
		get
		{
			return this.firstName;
		}
		
		set
		{
			this.firstName = value;
		}
	}

	public string NickName
	{
		get
		{
			return this.nickName;
		}
		
		set
		{
			this.nickName = value;
		}
	}
}
