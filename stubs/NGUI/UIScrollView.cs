// Stand-in for NGUI: UIScrollView, moves a clipping panel over its content; holds its position,
// the bounds of its widgets and the scroll bars that show where it is.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

    public Movement movement = Movement.Horizontal;
    public bool disableDragIfFits;
    public bool restrictWithinPanel = true;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;
    public Vector3 currentMomentum = Vector3.zero;

    bool pressed_;
    Vector3 pointer_;
    bool calculatedBounds_;
    Bounds bounds_;

    public bool isDragging { get; private set; }

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    /// <summary>The box around the corners of every active widget below, in this object's space.</summary>
    public Bounds bounds
    {
        get
        {
            if (calculatedBounds_) return bounds_;
            calculatedBounds_ = true;
            bool any = false;
            Vector3 min = Vector3.zero, max = Vector3.zero;
            foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
            {
                if (w.gameObject == gameObject) continue;
                foreach (Vector3 corner in w.worldCorners)
                {
                    Vector3 p = transform.InverseTransformPoint(corner);
                    if (!any) min = max = p;
                    min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                    max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
                    any = true;
                }
            }
            bounds_ = new Bounds((min + max) * 0.5f, max - min);
            return bounds_;
        }
    }

    public void InvalidateBounds() { calculatedBounds_ = false; }

    /// <summary>Shows the content from the top-left.</summary>
    public void ResetPosition()
    {
        InvalidateBounds();
        SetDragAmount(0f, 0f, true);
    }

    /// <summary>Scrolls so that x (left to right) and y (top to bottom), each 0 to 1, of the content is shown.</summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        UIPanel p = panel;
        if (p == null) return;
        Bounds b = bounds;
        Vector2 view = p.GetViewSize();
        Vector4 clip = p.baseClipRegion;
        Vector2 offset = p.clipOffset;
        Vector2 want = offset;
        if (movement != Movement.Vertical) want.x = b.min.x + x * Mathf.Max(0f, b.size.x - view.x) + view.x * 0.5f - clip.x;
        if (movement != Movement.Horizontal) want.y = b.max.y - y * Mathf.Max(0f, b.size.y - view.y) - view.y * 0.5f - clip.y;
        MoveRelative(new Vector3(offset.x - want.x, offset.y - want.y, 0f));
        if (updateScrollbars) UpdateScrollbars(false);
    }

    /// <summary>Moves the content by delta while the clipped area stays where it is.</summary>
    public void MoveRelative(Vector3 delta)
    {
        transform.localPosition += delta;
        UIPanel p = panel;
        if (p != null) p.clipOffset = new Vector2(p.clipOffset.x - delta.x, p.clipOffset.y - delta.y);
    }

    /// <summary>Sets the scroll bars to where the view is.</summary>
    public void UpdateScrollbars(bool recalculateBounds = true)
    {
        UIPanel p = panel;
        if (p == null) return;
        if (recalculateBounds) InvalidateBounds();
        Bounds b = bounds;
        Vector2 view = p.GetViewSize();
        float left = p.baseClipRegion.x + p.clipOffset.x - view.x * 0.5f;
        float top = p.baseClipRegion.y + p.clipOffset.y + view.y * 0.5f;
        if (horizontalScrollBar != null) horizontalScrollBar.value = b.size.x > view.x ? (left - b.min.x) / (b.size.x - view.x) : 0f;
        if (verticalScrollBar != null) verticalScrollBar.value = b.size.y > view.y ? (b.max.y - top) / (b.size.y - view.y) : 0f;
    }

    /// <summary>Scrolls to where the scroll bars are.</summary>
    public void UpdatePosition()
    {
        float x = horizontalScrollBar == null ? 0f : horizontalScrollBar.value;
        float y = verticalScrollBar == null ? 0f : verticalScrollBar.value;
        SetDragAmount(x, y, false);
    }

    /// <summary>
    /// A touch on the content: stops the momentum and a running spring, and notes where the pointer is; its release brings the content
    /// back within the clipped area (restrictWithinPanel). Neither when the content fits the panel and disableDragIfFits is on.
    /// </summary>
    public void Press(bool pressed)
    {
        if (disableDragIfFits && Fits()) return;
        pressed_ = pressed;
        currentMomentum = Vector3.zero;
        if (pressed)
        {
            pointer_ = Pointer();
            SpringPanel spring = GetComponent<SpringPanel>();
            if (spring != null) spring.enabled = false;
        }
        else
        {
            isDragging = false;
            if (restrictWithinPanel) RestrictWithinPanel();
        }
    }

    /// <summary>True when the content is no bigger than the clipped area along the way it moves.</summary>
    bool Fits()
    {
        InvalidateBounds();
        Vector2 view = panel.GetViewSize();
        return (movement == Movement.Vertical || bounds.size.x <= view.x) && (movement == Movement.Horizontal || bounds.size.y <= view.y);
    }

    /// <summary>
    /// Springs the content, along the way it moves, to the nearest place where it lies within the clipped area, or where it
    /// covers it when it is bigger.
    /// </summary>
    void RestrictWithinPanel()
    {
        UIPanel p = panel;
        if (p == null || p.clipping == UIDrawCall.Clipping.None) return;
        InvalidateBounds();
        Bounds b = bounds;
        Vector4 clip = p.finalClipRegion;
        Vector3 delta = Vector3.zero;
        if (movement != Movement.Vertical) delta.x = Within(clip.x - clip.z * 0.5f - b.min.x, clip.x + clip.z * 0.5f - b.max.x);
        if (movement != Movement.Horizontal) delta.y = Within(clip.y - clip.w * 0.5f - b.min.y, clip.y + clip.w * 0.5f - b.max.y);
        if (delta != Vector3.zero) SpringPanel.Begin(gameObject, transform.localPosition + delta, 13f);
    }

    /// <summary>No move when the content already lies within the area (or covers it), else the nearer of the moves putting its start at the area's start and its end at its end.</summary>
    static float Within(float toStart, float toEnd)
    {
        return Mathf.Clamp(0f, Mathf.Min(toStart, toEnd), Mathf.Max(toStart, toEnd));
    }

    /// <summary>A drag of the touch: the content follows the pointer along the movement's axis, as far as it has moved since the press or the last drag.</summary>
    public void Drag()
    {
        if (!pressed_) return;
        isDragging = true;
        Vector3 at = Pointer();
        Vector3 delta = at - pointer_;
        pointer_ = at;
        if (movement == Movement.Horizontal) delta.y = 0f;
        if (movement == Movement.Vertical) delta.x = 0f;
        MoveRelative(new Vector3(delta.x, delta.y, 0f));
    }

    /// <summary>The pointer (Input.mousePosition) in the space the content moves in, through the camera that draws it.</summary>
    Vector3 Pointer()
    {
        Camera camera = NGUITools.FindCameraForLayer(gameObject.layer);
        if (camera == null || transform.parent == null) return Vector3.zero;
        return transform.parent.InverseTransformPoint(camera.ScreenToWorldPoint(Input.mousePosition));
    }
}
