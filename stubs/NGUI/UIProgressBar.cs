// Stand-in for NGUI: UIProgressBar, a value from 0 to 1 that runs onChange at its start and when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    /// <summary>The bar whose onChange is running.</summary>
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    float value_ = 1f;

    /// <summary>As NGUI's: onChange runs once at the start, so what it shows follows the value set before.</summary>
    protected void Start()
    {
        if (current != null) return;
        current = this;
        EventDelegate.Execute(onChange);
        current = null;
    }

    public float value
    {
        get { return value_; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == value_) return;
            value_ = v;
            UIProgressBar previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }
}
