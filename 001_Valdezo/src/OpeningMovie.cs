/*
 * Plays an opening movie through a CriManaPlayer and overlays a download-progress animation with
 * skip and start buttons. StartMovie resets the labels, stores the end callback, builds the movie
 * path and starts playback. Update then polls the player each frame while that callback is
 * pending. Once playback time passes NotificationPlayTime (unless IsShowOnly is set), it shows the
 * progress overlay. When the player reports PlayEnd, it logs a tutorial event and runs the
 * callback. Callers feed progress text into the overlay and end it through the DownloadProgress
 * methods, and button presses are forwarded to the public callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Valdezo;
using Valdezo.Utility;

public class OpeningMovie : MonoBehaviour
{
    public static readonly string PREFAB_PATH = "Prefab/OpeningMovie/OpeningMovie";

    [SerializeField]
    UIButton skipButton;
    [SerializeField]
    UIButton startButton;
    [SerializeField]
    CriManaPlayer criManaPlayer;

    [SerializeField]
    GameObject animationObject_;
    [SerializeField]
    Animator animation_;
    [SerializeField]
    UILabel dotText_;
    [SerializeField]
    UILabel persentText_;
    bool skipAnimationFlag_ = false;
    bool isShowOnly = false;
    Action endCallback;
    Action stopEndCallback;

    public Action SkipButtonCallback;
    public Action StartButtonCallback;

    public bool IsShowOnly { set { isShowOnly = value; } get { return isShowOnly; } }
    public bool SkipButtonEnable { set { skipButton.gameObject.SetActive(value); } get { return skipButton.gameObject.activeSelf; } }
    public bool StartButtonEnable { set { startButton.gameObject.SetActive(value); } get { return startButton.gameObject.activeSelf; } }

    readonly long NotificationPlayTime = /*2.6sec*/2600000;

    private void Update()
    {
        // Polling runs only while a callback is pending, so a StartMovie call with a null callback
        // neither shows the overlay nor reports the end.
        if (endCallback != null)
        {
            if (criManaPlayer.GetStatus() == CriManaPlayer.Status.PlayEnd)
            {
                // endCallback is cleared before it runs, so the event and callback fire once per
                // StartMovie call.
                Action callback = endCallback;
                endCallback = null;
                Valdezo.Scene.tutorial.tutorialScript.Logger4TutorialEvent(TutorialData.tutorialStatusType.OpeningMovieEnd, null);
                callback();
            }
            else
            {
                // The activeSelf check stops the trigger from being set again on every frame once
                // the overlay is showing.
                if (!animationObject_.activeSelf && criManaPlayer.GetStatus() == CriManaPlayer.Status.Playing && !isShowOnly)
                {
                    long progress = criManaPlayer.GetTime();
                    if (progress > NotificationPlayTime)
                    {
                        DownloadProgressStartAnimation();
                    }
                }
            }
        }
    }

    string GetTargetDevice()
    {
        string result = null;
        Dictionary<string, string> info = DeviceUtility.GetDeviceInfo();

        // The info dictionary must contain an "OS" key, or the indexer throws. PC and iOS both map
        // to the "iPhone" folder, and any other value maps to "Android".
        if (info["OS"] == "PC" || info["OS"] == "iOS")
        {
            result = "iPhone";
        }
        else
        {
            result = "Android";
        }

        return result;
    }

    public void StartMovie(Action endCallback)
    {
        // Clearing the labels and the skip flag lets a replay start with empty progress text and
        // lets DownloadProgressEndAnimation fire again.
        dotText_.text = string.Empty;
        persentText_.text = string.Empty;
        skipAnimationFlag_ = false;

        this.endCallback = endCallback;

        // On iOS, for example, this gives the persistent data path followed by
        // "/ast/iPhone/GF-pv60-24fps.usm".
        criManaPlayer.moviePath = FileUtility.GetPersistentDataPath() + "/ast/" + GetTargetDevice() + "/GF-pv60-24fps.usm";
        criManaPlayer.Play();
    }

    public void StopMovie(Action stopEndCallback)
    {
        this.stopEndCallback = stopEndCallback;
        // StartCoroutine runs the coroutine up to its first yield straight away, so
        // stopEndCallback runs before StopMovie returns.
        StartCoroutine(ForceStop());
    }

    IEnumerator ForceStop()
    {
        if (stopEndCallback != null)
        {
            stopEndCallback();
        }

        yield break;
    }

    public void OnSkipButton()
    {
        if (SkipButtonCallback != null)
        {
            SkipButtonCallback.Invoke();
        }
    }

    public void OnStartButton()
    {
        // The event is logged even when StartButtonCallback is null.
        Valdezo.Scene.tutorial.tutorialScript.Logger4TutorialEvent(TutorialData.tutorialStatusType.OpeningMovieSkip, null);
        if (StartButtonCallback != null)
        {
            StartButtonCallback.Invoke();
        }
    }

    public void GameStartButtonAnimation()
    {
        StartButtonEnable = true;
    }

    public void DownloadProgressStartAnimation()
    {
        if (!animationObject_.activeSelf)
        {
            animationObject_.SetActive(true);
            animation_.SetTrigger("StartTrigger");
        }
    }

    public void DownloadProgressEndAnimation()
    {
        // The flag means isSkip is set at most once per StartMovie call, and the call is ignored
        // while the overlay is hidden.
        if (animationObject_.activeSelf && !skipAnimationFlag_)
        {
            skipAnimationFlag_ = true;
            animation_.SetBool("isSkip", true);
        }
    }

    public void DownloadProgressDotText(string text)
    {
        // Null or empty text leaves the label unchanged, and any text sent before the overlay
        // appears is dropped.
        if (!string.IsNullOrEmpty(text) && animationObject_.activeSelf)
        {
            dotText_.text = text;
        }
    }

    public void DownloadProgressPersentText(string text)
    {
        if (!string.IsNullOrEmpty(text) && animationObject_.activeSelf)
        {
            persentText_.text = text;
        }
    }

    public void OnCompleteDowloadNotificationAnimation()
    {
        if (startButton != null)
        {
            StartButtonEnable = true;
        }
    }

    public long GetManaPlayerTime()
    {
        if (criManaPlayer != null)
        {
            return criManaPlayer.GetTime();
        }
        // Returns 0 when no player is assigned.
        return 0;
    }

    public bool IsPlayMovie()
    {
        // Only the Playing status counts, so PlayEnd and every other status return false.
        if (criManaPlayer.GetStatus() == CriManaPlayer.Status.Playing)
        {
            return true;
        }
        return false;
    }
}
