/*
 * Turns a decoded server reply for locking or unlocking a costume into the changed costume ID and
 * its flag. Each byte-array key is decoded and passed with its raw value to SetProperty; a null
 * reply leaves the ID null and the flag zero.
 */
using Valdezo.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サーバーレスポンスモデル：衣装ロック／アンロック情報
/// </summary>
[Serializable]
public class ResponseCostumeProtect : BaseModel<ResponseCostumeProtect>
{
	/// <summary>
	/// ロック／アンロック状態を更新した衣装ID
	/// </summary>
	[SerializeField]
	private string playerCostumeId;
	/// <summary>
	/// ロック／アンロックON/OFF
	/// </summary>
	[SerializeField]
	private int protectFlg;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="param">レスポンス内容</param>
	public ResponseCostumeProtect(Dictionary<object, object> param = null)
	{
		if (param == null) return;

		foreach (KeyValuePair<object, object> pair in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
			// No conversion happens here, so each value reaches SetProperty exactly as decoded.
			SetProperty(key, pair.Value);
		}
	}

	/// <summary>
	/// ロック／アンロック状態を更新した衣装ID
	/// </summary>
	public string PlayerCostumeId
	{
		set { this.playerCostumeId = value; }
		get { return this.playerCostumeId; }
	}

	/// <summary>
	/// ロック／アンロックON/OFF
	/// </summary>
	public int ProtectFlg
	{
		set { this.protectFlg = value; }
		get { return this.protectFlg; }
	}
}
