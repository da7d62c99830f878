/*
 * Voice variant of SoundBase. It sets SoundType to SOUND_VOICE and starts each source at the
 * user's voice volume. Its per-frame routine only fades out, subtracting FadeOutTime each frame
 * without deltaTime scaling.
 */
using UnityEngine;
using Valdezo.Data;

public class VoiceSound : SoundBase
{
    private VoiceSound()
    {
        SoundType = ContentsTypeEnum.SOUND_VOICE;
    }

    //フェードアウト時間
    public override void SetFadeOutTime(float out_time)
    {
        if (SourceList.Count == 0)
        {
            return;
        }

        foreach (SoundResource S in SourceList)
        {
            if (S.FadeOutTime == 0)
            {
                S.FadeOutTime = out_time;
            }
        }
    }

    /// <summary>
    /// Gives the fade-out step to the first source not already fading and then returns, so each
    /// call fades one voice.
    /// </summary>
    public void SetFadeOutTimeOnly(float out_time)
    {
        if (SourceList.Count == 0)
        {
            return;
        }

        foreach (SoundResource S in SourceList)
        {
            if (S.FadeOutTime == 0)
            {
                S.FadeOutTime = out_time;
                return;
            }
        }
    }

    /// <summary>
    /// ClearDelegate drops every registered callback, not only those of paused voices, whenever a
    /// paused source is found.
    /// </summary>
    public void PauseVoiceAllStop()
    {
        foreach (SoundResource S in SourceList)
        {
            if (S.Resource.IsPaused())
            {
                ClearDelegate();

                S.Resource.Pause(false);

                S.Resource.Stop();
            }
        }
    }

    /// <summary>
    /// There is no fade-in or volume target here. Example: a step of 0.1 from volume 1.0 stops the
    /// source after 10 frames, whatever the frame rate.
    /// </summary>
    protected override void CustumFunctionOfEachFrame()
    {
        foreach (SoundResource S in SourceList)
        {
            if (S.FadeOutTime != 0)
            {
                S.Resource.volume -= S.FadeOutTime;

                if (S.Resource.volume <= 0)
                {
                    S.Resource.volume = 0;
                    S.Resource.Stop();
                    S.FadeOutTime = 0;
                }
            }
        }
    }

    protected override void SetDefaultVolume(CriAtomSource resource)
    {
        // Example: a voice option of 70 starts the source at 0.7.
        float SoundVol = DataManager.UserPreference.OptionVoiceVolume / 100f;

        resource.volume = SoundVol;
    }
}
