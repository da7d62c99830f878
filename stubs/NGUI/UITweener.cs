// Stand-in for NGUI: UITweener, the base of the tweens: runs from 0 to 1 (or back) over its duration
// on the frame loop, sets the value on the way and runs onFinished at the end.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    /// <summary>The tween whose onFinished is running.</summary>
    public static UITweener current;

    public float delay;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public int tweenGroup;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float factor_;
    float direction_ = 1f;
    float waited_;

    /// <summary>Creates or restarts the tween T on go, forward from the start.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.factor_ = 0f;
        comp.direction_ = 1f;
        comp.waited_ = 0f;
        comp.enabled = true;
        return comp;
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        direction_ = forward ? 1f : -1f;
        waited_ = 0f;
        enabled = true;
    }

    /// <summary>Back to the end it starts from, value included.</summary>
    public void ResetToBeginning()
    {
        factor_ = direction_ > 0f ? 0f : 1f;
        waited_ = 0f;
        OnUpdate(factor_, false);
    }

    protected void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (waited_ < delay)
        {
            waited_ += delta;
            return;
        }
        factor_ = duration > 0f ? Mathf.Clamp01(factor_ + direction_ * delta / duration) : (direction_ > 0f ? 1f : 0f);
        bool finished = direction_ > 0f ? factor_ >= 1f : factor_ <= 0f;
        OnUpdate(factor_, finished);
        if (!finished) return;
        enabled = false;
        UITweener previous = current;
        current = this;
        EventDelegate.Execute(onFinished);
        current = previous;
    }

    /// <summary>Sets the value for factor (0 to 1).</summary>
    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>Sets the end value at once, for a Begin with no duration.</summary>
    protected void Finish()
    {
        factor_ = 1f;
        OnUpdate(1f, true);
        enabled = false;
    }
}
