/*
 * Holds the reply to buying more card LIMIT. Each byte-array key becomes a string. The
 * "PlayerInfo" value is a nested map and is rebuilt as a PlayerInfo; every other value, including
 * the stone update flag, goes unchanged to the inherited SetProperty.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// カードLIMIT追加購入時のレスポンスを扱います.
/// </summary>
[System.Serializable]
public class ResponseShopBuycardlimit : BaseModel<ResponseShopBuycardlimit> 
{
	/// <summary>
	/// プレイヤー情報
	/// </summary>
	[SerializeField]
	private PlayerInfo playerInfo;

	/// <summary>
	/// 課金石数上書フラグ（0:そのまま/1:上書）
	/// </summary>
	[SerializeField]
	private int isStoneUpdate;

	
	/// <summary>
	///
	/// ResponseShopBuycardlimitのコンストラクタ
	///
	/// </summary>
	public ResponseShopBuycardlimit( Dictionary<object, object> param = null)
	{
		// A null map leaves PlayerInfo null and IsStoneUpdate at 0, which the field comment reads
		// as keep the current stone count.
		if (param == null)
		{
			return;
		}

		foreach (var p in param)
		{
			var key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(p.Key as byte[]);
			var val = p.Value;

			if (key == "PlayerInfo")
			{
				var playerInfo = new PlayerInfo(val as Dictionary<object, object>);
				SetProperty(key, playerInfo);				
			}
			else
			{
				SetProperty(key, val);
			}
		}


	}		
	
	public PlayerInfo PlayerInfo
	{
		get
		{
			return this.playerInfo;
		}
		
		set
		{
			this.playerInfo = value;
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
