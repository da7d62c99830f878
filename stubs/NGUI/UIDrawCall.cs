// Stand-in for NGUI: UIDrawCall, one batch of drawn widgets (nothing is drawn here).
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
    public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }

    public int renderQueue { get; set; }
}
