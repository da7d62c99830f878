/*
 * Holds a voice entry tied to a card, with grouping fields, a subtitle and an open date decoded
 * from raw bytes on first read.
 */
using System;

[Serializable]
public class MasterVoiceCard
{
	public int Voice_card_id;

	public int Card_id;

	public int Group_id;

	public int Group_idx_id;

	public int Book_repeat;

	public string Subtitle;

	private DateTime open_date_;

	public DateTime Open_date
	{
		get
		{
			if (openDataObject_ != null)
			{
				open_date_ = Valdezo.Utility.TimeUtility.GetDateTimeFromString(Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode((byte[])openDataObject_));
				// Later reads return this cached value without decoding.
				openDataObject_ = null;
			}
			return open_date_;
		}
		set
		{
			open_date_ = value;
		}
	}

	public object openDataObject_ { private get; set; }

	public MasterVoiceCard()
	{
	}
}
