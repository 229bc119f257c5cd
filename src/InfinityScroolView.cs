/*
 * Recycles a fixed pool of NGUI cells to show a longer vertical list. The first child holds a
 * UITable or UIGrid whose children form the pool, and the UIPanel on this object reports every
 * clip move. Each move runs Caculate: when a gap opens past the last or first pooled row and more
 * data lies that way, it moves one row from the other end across and raises OnCellChange so the
 * owner refills those cells. Init(maxCount) must be called before scrolling; its first call finds
 * the components, and later calls re-map the pool to a new data length.
 */
using UnityEngine;
using System.Collections.Generic;

public class InfinityScroolView : MonoBehaviour
{
    public List<Transform> ChildrenList
    {
        get
        {
            return m_lstChildren;
        }
    }

    /// <summary>
    /// arrIndex is a position in the pooled child list; realIndex is the data item that cell should
    /// now show.
    /// </summary>
    public delegate void SDelegate(int arrIndex, int realIndex);

    /// <summary>
    /// Index of the last data row; Init(maxCount) sets it to maxCount - 1.
    /// </summary>
    private int m_iMaxIndex = 15;

    private UITable m_uiTable = null;

    private UIGrid m_uiGrid = null;

    private UIPanel m_uiPanel = null;

    private Transform m_transCached = null;

    private bool m_bFirstInit = true;

    private List<Transform> m_lstChildren = new List<Transform>();

    /// <summary>
    /// Item index (not row index) of the first pooled row. It moves by m_iRowLimit for each
    /// recycled row.
    /// </summary>
    private int m_iRowIndex = 0;

    /// <summary>
    /// Cells per row. Recycling assumes the pool count is a multiple of it, so each row's cells sit
    /// consecutively in the list.
    /// </summary>
    public int m_iRowLimit = 1;

    //总数
    private int m_iChildCount = 0;

    //首个实际下标偏移量
    private int m_iRealIndexOffest = 0;

    //首个实际下标最小值
    private int m_iMinIndex = 0;
    /// <summary>
    /// Called once per recycled cell, and for the whole pool on every Init(maxCount).
    /// </summary>
    public SDelegate OnCellChange;

    // Use this for initialization
    void Start()
    {

    }

    public void Init(int maxCount)
    {
        m_iMaxIndex = maxCount - 1;
        if (true == m_bFirstInit)
        {
            m_bFirstInit = false;
            Init();
        }
        else
        {
            // Item index of the last pooled row's first cell, used to check whether it now lies
            // past the new data end.
            int oldLastIndex = m_iRowIndex + m_iChildCount - m_iRowLimit;
            int minDist = m_iMaxIndex * m_iRowLimit - oldLastIndex - m_iRealIndexOffest;
            // With one cell per row, a pool of 10, m_iRowIndex 50, offset 0 and new maxCount 40,
            // oldLastIndex is 59 and minDist is 39 - 59 = -20. The offset becomes -20, so the pool
            // maps to data 30..39 and the last row shows the last item.
            if (m_iMaxIndex >= m_iChildCount / m_iRowLimit)
            {
                if (minDist < 0)
                {
                    m_iRealIndexOffest += minDist;
                }
            }
            else
            {
                // When the data has fewer rows than the pool, the first pooled row maps to data 0.
                m_iRealIndexOffest = -m_iRowIndex;
            }

            // In that short case, the list is scrolled back so the first pooled cell's top lines
            // up with the panel's top.
            if (maxCount > 0 && m_iMaxIndex < m_iChildCount / m_iRowLimit)
            {
                int arrIndex = NGUIMath.RepeatIndex(m_iRowIndex, m_iChildCount);
                Bounds itemBound = GetChildBound(arrIndex);
                Bounds panelBound = GetPanelBound();
                float deltaDis = panelBound.max.y - itemBound.max.y;
                UIScrollView sv = m_transCached.GetComponent<UIScrollView>();
                sv.MoveRelative(new Vector3(0, deltaDis));
            }
        }

        if (null != OnCellChange)
        {
            int count = 0;
            // Walks the pool from the first row's slot, wrapping to 0, handing out consecutive
            // data indices. When the data is shorter than the pool, the handler still receives
            // every cell, including indices at or past maxCount.
            int startIndex = NGUIMath.RepeatIndex(m_iRowIndex, m_iChildCount);
            for (int i = startIndex; i < m_iChildCount; ++i)
            {
                OnCellChange(i, m_iRowIndex + m_iRealIndexOffest + count++);
            }
            for (int i = 0; i < startIndex; ++i)
            {
                OnCellChange(i, m_iRowIndex + m_iRealIndexOffest + count++);
            }
        }
    }

