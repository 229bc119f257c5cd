/*
 * Builds the PVP opponent list screen and handles its buttons. The setup creates a fixed pool of
 * ten rows under a grid, and an infinite scroll view reuses them, calling OnScrollViewChange to
 * bind a pool slot to an entry of the shared ranking list. ShowUp resets the scroll view and finds
 * the player's own entry. A row click goes through PVPVSUI, which checks the limits, requests the
 * opponent and opens the versus screen when the reply arrives. Buying extra attempts takes a
 * confirm dialog, then a request whose reply updates the count.
 */
using System;
using UnityEngine;

public class SelectPVPEnemyManager : MainTypeUIViewBase
{
    #region 变量
    #endregion
    #region 属性
    public UIItemManager m_uiManager;
    #endregion
    #region 私有变量
    private InfinityScroolView m_infinityScrollView;
    private UIGrid m_grid;
    private GameObject[] m_arrObjPVPPlayers;
    private UIItemManager[] m_arrPVPPlayerUIs;
    /// <summary>
    /// 相对于排行榜的索引
    /// </summary>
    private int currIndex;
    /// <summary>
    /// Size of the row pool; the scroll view is given the same count, and rows past the list end
    /// are hidden.
    /// </summary>
    public const uint MAX_PVPPLAYER_NUM = 10;
    #endregion
    #region 事件
    #endregion
    #region SelectPVPEnemyManager实例
    private static SelectPVPEnemyManager m_instance = null;
    public static SelectPVPEnemyManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SelectPVPEnemyManager();
            }
            return m_instance;
        }
    }

    #endregion
    #region 构造函数
    public SelectPVPEnemyManager()
        : base()
    {
        this.UIInstance();
    }
    #endregion
    #region 方法

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("PVP/SelectPVPEnemyPanel"));
        NGUITools.AdjustDepth(m_objSelf, 100);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        m_uiManager["btn_LineUp"] = new EventDelegate(OnLineUp);
        m_uiManager["btn_Sort"] = new EventDelegate(PVPRank);
        m_uiManager["btn_BuyPVP"] = new EventDelegate(PVPBuyTimesTips);
        m_uiManager["btn_back"] = new EventDelegate(Back);
        GameObject scrollView = (GameObject)m_uiManager["obj_ScrollView"];

        m_infinityScrollView = scrollView.GetComponent<InfinityScroolView>();
        m_grid = scrollView.GetComponentInChildren<UIGrid>();
        GameObject grid = ((Component)m_grid).gameObject;
        GameObject pvpPlayerObj = Resources.Load<GameObject>("PVP/PVPPlayer");
        m_arrObjPVPPlayers = new GameObject[MAX_PVPPLAYER_NUM];
        m_arrPVPPlayerUIs = new UIItemManager[MAX_PVPPLAYER_NUM];
        for (uint i = 0; i < MAX_PVPPLAYER_NUM; ++i)
        {
            m_arrObjPVPPlayers[i] = NGUITools.AddChild(grid, pvpPlayerObj);
            m_arrPVPPlayerUIs[i] = m_arrObjPVPPlayers[i].GetComponent<UIItemManager>();
            // Keeps the grid's child order the same as the pool order before Reposition lays the
            // rows out.
            m_arrObjPVPPlayers[i].transform.SetSiblingIndex((int)i);
        }

        m_grid.Reposition();
        // From here the scroll view decides which list entry each pooled row shows.
        m_infinityScrollView.OnCellChange = OnScrollViewChange;
    }

    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }

    public void Init()
    {
        m_infinityScrollView.Init((int)MAX_PVPPLAYER_NUM);
        // If several entries share the player's ranking the last one wins; with none, currIndex
        // keeps its earlier value, 0 at first.
        for (int i = 0; i < CoreDataManager.instance.m_lstPVPPlayerInfo.Count; i++)
        {
            if (CoreDataManager.instance.m_lstPVPPlayerInfo[i].m_dwRanking == CoreDataManager.instance.queryList.m_dwYourRanking)
            {
                currIndex = i;
            }
        }
        m_uiManager["label_BuyPVPNum"] = Localization.Get("19104") + CoreDataManager.instance.PVPTodayLeftCount;
    }

    private void OnScrollViewChange(int arrIndex, int realIndex)
    {
        // A slot past the end of the list is hidden, so a list shorter than ten leaves the spare
        // rows invisible.
        if (realIndex >= CoreDataManager.instance.m_lstPVPPlayerInfo.Count)
        {
            m_arrObjPVPPlayers[arrIndex].SetActive(false);
        }
        else
        {
            m_arrObjPVPPlayers[arrIndex].SetActive(true);
            UIItemManager pvpPlayer = m_arrObjPVPPlayers[arrIndex].GetComponent<UIItemManager>();
            var cur = CoreDataManager.instance.m_lstPVPPlayerInfo[realIndex];
            // Ranking 0 is shown as "2000+".
            pvpPlayer["label_Sort"] = Localization.Get("btn_tournament_rankinglist") + ":" + (CoreDataManager.instance.m_lstPVPPlayerInfo[realIndex].m_dwRanking == 0 ? "2000+" : CoreDataManager.instance.m_lstPVPPlayerInfo[realIndex].m_dwRanking.ToString());
            // AI opponents' names go through Localization.Get; human names are shown as stored.
            pvpPlayer["label_Name"] = Localization.Get("10022") + (cur.m_bAI ? Localization.Get(cur.m_szName) : cur.m_szName);
            pvpPlayer["label_Attack"] = Localization.Get("13105") + ":" + CoreDataManager.instance.m_lstPVPPlayerInfo[realIndex].m_dwAttack;
            pvpPlayer["sprite2d_headIcon"] = CoreStaticDataManager.instance.GetResourceTextureById(CoreDataManager.instance.m_lstPVPPlayerInfo[realIndex].m_dwIcon);
            UIEventTrigger click = m_arrObjPVPPlayers[arrIndex].GetComponent<UIEventTrigger>();
            // Rows are reused, so the old click handler is removed before adding one bound to this
            // realIndex.
            click.onClick.Clear();
            click.onClick.Add(new EventDelegate(delegate()
            {
                PVPVSUI(realIndex, CoreDataManager.instance.m_lstPVPPlayerInfo[realIndex].m_dwRanking);
            }));

        }
    }

    public void PVPVSUI(int index, UInt16 ranking)
    {
        // The checks run in order: own entry, too far above, no attempts left, a message still
        // awaiting reply. Each one stops here, either quietly or with a warning.
        if (CoreDataManager.instance.m_lstPVPPlayerInfo[index].m_dwCharID == CoreDataManager.instance.dwCharID)
        {
            return;
        }
        // Only entries fewer than ten places above your own can be challenged: with currIndex 15,
        // index 6 passes (15 − 6 = 9) and index 5 is refused (10). Entries below you give a
        // negative difference and pass.
        if (currIndex - index >= 10)
        {
            WarnManager.instance.ShowUp(Localization.Get("tips_noranking"), Localization.Get("btn_ok"), null);
            return;
        }
        if (CoreDataManager.instance.PVPTodayLeftCount == 0)
        {
            WarnManager.instance.ShowUp(Localization.Get("tips_tournament_notimes"), Localization.Get("btn_ok"), null);
            return;
        }

        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }

        // The reply handler is hooked only after the request went out and unhooks itself, so it
        // fires once; it reads the entry at index when the reply comes.
        if (PVPManager.instance.GetPVPOnePlayer(ranking)) //避免一直点击重复发
        {
            SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)MSG_PVP.MSG_PVP, (byte)MSG_PVP.MPPVP_QUERY_PLAYER_ACK)] = delegate(System.Object sender, EventArgs e)
            {

                PVPPlayerInfo playerInfo = CoreDataManager.instance.m_lstPVPPlayerInfo[index];

                PVPBattleVSUIManager.instance.ShowUp(playerInfo);
                SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)MSG_PVP.MSG_PVP, (byte)MSG_PVP.MPPVP_QUERY_PLAYER_ACK)] = null;
            };
        }
        else
        {
            MyDebugger.Log("conntion error!");
        }
    }
    //准备买次数弹出框方法 
    public void PVPBuyTimesTips()
    {
        // While attempts remain no purchase is offered, only a notice.
        if (CoreDataManager.instance.PVPTodayLeftCount > 0)
        {
            WarnManager.instance.ShowUp(Localization.Get("tips_buypvptimestips"), Localization.Get("btn_ok"), null);//还可以挑战
            return;
        }
        uint needDiamond = LuaFormulae.instance.PVPTimesDepend(CoreDataManager.instance.PVPTodayBuyCount);
        // Attempts still buyable today are the VIP level's allowance minus those already bought,
        // e.g. 5 − 2 = 3; the dialog shows this with the cost.
        uint times = (uint)CoreStaticDataManager.instance.m_playerVip[CoreDataManager.instance.VIP].m_byCanBuyPVPTimes - (uint)CoreDataManager.instance.PVPTodayBuyCount;
        WarnManager.instance.ShowUp(string.Format(Localization.Get("tips_buypvptimes"), needDiamond, times), Localization.Get("btn_no"), null, Localization.Get("btn_ok"), delegate()
        {
            PVPBuyTimes(needDiamond);
        });
    }
    //买次数方法
    public void PVPBuyTimes(uint needDiamond)
    {
        if (CoreDataManager.instance.Diamond < needDiamond)
        {
            WarnManager.instance.ShowUp(Localization.Get("tips_recruit_nogold"), Localization.Get("btn_ok"), null);
            return;
        }
        // Diamonds and the daily cap are checked again when the dialog is confirmed, against the
        // cost worked out when it opened.
        if (CoreDataManager.instance.PVPTodayBuyCount >= CoreStaticDataManager.instance.m_playerVip[CoreDataManager.instance.VIP].m_byCanBuyPVPTimes)
        {
            WarnManager.instance.ShowUp(Localization.Get("tips_nopvptimestobuy"), Localization.Get("btn_ok"), null);
            return;
        }

        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }

        if (PVPManager.instance.BuyPVPTimes())
        {
            // On reply the remaining count is redrawn, the handler unhooks itself and the purchase
            // is recorded at the cost passed in.
            SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)MSG_PVP.MSG_PVP, (byte)MSG_PVP.MPPVP_BUYTIMES_ACK)] = delegate(System.Object sender, EventArgs e)
            {
                m_uiManager["label_BuyPVPNum"] = Localization.Get("ui_activity_overplus") + CoreDataManager.instance.PVPTodayLeftCount;
                SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)MSG_PVP.MSG_PVP, (byte)MSG_PVP.MPPVP_BUYTIMES_ACK)] = null;

                TDGAItem.OnPurchase("BuyPVPCount", 1, needDiamond);
            };
        }
    }

    public void OnLineUp()
    {
        PVELineUpUIViewManager.instance.ShowUp(LineUpType.LineUpType_Pvp);
    }

    public void PVPRank()
    {
        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }

        // The ranking screen opens only when the rank reply arrives; a failed send is just logged.
        if (PVPManager.instance.GetPVPRankInfo())
        {
            SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)MSG_PVP.MSG_PVP, (byte)MSG_PVP.MPPVP_GETRANK_INFO_ACK)] = delegate(System.Object sender, EventArgs e)
            {
                SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)MSG_PVP.MSG_PVP, (byte)MSG_PVP.MPPVP_GETRANK_INFO_ACK)] = null;
                PVPRankingUIManager.instance.ShowUp();
            };
        }
        else
        {
            MyDebugger.Log("conntion error!");
        }
    }

    public override void Hide()
    {
        base.Hide();
    }

    private void Back()
    {
        MainPageUIViewManager.instance.ShowUp();
    }
    #endregion
}
