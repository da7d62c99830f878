/*
 * Holds a new-item notice record with card, character, script and costume ids and two date
 * windows, one for the notice and one for the gacha. Each of the four dates has its own raw
 * object. The matching getter casts that object to a byte array, decodes it to a string, parses
 * the DateTime, stores it and clears the raw object, so parsing happens once.
 */
using System;

[Serializable]
public class MasterNoticeNewItem
{
	public int Notice_new_item_id;

	public int Notice_type;

	public string Gacha_name;

	public string Logo_file;

	public int Init_card_id;

	public int Evolve_card_id;

	public int Character_id;

	public int Script_id;

	public int Head_costume_id;

	public int Body_costume_id;

	public int Foot_costume_id;

	public string Costume_series_name;

	private DateTime notice_start_date_;

	private DateTime notice_end_date_;

	private DateTime gacha_start_date_;

	private DateTime gacha_end_date_;

	public DateTime Notice_start_date
	{
		get
		{
			// A raw value that is still set here wins over any value assigned to
			// Notice_start_date, because the setter leaves the raw object untouched.
			if (noticeStartDataObject_ != null)
			{
				notice_start_date_ = Valdezo.Utility.TimeUtility.GetDateTimeFromString(Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode((byte[])noticeStartDataObject_));
				noticeStartDataObject_ = null;
			}
			return notice_start_date_;
		}
		set
		{
			notice_start_date_ = value;
		}
	}

	public DateTime Notice_end_date
	{
		get
		{
			if (noticeEndDataObject_ != null)
			{
				notice_end_date_ = Valdezo.Utility.TimeUtility.GetDateTimeFromString(Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode((byte[])noticeEndDataObject_));
				noticeEndDataObject_ = null;
			}
			return notice_end_date_;
		}
		set
		{
			notice_end_date_ = value;
		}
	}

	public DateTime Gacha_start_date
	{
		get
		{
			if (gachaStartDataObject_ != null)
			{
				gacha_start_date_ = Valdezo.Utility.TimeUtility.GetDateTimeFromString(Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode((byte[])gachaStartDataObject_));
				gachaStartDataObject_ = null;
			}
			return gacha_start_date_;
		}
		set
		{
			gacha_start_date_ = value;
		}
	}

	public DateTime Gacha_end_date
	{
		get
		{
			if (gachaEndDataObject_ != null)
			{
				gacha_end_date_ = Valdezo.Utility.TimeUtility.GetDateTimeFromString(Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode((byte[])gachaEndDataObject_));
				gachaEndDataObject_ = null;
			}
			return gacha_end_date_;
		}
		set
		{
			gacha_end_date_ = value;
		}
	}

	/// <summary>
	/// Outside code can only supply raw bytes here. Reads go through the date properties.
	/// </summary>
	public object noticeStartDataObject_ { private get; set; }

	public object noticeEndDataObject_ { private get; set; }

	public object gachaStartDataObject_ { private get; set; }

	public object gachaEndDataObject_ { private get; set; }

	public MasterNoticeNewItem()
	{
	}
}
