// Stand-in for NGUI: SpringPanel, eases a scroll view's panel to a position on the frame loop.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel spring = go.GetComponent<SpringPanel>();
        if (spring == null) spring = go.AddComponent<SpringPanel>();
        spring.target = pos;
        spring.strength = strength;
        spring.enabled = true;
        return spring;
    }

    protected void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, 1f - (float)System.Math.Exp(-strength * Time.deltaTime));
        if ((after - target).sqrMagnitude < 0.01f)
        {
            after = target;
            // Arriving only snaps to the target and disables the component in this stub; NGUI's
            // SpringPanel also calls its onFinished delegate here, and this stub has no such
            // delegate.
            enabled = false;
        }
        UIScrollView scrollView = GetComponent<UIScrollView>();
        if (scrollView != null) scrollView.MoveRelative(after - before);
        else transform.localPosition = after;
    }
}
