/*
 * Groups one card's instance data with its master card, level, rarity, card skill, normal skill
 * and lines, plus an icon type and two flags. Each reference getter creates an empty object or
 * list on first read and stores it. The property therefore never returns null, and later reads
 * return the same instance. If a setter is given null, the next read replaces it with a new
 * default.
 */
using System;
using System.Collections.Generic;
using Valdezo.Scene.Home.Girls;

[Serializable]
public class PlayerCardInfo
{
	/// <summary>
	/// The stored default is built with a null argument, so it starts with nothing filled in.
	/// </summary>
	public CardInfo CardInfo
	{
		get
		{
			if (this.cardInfo == null)
			{
				this.cardInfo = new CardInfo(null);
			}
			return this.cardInfo;
		}
		set
		{
			this.cardInfo = value;
		}
	}

	public MasterCard MasterCard
	{
		get
		{
			if (this.masterCard == null)
			{
				this.masterCard = new MasterCard();
			}
			return this.masterCard;
		}
		set
		{
			this.masterCard = value;
		}
	}

	public MasterCardLevel MasterCardLevel
	{
		get
		{
			if (this.masterCardLevel == null)
			{
				this.masterCardLevel = new MasterCardLevel();
			}
			return this.masterCardLevel;
		}
		set
		{
			this.masterCardLevel = value;
		}
	}

	public MasterCardRarity MasterCardRarity
	{
		get
		{
			if (this.masterCardRarity == null)
			{
				this.masterCardRarity = new MasterCardRarity();
			}
			return this.masterCardRarity;
		}
		set
		{
			this.masterCardRarity = value;
		}
	}

	public MasterCardSkill MasterCardSkill
	{
		get
		{
			if (this.masterCardSkill == null)
			{
				this.masterCardSkill = new MasterCardSkill();
			}
			return this.masterCardSkill;
		}
		set
		{
			this.masterCardSkill = value;
		}
	}

	public MasterNormalSkill MasterNormalSkill
	{
		get
		{
			if (this.masterNormalSkill == null)
			{
				this.masterNormalSkill = new MasterNormalSkill();
			}
			return this.masterNormalSkill;
		}
		set
		{
			this.masterNormalSkill = value;
		}
	}

	public List<MasterLinesCard> MasterLinesCard
	{
		get
		{
			if (this.masterLinesCard == null)
			{
				this.masterLinesCard = new List<MasterLinesCard>();
			}
			return this.masterLinesCard;
		}
		set
		{
			this.masterLinesCard = value;
		}
	}

	/// <summary>
	/// Holds a value of the GirlIconSpecialType enum from the Valdezo.Scene.Home.Girls namespace.
	/// Until it is set, the value is the enum's zero value.
	/// </summary>
	public GirlIconSpecialType GirlIconSpecialType_
	{
		get
		{
			return this.girlIconSpecialType_;
		}
		set
		{
			this.girlIconSpecialType_ = value;
		}
	}

	/// <summary>
	/// UseDeck and IsNew are plain flags kept exactly as set. Both start false, and nothing in this
	/// class changes them.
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
	private CardInfo cardInfo;

	[UnityEngine.SerializeField]
	private MasterCard masterCard;

	[UnityEngine.SerializeField]
	private MasterCardLevel masterCardLevel;

	[UnityEngine.SerializeField]
	private MasterCardRarity masterCardRarity;

	[UnityEngine.SerializeField]
	private MasterCardSkill masterCardSkill;

	[UnityEngine.SerializeField]
	private MasterNormalSkill masterNormalSkill;

	[UnityEngine.SerializeField]
	private List<MasterLinesCard> masterLinesCard;

	[UnityEngine.SerializeField]
	private GirlIconSpecialType girlIconSpecialType_;

	[UnityEngine.SerializeField]
	private bool useDeck;

	[UnityEngine.SerializeField]
	private bool isNew;
}
