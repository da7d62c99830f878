// Stand-in for NGUI: UIDragScrollView, passes drags on an object to a scroll view.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}
