/*
 * Keeps a fixed pool of MAX_ITEM_NUM row objects, each holding MAX_REWARD_NUM reward icons, under
 * a grid that an InfinityScroolView recycles as the user scrolls. Init builds the pool and hooks
 * the scroll view's cell change callback, and SetScrollView then supplies the data length. On each
 * cell change the row slot is mapped to its data index in m_arrRealIndexRef, rows past the data
 * are hidden, and the owner's m_deleOnCellChange fills the row. Button clicks report the data
 * index, not the slot, through m_deleOnClick.
 */
using UnityEngine;
using System;

public class RewardTypeScrollView
{
    /// <summary>
    /// Pool sizes fixed by the constructor; every array is sized from them and never grows.
    /// </summary>
    protected readonly int MAX_ITEM_NUM;
    protected readonly int MAX_REWARD_NUM;

    protected InfinityScroolView m_scrollView;
    protected GameObject m_objGrid;
    protected UIGrid m_grid;

    protected int m_iDataLenth;
    /// <summary>
    /// Slot-to-data map: entry i holds the data index currently shown by row object i, written by
    /// OnScrollViewChange.
    /// </summary>
    protected int[] m_arrRealIndexRef;


    public GameObject[] m_arrItemObjs;
    public GameObject[,] /*[ARRAY_INDEX,PRIZE_INDEX]*/ m_arrRewardItemObjs;

    public UIItemManager[] m_arrItemUIs;
    public UIItemManager[,] /*[ARRAY_INDEX,PRIZE_INDEX]*/ m_arrRewardItemUIs;

    public UISprite[] m_arrBtnSprites;
    public Collider2D[] m_arrBtnColliders;
    public UILabel[] m_arrBtnLabels;

    protected GameObject m_arrItemPrefab = null;
    /// <summary>
    /// Loaded on first use and then reused; virtual so a subclass can return a different row
    /// prefab.
    /// </summary>
    protected virtual GameObject ArrayItemPrefab
    {
        get
        {
            if (!m_arrItemPrefab)
                m_arrItemPrefab = Resources.Load("Activity/ActivityRwardObject") as GameObject;

            return m_arrItemPrefab;
        }
    }

    protected GameObject m_rewardItemPrefab = null;
    protected virtual GameObject RewardItemPrefab
    {
        get
        {
            if (!m_rewardItemPrefab)
                m_rewardItemPrefab = Resources.Load("Other/GameIconWithName") as GameObject;

            return m_rewardItemPrefab;
        }
    }

    /// <summary>
    /// Receives the data index of the row whose button was clicked.
    /// </summary>
    public System.Action<int> m_deleOnClick;
    /// <summary>
    /// Receives the slot and data index of a visible row after it has been remapped; it is not
    /// called for rows past the data length.
    /// </summary>
    public System.Action<int, int> m_deleOnCellChange;

    public RewardTypeScrollView(int _itemNum, int _rewardNum)
    {
        MAX_ITEM_NUM = _itemNum;
        MAX_REWARD_NUM = _rewardNum;

        m_arrItemObjs = new GameObject[MAX_ITEM_NUM];

        m_arrRewardItemObjs = new GameObject[MAX_ITEM_NUM, MAX_REWARD_NUM];

        m_arrItemUIs = new UIItemManager[MAX_ITEM_NUM];

        m_arrRewardItemUIs = new UIItemManager[MAX_ITEM_NUM, MAX_REWARD_NUM];

        m_arrRealIndexRef = new int[MAX_ITEM_NUM];

        m_arrBtnSprites = new UISprite[MAX_ITEM_NUM];
        m_arrBtnColliders = new Collider2D[MAX_ITEM_NUM];

        m_arrBtnLabels = new UILabel[MAX_ITEM_NUM];
    }



    /// <summary>
    /// Must run before SetScrollView: it takes the InfinityScroolView from the grid's parent and
    /// sets its OnCellChange.
    /// </summary>
    public void Init(GameObject _gridParent)
    {
        m_objGrid = _gridParent;
        m_grid = m_objGrid.GetComponent<UIGrid>();
        m_scrollView = _gridParent.transform.parent.GetComponent<InfinityScroolView>();

        for (int i = 0; i < MAX_ITEM_NUM; i++)
        {
            m_arrItemObjs[i] = NGUITools.AddChild(m_objGrid, ArrayItemPrefab);
            m_arrItemUIs[i] = m_arrItemObjs[i].GetComponent<UIItemManager>();
            // Sibling order and name follow the slot index, so row i sits at position i in the
            // grid.
            m_arrItemObjs[i].transform.SetSiblingIndex(i);
            m_arrItemObjs[i].name = i.ToString();

            GameObject _objIconParent = (GameObject)m_arrItemUIs[i]["obj_HeadIconParent"];

            for (int j = 0; j < MAX_REWARD_NUM; j++)
            {
                m_arrRewardItemObjs[i, j] = NGUITools.AddChild(_objIconParent, RewardItemPrefab);
                m_arrRewardItemUIs[i, j] = m_arrRewardItemObjs[i, j].GetComponent<UIItemManager>();
            }
            // Lays out this row's icons once, after all of them are added.
            _objIconParent.GetComponent<UIGrid>().Reposition();

            // button
            UIEventTrigger m_eventBtn = ((GameObject)m_arrItemUIs[i]["obj_GetBtn"]).GetComponent<UIEventTrigger>();
            // Copied per iteration: a lambda capturing i itself would see the loop's final value,
            // MAX_ITEM_NUM, for every button.
            int arrIndex = i;
            m_eventBtn.onClick.Add(new EventDelegate(() =>
            {
                // The slot is translated at click time, so a recycled row reports the data index
                // it shows now.
                if (m_deleOnClick != null)
                    m_deleOnClick(GetRealIndex(arrIndex));
            }));

            m_arrBtnSprites[i] = ((GameObject)m_arrItemUIs[i]["obj_GetBtn"]).GetComponent<UISprite>();
            m_arrBtnColliders[i] = ((GameObject)m_arrItemUIs[i]["obj_GetBtn"]).collider2D;
            // The label is taken as the button's first child.
            m_arrBtnLabels[i] = ((GameObject)m_arrItemUIs[i]["obj_GetBtn"]).transform.GetChild(0).GetComponent<UILabel>();
        }

        m_grid.Reposition();

        m_scrollView.OnCellChange = OnScrollViewChange;
    }

    public void SetScrollView(int count)
    {
        // Stored first because OnScrollViewChange compares each data index against it.
        m_iDataLenth = count;
        m_scrollView.Init(m_iDataLenth);
    }

    public int GetRealIndex(int arrIndex)
    {
        return m_arrRealIndexRef[arrIndex];
    }

    protected void OnScrollViewChange(int arrIndex, int realIndex)
    {
        m_arrRealIndexRef[arrIndex] = realIndex;

        // With 5 slots and a count of 3, a slot mapped to data index 3 or 4 is hidden and the
        // callback is skipped.
        if (realIndex >= m_iDataLenth)
        {
            // 数据范围越界
            m_arrItemObjs[arrIndex].SetActive(false);
            return;
        }
        else
        {
            m_arrItemObjs[arrIndex].SetActive(true);
        }

        if (m_deleOnCellChange != null)
            m_deleOnCellChange(arrIndex, realIndex);
    }
}
