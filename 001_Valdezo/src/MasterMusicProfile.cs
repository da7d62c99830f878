/*
 * A plain text record of a music entry's credits, keyed by Music_id. Bpm is kept as a string.
 */
using System;

[Serializable]
public class MasterMusicProfile
{
	public int Music_id;

	public string Name;

	public string Vocal;

	public string Songwriter;

	public string Composer;

	public string Arranger;

	public string Lyrics;

	public string Bpm;

	public MasterMusicProfile()
	{
	}
}
