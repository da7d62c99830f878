// Stand-in for NGUI: AnimatedAlpha, an animatable alpha passed on to the widget or panel it sits on.
using UnityEngine;

public class AnimatedAlpha : MonoBehaviour
{
    public float alpha = 1f;

    protected void LateUpdate()
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect != null) rect.alpha = alpha;
    }
}
