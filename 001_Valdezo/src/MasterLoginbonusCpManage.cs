/*
 * Holds a campaign link for a login bonus with a start and an end date. Each date is parsed lazily
 * from a raw byte-array object set beforehand, then cached.
 */
using System;

[Serializable]
public class MasterLoginbonusCpManage
{
	public int Loginbonus_id;

	public int Campaign_id;

	public int Campaign_title_effect;

	private DateTime start_date_;

	private DateTime end_date_;

	public DateTime Start_date
	{
		get
		{
			if (startDataObject_ != null)
			{
				// The raw object is cast to byte[], decoded to a string and parsed. Anything but a
				// byte array throws here.
				start_date_ = Valdezo.Utility.TimeUtility.GetDateTimeFromString(Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode((byte[])startDataObject_));
				startDataObject_ = null;
			}
			return start_date_;
		}
		set
		{
			start_date_ = value;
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

	public object startDataObject_ { private get; set; }

	public object endDataObject_ { private get; set; }

	public MasterLoginbonusCpManage()
	{
	}
}
