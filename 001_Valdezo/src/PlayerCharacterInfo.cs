/*
 * Gathers the master records attached to one character, plus the list of its lines. Every getter
 * returns its field when set, and otherwise a newly built empty object or list that is not stored.
 * Reads never yield null, but an unset property gives a different instance on every read, and
 * edits to it vanish. Values are kept only when assigned through a setter, and the fields are
 * Unity-serialized.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerCharacterInfo
{
	/// <summary>
	/// Returns new MasterCharacter() each time the field is null, so two reads of an unset property
	/// are never the same reference.
	/// </summary>
	public MasterCharacter MasterCharacter
	{
		get
		{
			if (this.masterCharacter == null)
			{
				return new MasterCharacter();
			}
			return this.masterCharacter;
		}
		set
		{
			this.masterCharacter = value;
		}
	}

	public MasterCharacterCv MasterCharacterCv
	{
		get
		{
			if (this.masterCharacterCv == null)
			{
				return new MasterCharacterCv();
			}
			return this.masterCharacterCv;
		}
		set
		{
			this.masterCharacterCv = value;
		}
	}

	public MasterCharacterGrade MasterCharacterGrade
	{
		get
		{
			if (this.masterCharacterGrade == null)
			{
				return new MasterCharacterGrade();
			}
			return this.masterCharacterGrade;
		}
		set
		{
			this.masterCharacterGrade = value;
		}
	}

	public MasterCharacterClass MasterCharacterClass
	{
		get
		{
			if (this.masterCharacterClass == null)
			{
				return new MasterCharacterClass();
			}
			return this.masterCharacterClass;
		}
		set
		{
			this.masterCharacterClass = value;
		}
	}

	public MasterCharacterConstellation MasterCharacterConstellation
	{
		get
		{
			if (this.masterCharacterConstellation == null)
			{
				return new MasterCharacterConstellation();
			}
			return this.masterCharacterConstellation;
		}
		set
		{
			this.masterCharacterConstellation = value;
		}
	}

	public MasterCharacterBlood MasterCharacterBlood
	{
		get
		{
			if (this.masterCharacterBlood == null)
			{
				return new MasterCharacterBlood();
			}
			return this.masterCharacterBlood;
		}
		set
		{
			this.masterCharacterBlood = value;
		}
	}

	public MasterCharacterClub MasterCharacterClub
	{
		get
		{
			if (this.masterCharacterClub == null)
			{
				return new MasterCharacterClub();
			}
			return this.masterCharacterClub;
		}
		set
		{
			this.masterCharacterClub = value;
		}
	}

	/// <summary>
	/// The fallback is an empty list that is dropped after the read, so Add on it never reaches
	/// masterLinesCharacter. Assign a full list through the setter instead.
	/// </summary>
	public List<MasterLinesCharacter> MasterLinesCharacter
	{
		get
		{
			if (this.masterLinesCharacter == null)
			{
				return new List<MasterLinesCharacter>();
			}
			return this.masterLinesCharacter;
		}
		set
		{
			this.masterLinesCharacter = value;
		}
	}

	[UnityEngine.SerializeField]
	private MasterCharacter masterCharacter;

	[UnityEngine.SerializeField]
	private MasterCharacterCv masterCharacterCv;

	[UnityEngine.SerializeField]
	private MasterCharacterGrade masterCharacterGrade;

	[UnityEngine.SerializeField]
	private MasterCharacterClass masterCharacterClass;

	[UnityEngine.SerializeField]
	private MasterCharacterConstellation masterCharacterConstellation;

	[UnityEngine.SerializeField]
	private MasterCharacterBlood masterCharacterBlood;

	[UnityEngine.SerializeField]
	private MasterCharacterClub masterCharacterClub;

	[UnityEngine.SerializeField]
	private List<MasterLinesCharacter> masterLinesCharacter;
}
