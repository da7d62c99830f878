/*
 * Gathers the data for one avatar: its instance data, a favorite flag, its master and level
 * records, its level-up history, a costume and blow skill for each of the head, body and foot
 * slots, its lines and the linked character. Every reference getter returns a new empty object or
 * list when its field is null, so callers never get null. That fallback is not stored, so each
 * read of an unset property gives a different instance and any change made to it is lost. Only the
 * setters fill the Unity-serialized fields.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerAvatarInfo
{
	/// <summary>
	/// When unset, this returns an AvatarInfo built with a null argument, and that instance is
	/// discarded after the read.
	/// </summary>
	public AvatarInfo AvatarInfo
	{
		get
		{
			if (this.avatarInfo == null)
			{
				return new AvatarInfo(null);
			}
			return this.avatarInfo;
		}
		set
		{
			this.avatarInfo = value;
		}
	}

	public bool IsFavorite
	{
		get
		{
			return this.isFavorite;
		}
		set
		{
			this.isFavorite = value;
		}
	}

	public MasterAvatar MasterAvatar
	{
		get
		{
			if (this.masterAvatar == null)
			{
				return new MasterAvatar();
			}
			return this.masterAvatar;
		}
		set
		{
			this.masterAvatar = value;
		}
	}

	public MasterAvatarLevel MasterAvatarLevel
	{
		get
		{
			if (this.masterAvatarLevel == null)
			{
				return new MasterAvatarLevel();
			}
			return this.masterAvatarLevel;
		}
		set
		{
			this.masterAvatarLevel = value;
		}
	}

	/// <summary>
	/// The fallback is a fresh empty list that is never assigned to the field, so adding to it does
	/// nothing lasting. To keep entries, assign a list through the setter.
	/// </summary>
	public List<PlayerMasterAvatarLevelup> MasterAvatarLevelupList
	{
		get
		{
			if (this.masterAvatarLevelupList == null)
			{
				return new List<PlayerMasterAvatarLevelup>();
			}
			return this.masterAvatarLevelupList;
		}
		set
		{
			this.masterAvatarLevelupList = value;
		}
	}

	/// <summary>
	/// The head, body and foot slots each pair a CostumeInfo with a MasterBlowSkill. The two are
	/// set separately, so nothing here keeps a slot's costume and skill matched.
	/// </summary>
	public CostumeInfo HeadCostumeInfo
	{
		get
		{
			if (this.headCostumeInfo == null)
			{
				return new CostumeInfo(null);
			}
			return this.headCostumeInfo;
		}
		set
		{
			this.headCostumeInfo = value;
		}
	}

	public MasterBlowSkill HeadSkillInfo
	{
		get
		{
			if (this.headSkillInfo == null)
			{
				return new MasterBlowSkill();
			}
			return this.headSkillInfo;
		}
		set
		{
			this.headSkillInfo = value;
		}
	}

	public CostumeInfo BodyCostumeInfo
	{
		get
		{
			if (this.bodyCostumeInfo == null)
			{
				return new CostumeInfo(null);
			}
			return this.bodyCostumeInfo;
		}
		set
		{
			this.bodyCostumeInfo = value;
		}
	}

	public MasterBlowSkill BodySkillInfo
	{
		get
		{
			if (this.bodySkillInfo == null)
			{
				return new MasterBlowSkill();
			}
			return this.bodySkillInfo;
		}
		set
		{
			this.bodySkillInfo = value;
		}
	}

	public CostumeInfo FootCostumeInfo
	{
		get
		{
			if (this.footCostumeInfo == null)
			{
				return new CostumeInfo(null);
			}
			return this.footCostumeInfo;
		}
		set
		{
			this.footCostumeInfo = value;
		}
	}

	public MasterBlowSkill FootSkillInfo
	{
		get
		{
			if (this.footSkillInfo == null)
			{
				return new MasterBlowSkill();
			}
			return this.footSkillInfo;
		}
		set
		{
			this.footSkillInfo = value;
		}
	}

	public List<MasterLinesAvatar> MasterLinesAvatar
	{
		get
		{
			if (this.masterLinesAvatar == null)
			{
				return new List<MasterLinesAvatar>();
			}
			return this.masterLinesAvatar;
		}
		set
		{
			this.masterLinesAvatar = value;
		}
	}

	/// <summary>
	/// When unset, this yields a new PlayerCharacterInfo whose own getters also return empty
	/// defaults. Chained reads such as PlayerCharacterInfo.MasterCharacter therefore do not throw.
	/// </summary>
	public PlayerCharacterInfo PlayerCharacterInfo
	{
		get
		{
			if (this.playerCharacterInfo == null)
			{
				return new PlayerCharacterInfo();
			}
			return this.playerCharacterInfo;
		}
		set
		{
			this.playerCharacterInfo = value;
		}
	}

	[UnityEngine.SerializeField]
	private AvatarInfo avatarInfo;

	[UnityEngine.SerializeField]
	private bool isFavorite;

	[UnityEngine.SerializeField]
	private MasterAvatar masterAvatar;

	[UnityEngine.SerializeField]
	private MasterAvatarLevel masterAvatarLevel;

	[UnityEngine.SerializeField]
	private List<PlayerMasterAvatarLevelup> masterAvatarLevelupList;

	[UnityEngine.SerializeField]
	private CostumeInfo headCostumeInfo;

	[UnityEngine.SerializeField]
	private MasterBlowSkill headSkillInfo;

	[UnityEngine.SerializeField]
	private CostumeInfo bodyCostumeInfo;

	[UnityEngine.SerializeField]
	private MasterBlowSkill bodySkillInfo;

	[UnityEngine.SerializeField]
	private CostumeInfo footCostumeInfo;

	[UnityEngine.SerializeField]
	private MasterBlowSkill footSkillInfo;

	[UnityEngine.SerializeField]
	private List<MasterLinesAvatar> masterLinesAvatar;

	[UnityEngine.SerializeField]
	private PlayerCharacterInfo playerCharacterInfo;
}
