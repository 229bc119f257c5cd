/*
 * An in-game panel that lists the player's JinNang items in an ItemBagScrollView with a small pool
 * of reused cells. ShowUp(uint, Action, Action) stores the strategy points and two callbacks, then
 * Init shows the points, fetches the list and sizes the scroll view to its count. When a cell is
 * reused, OnScrollViewChange fills pooled cell arrIndex with item realIndex and enables its button
 * only if the points cover the item's m_arg1. Item clicks go to the click callback as (m_wItemPos,
 * m_id). The close button only calls the hide callback, so the caller decides when the panel goes
 * away.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InGameJinNangUIView : UIViewBase
{
    /// <summary>
    /// These row and line counts size the cell pool passed to ItemBagScrollView.
    /// </summary>
    private const int MAX_INTANCE_ITEM_ROW_NUM = 3;
    private const int MAX_INTANCE_ITEM_LINE_NUM = 1;

    UIItemManager m_uiManager;
    ItemBagScrollView m_bagSV;
    List<PlayerSingleItem> m_lstJinNang;
    uint m_dwStrategy;

    Action<ushort, uint> m_deleOnBtnClick;
    Action m_deleOnHide;

    protected GameObject m_objUIRoundLeft;

    public InGameJinNangUIView() { this.UIInstance(); }

    static InGameJinNangUIView m_instance = null;
    public static InGameJinNangUIView instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new InGameJinNangUIView();
            }
            return m_instance;
        }
    }

    protected override void UIInstance()
    {
        base.UIInstance();
        this.m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("InGame/InGameJinNangPanel"));
        NGUITools.AdjustDepth(m_objSelf, 150);
        this.m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        GameObject objSV = (GameObject)m_uiManager["obj_ScrollView"];
        // The scroll view creates 3 x 1 cells that are reused for every item in m_lstJinNang.
        m_bagSV = new ItemBagScrollView(MAX_INTANCE_ITEM_ROW_NUM, MAX_INTANCE_ITEM_LINE_NUM);
        m_bagSV.Init(objSV);
        m_bagSV.m_deleOnClick = OnItemClick;
        m_bagSV.m_deleOnCellChange = OnScrollViewChange;
        m_uiManager["onclick_CloseBtn"] = new EventDelegate(OnCloseBtn);
    }

    public override void ShowUp()
    {
        // Unlike the other views, this one does not call base.ShowUp; it only activates the object
        // and refreshes.
        m_objSelf.SetActive(true);
        Init();
    }

    public override void Hide()
    {
        m_objSelf.SetActive(false);
    }

    /// <summary>
    /// The callbacks and the point total must be set before ShowUp, because Init and the cell
    /// updates read them.
    /// </summary>
    public void ShowUp(uint _str, Action<ushort, uint> _onclick, Action _onhide)
    {
        m_deleOnBtnClick = _onclick;
        m_deleOnHide = _onhide;
        m_dwStrategy = _str;
        ShowUp();
    }

    void Init()
    {
        m_uiManager["label_celuedian"] = m_dwStrategy.ToString();
        m_lstJinNang = CoreDataManager.instance.GetPlayerJinNangs();
        m_bagSV.SetScrollView(m_lstJinNang.Count);
    }

    void OnItemClick(int index)
    {
        // Clicks are dropped while another request is waiting for its reply.
        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }
        if(m_deleOnBtnClick != null)
        {
            // The index comes from the scroll view as a list index, so it only stays valid while
            // m_lstJinNang matches what Init loaded.
            m_deleOnBtnClick(m_lstJinNang[index].m_wItemPos, m_lstJinNang[index].m_id);
        }
    }

    void OnScrollViewChange(int arrIndex, int realIndex)
    {
        #region 掉落物
        // With MAX_INTANCE_ITEM_LINE_NUM set to 1, this loop runs once and only touches reward
        // slot 0.
        for (int i = 0; i < MAX_INTANCE_ITEM_LINE_NUM; ++i)
        {
            m_lstJinNang[realIndex].SetIcon(m_bagSV.m_arrRewardItemUIs[arrIndex, i]);
        }
        #endregion
        #region 道具
        CardItemUIManager.instance.SetItemBagItem(m_lstJinNang[realIndex], m_bagSV.m_arrItemUIs[arrIndex]);
        m_lstJinNang[realIndex].SetIcon(m_bagSV.m_arrRewardItemUIs[arrIndex, 0]);
        #endregion
        #region 按钮
        m_bagSV.m_arrBtnLabels[arrIndex].text = string.Format("{0} {1}", Localization.Get("10041"), m_lstJinNang[realIndex].m_arg1);
        // Example: with 5 strategy points, an item whose m_arg1 is 3 gets a green button with its
        // collider on. An item whose m_arg1 is 8 gets a grey button with its collider off, so taps
        // on it never reach OnItemClick.
        if (m_dwStrategy >= m_lstJinNang[realIndex].m_arg1)
        {
            m_bagSV.m_arrBtnSprites[arrIndex].spriteName = "btn_most_green";
            m_bagSV.m_arrBtnColliders[arrIndex].enabled = true;
        }
        else
        {
            m_bagSV.m_arrBtnSprites[arrIndex].spriteName = "btn_most_grey";
            m_bagSV.m_arrBtnColliders[arrIndex].enabled = false;
        }
        #endregion
    }

    /// <summary>
    /// If no hide callback was given, the close button does nothing and the panel stays active.
    /// </summary>
    void OnCloseBtn()
    {
        if(m_deleOnHide != null)
        {
            m_deleOnHide();
        }
    }
}
