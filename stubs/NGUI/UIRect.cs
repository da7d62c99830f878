// Stand-in for NGUI: UIRect, the base of widgets and panels (alpha, parent and the four edge anchors).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public enum AnchorUpdate { OnEnable, OnUpdate, OnStart }

    /// <summary>One edge anchor: the target's side that the edge keeps (relative: 0 its left or bottom, 1 its right or top) and the pixels
    /// from it (absolute). A value, so a copied widget has its own.</summary>
    public struct AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public AnchorPoint(float relative)
        {
            target = null;
            this.relative = relative;
            absolute = 0;
        }

        public void SetHorizontal(Transform parent, float localPos)
        {
            target = parent;
            relative = 0f;
            absolute = Mathf.FloorToInt(localPos + 0.5f);
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint(0f);
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint(0f);
    public AnchorPoint topAnchor = new AnchorPoint(1f);
    public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

    public GameObject cachedGameObject { get { return gameObject; } }
    public Transform cachedTransform { get { return transform; } }

    public abstract float alpha { get; set; }

    /// <summary>The nearest UIRect above this one, or null.</summary>
    public UIRect parent { get { return transform.parent == null ? null : NGUITools.FindInParents<UIRect>(transform.parent); } }

    /// <summary>Alpha multiplied by the alpha of every UIRect above.</summary>
    public float finalAlpha { get { UIRect p = parent; return p == null ? alpha : alpha * p.finalAlpha; } }

    public void ResetAnchors() { }
    /// <summary>Lays out the edges whose anchor has a target, when the code asks: nothing lays them out a frame at a time.</summary>
    public void UpdateAnchors() { OnAnchor(); }
    public void ResetAndUpdateAnchors() { OnAnchor(); }

    protected virtual void OnAnchor() { }

    /// <summary>The target's bottom-left and top-right corners in that space: a panel's clipped area (the screen when it does not clip), a
    /// widget's rectangle, else the target's place.</summary>
    protected static Vector3[] CornersOf(Transform target, Transform space)
    {
        UIPanel panel = target.GetComponent<UIPanel>();
        UIWidget widget = target.GetComponent<UIWidget>();
        Vector3[] c = panel != null ? panel.localCorners : widget != null ? widget.localCorners : new Vector3[] { Vector3.zero, Vector3.zero, Vector3.zero };
        Vector3[] corners = { target.TransformPoint(c[0]), target.TransformPoint(c[2]) };
        for (int i = 0; i < 2; ++i) if (space != null) corners[i] = space.InverseTransformPoint(corners[i]);
        return corners;
    }

    protected virtual void OnStart() { }
    protected virtual void OnUpdate() { }

    protected void Start() { OnStart(); }
    public void Update() { OnUpdate(); }
}
