// Stand-in for NGUI: UIToggle, a check box; within a group (non-zero) only one is on.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> active_ = new List<UIToggle>();

    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool value_;

    /// <summary>Turning one on turns off the others of its group; onChange runs on a change.</summary>
    public bool value
    {
        get { return value_; }
        set
        {
            if (value_ == value) return;
            value_ = value;
            if (value && group != 0)
            {
                foreach (UIToggle other in active_.ToArray())
                {
                    if (other != this && other.group == group) other.value = false;
                }
            }
            EventDelegate.Execute(onChange);
        }
    }

    protected void OnEnable() { active_.Add(this); }
    protected void OnDisable() { active_.Remove(this); }

    /// <summary>The tap: flips the value, though a grouped toggle that is on stays on.</summary>
    protected void OnClick()
    {
        if (enabled && !(group != 0 && value_)) value = !value_;
    }
}
