/*
 * Holds a story unit record whose open date is parsed from raw bytes on first read, then cached.
 */
using System;

[Serializable]
public class MasterStoryUnit
{
	public int Story_unit_id;

	public int Sort_order;

	public string Name;

	public string Detail;

	public int Unit_type;

	private DateTime open_date_;

	public DateTime Open_date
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

	/// <summary>
	/// This must hold a byte array when set. Any other type makes Open_date throw on the cast.
	/// </summary>
	public object openDataObject_ { private get; set; }

	public MasterStoryUnit()
	{
	}
}
