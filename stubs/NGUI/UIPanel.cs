// Stand-in for NGUI: UIPanel, the drawing group of its child widgets (depth, alpha, clipping).
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
    public enum RenderQueue { Automatic, StartAt, Explicit }

    float alpha_ = 1f;

    public override float alpha { get { return alpha_; } set { alpha_ = Mathf.Clamp01(value); } }
    public int depth { get; set; }
    public RenderQueue renderQueue { get; set; } = RenderQueue.Automatic;
    public int startingRenderQueue { get; set; } = 3000;
    public List<UIDrawCall> drawCalls { get; } = new List<UIDrawCall>();

    public UIDrawCall.Clipping clipping { get; set; } = UIDrawCall.Clipping.None;
    /// <summary>Centre (x, y) and size (z, w) of the clipped area before clipOffset.</summary>
    public Vector4 baseClipRegion { get; set; }
    public Vector2 clipOffset { get; set; }
    public Vector2 clipSoftness { get; set; } = new Vector2(4f, 4f);

    /// <summary>Centre and size of the clipped area after clipOffset (the screen when not clipping).</summary>
    public Vector4 finalClipRegion
    {
        get
        {
            Vector2 size = GetViewSize();
            if (clipping == UIDrawCall.Clipping.None) return new Vector4(0f, 0f, size.x, size.y);
            return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, size.x, size.y);
        }
    }

    /// <summary>Size of the clipped area, or of the screen when the panel does not clip.</summary>
    public Vector2 GetViewSize()
    {
        if (clipping != UIDrawCall.Clipping.None) return new Vector2(baseClipRegion.z, baseClipRegion.w);
        return NGUITools.screenSize;
    }

    /// <summary>False when the widget lies wholly outside the clipped area: NGUI draws none of it, and its touch doesn't reach it.</summary>
    public bool IsVisible(UIWidget w)
    {
        if (clipping == UIDrawCall.Clipping.None || clipping == UIDrawCall.Clipping.ConstrainButDontClip) return true;
        Vector4 r = finalClipRegion;
        Vector3[] corners = w.worldCorners;
        Vector3 min = transform.InverseTransformPoint(corners[0]), max = transform.InverseTransformPoint(corners[2]);
        return min.x <= r.x + r.z * 0.5f && max.x >= r.x - r.z * 0.5f && min.y <= r.y + r.w * 0.5f && max.y >= r.y - r.w * 0.5f;
    }

    public float width { get { return GetViewSize().x; } }
    public float height { get { return GetViewSize().y; } }

    /// <summary>Bottom-left, top-left, top-right, bottom-right of the visible area in local space.</summary>
    public Vector3[] localCorners
    {
        get
        {
            Vector4 r = finalClipRegion;
            float x0 = r.x - r.z * 0.5f, y0 = r.y - r.w * 0.5f, x1 = x0 + r.z, y1 = y0 + r.w;
            return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
        }
    }
}
