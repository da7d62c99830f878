/*
 * Describes one costume through several parts: its instance data, master costume, level and
 * costume skill, a blow skill, its limit level-up entries and limit materials, and flags for deck
 * use, avatar use and newness. When a reference field is null, its getter returns a new default
 * object or list without storing it. Reads never give null, but changes to such a default are
 * lost. Every value lives in a Unity-serialized field that only its setter fills.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerCostumeInfo
{
	public CostumeInfo CostumeInfo
	{
		get
		{
			if (this.costumeInfo == null)
			{
				return new CostumeInfo(null);
			}
			return this.costumeInfo;
		}
		set
		{
			this.costumeInfo = value;
		}
	}

	public MasterCostume MasterCostume
	{
		get
		{
			if (this.masterCostume == null)
			{
				return new MasterCostume();
			}
			return this.masterCostume;
		}
		set
		{
			this.masterCostume = value;
		}
	}

	public MasterCostumeLevel MasterCostumeLevel
	{
		get
		{
			if (this.masterCostumeLevel == null)
			{
				return new MasterCostumeLevel();
			}
			return this.masterCostumeLevel;
		}
		set
		{
			this.masterCostumeLevel = value;
		}
	}

	public MasterCostumeSkill MasterCostumeSkill
	{
		get
		{
			if (this.masterCostumeSkill == null)
			{
				return new MasterCostumeSkill();
			}
			return this.masterCostumeSkill;
		}
		set
		{
			this.masterCostumeSkill = value;
		}
	}

	public MasterBlowSkill MasterBlowSkill
	{
		get
		{
			if (this.masterBlowSkill == null)
			{
				return new MasterBlowSkill();
			}
			return this.masterBlowSkill;
		}
		set
		{
			this.masterBlowSkill = value;
		}
	}

	/// <summary>
	/// The empty fallback list is not stored, so any entries added to it are lost.
	/// </summary>
	public List<MasterCostumeLimitLevelup> MasterCostumeLimitLevelupList
	{
		get
		{
			if (this.masterCostumeLimitLevelupList == null)
			{
				return new List<MasterCostumeLimitLevelup>();
			}
			return this.masterCostumeLimitLevelupList;
		}
		set
		{
			this.masterCostumeLimitLevelupList = value;
		}
	}

	/// <summary>
	/// Holds a single MasterCostumeLimitMaterial alongside the list of them below. The two are set
	/// independently, so nothing ties this value to any element of the list.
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

	public List<MasterCostumeLimitMaterial> MasterCostumeLimitMaterialList
	{
		get
		{
			if (this.masterCostumeLimitMaterialList == null)
			{
				return new List<MasterCostumeLimitMaterial>();
			}
			return this.masterCostumeLimitMaterialList;
		}
		set
		{
			this.masterCostumeLimitMaterialList = value;
		}
	}

	/// <summary>
	/// UseDeck and UseAvatar are separate flags, so a costume can be marked for a deck, for an
	/// avatar, for both or for neither. Like IsNew, they start false.
	/// </summary>
	public bool UseDeck
	{
		get
		{
			return this.useDeck;
		}
		set
		{
			this.useDeck = value;
		}
	}

	public bool UseAvatar
	{
		get
		{
			return this.useAvatar;
		}
		set
		{
			this.useAvatar = value;
		}
	}

	public bool IsNew
	{
		get
		{
			return this.isNew;
		}
		set
		{
			this.isNew = value;
		}
	}

	[UnityEngine.SerializeField]
	private CostumeInfo costumeInfo;

	[UnityEngine.SerializeField]
	private MasterCostume masterCostume;

	[UnityEngine.SerializeField]
	private MasterCostumeLevel masterCostumeLevel;

	[UnityEngine.SerializeField]
	private MasterCostumeSkill masterCostumeSkill;

	[UnityEngine.SerializeField]
	private MasterBlowSkill masterBlowSkill;

	[UnityEngine.SerializeField]
	private List<MasterCostumeLimitLevelup> masterCostumeLimitLevelupList;

	[UnityEngine.SerializeField]
	private MasterCostumeLimitMaterial masterCostumeLimitMaterial;

	[UnityEngine.SerializeField]
	private List<MasterCostumeLimitMaterial> masterCostumeLimitMaterialList;

	[UnityEngine.SerializeField]
	private bool useDeck;

	[UnityEngine.SerializeField]
	private bool useAvatar;

	[UnityEngine.SerializeField]
	private bool isNew;
}
