// Stand-in for NGUI: UIWidget, a drawn rectangle that holds its colour, depth, size and pivot.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public delegate bool HitCheck(Vector3 worldPos);

    protected Color mColor = Color.white;
    protected Pivot mPivot = Pivot.Center;
    protected int mWidth = 100;
    protected int mHeight = 100;
    protected int mDepth;

    public HitCheck hitCheck;
    public bool autoResizeBoxCollider;

    /// <summary>Nothing is drawn, so no widget has a draw call.</summary>
    public UIDrawCall drawCall { get; set; }

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }

    public int width
    {
        get { return mWidth; }
        // A width below zero becomes zero here; NGUI instead raises it to the widget's minWidth,
        // which is 2 for a plain widget.
        set { mWidth = Mathf.Max(value, 0); if (autoResizeBoxCollider) ResizeCollider(); }
    }

    public int height
    {
        get { return mHeight; }
        // A height below zero becomes zero here; NGUI instead raises it to minHeight, which is 2
        // for a plain widget.
        set { mHeight = Mathf.Max(value, 0); if (autoResizeBoxCollider) ResizeCollider(); }
    }

    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    public bool isVisible { get { return NGUITools.GetActive(this) && finalAlpha > 0.001f; } }

    /// <summary>Where the pivot sits in the rectangle: (0, 0) bottom-left to (1, 1) top-right.</summary>
    public Vector2 pivotOffset
    {
        get
        {
            int p = (int)mPivot;
            return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
        }
    }

    /// <summary>Bottom-left, top-left, top-right, bottom-right in local space.</summary>
    public Vector3[] localCorners
    {
        get
        {
            Vector2 po = pivotOffset;
            float x0 = -po.x * mWidth, y0 = -po.y * mHeight, x1 = x0 + mWidth, y1 = y0 + mHeight;
            return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
        }
    }

    public Vector3 localCenter
    {
        get
        {
            Vector2 po = pivotOffset;
            return new Vector3((0.5f - po.x) * mWidth, (0.5f - po.y) * mHeight);
        }
    }

    public Vector3[] worldCorners
    {
        get
        {
            Vector3[] corners = localCorners;
            for (int i = 0; i < 4; ++i) corners[i] = cachedTransform.TransformPoint(corners[i]);
            return corners;
        }
    }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    /// <summary>Places the rectangle with its bottom-left corner at (x, y) of the parent's space.</summary>
    public void SetRect(float x, float y, float width, float height)
    {
        Vector2 po = pivotOffset;
        float fx = Mathf.Floor(x + 0.5f), fy = Mathf.Floor(y + 0.5f);
        int w = Mathf.FloorToInt(width + 0.5f), h = Mathf.FloorToInt(height + 0.5f);
        Vector3 pos = cachedTransform.localPosition;
        cachedTransform.localPosition = new Vector3(fx + po.x * w, fy + po.y * h, pos.z);
        SetDimensions(w, h);
    }

    /// <summary>Moves each edge whose anchor has a target to the target's side, the others staying where they are, and sizes the
    /// rectangle between them.</summary>
    protected override void OnAnchor()
    {
        Transform space = cachedTransform.parent;
        Vector3 pos = cachedTransform.localPosition;
        Vector3[] c = localCorners;
        float left = Edge(leftAnchor, space, true, pos.x + c[0].x), right = Edge(rightAnchor, space, true, pos.x + c[2].x);
        float bottom = Edge(bottomAnchor, space, false, pos.y + c[0].y), top = Edge(topAnchor, space, false, pos.y + c[2].y);
        SetRect(left, bottom, right - left, top - bottom);
    }

    static float Edge(AnchorPoint anchor, Transform space, bool horizontal, float current)
    {
        if (anchor.target == null) return current;
        Vector3[] corners = CornersOf(anchor.target, space);
        return horizontal ? Mathf.Lerp(corners[0].x, corners[1].x, anchor.relative) + anchor.absolute : Mathf.Lerp(corners[0].y, corners[1].y, anchor.relative) + anchor.absolute;
    }

    /// <summary>Fits a BoxCollider on this object to the rectangle.</summary>
    public void ResizeCollider()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box == null) return;
        Vector3[] c = localCorners;
        box.center = new Vector3((c[0].x + c[2].x) * 0.5f, (c[0].y + c[2].y) * 0.5f, box.center.z);
        box.size = new Vector3(mWidth, mHeight, box.size.z);
    }

    public virtual void MakePixelPerfect()
    {
        Vector3 pos = cachedTransform.localPosition;
        cachedTransform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
    }

    /// <summary>
    /// This does nothing here, whereas NGUI marks the widget as changed so that its panel rebuilds
    /// the geometry it draws.
    /// </summary>
    public void MarkAsChanged() { }
}
