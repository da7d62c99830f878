/*
 * Pairs a costume limit material id with a count and its master record. It is filled from a
 * decoded dictionary whose byte-array keys are converted to property names and passed, with their
 * values, to the base class's SetProperty.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

[Serializable]
public class PlayerCostumeLimitMaterialInfo : BaseModel<PlayerCostumeLimitMaterialInfo>
{
	/// <summary>
	/// A null argument returns at once, which leaves the id and count at zero and the master record
	/// null.
	/// </summary>
	public PlayerCostumeLimitMaterialInfo(Dictionary<object, object> param = null)
	{
		if (param == null)
		{
			return;
		}
		foreach (KeyValuePair<object, object> keyValuePair in param)
		{
			string propertyName = ConvertUtility.ConvertByteToStringEncode(keyValuePair.Key as byte[]);
			base.SetProperty(propertyName, keyValuePair.Value);
		}
	}

	public int CostumeLimitMaterialId
	{
		get
		{
			return this.costumeLimitMaterialId;
		}
		set
		{
			this.costumeLimitMaterialId = value;
		}
	}

	public int Count
	{
		get
		{
			return this.count;
		}
		set
		{
			this.count = value;
		}
	}

	/// <summary>
	/// When the master record is unset, each read yields a new MasterCostumeLimitMaterial that is
	/// never stored.
	/// </summary>
	public MasterCostumeLimitMaterial MasterCostumeLimitMaterial
	{
		get
		{
			if (this.masterCostumeLimitMaterial == null)
			{
				return new MasterCostumeLimitMaterial();
			}
			return this.masterCostumeLimitMaterial;
		}
		set
		{
			this.masterCostumeLimitMaterial = value;
		}
	}

	[UnityEngine.SerializeField]
	private int costumeLimitMaterialId;

	[UnityEngine.SerializeField]
	private int count;

	[UnityEngine.SerializeField]
	private MasterCostumeLimitMaterial masterCostumeLimitMaterial;
}
