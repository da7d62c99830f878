// Stand-in for CRI ADX2's CriAtomSource: a cue plays for its length on the frame loop, then its status is PlayEnd. No sound is made.
using UnityEngine;

public class CriAtomSource : MonoBehaviour
{
    public enum Status
    {
        Stop,
        Playing,
        PlayEnd,
    }

    public string cueSheet = string.Empty;
    public string cueName = string.Empty;
    public float volume = 1f;
    public bool loop;

    /// <summary>
    /// Milliseconds into the cue where the next Play starts.
    /// </summary>
    public long startTime;

    private Status status_ = Status.Stop;
    private bool paused_;
    private float elapsedMs_;
    private long lengthMs_;

    public Status status
    {
        get { return status_; }
    }

    /// <summary>
    /// Milliseconds played of the current cue.
    /// </summary>
    public long time
    {
        get { return (long)elapsedMs_; }
    }

    /// <summary>
    /// Plays cueName again.
    /// </summary>
    public void Play()
    {
        Play(cueName);
    }

    /// <summary>
    /// Plays a cue of this source's sheet, or of another loaded sheet that has it; an unknown cue
    /// ends at once.
    /// </summary>
    public void Play(string cue)
    {
        CriAtomEx.CueInfo info;
        CriAtomExAcb acb = CriAtom.GetAcb(cueSheet);
        if (acb != null && acb.GetCueInfo(cue, out info))
        {
            Begin(info.length, true);
            return;
        }
        foreach (CriAtomCueSheet sheet in CriAtom.Sheets)
        {
            if (sheet.acb != null && sheet.acb.GetCueInfo(cue, out info))
            {
                Begin(info.length, true);
                return;
            }
        }
        Begin(0, false);
    }

    public void Play(int cueId)
    {
        CriAtomEx.CueInfo info;
        CriAtomExAcb acb = CriAtom.GetAcb(cueSheet);
        if (acb != null && acb.GetCueInfo(cueId, out info))
        {
            Begin(info.length, true);
            return;
        }
        Begin(0, false);
    }

    public bool IsPaused()
    {
        return paused_;
    }

    public void Pause(bool sw)
    {
        paused_ = sw;
    }

    public void Stop()
    {
        status_ = Status.Stop;
        paused_ = false;
    }

    private void Begin(long lengthMs, bool found)
    {
        lengthMs_ = lengthMs;
        elapsedMs_ = startTime;
        status_ = found ? Status.Playing : Status.PlayEnd;
    }

    private void Update()
    {
        if (status_ != Status.Playing || paused_)
        {
            return;
        }
        elapsedMs_ += Time.unscaledDeltaTime * 1000f;
        if (elapsedMs_ >= lengthMs_)
        {
            if (loop && lengthMs_ > 0)
            {
                elapsedMs_ %= lengthMs_;
            }
            else if (!loop)
            {
                elapsedMs_ = lengthMs_;
                status_ = Status.PlayEnd;
            }
        }
    }
}
