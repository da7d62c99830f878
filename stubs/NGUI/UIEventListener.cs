// Stand-in for NGUI: UIEventListener, delegates for the touch events an object receives.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    /// <summary>The listener of go, added when it has none.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }

    protected void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    protected void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
}
