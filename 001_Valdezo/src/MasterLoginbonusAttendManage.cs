/*
 * Holds an id pair and two dates. Each date can arrive as a raw object that its getter turns into
 * a DateTime on first read, caches, and then clears.
 */
using System;

[Serializable]
public class MasterLoginbonusAttendManage
{
	public int Loginbonus_id;

	public int Loginbonus_attend_id;

	private DateTime open_date_;

	private DateTime end_date_;

	public DateTime Start_date
	{
		get
		{
			if (openDataObject_ != null)
			{
				open_date_ = Valdezo.Utility.TimeUtility.GetDateTimeFromString(Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode((byte[])openDataObject_));
				openDataObject_ = null;
			}
			return open_date_;
		}
		set
		{
			open_date_ = value;
		}
	}

	public DateTime End_date
	{
		get
		{
			if (endDataObject_ != null)
			{
				end_date_ = Valdezo.Utility.TimeUtility.GetDateTimeFromString(Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode((byte[])endDataObject_));
				endDataObject_ = null;
			}
			return end_date_;
		}
		set
		{
			end_date_ = value;
		}
	}

	/// <summary>
	/// Only outside code can set this, and no outside code can read it. A value set here overrides
	/// Start_date at the next read, even a Start_date assigned after it.
	/// </summary>
	public object openDataObject_ { private get; set; }

	public object endDataObject_ { private get; set; }

	public MasterLoginbonusAttendManage()
	{
	}
}
