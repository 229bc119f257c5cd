// Stand-in for NGUI (headless): layout and scrolling (grid, table, panel, scroll view, centring).
// Positions are local UI units; rotation is ignored.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The top of a UI tree; UICamera looks for touch targets under the enabled roots.
/// </summary>
public class UIRoot : MonoBehaviour
{
    void OnEnable()
    {
        UICamera.s_lstRoots.Add(this);
    }

    void OnDisable()
    {
        UICamera.s_lstRoots.Remove(this);
    }
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    void Start()
    {
        Reposition();
    }

    /// <summary>
    /// The active children in sibling order.
    /// </summary>
    public List<Transform> GetChildList()
    {
        return ActiveChildren(transform);
    }

    internal static List<Transform> ActiveChildren(Transform parent)
    {
        List<Transform> lst = new List<Transform>();
        for (int i = 0; i < parent.childCount; ++i)
        {
            Transform t = parent.GetChild(i);
            if (t.gameObject.activeSelf)
            {
                lst.Add(t);
            }
        }
        return lst;
    }

    /// <summary>
    /// Puts child i in cell (i % maxPerLine, i / maxPerLine), along a row or a column by the
    /// arrangement; maxPerLine 0 puts them all on one line.
    /// </summary>
    public void Reposition()
    {
        List<Transform> lst = GetChildList();
        for (int i = 0; i < lst.Count; ++i)
        {
            int along = maxPerLine > 0 ? i % maxPerLine : i;
            int across = maxPerLine > 0 ? i / maxPerLine : 0;
            float z = lst[i].localPosition.z;
            lst[i].localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * along, -cellHeight * across, z)
                : new Vector3(cellWidth * across, -cellHeight * along, z);
        }
    }
}

public class UITable : MonoBehaviour
{
    public int columns = 0;
    public Vector2 padding = Vector2.zero;

    void Start()
    {
        Reposition();
    }

    public List<Transform> GetChildList()
    {
        return UIGrid.ActiveChildren(transform);
    }

    /// <summary>
    /// Lays the active children out by their widget bounds, left to right and then down, each
    /// padded on every side; columns 0 keeps them on one row.
    /// </summary>
    public void Reposition()
    {
        List<Transform> lst = GetChildList();
        float x = 0f;
        float y = 0f;
        float rowHeight = 0f;
        for (int i = 0; i < lst.Count; ++i)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(lst[i]);
            lst[i].localPosition = new Vector3(x + padding.x - b.min.x, y - padding.y - b.max.y, lst[i].localPosition.z);
            x += b.max.x - b.min.x + padding.x * 2f;
            rowHeight = Mathf.Max(rowHeight, b.max.y - b.min.y + padding.y * 2f);
            if (columns > 0 && (i + 1) % columns == 0)
            {
                x = 0f;
                y -= rowHeight;
                rowHeight = 0f;
            }
        }
    }
}

public class UIPanel : UIRect
{
    public delegate void OnClippingMoved(UIPanel panel);

    public OnClippingMoved onClipMove;
    public int depth;
    public float alpha = 1f;

    /// <summary>
    /// Centre x, y and size of the clip area; a zero size means the whole screen.
    /// </summary>
    public Vector4 baseClipRegion;

    private Vector2 m_v2ClipOffset;

    /// <summary>
    /// Moving the clip area tells onClipMove.
    /// </summary>
    public Vector2 clipOffset
    {
        get { return m_v2ClipOffset; }
        set
        {
            if (m_v2ClipOffset.x != value.x || m_v2ClipOffset.y != value.y)
            {
                m_v2ClipOffset = value;
                if (onClipMove != null)
                {
                    onClipMove(this);
                }
            }
        }
    }

    /// <summary>
    /// The clip area's corners in the panel's space: bottom-left, top-left, top-right, bottom-right.
    /// </summary>
    public Vector3[] localCorners
    {
        get
        {
            Vector2 size = baseClipRegion.z > 0f ? new Vector2(baseClipRegion.z, baseClipRegion.w) : UICamera.screenSize;
            float x0 = baseClipRegion.x + m_v2ClipOffset.x - size.x * 0.5f;
            float y0 = baseClipRegion.y + m_v2ClipOffset.y - size.y * 0.5f;
            float x1 = x0 + size.x;
            float y1 = y0 + size.y;
            return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    /// <summary>
    /// Moves the content: the panel moves and its clip area moves back, so the view stays put.
    /// </summary>
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipOffset = panel.clipOffset - new Vector2(relative.x, relative.y);
        }
    }

    internal void Drag(Vector2 delta)
    {
        MoveRelative(new Vector3(delta.x, delta.y, 0f));
    }

    internal void Press(bool pressed)
    {
        UICenterOnChild center = GetComponentInChildren<UICenterOnChild>();
        if (!pressed && center != null)
        {
            center.Recenter();
        }
    }

    internal static UIScrollView Above(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            UIScrollView sv = t.GetComponent<UIScrollView>();
            if (sv != null)
            {
                return sv;
            }
        }
        return null;
    }
}

/// <summary>
/// Passes the drags it gets to the scroll view above it.
/// </summary>
public class UIDragScrollView : MonoBehaviour
{
    void OnPress(bool pressed)
    {
        UIScrollView sv = UIScrollView.Above(transform);
        if (sv != null)
        {
            sv.Press(pressed);
        }
    }

    void OnDrag(Vector2 delta)
    {
        UIScrollView sv = UIScrollView.Above(transform);
        if (sv != null)
        {
            sv.Drag(delta);
        }
    }
}

/// <summary>
/// On the grid of a scroll view: brings the active child nearest the panel's centre to the centre
/// (when it starts and when a drag ends) and tells onCenter.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;

    void Start()
    {
        Recenter();
    }

    public void Recenter()
    {
        UIScrollView sv = UIScrollView.Above(transform);
        UIPanel panel = sv != null ? sv.GetComponent<UIPanel>() : null;
        if (panel == null)
        {
            return;
        }
        Vector3[] corners = panel.localCorners;
        Vector3 centre = (corners[0] + corners[2]) * 0.5f;
        Transform closest = null;
        Vector3 closestPos = Vector3.zero;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            Vector3 pos = NGUIMath.ToSpace(t, panel.transform, Vector3.zero);
            if (t.gameObject.activeSelf && (closest == null || Dist(pos, centre) < Dist(closestPos, centre)))
            {
                closest = t;
                closestPos = pos;
            }
        }
        if (closest != null)
        {
            sv.MoveRelative(new Vector3(centre.x - closestPos.x, centre.y - closestPos.y, 0f));
            if (onCenter != null)
            {
                onCenter(closest.gameObject);
            }
        }
    }

    private static float Dist(Vector3 a, Vector3 b)
    {
        return (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y);
    }
}
