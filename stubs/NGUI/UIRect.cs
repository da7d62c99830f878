// Stand-in for NGUI: UIRect, the base of widgets and panels (alpha, parent and the four edge anchors).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public enum AnchorUpdate { OnEnable, OnUpdate, OnStart }

    /// <summary>One edge anchor: held as set; nothing is laid out from it. A value, so a copied widget has its own.</summary>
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
    public void UpdateAnchors() { }
    public void ResetAndUpdateAnchors() { }

    protected virtual void OnStart() { }
    protected virtual void OnUpdate() { }

    protected void Start() { OnStart(); }
    public void Update() { OnUpdate(); }
}
