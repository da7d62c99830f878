// Stand-in for NGUI: UIInput, a text field: its value, the label that shows it, onChange and onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public enum KeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

    /// <summary>The field whose onChange or onSubmit is running.</summary>
    public static UIInput current;

    /// <summary>The device keyboard in use; there is none here.</summary>
    public static TouchScreenKeyboard mKeyboard;

    public UILabel label;
    public KeyboardType keyboardType;
    public string defaultText { get; set; } = "";
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    string value_ = "";

    /// <summary>The text typed; a change shows on the label and runs onChange.</summary>
    public string value
    {
        get { return value_; }
        set
        {
            value = value ?? "";
            if (value == value_) return;
            value_ = value;
            if (label != null) label.text = value_.Length == 0 ? defaultText : value_;
            Run(onChange);
        }
    }

    /// <summary>Confirms the text, as the keyboard's return key does.</summary>
    public void Submit()
    {
        Run(onSubmit);
    }

    void Run(List<EventDelegate> list)
    {
        UIInput previous = current;
        current = this;
        EventDelegate.Execute(list);
        current = previous;
    }
}
