// Stand-in for NGUI: NGUITools, helpers over the object hierarchy (active checks, parents, layers, cameras).
using UnityEngine;

public static class NGUITools
{
    public static Vector2 screenSize { get { return new Vector2(Screen.width, Screen.height); } }

    public static bool GetActive(Behaviour mb)
    {
        return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
    }

    public static bool GetActive(GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go == null ? null : FindInParents<T>(go.transform);
    }

    /// <summary>The first T on trans or above it.</summary>
    public static T FindInParents<T>(Transform trans) where T : Component
    {
        for (; trans != null; trans = trans.parent)
        {
            T comp = trans.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    /// <summary>The object of the UIRoot above go, or null.</summary>
    public static GameObject GetRoot(GameObject go)
    {
        UIRoot root = FindInParents<UIRoot>(go);
        return root == null ? null : root.gameObject;
    }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        SetChildLayer(go.transform, layer);
    }

    /// <summary>Sets the layer of everything below t, not of t.</summary>
    public static void SetChildLayer(Transform t, int layer)
    {
        for (int i = 0; i < t.childCount; ++i) SetLayer(t.GetChild(i).gameObject, layer);
    }

    /// <summary>The first camera that draws layer, a UI event camera (UICamera) before the others.</summary>
    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        for (int i = 0; i < UICamera.list.size; ++i)
        {
            Camera cam = UICamera.list.buffer[i].cachedCamera;
            if (cam != null && cam.enabled && (cam.cullingMask & mask) != 0) return cam;
        }
        foreach (Camera cam in Camera.allCameras)
        {
            if ((cam.cullingMask & mask) != 0) return cam;
        }
        return null;
    }

    /// <summary>Bottom-left, top-left, top-right, bottom-right of what cam sees, half way into its depth.</summary>
    public static Vector3[] GetWorldCorners(Camera cam)
    {
        float depth = Mathf.Lerp(cam.nearClipPlane, cam.farClipPlane, 0.5f);
        return new Vector3[]
        {
            cam.ViewportToWorldPoint(new Vector3(0f, 0f, depth)),
            cam.ViewportToWorldPoint(new Vector3(0f, 1f, depth)),
            cam.ViewportToWorldPoint(new Vector3(1f, 1f, depth)),
            cam.ViewportToWorldPoint(new Vector3(1f, 0f, depth)),
        };
    }

    /// <summary>The lowest depth of the widgets on go or below it; int.MaxValue when there are none.</summary>
    public static int CalculateRaycastDepth(GameObject go)
    {
        int depth = int.MaxValue;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
        {
            if (w.enabled) depth = Mathf.Min(depth, w.depth);
        }
        return depth;
    }
}
