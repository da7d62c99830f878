/*
 * Links a login bonus to a download id over a date window. The parsing of each date from raw bytes
 * waits until its getter first runs.
 */
using System;

[Serializable]
public class MasterLoginbonusDlManage
{
	public int Loginbonus_id;

	public int Download_id;

	private DateTime open_date_;

	private DateTime end_date_;

	public DateTime Start_date
	{
		get
		{
			if (openDataObject_ != null)
			{
				open_date_ = Valdezo.Utility.TimeUtility.GetDateTimeFromString(Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode((byte[])openDataObject_));
				// Clearing the raw object makes later reads return the cached value without
				// decoding it again.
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
				// This does the same one-shot conversion as Start_date, using its own raw object.
				endDataObject_ = null;
			}
			return end_date_;
		}
		set
		{
			end_date_ = value;
		}
	}

	public object openDataObject_ { private get; set; }

	public object endDataObject_ { private get; set; }

	public MasterLoginbonusDlManage()
	{
	}
}
