/*
 * Plays background music through CRI Atom. Each Play call either reuses a matching entry in the
 * inherited SourceList, or adds a new CriAtomSource component to this GameObject and appends it to
 * that list. Cue sheets are registered with CriAtom on first use, from SoundResourceDictionary's
 * resource path plus .acb and .awb files. A pending fade-in in the inherited FadeInTime is handed
 * to the next new source and then reset. The query and pause helpers scan SourceList in order.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Scripts/BGMSound")]
[RequireComponent(typeof(CriAtomSource))]
public class BGMSound : SoundBase
{
	/// <summary>
	/// Sets the inherited SoundType to BGM.
	/// </summary>
	private BGMSound()
	{
		SoundType = ContentsTypeEnum.SOUND_BGM;
	}

	/// <summary>
	/// Returns 1 when the cue ends up playing or resumed, and 0 when the name is empty or unknown,
	/// or the cue is already playing at default volume or above.
	/// </summary>
	public long Play(string cue_name, int start_time = 0)
	{
		if (string.IsNullOrEmpty(cue_name))
		{
			Valdezo.Debug.Log.Error("Cue name is null");
			return 0L;
		}
		float bgmDefaultVolume = 0f;
		float seDefaultVolume = 0f;
		MainSoundManager.Instance_.GetSoundDefaultVolume(out bgmDefaultVolume, out seDefaultVolume);
		// Scans entries in order. SetFadeOutTime(0.05f) runs once for each non-matching entry
		// visited before a match, so with no match every current entry gets it.
		using (List<SoundResource>.Enumerator enumerator = SourceList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				SoundResource current = enumerator.Current;
				if (current.Resource.cueName == cue_name)
				{
					// A paused copy of the same cue is unpaused and restarted instead of adding a
					// second source.
					if (current.Resource.IsPaused())
					{
						Valdezo.Debug.Log.Debug("Same Sound - Pause Cancel. Play Resume - : " + current.Resource.cueSheet + " / " + cue_name);
						current.Resource.Pause(false);
						current.Resource.Play();
						return 1L;
					}
					// A volume below the default BGM volume is handled as a stop in progress, as
					// the log text says: that entry's fade-out is cleared and a very short fade-in
					// is set.
					if (current.Resource.volume < bgmDefaultVolume)
					{
						Valdezo.Debug.Log.Debug("Same Sound - Stop Cancel. Play Resume - : " + current.Resource.cueSheet + " / " + cue_name);
						current.FadeOutTime = 0f;
						current.FadeInTime = 0.0005f;
						return 1L;
					}
					Valdezo.Debug.Log.Debug("Same Sound - Cancel - : " + current.Resource.cueSheet + " / " + cue_name);
					return 0L;
				}
				SetFadeOutTime(0.05f);
			}
		}
		string soundResourcePath = SoundDictionary.SoundResourceDictionary.Instance_.SoundResourcePath;
		string cueSheetOnCueName = SoundDictionary.SoundResourceDictionary.Instance_.GetCueSheetOnCueName(cue_name);
		// Cues missing from the dictionary are not played.
		if (string.IsNullOrEmpty(cueSheetOnCueName))
		{
			Valdezo.Debug.Log.Debug("Can Not play BGM. name is : " + cue_name);
			return 0L;
		}
		if (CriAtom.GetCueSheet(soundResourcePath + cueSheetOnCueName) == null)
		{
			CriAtom.AddCueSheet(cueSheetName: soundResourcePath + cueSheetOnCueName, acbFile: soundResourcePath + cueSheetOnCueName + ".acb", awbFile: soundResourcePath + cueSheetOnCueName + ".awb", binder: null);
		}
		RegistCueCounter(cueSheetOnCueName);
		SoundResource soundResource = new SoundResource();
		soundResource.Resource = base.gameObject.AddComponent<CriAtomSource>();
		// A non-zero inherited FadeInTime moves onto this source, which starts silent. It is then
		// reset to 0 so that it applies to one Play call only.
		if (FadeInTime == 0f)
		{
			SetDefaultVolume(soundResource.Resource);
		}
		else
		{
			soundResource.FadeInTime = FadeInTime;
			FadeInTime = 0f;
			soundResource.Resource.volume = 0f;
		}
		if (start_time != 0)
		{
			soundResource.Resource.startTime = start_time;
		}
		soundResource.Resource.cueSheet = soundResourcePath + cueSheetOnCueName;
		soundResource.Resource.cueName = cue_name;
		soundResource.Resource.Play(cue_name);
		SourceList.Add(soundResource);
		Valdezo.Debug.Log.Debug("--- Sound Play BGM --- (Cue Name) : " + cue_name);
		return 1L;
	}

	/// <summary>
	/// Same flow keyed by cue ID. cue_sheet_name is appended to the resource path as is, so null
	/// leaves just the path. cueName gets a label holding the ID, which GetPlaingCueName returns.
	/// </summary>
	public long Play(int cue_id, string cue_sheet_name = null, int start_time = 0)
	{
		using (List<SoundResource>.Enumerator enumerator = SourceList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				SoundResource current = enumerator.Current;
				if (current.cue_id == cue_id)
				{
					return 0L;
				}
				SetFadeOutTime(0.05f);
			}
		}
		string soundResourcePath = SoundDictionary.SoundResourceDictionary.Instance_.SoundResourcePath;
		if (CriAtom.GetCueSheet(soundResourcePath + cue_sheet_name) == null)
		{
			CriAtom.AddCueSheet(cueSheetName: soundResourcePath + cue_sheet_name, acbFile: soundResourcePath + cue_sheet_name + ".acb", awbFile: soundResourcePath + cue_sheet_name + ".awb", binder: null);
		}
		RegistCueCounter(soundResourcePath + cue_sheet_name);
		SoundResource soundResource = new SoundResource();
		soundResource.Resource = base.gameObject.AddComponent<CriAtomSource>();
		if (FadeInTime == 0f)
		{
			SetDefaultVolume(soundResource.Resource);
		}
		else
		{
			soundResource.FadeInTime = FadeInTime;
			FadeInTime = 0f;
			soundResource.Resource.volume = 0f;
		}
		if (start_time != 0)
		{
			soundResource.Resource.startTime = start_time;
		}
		Valdezo.Debug.Log.Debug("--- Sound Play BGM --- (ID) : " + cue_id);
		soundResource.Resource.cueSheet = soundResourcePath + cue_sheet_name;
		soundResource.Resource.Play(cue_id);
		soundResource.Resource.cueName = "BGM Play by ID : " + cue_id;
		SourceList.Add(soundResource);
		return 1L;
	}

	protected override void SetDefaultVolume(CriAtomSource resource)
	{
		// Example: an option value of 50 gives 0.5 × 0.56 = 0.28.
		float volume_BGM = Valdezo.Data.DataManager.UserPreference.OptionBgmVolume / 100f;
		resource.volume = volume_BGM * 0.56f;
	}

	public void SetVolume(float volume)
	{
		if (SourceList.Count == 0)
		{
			Valdezo.Debug.Log.Debug("Nothing Playing Sound ...");
		}
		foreach (SoundResource source in SourceList)
		{
			// No 0.56 factor here, unlike SetDefaultVolume: option 80 with volume 0.5 gives 0.4.
			source.Resource.volume = Valdezo.Data.DataManager.UserPreference.OptionBgmVolume / 100f * volume;
		}
	}

	public long GetPlayingTime()
	{
		// Returns the time of the first entry whose status is Playing, or 0 if none is.
		foreach (SoundResource source in SourceList)
		{
			if (source.Resource.status == CriAtomSource.Status.Playing)
			{
				return source.Resource.time;
			}
		}
		return 0L;
	}

	public string GetPlaingCueName()
	{
		// Returns the first entry's cueName whatever its status, or null when the list is empty.
		foreach (SoundResource source in SourceList)
		{
			return source.Resource.cueName;
		}
		return null;
	}

	public void ClearPauseBGM()
	{
		// Paused entries are unpaused and then stopped; they stay in SourceList.
		foreach (SoundResource source in SourceList)
		{
			if (source.Resource.IsPaused())
			{
				source.Resource.Pause(false);
				source.Resource.Stop();
			}
		}
	}
}
