/*
 * Holds the reply to buying the registration bonus, which carries only the stone update flag. Each
 * byte-array key becomes a string and goes, with its raw value, to the inherited SetProperty.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 登録ボーナス購入時のレスポンスを扱います.
/// </summary>
[System.Serializable]
public class ResponseShopBuystoneregist : BaseModel<ResponseShopBuystoneregist> 
{
	/// <summary>
	/// 課金石数上書フラグ（0:そのまま/1:上書）
	/// </summary>
	[SerializeField]
	private int isStoneUpdate;
	
	/// <summary>
	///
	/// ResponseShopBuystoneregistのコンストラクタ
	///
	/// </summary>
	public ResponseShopBuystoneregist( Dictionary<object, object> param = null)
	{
		// With no map the flag stays 0, meaning keep the stone count.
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
	
	public int IsStoneUpdate
	{
		get
		{
			return this.isStoneUpdate;
		}
		
		set
		{
			this.isStoneUpdate = value;
		}
	}
}
