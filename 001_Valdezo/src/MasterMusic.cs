/*
 * A plain record of music settings. Its three dates are ordinary public fields, with none of the
 * deferred parsing used in the other records.
 */
using System;

[Serializable]
public class MasterMusic
{
	public int Music_id;

	public int Music_recouce_id;

	public int Type;

	public int Category;

	public int Dance_motion;

	public int Sample_enable;

	public int Replay_permit;

	public DateTime Open_date;

	public DateTime Release_date;

	public DateTime Close_date;

	public int Difficulty_reward_set_type;

	public MasterMusic()
	{
	}
}
