/*
 * Holds a voice entry tied to an avatar, with subtitle and grouping fields. Its open date is
 * parsed once by the getter from a raw byte array.
 */
using System;

[Serializable]
public class MasterVoiceAvatar
{
	public int Voice_avatar_id;

	public int Avatar_id;

	public int Special_voice_id;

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
				// Dropping the raw bytes keeps the parsed date stable across reads.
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

	public MasterVoiceAvatar()
	{
	}
}
