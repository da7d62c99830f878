/*
 * Pairs an avatar level-up material id with a count and its master record. It is filled from a
 * decoded dictionary whose byte-array keys are converted to property names and passed, with their
 * values, to the base class's SetProperty.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

[Serializable]
public class PlayerAvatarLevelupMaterialInfo : BaseModel<PlayerAvatarLevelupMaterialInfo>
{
	/// <summary>
	/// A null argument returns at once, which leaves the id and count at zero and the master record
	/// null.
	/// </summary>
	public PlayerAvatarLevelupMaterialInfo(Dictionary<object, object> param = null)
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

	public int AvatarLevelupMaterialId
	{
		get
		{
			return this.avatarLevelupMaterialId;
		}
		set
		{
			this.avatarLevelupMaterialId = value;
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
	/// When unset, this returns a new MasterAvatarLevelupMaterial on every read and never stores
	/// it.
	/// </summary>
	public MasterAvatarLevelupMaterial AvatarLevelupMaterialInfo
	{
		get
		{
			if (this.avatarLevelupMaterialInfo == null)
			{
				return new MasterAvatarLevelupMaterial();
			}
			return this.avatarLevelupMaterialInfo;
		}
		set
		{
			this.avatarLevelupMaterialInfo = value;
		}
	}

	[UnityEngine.SerializeField]
	private int avatarLevelupMaterialId;

	[UnityEngine.SerializeField]
	private int count;

	[UnityEngine.SerializeField]
	private MasterAvatarLevelupMaterial avatarLevelupMaterialInfo;
}
