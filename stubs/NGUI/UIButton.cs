// Stand-in for NGUI: UIButton, a tappable widget that runs its onClick delegates when clicked.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    /// <summary>The button whose onClick is running.</summary>
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    bool isEnabled_ = true;

    /// <summary>Enabled and clickable; setting it also switches the collider and the state.</summary>
    public bool isEnabled
    {
        get { return enabled && isEnabled_; }
        set
        {
            isEnabled_ = value;
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    /// <summary>The tap: runs onClick when the button is enabled.</summary>
    protected virtual void OnClick()
    {
        if (!isEnabled) return;
        UIButton previous = current;
        current = this;
        EventDelegate.Execute(onClick);
        current = previous;
    }
}
