/*
 * Describes one mission record with text, counts and ordering values, plus an open date and an end
 * date. The dates are kept as raw objects until first read, when the getter decodes the bytes,
 * parses them and caches the result.
 */
using System;

[Serializable]
public class MasterMission
{
	public int Mission_id;

	public int Mission_type;

	public string Name;

	public string Detail;

	public int Type;

	public int Id;

	public int Count;

	public int Gift_message_template_id;

	public int Sort_value;

	private DateTime open_date_;

	private DateTime end_date_;

	public DateTime Open_date
	{
		get
		{
			// If no raw object was ever set, this returns default(DateTime) or the last value
			// assigned through the setter.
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

	public object openDataObject_ { private get; set; }

	public object endDataObject_ { private get; set; }

	public MasterMission()
	{
	}
}
