/*
 * Turns a decoded server reply for a costume limit break into a model holding a gal balance,
 * limit-break details, the costume, and the materials used. The constructor walks the reply's
 * entries once and decodes each byte-array key to a string. It builds nested objects for three
 * known keys and hands each key with its result to SetProperty from BaseModel. Any other key, such
 * as one for the balance, goes through with its raw value.
 */
using Valdezo.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サーバーレスポンスモデル：衣装リミットブレイク情報
/// </summary>
[Serializable]
public class ResponseCostumeLimitbreak : BaseModel<ResponseCostumeLimitbreak>
{
	/// <summary>
	/// ガル残高
	/// </summary>
	[SerializeField]
	private int galCount;
	/// <summary>
	/// リミットブレイク情報
	/// </summary>
	[SerializeField]
	private LimitbreakInfo limitbreakInfo;
	/// <summary>
	/// 衣装情報
	/// </summary>
	[SerializeField]
	private CostumeInfo playerCostumeInfo;
	/// <summary>
	/// 衣装リミットブレイク使用素材情報
	/// </summary>
	[SerializeField]
	private List<CostumeLimitMaterialInfo> costumeLimitMaterialList;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="param">レスポンス内容</param>
	public ResponseCostumeLimitbreak(Dictionary<object, object> param = null)
	{
		// A null reply leaves every field at its default: zero for the balance and null for the
		// objects and the list.
		if (param == null) return;

		foreach (KeyValuePair<object, object> pair in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
			// Only these exact, case-sensitive key strings get nested objects; any other key,
			// including an unknown one, falls to the raw branch at the end.
			if (key == "CostumeLimitMaterialList")
			{
				List<CostumeLimitMaterialInfo> list = new List<CostumeLimitMaterialInfo>();
				// Each array element must be a nested dictionary; one CostumeLimitMaterialInfo is
				// built per element, in reply order.
				foreach (object value in pair.Value as object[])
				{
					list.Add(new CostumeLimitMaterialInfo(value as Dictionary<object, object>));
				}
				SetProperty(key, list);
			}
			else if (key == "LimitbreakInfo")
			{
				LimitbreakInfo limitbreakInfo = new LimitbreakInfo(pair.Value as Dictionary<object, object>);
				SetProperty(key, limitbreakInfo);
			}
			else if (key == "PlayerCostumeInfo")
			{
				CostumeInfo costumeInfo = new CostumeInfo(pair.Value as Dictionary<object, object>);
				SetProperty(key, costumeInfo);
			}
			else
			{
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
	/// リミットブレイク情報
	/// </summary>
	public LimitbreakInfo LimitbreakInfo
	{
		set { this.limitbreakInfo = value; }
		get { return this.limitbreakInfo; }
	}

	/// <summary>
	/// 衣装情報
	/// </summary>
	public CostumeInfo PlayerCostumeInfo
	{
		set { this.playerCostumeInfo = value; }
		get { return this.playerCostumeInfo; }
	}

	/// <summary>
	/// 衣装リミットブレイク使用素材情報
	/// </summary>
	public List<CostumeLimitMaterialInfo> CostumeLimitMaterialList
	{
		set { this.costumeLimitMaterialList = value; }
		get { return this.costumeLimitMaterialList; }
	}
}
