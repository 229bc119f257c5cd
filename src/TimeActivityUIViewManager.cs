/*
 * A lazily created singleton panel that shows up to three non-battle activities as tabs. Each tab
 * has its own window and scroll list and is keyed 10, 11 or 12 in
 * CoreDataManager.instance.m_dicNoBattleActivity. The first read of instance runs the constructor:
 * UIInstance loads the prefab and collects the tab buttons, then each Set*UI method registers its
 * window, builds a scroll view, attaches click and cell-fill delegates and registers a socket
 * response handler. ShowUp calls Init, which shows only the tabs whose key is present and fills
 * them through the Init* methods. A row click sends a request through ActivityManager, and the
 * matching response handler refreshes that tab and opens the reward view.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimeActivityUIViewManager : MainTypeUIViewBase
{
    /// <summary>
    /// Keys 10, 11 and 12 index m_dicNoBattleActivity, m_arrBtnObjs and m_arrWindowUIs alike. Each
    /// ROW and LINE pair goes to a scroll view constructor, and the fill methods treat LINE as the
    /// column count of m_arrRewardItemUIs.
    /// </summary>
    private const int LEIJICHONGZHI = 10;
    private const int MAX_LEIJICHONGZHI_INTANCE_ITEM_ROW_NUM = 5;
    private const int MAX_LEIJICHONGZHI_INTANCE_ITEM_LINE_NUM = 1;

    private const int XINFULIANDENG = 11;
    private const int MAX_XINGULIANDENG_INTANCE_ITEM_ROW_NUM = 5;
    private const int MAX_XINGULIANDENG_INTANCE_ITEM_LINE_NUM = 1;

    /// <summary>
    /// With LINE set to 2, column 0 of each row holds the cost item and column 1 the goods, as
    /// OnXianShiDuiHuan fills them.
    /// </summary>
    private const int XIANSHIDUIHUAN = 12;
    private const int MAX_XINSHIDUIHUAN_INTANCE_ITEM_ROW_NUM = 5;
    private const int MAX_XINSHIDUIHUAN_INTANCE_ITEM_LINE_NUM = 2;

    private RewardTypeScrollView m_LeijiSV;

    private RewardTypeScrollView m_LianDengSV;

    private ChangeTypeScrollView m_DuiHuanSV;

    private UIItemManager m_uiManager;

    private UIGrid m_gridBtns;

    /// <summary>
    /// Holds one window UIItemManager per activity key, filled by the Set*UI methods.
    /// Dictionary.Add throws on a repeated key, so each Set*UI can run only once per instance.
    /// </summary>
    private Dictionary<int, UIItemManager> m_arrWindowUIs = new Dictionary<int, UIItemManager>();

    /// <summary>
    /// Holds one tab button per activity key, filled in UIInstance and shown or hidden in Init.
    /// </summary>
    private Dictionary<int, GameObject> m_arrBtnObjs = new Dictionary<int, GameObject>();

    public TimeActivityUIViewManager()
    {
        // The whole panel is built here, so the instance getter's first call also loads and
        // instantiates the prefab.
        UIInstance();
    }
    /// <summary>
    /// Only the instance getter assigns this field.
    /// </summary>
    private static TimeActivityUIViewManager m_instance = null;

    //---------------------------累计充值-------------------------------//
    void SetLeiJiChongZhiUI()
    {
        // The window must be stored before the next line, which reads obj_RewardParent back from
        // m_arrWindowUIs.
        m_arrWindowUIs.Add(LEIJICHONGZHI, ((GameObject)m_uiManager["obj_leijichongzhiWindow"]).GetComponent<UIItemManager>());
        GameObject rewardParent = (GameObject)m_arrWindowUIs[LEIJICHONGZHI]["obj_RewardParent"];
        m_LeijiSV = new RewardTypeScrollView(MAX_LEIJICHONGZHI_INTANCE_ITEM_ROW_NUM, MAX_LEIJICHONGZHI_INTANCE_ITEM_LINE_NUM);
        m_LeijiSV.Init(rewardParent);
        m_LeijiSV.m_deleOnClick = OnLeiJiChongZhiItemClick;
        m_LeijiSV.m_deleOnCellChange = OnLeiJiChongZhi;
        // Registers the response handler under MakeWord(87, 33). The other two tabs use the same
        // first value, with 25 and 29.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(87, 33)] = OnLeiJiChongZhiCallBack;
    }
    void InitLeiJiChongZhi()
    {
        // The point object is active exactly when CheckCanLeiJiChongZhi returns true, and it is
        // refreshed each time this runs.
        if (CoreDataManager.instance.CheckCanLeiJiChongZhi())
        {
            ((GameObject)m_uiManager["obj_leijichongzhiPoint"]).SetActive(true);
        }
        else
        {
            ((GameObject)m_uiManager["obj_leijichongzhiPoint"]).SetActive(false);
        }

        // The row count is the length of the data array. Row contents come from OnLeiJiChongZhi
        // through m_deleOnCellChange.
        m_LeijiSV.SetScrollView(CoreDataManager.instance.m_dicNoBattleActivity[LEIJICHONGZHI].m_arrGoodInfos.Length);
    }
    private void OnLeiJiChongZhiItemClick(int index)
    {
        // Clicks are dropped while m_bWaiting is set, so no second request goes out until that
        // flag clears.
        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }
        // The index is used directly on m_arrGoodInfos, so the scroll view must pass a data index
        // here, not a UI slot.
        ActivityManager.instance.LeiJiChongZhi(CoreDataManager.instance.m_dicNoBattleActivity[LEIJICHONGZHI].m_arrGoodInfos[index].m_wGoodsID);
    }
    /// <summary>
    /// arrIndex picks the recycled UI row and realIndex the entry in m_arrGoodInfos, so any data
    /// row can be drawn into any UI slot.
    /// </summary>
    private void OnLeiJiChongZhi(int arrIndex, int realIndex)
    {
        // LINE is 1, so this runs once and fills only column 0.
        for (int i = 0; i < MAX_LEIJICHONGZHI_INTANCE_ITEM_LINE_NUM; i++)
        {
            CoreDataManager.instance.m_dicNoBattleActivity[LEIJICHONGZHI].m_arrGoodInfos[realIndex].SetIcon(m_LeijiSV.m_arrRewardItemUIs[arrIndex, i]);
            m_LeijiSV.m_arrRewardItemUIs[arrIndex, i]["label_name"] = Localization.Get(CoreDataManager.instance.m_dicNoBattleActivity[LEIJICHONGZHI].m_arrGoodInfos[realIndex].m_wGoodsName);
        }
        m_LeijiSV.m_arrItemUIs[arrIndex]["label_RewardDescription"] = Localization.Get(CoreDataManager.instance.m_dicNoBattleActivity[LEIJICHONGZHI].m_arrGoodInfos[realIndex].m_wDiscribe);

        // Example: if the state check passes, the day index is 2 and realIndex is 3, then 2 >= 3
        // fails and the row shows the grey, disabled button labelled 10008. With realIndex 2 the
        // same data gives the enabled btn_most button.
        if (CoreDataManager.instance.CheckLeiJiChongZhiState(realIndex))
        {
            if (CoreDataManager.instance.GetLeiJiChongZhiDayIndex() >= realIndex)
            {
                m_LeijiSV.m_arrBtnSprites[arrIndex].spriteName = "btn_most";
                m_LeijiSV.m_arrBtnColliders[arrIndex].enabled = true;
                m_LeijiSV.m_arrBtnLabels[arrIndex].text = Localization.Get("10005");
            }
            else
            {
                m_LeijiSV.m_arrBtnSprites[arrIndex].spriteName = "btn_most_grey";
                m_LeijiSV.m_arrBtnColliders[arrIndex].enabled = false;
                m_LeijiSV.m_arrBtnLabels[arrIndex].text = Localization.Get("10008");
            }
        }
        else
        {
            m_LeijiSV.m_arrBtnSprites[arrIndex].spriteName = "btn_most_grey";
            m_LeijiSV.m_arrBtnColliders[arrIndex].enabled = false;
            m_LeijiSV.m_arrBtnLabels[arrIndex].text = Localization.Get("10033");
        }
    }
    /// <summary>
    /// Runs when the 87/33 response arrives. It redraws the list and point from CoreDataManager
    /// before showing the reward.
    /// </summary>
    private void OnLeiJiChongZhiCallBack(object sender, System.EventArgs e)
    {
        MyDebugger.Log("OnLeiJiChongZhiCallBack");
        InitLeiJiChongZhi();

        // If the event args are of another type, the as cast passes null.
        RewardUIViewManager.instance.ShowUp(e as ActivityGetPriceResponse);
    }
    //--------------------------------------------------------------------//

    //-----------------------------3日登陆----------------------------------//
    void SetXinFuLianDengUI()
    {
        // Same set-up as SetLeiJiChongZhiUI, using the sanridenglu window, the XINFULIANDENG key
        // and response code 25.
        m_arrWindowUIs.Add(XINFULIANDENG, ((GameObject)m_uiManager["obj_sanridengluWindow"]).GetComponent<UIItemManager>());
        GameObject rewardParent = (GameObject)m_arrWindowUIs[XINFULIANDENG]["obj_RewardParent"];
        m_LianDengSV = new RewardTypeScrollView(MAX_XINGULIANDENG_INTANCE_ITEM_ROW_NUM, MAX_XINGULIANDENG_INTANCE_ITEM_LINE_NUM);
        m_LianDengSV.Init(rewardParent);
        m_LianDengSV.m_deleOnClick = OnXinFuLianDengItemClick;
        m_LianDengSV.m_deleOnCellChange = OnXinFuLianDeng;
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(87, 25)] = OnXinFuLianDengCallBack;
    }
    void InitXinFuLianDeng()
    {
        if (CoreDataManager.instance.CheckCanXinFuLianDeng())
        {
            ((GameObject)m_uiManager["obj_sanridengluPoint"]).SetActive(true);
        }
        else
        {
            ((GameObject)m_uiManager["obj_sanridengluPoint"]).SetActive(false);
        }
        // The red point logic and row count follow InitLeiJiChongZhi, reading the XINFULIANDENG
        // entry.
        m_LianDengSV.SetScrollView(CoreDataManager.instance.m_dicNoBattleActivity[XINFULIANDENG].m_arrGoodInfos.Length);
    }
    private void OnXinFuLianDengItemClick(int index)
    {
        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }
        // The index goes straight into m_arrGoodInfos, as in OnLeiJiChongZhiItemClick, but the
        // request is sent through LiandengLibao.
        ActivityManager.instance.LiandengLibao(CoreDataManager.instance.m_dicNoBattleActivity[XINFULIANDENG].m_arrGoodInfos[index].m_wGoodsID);
    }
    /// <summary>
    /// Mirrors OnLeiJiChongZhi with XINFULIANDENG data and its own state and day-index checks,
    /// giving the same three button outcomes.
    /// </summary>
    private void OnXinFuLianDeng(int arrIndex, int realIndex)
    {
        for (int i = 0; i < MAX_XINGULIANDENG_INTANCE_ITEM_LINE_NUM; i++)
        {
            CoreDataManager.instance.m_dicNoBattleActivity[XINFULIANDENG].m_arrGoodInfos[realIndex].SetIcon(m_LianDengSV.m_arrRewardItemUIs[arrIndex, i]);
            m_LianDengSV.m_arrRewardItemUIs[arrIndex, i]["label_name"] = Localization.Get(CoreDataManager.instance.m_dicNoBattleActivity[XINFULIANDENG].m_arrGoodInfos[realIndex].m_wGoodsName);
        }
        m_LianDengSV.m_arrItemUIs[arrIndex]["label_RewardDescription"] = Localization.Get(CoreDataManager.instance.m_dicNoBattleActivity[XINFULIANDENG].m_arrGoodInfos[realIndex].m_wDiscribe);

        if (CoreDataManager.instance.CheckXinFuLianDengState(realIndex))
        {
            if (CoreDataManager.instance.GetXinFuLianDengDayIndex() >= realIndex)
            {
                m_LianDengSV.m_arrBtnSprites[arrIndex].spriteName = "btn_most";
                m_LianDengSV.m_arrBtnColliders[arrIndex].enabled = true;
                m_LianDengSV.m_arrBtnLabels[arrIndex].text = Localization.Get("10005");
            }
            else
            {
                m_LianDengSV.m_arrBtnSprites[arrIndex].spriteName = "btn_most_grey";
                m_LianDengSV.m_arrBtnColliders[arrIndex].enabled = false;
                m_LianDengSV.m_arrBtnLabels[arrIndex].text = Localization.Get("10008");
            }
        }
        else
        {
            m_LianDengSV.m_arrBtnSprites[arrIndex].spriteName = "btn_most_grey";
            m_LianDengSV.m_arrBtnColliders[arrIndex].enabled = false;
            m_LianDengSV.m_arrBtnLabels[arrIndex].text = Localization.Get("10033");
        }
    }
    private void OnXinFuLianDengCallBack(object sender, System.EventArgs e)
    {
        // Refreshes this tab before the reward view opens, so the claimed row is already redrawn.
        InitXinFuLianDeng();

        RewardUIViewManager.instance.ShowUp(e as ActivityGetPriceResponse);
    }
    //--------------------------------------------------------------------//

    //----------------------------限时兑换-------------------------------//
    void SetXianShiDuiHuanUI()
    {
        // Builds a ChangeTypeScrollView instead of a RewardTypeScrollView, with two columns per
        // row. The response handler uses code 29.
        m_arrWindowUIs.Add(XIANSHIDUIHUAN, ((GameObject)m_uiManager["obj_xianshiduihuanWindow"]).GetComponent<UIItemManager>());
        GameObject rewardParent = (GameObject)m_arrWindowUIs[XIANSHIDUIHUAN]["obj_RewardParent"];
        m_DuiHuanSV = new ChangeTypeScrollView(MAX_XINSHIDUIHUAN_INTANCE_ITEM_ROW_NUM, MAX_XINSHIDUIHUAN_INTANCE_ITEM_LINE_NUM);
        m_DuiHuanSV.Init(rewardParent);
        m_DuiHuanSV.m_deleOnClick = OnXianShiDuiHuanItemClick;
        m_DuiHuanSV.m_deleOnCellChange = OnXianShiDuiHuan;
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(87, 29)] = OnXianShiDuiHuanCallBack;
    }
    void InitXianShiDuiHuan()
    {
        // This tab has no red point, so only the row count is refreshed.
        m_DuiHuanSV.SetScrollView(CoreDataManager.instance.m_dicNoBattleActivity[XIANSHIDUIHUAN].m_arrGoodInfos.Length);
    }
    private void OnXianShiDuiHuanItemClick(int index)
    {
        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }
        ActivityManager.instance.XianShiDuiHuan(CoreDataManager.instance.m_dicNoBattleActivity[XIANSHIDUIHUAN].m_arrGoodInfos[index].m_wGoodsID);
    }
    private void OnXianShiDuiHuan(int arrIndex, int realIndex)
    {
        // Column 0 is written only when a cost item exists. With an empty cost list it is left as
        // it was.
        if (CoreDataManager.instance.m_dicNoBattleActivity[XIANSHIDUIHUAN].m_arrGoodInfos[realIndex].m_cost.m_lstItems.Count > 0)
        {
            // Only the first cost entry is shown. Its id and count become a PlayerSingleItem so
            // that its icon and item name can be reused.
            PlayerSingleItem singleItem = new PlayerSingleItem(CoreDataManager.instance.m_dicNoBattleActivity[XIANSHIDUIHUAN].m_arrGoodInfos[realIndex].m_cost.m_lstItems[0].m_dwId, CoreDataManager.instance.m_dicNoBattleActivity[XIANSHIDUIHUAN].m_arrGoodInfos[realIndex].m_cost.m_lstItems[0].m_wNum);
            singleItem.SetIcon(m_DuiHuanSV.m_arrRewardItemUIs[arrIndex, 0]);
            m_DuiHuanSV.m_arrRewardItemUIs[arrIndex, 0]["label_name"] = Localization.Get(singleItem.m_itemName);
        }
        // Column 1 always shows the goods for this entry.
        CoreDataManager.instance.m_dicNoBattleActivity[XIANSHIDUIHUAN].m_arrGoodInfos[realIndex].SetIcon(m_DuiHuanSV.m_arrRewardItemUIs[arrIndex, 1]);
        m_DuiHuanSV.m_arrRewardItemUIs[arrIndex, 1]["label_name"] = Localization.Get(CoreDataManager.instance.m_dicNoBattleActivity[XIANSHIDUIHUAN].m_arrGoodInfos[realIndex].m_wGoodsName);

        // The exchange button is green and clickable only when the state value is above zero and
        // the player holds enough of the first cost item, or the exchange has no cost item.
        if (CoreDataManager.instance.CheckXianShiDuiHuanState(realIndex) > 0)
        {
            // The || short-circuits, so CheckItemNum, which reads m_lstItems[0], runs only when
            // the cost list has at least one entry.
            if (CoreDataManager.instance.m_dicNoBattleActivity[XIANSHIDUIHUAN].m_arrGoodInfos[realIndex].m_cost.m_lstItems.Count == 0 || CheckItemNum(realIndex))
            {
                m_DuiHuanSV.m_arrBtnSprites[arrIndex].spriteName = "btn_most_green";
                m_DuiHuanSV.m_arrBtnColliders[arrIndex].enabled = true;
                m_DuiHuanSV.m_arrBtnLabels[arrIndex].text = Localization.Get("10012");
            }
            else
            {
                m_DuiHuanSV.m_arrBtnSprites[arrIndex].spriteName = "btn_most_grey";
                m_DuiHuanSV.m_arrBtnColliders[arrIndex].enabled = false;
                m_DuiHuanSV.m_arrBtnLabels[arrIndex].text = Localization.Get("11114");
            }
        }
        else
        {
            // Reached when the state value is zero or negative, whatever items the player holds.
            m_DuiHuanSV.m_arrBtnSprites[arrIndex].spriteName = "btn_most_grey";
            m_DuiHuanSV.m_arrBtnColliders[arrIndex].enabled = false;
            m_DuiHuanSV.m_arrBtnLabels[arrIndex].text = Localization.Get("11115");
        }
    }
    private void OnXianShiDuiHuanCallBack(object sender, System.EventArgs e)
    {
        InitXianShiDuiHuan();

        RewardUIViewManager.instance.ShowUp(e as ActivityGetPriceResponse);
    }
    private bool CheckItemNum(int index)
    {
        // Example: holding 3 of the first cost item when m_wNum is 5 returns false. Holding 5 or
        // more returns true. Later cost entries are not checked.
        ushort result = CoreDataManager.instance.GetItemNum(CoreDataManager.instance.m_dicNoBattleActivity[XIANSHIDUIHUAN].m_arrGoodInfos[index].m_cost.m_lstItems[0].m_dwId);
        return result >= CoreDataManager.instance.m_dicNoBattleActivity[XIANSHIDUIHUAN].m_arrGoodInfos[index].m_cost.m_lstItems[0].m_wNum;
    }
    //--------------------------------------------------------------------//

    public static TimeActivityUIViewManager instance
    {
        get
        {
            // The instance is created on first use, and that call builds the UI through the
            // constructor.
            if (m_instance == null)
            {
                m_instance = new TimeActivityUIViewManager();
            }
            return m_instance;
        }
    }
    protected override void UIInstance()
    {
        // NGUITools.AdjustDepth shifts the depth of the instantiated panel's UI by 100.
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Activity/TimeActivityPanel"));
        NGUITools.AdjustDepth(m_objSelf, 100);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        // m_uiManager must be set before this line and before the Set*UI calls, since all of them
        // read it.
        m_gridBtns = ((GameObject)m_uiManager["obj_BtnParent"]).GetComponent<UIGrid>();
        m_arrBtnObjs.Add(LEIJICHONGZHI, (GameObject)m_uiManager["obj_leijichongzhiBtn"]);
        m_arrBtnObjs.Add(XINFULIANDENG, (GameObject)m_uiManager["obj_sanridengluBtn"]);
        m_arrBtnObjs.Add(XIANSHIDUIHUAN, (GameObject)m_uiManager["obj_xianshiduihuanBtn"]);
        // These run after the button dictionary is filled and before any ShowUp, so the scroll
        // views and socket handlers exist before Init uses them.
        SetLeiJiChongZhiUI();
        SetXinFuLianDengUI();
        SetXianShiDuiHuanUI();
    }
    public override void ShowUp()
    {
        base.ShowUp();
        // Init runs after base.ShowUp on every show, so the tabs reflect whatever
        // m_dicNoBattleActivity holds at that moment.
        Init();
    }
    /// <summary>
    /// Hides the tab and window of any activity the server did not send, and shows and fills the
    /// rest. The Init* helpers index m_dicNoBattleActivity directly, so they must only run for keys
    /// that exist.
    /// </summary>
    private void Init()
    {
        // Keys are handled in the order 12, 11, 10. Each present tab sets its toggle to true, so
        // the last present one in this order is set last.
        if (!CoreDataManager.instance.m_dicNoBattleActivity.ContainsKey(XIANSHIDUIHUAN))
        {
            m_arrBtnObjs[XIANSHIDUIHUAN].SetActive(false);
            ((GameObject)m_uiManager["obj_xianshiduihuanWindow"]).SetActive(false);
        }
        else
        {
            m_arrBtnObjs[XIANSHIDUIHUAN].SetActive(true);
            ((GameObject)m_uiManager["obj_xianshiduihuanWindow"]).SetActive(true);
            InitXianShiDuiHuan();
            // Set only after the window is filled, so the selected tab already has its rows.
            m_arrBtnObjs[XIANSHIDUIHUAN].GetComponent<UIToggle>().value = true;
        }
        if (!CoreDataManager.instance.m_dicNoBattleActivity.ContainsKey(XINFULIANDENG))
        {
            m_arrBtnObjs[XINFULIANDENG].SetActive(false);
            ((GameObject)m_uiManager["obj_sanridengluWindow"]).SetActive(false);
        }
        else
        {
            m_arrBtnObjs[XINFULIANDENG].SetActive(true);
            ((GameObject)m_uiManager["obj_sanridengluWindow"]).SetActive(true);
            InitXinFuLianDeng();
            m_arrBtnObjs[XINFULIANDENG].GetComponent<UIToggle>().value = true;
        }
        if (!CoreDataManager.instance.m_dicNoBattleActivity.ContainsKey(LEIJICHONGZHI))
        {
            m_arrBtnObjs[LEIJICHONGZHI].SetActive(false);
            ((GameObject)m_uiManager["obj_leijichongzhiWindow"]).SetActive(false);
        }
        else
        {
            m_arrBtnObjs[LEIJICHONGZHI].SetActive(true);
            ((GameObject)m_uiManager["obj_leijichongzhiWindow"]).SetActive(true);
            InitLeiJiChongZhi();
            m_arrBtnObjs[LEIJICHONGZHI].GetComponent<UIToggle>().value = true;
        }
        // Called after every SetActive so the grid lays out the final set of tab buttons.
        m_gridBtns.Reposition();
    }
}
