// Stand-in for NGUI: UITextList, a scrolling list of text lines; the lines are held.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
    readonly List<string> lines_ = new List<string>();

    public void Add(string text) { lines_.Add(text); }
    public void Clear() { lines_.Clear(); }
}
