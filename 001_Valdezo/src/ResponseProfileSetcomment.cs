/*
 * Holds the comment registration reply. The constructor turns each byte-array key into a string
 * and passes it, with the unconverted value, to the inherited SetProperty.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// プロフィールコメント登録時のレスポンスを扱います.
/// </summary>
[System.Serializable]
public class ResponseProfileSetcomment : BaseModel<ResponseProfileSetcomment>
{
	/// <summary>
	/// ユーザのコメント. (最大50文字)
	/// </summary>
	[SerializeField]
	private string comment;
	
	
	public ResponseProfileSetcomment( Dictionary<object, object> param = null)
	{
		// A null map returns at once and leaves Comment null.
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
	
	public string Comment
	{
		get
		{
			return this.comment;
		}
		
		set
		{
			this.comment = value;
		}
	}
}
