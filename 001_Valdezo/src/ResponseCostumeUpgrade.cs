/*
 * Turns a decoded server reply for upgrading a costume into a gal balance, upgrade details, the
 * upgraded costume, and the IDs of removed costumes. The constructor decodes each byte-array key
 * and turns arrays into string lists. It turns two known dictionaries into UpgradeInfo and
 * CostumeInfo, then passes each result to SetProperty.
 */
using Valdezo.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サーバーレスポンスモデル：衣装強化情報
/// </summary>
[Serializable]
public class ResponseCostumeUpgrade : BaseModel<ResponseCostumeUpgrade>
{
	/// <summary>
	/// ガル残高
	/// </summary>
	[SerializeField]
	private int galCount;
	/// <summary>
	/// 強化情報
	/// </summary>
	[SerializeField]
	private UpgradeInfo upgradeInfo;
	/// <summary>
	/// 衣装情報
	/// </summary>
	[SerializeField]
	private CostumeInfo playerCostumeId;
	/// <summary>
	/// 削除された衣装ID
	/// </summary>
	[SerializeField]
	private List<string> deletedPlayerCostumeList;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="param">レスポンス内容</param>
	public ResponseCostumeUpgrade(Dictionary<object, object> param = null)
	{
		if (param == null) return;

		foreach (KeyValuePair<object, object> pair in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
			// Arrays are matched by type before any key test, so every array-valued entry becomes
			// a list of decoded strings.
			if (pair.Value.GetType() == typeof(object[]))
			{
				List<string> list = new List<string>();
				foreach (object value in pair.Value as object[])
				{
					list.Add(ConvertUtility.ConvertByteToStringEncode(value as byte[]));
				}
				SetProperty(key, list);
			}
			else if (key == "UpgradeInfo")
			{
				UpgradeInfo upgradeInfo = new UpgradeInfo(pair.Value as Dictionary<object, object>);
				SetProperty(key, upgradeInfo);
			}
			else if (key == "PlayerCostumeInfo")
			{
				CostumeInfo costumeInfo = new CostumeInfo(pair.Value as Dictionary<object, object>);
				SetProperty(key, costumeInfo);
			}
			else
			{
				// The gal balance and any other key pass through with their raw value.
				SetProperty(key, pair.Value);
			}
		}
	}

	/// <summary>
	/// ガル残高
	/// </summary>
	public int GalCount
	{
		set { this.galCount = value; }
		get { return this.galCount; }
	}

	/// <summary>
	/// 強化情報
	/// </summary>
	public UpgradeInfo UpgradeInfo
	{
		set { this.upgradeInfo = value; }
		get { return this.upgradeInfo; }
	}

	/// <summary>
	/// 衣装情報
	/// </summary>
	public CostumeInfo PlayerCostumeInfo
	{
		set { this.playerCostumeId = value; }
		get { return this.playerCostumeId; }
	}

	/// <summary>
	/// 削除された衣装ID
	/// </summary>
	public List<string> DeletedPlayerCostumeList
	{
		set { this.deletedPlayerCostumeList = value; }
		get { return this.deletedPlayerCostumeList; }
	}
}
