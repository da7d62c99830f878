// Stand-in for NGUI: UIGrid, lays its active children out in cells, row by row or column by column.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public bool repositionNow;

    /// <summary>The children to lay out, in layout order.</summary>
    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform child = transform.GetChild(i);
            if (!hideInactive || child.gameObject.activeSelf) list.Add(child);
        }
        if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        return list;
    }

    public void AddChild(Transform trans)
    {
        if (trans == null) return;
        trans.parent = transform;
        Reposition();
    }

    /// <summary>Places the children cell by cell from the top-left, maxPerLine to a line (0: one line).</summary>
    public void Reposition()
    {
        List<Transform> list = GetChildList();
        int x = 0, y = 0;
        foreach (Transform child in list)
        {
            float z = child.localPosition.z;
            child.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }

    protected void Start() { Reposition(); }

    protected void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }
}