    private void Init()
    {
        m_transCached = transform;
        m_uiTable = transform.GetChild(0).GetComponent<UITable>();
        m_uiGrid = transform.GetChild(0).GetComponent<UIGrid>();
        // The container must be this object's first child. If it has neither component, or this
        // object has no UIPanel, setup throws.
        if (false == m_uiTable && false == m_uiGrid)
        {
            throw new System.Exception("Cant find any UITable or UIGrid in children.");
        }

        m_uiPanel = this.gameObject.GetComponent<UIPanel>();
        if (false == m_uiPanel)
        {
            throw new System.Exception("Cant find UIPanel!");
        }

        if (m_uiTable)
        {
            m_lstChildren = m_uiTable.GetChildList();
        }
        else
        {
            m_lstChildren = m_uiGrid.GetChildList();
        }

        m_iChildCount = m_lstChildren.Count;
        // From here every clip change re-runs Caculate, so recycling follows the scroll with no
        // per-frame polling.
        m_uiPanel.onClipMove = OnMove;
    }

    private void OnMove(UIPanel panel)
    {
        Caculate();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void Caculate()
    {
        // At most one row is recycled per clip move, either down or up.
        Bounds panelBound = GetPanelBound();
        // 前往上滚动索引
        int firstIndex = m_iRowIndex;
        // 前往下滚动索引
        int lastIndex = m_iRowIndex + m_iChildCount - m_iRowLimit;

        int childFirstArrIndex = NGUIMath.RepeatIndex(firstIndex, m_iChildCount);
        int childLastArrIndex = NGUIMath.RepeatIndex(lastIndex, m_iChildCount);

        Bounds bound1 = GetChildBound(childFirstArrIndex);
        Bounds bound2 = GetChildBound(childLastArrIndex);

        float paddingY = GetPaddingY();
        // Recycles downward only while data rows remain below and the bottom row's lower edge sits
        // more than one padding above the panel bottom.
        if (lastIndex + m_iRealIndexOffest < m_iMaxIndex * m_iRowLimit &&
            bound2.min.y - panelBound.min.y > paddingY)
        {
            // 向下滚动
            float delta = bound2.min.y - paddingY * 2.0f - bound1.max.y;
            // delta moves the top row from its own top to just under the bottom row, leaving two
            // paddings between them.
            for (int i = 0; i < m_iRowLimit; ++i)
            {
                m_lstChildren[childFirstArrIndex + i].localPosition += new Vector3(0, delta);
                if (null != OnCellChange)
                {
                    // The moved cells now show the data row after the old last row.
                    OnCellChange(childFirstArrIndex + i, lastIndex + m_iRowLimit + i + m_iRealIndexOffest);
                }
            }
            m_iRowIndex += m_iRowLimit;
        }
        else if (m_iRowIndex + m_iRealIndexOffest > m_iMinIndex &&
                panelBound.max.y - bound1.max.y > paddingY)
        {
            //向上滚动
            float delta = bound1.max.y + paddingY * 2.0f - bound2.min.y;
            // Mirror of the downward case: the bottom row is lifted above the top row and shows
            // the data row before it, down to m_iMinIndex.
            for (int i = 0; i < m_iRowLimit; ++i)
            {
                m_lstChildren[childLastArrIndex + i].localPosition += new Vector3(0, delta);
                if (null != OnCellChange)
                {
                    OnCellChange(childLastArrIndex + i, m_iRowIndex - m_iRowLimit + i + m_iRealIndexOffest);
                }
            }
            m_iRowIndex -= m_iRowLimit;
        }
    }

    private float GetPaddingY()
    {
        Bounds b0 = GetChildBound(0);
        if (m_uiTable)
        {
            return m_uiTable.padding.y;
        }
        else
        {
            // For a grid, padding is half the cell's spare height: cellHeight 100 and a child 80
            // high give 10.
            return (m_uiGrid.cellHeight - b0.extents.y * 2f) * 0.5f;
        }
    }

    private Bounds GetPanelBound()
    {
        Vector3 pos = m_uiPanel.cachedTransform.localPosition + new Vector3(m_uiPanel.clipOffset.x, m_uiPanel.clipOffset.y);
        // Width runs from corner 1 to corner 2 and height from corner 0 to corner 1, taken from
        // the panel's localCorners.
        Vector3 size = new Vector3((m_uiPanel.localCorners[2].x - m_uiPanel.localCorners[1].x), (m_uiPanel.localCorners[1].y - m_uiPanel.localCorners[0].y));
        return new Bounds(pos, size);
    }

    private Bounds GetChildBound(int index)
    {
        Vector3 parentPos = Vector3.zero;
        if (m_uiTable)
        {
            parentPos = m_uiTable.transform.localPosition;
        }
        else
        {
            parentPos = m_uiGrid.transform.localPosition;
        }

        Bounds childBound = NGUIMath.CalculateRelativeWidgetBounds(m_lstChildren[index]);

        // Adds the child, container and panel local positions, so the result lies in the same
        // space as GetPanelBound and the two can be compared.
        Vector3 childCenter = childBound.center + m_lstChildren[index].localPosition 
            + parentPos + m_uiPanel.cachedTransform.localPosition;
        return new Bounds(childCenter, childBound.extents * 2f);
    }
}
