/*
 * Shows the black market goods in a pooled scroll view, lets the player buy one, refresh the whole
 * offer, and watch a countdown to the next automatic refresh. The constructor builds the panel,
 * wires the scroll view's click and cell callbacks, registers the buy and refresh server replies,
 * then starts a timer. Init sets the row count from the player's goods list and the remaining
 * count label, and runs again after each buy or refresh reply. OnScrollViewChange fills one pooled
 * row from the goods list and chooses the price shown and the button state.
 */
using System;
using UnityEngine;
public class BlackMarketUIViewManager : MainTypeUIViewBase
{
    #region member variable
    /// <summary>
    /// when scroll view init,the max intance num
    /// </summary>
    private const int MAX_INTANCE_ITEM_ROW_NUM = 6;

    /// <summary>
    /// Passed with the row count as the scroll view's second size argument.
    /// </summary>
    private const int MAX_INTANCE_ITEM_LINE_NUM = 1;
    /// <summary>
    /// ui item manager for black market panel
    /// </summary>
    private UIItemManager m_uiManager = null;

    /// <summary>
    /// Pooled rows for the goods list; its row arrays are indexed by slot, not by goods index.
    /// </summary>
    private BlackMarketScrollView m_achievementSV;
    /// <summary>
    /// timer for black market
    /// </summary>
    private MyMultiTimeTimer m_timer;
    #endregion
    #region object private func
    /// <summary>
    /// create ins
    /// </summary>
    public BlackMarketUIViewManager()
    {
        UIInstance();
        // Created after UIInstance; its callback OnTimer keeps the countdown label current.
        m_timer = new MyMultiTimeTimer(1f, 0, true, OnTimer);
    }
    #endregion
    #region object self statement
    /// <summary>
    /// ins
    /// </summary>
    private static BlackMarketUIViewManager m_instance = null;
    /// <summary>
    /// ins 
    /// </summary>
    public static BlackMarketUIViewManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new BlackMarketUIViewManager();
            }
            return m_instance;
        }
    }
    #endregion
    #region object func
    /// <summary>
    /// instance ui
    /// </summary>
    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>(@"Market/BlackMarketPanel"));
        NGUITools.AdjustDepth(m_objSelf, 100);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        GameObject _ItemParent = m_uiManager["obj_ItemParent"] as GameObject;
        m_achievementSV = new BlackMarketScrollView(MAX_INTANCE_ITEM_ROW_NUM, MAX_INTANCE_ITEM_LINE_NUM);
        m_achievementSV.Init(_ItemParent);
        m_achievementSV.m_deleOnClick = OnItemClick;
        m_achievementSV.m_deleOnCellChange = OnScrollViewChange;


        m_uiManager["onclick_RefreshBtn"] = new EventDelegate(OnRefreshBlackMarket);
        m_uiManager["onclick_BackBtn"] = new EventDelegate(OnBackBtn);

        SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)eMessageType.Market, (byte)eMark_S2CSubType.Buy)] = OnBlackMarketBuySuccess;
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)eMessageType.Market, (byte)eMark_S2CSubType.Fresh)] = OnBlackMarketFresh;
    }
    /// <summary>
    /// show panel
    /// </summary>
    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }
    /// <summary>
    /// hide panel
    /// </summary>
    public override void Hide()
    {
        base.Hide();
    }
    /// <summary>
    /// init
    /// </summary>
    public void Init()
    {
        // Row count comes from the goods list, so the list must be loaded before the panel is
        // shown.
        m_achievementSV.SetScrollView(CoreDataManager.instance.m_lstPlayerBlackMarketGoods.Count);
        m_uiManager["label_left"] = string.Format("{0}{1}",Localization.Get("18120") , CoreDataManager.instance.BlackMarketCurrentCount);
    }
    #endregion
    #region system event
    private void OnBackBtn()
    {
        MainPageUIViewManager.instance.ShowUp();
    }
    /// <summary>
    /// on item click
    /// </summary>
    private void OnItemClick(int index)
    {
        // While a request awaits its reply, clicks are dropped.
        if (MessageManager.s_instance.m_bWaiting)
            return;
        //check source
        if (!PlayerReSourceCheck.instance.CheckDiamond(CoreDataManager.instance.m_lstPlayerBlackMarketGoods[index].m_cost.m_dwDiamond))
            return;
        // Each currency is checked in turn and the first failing check stops the buy, so the
        // request is sent only when all four pass.
        if (!PlayerReSourceCheck.instance.CheckMoney(CoreDataManager.instance.m_lstPlayerBlackMarketGoods[index].m_cost.m_dwMoney))
            return;
        if (!PlayerReSourceCheck.instance.CheckFriendPoint(CoreDataManager.instance.m_lstPlayerBlackMarketGoods[index].m_cost.m_dwFriendPoint))
            return;
        if (!PlayerReSourceCheck.instance.CheckSoulPoint(CoreDataManager.instance.m_lstPlayerBlackMarketGoods[index].m_cost.m_dwSoulPoint))
            return;
        // The buy request sends the goods ID, not the list index.
        MarketManager.instance.BuyBlackMarket(CoreDataManager.instance.m_lstPlayerBlackMarketGoods[index].m_wGoodsID);
    }
    /// <summary>
    /// on scroll view change
    /// </summary>
    private void OnScrollViewChange(int arrIndex, int realIndex)
    {
        // arrIndex picks the pooled row slot; realIndex picks the goods entry shown in it.
        CoreDataManager.instance.m_lstPlayerBlackMarketGoods[realIndex].SetIcon(m_achievementSV.m_arrRewardItemUIs[arrIndex, 0]);
        (m_achievementSV.m_arrItemUIs[arrIndex]["label_RewardName"]) = Localization.Get(CoreDataManager.instance.m_lstPlayerBlackMarketGoods[realIndex].m_wGoodsName);
        (m_achievementSV.m_arrItemUIs[arrIndex]["label_RewardDescription"]) = Localization.Get(CoreDataManager.instance.m_lstPlayerBlackMarketGoods[realIndex].m_wDiscribe);
        // Only one price is shown, taken in order diamond, money, friend point, soul point: the
        // first nonzero cost wins, and if all of the first three are zero the soul point cost is
        // shown. Friend and soul point prices get no currency sprite.
        if (CoreDataManager.instance.m_lstPlayerBlackMarketGoods[realIndex].m_cost.m_dwDiamond > 0)
        {
            (m_achievementSV.m_arrItemUIs[arrIndex]["label_MoneyNum"]) = CoreDataManager.instance.m_lstPlayerBlackMarketGoods[realIndex].m_cost.m_dwDiamond.ToString();
            (m_achievementSV.m_arrItemUIs[arrIndex]["sprite_MoneyType"]) = "icon_goldingot_xs";
        }
        else if (CoreDataManager.instance.m_lstPlayerBlackMarketGoods[realIndex].m_cost.m_dwMoney > 0)
        {
            (m_achievementSV.m_arrItemUIs[arrIndex]["label_MoneyNum"]) = CoreDataManager.instance.m_lstPlayerBlackMarketGoods[realIndex].m_cost.m_dwMoney.ToString();
            (m_achievementSV.m_arrItemUIs[arrIndex]["sprite_MoneyType"]) = "icon_silver_xs";
        }
        else if (CoreDataManager.instance.m_lstPlayerBlackMarketGoods[realIndex].m_cost.m_dwFriendPoint > 0)
        {
            (m_achievementSV.m_arrItemUIs[arrIndex]["label_MoneyNum"]) = CoreDataManager.instance.m_lstPlayerBlackMarketGoods[realIndex].m_cost.m_dwFriendPoint.ToString();
            (m_achievementSV.m_arrItemUIs[arrIndex]["sprite_MoneyType"]) = string.Empty;
        }
        else
        {
            (m_achievementSV.m_arrItemUIs[arrIndex]["label_MoneyNum"]) = CoreDataManager.instance.m_lstPlayerBlackMarketGoods[realIndex].m_cost.m_dwSoulPoint.ToString();
            (m_achievementSV.m_arrItemUIs[arrIndex]["sprite_MoneyType"]) = string.Empty;
        }
        // The buy button is green and clickable while the bought count is below m_byOnlyBuy; at 2
        // of 2 it turns grey and its collider is disabled.
        if (CoreDataManager.instance.m_lstPlayerBlackMarketGoods[realIndex].m_BuyPack.m_byBuyCount < CoreDataManager.instance.m_lstPlayerBlackMarketGoods[realIndex].m_byOnlyBuy)
        {
            m_achievementSV.m_arrBtnSprites[arrIndex].spriteName = "btn_most_green";
            (m_achievementSV.m_arrBtnColliders[arrIndex]).enabled = true;
        }
        else
        {//more than max buy num,so disenable the buy btn
            m_achievementSV.m_arrBtnSprites[arrIndex].spriteName = "btn_most_grey";
            (m_achievementSV.m_arrBtnColliders[arrIndex]).enabled = false;
        }
    }
    /// <summary>
    /// A refresh reply redraws the list and remaining count.
    /// </summary>
    private void OnBlackMarketFresh(object sender, EventArgs e)
    {
        Init();
    }
    /// <summary>
    /// The reply is passed to the reward popup before the list is redrawn.
    /// </summary>
    private void OnBlackMarketBuySuccess(object sender, EventArgs e)
    {
        RewardUIViewManager.instance.ShowUp((object)(e as BlackMarketGetPriceResponse));
        Init();
    }
    #endregion
    /// <summary>
    /// give up current black market shop
    /// </summary>
    private void OnRefreshBlackMarket()
    {
        // While a request is pending, refresh clicks are dropped.
        if (MessageManager.s_instance.m_bWaiting)
            return;
        // The refresh request is sent only from the dialog's callback, after the player confirms.
        WarnManager.instance.ShowUp(Localization.Get("118104"), Localization.Get("10002"), null, Localization.Get("10001"), () => { MarketManager.instance.RefreshBlackMarket(); });
    }

    private void OnTimer()
    {
        //check refresh tiem
        SetBlackMarketTime();
    }

    /// <summary>
    /// set now black market time
    /// </summary>
    private void SetBlackMarketTime()
    {
        // Remaining time until the next automatic refresh, measured against local clock.
        TimeSpan _delta = CoreDataManager.instance.AutoRefreshBlackMarketTime - DateTime.Now;
        if (_delta.TotalSeconds > 0)
        {
            // Shows hours, minutes and seconds as two digits each; 1 h 5 min 9 s left gives
            // "01:05:09" after the localized prefix.
            m_uiManager["label_time"] = string.Format("{0} {1}:{2}:{3}", Localization.Get("ui_blackmarket_next"),
                _delta.Hours.ToString("00"), _delta.Minutes.ToString("00"), _delta.Seconds.ToString("00"));
        }
        else
        {
            // Once the refresh time has passed, the countdown label is cleared.
            m_uiManager["label_time"] = string.Empty;
        }

    }
}
