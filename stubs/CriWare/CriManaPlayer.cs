// Stand-in for CRI Sofdec's CriManaPlayer: a movie plays for its length on the frame loop, then its status is PlayEnd. Nothing is shown.
// The stand-in reads a movie file as text holding its length in milliseconds; a missing or unreadable file ends at once.
using System.IO;
using UnityEngine;

public class CriManaPlayer : MonoBehaviour
{
    public enum Status
    {
        Stop,
        Playing,
        PlayEnd,
    }

    public string moviePath;

    private Status status_ = Status.Stop;
    private float elapsedMs_;
    private long lengthMs_;

    public Status GetStatus()
    {
        return status_;
    }

    /// <summary>
    /// Microseconds played.
    /// </summary>
    public long GetTime()
    {
        return (long)(elapsedMs_ * 1000f);
    }

    public void Play()
    {
        lengthMs_ = 0;
        try
        {
            long.TryParse(File.ReadAllText(moviePath).Trim(), out lengthMs_);
        }
        catch (IOException)
        {
        }
        catch (System.UnauthorizedAccessException)
        {
        }
        elapsedMs_ = 0f;
        status_ = lengthMs_ > 0 ? Status.Playing : Status.PlayEnd;
    }

    public void Stop()
    {
        status_ = Status.Stop;
    }

    private void Update()
    {
        if (status_ != Status.Playing)
        {
            return;
        }
        elapsedMs_ += Time.unscaledDeltaTime * 1000f;
        if (elapsedMs_ >= lengthMs_)
        {
            elapsedMs_ = lengthMs_;
            status_ = Status.PlayEnd;
        }
    }
}
