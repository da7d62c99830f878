// Stand-in for NGUI: UICamera, a camera that sends touch events to the UI; every enabled one is listed.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum EventType { World_3D, UI_3D, World_2D, UI_2D }

    public static BetterList<UICamera> list = new BetterList<UICamera>();

    public EventType eventType = EventType.UI_3D;
    public LayerMask eventReceiverMask = -1;
    public float rangeDistance = -1f;

    public Camera cachedCamera { get { return GetComponent<Camera>(); } }

    protected void OnEnable() { list.Add(this); }
    protected void OnDisable() { list.Remove(this); }
}
