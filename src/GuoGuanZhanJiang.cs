/*
 * Four singleton panels for the GuoGuanZhanJiang mode. Each builds its NGUI prefab once in its
 * constructor and refreshes it through ShowUp, which calls base.ShowUp and then Init. Panels hand
 * control to each other by calling another singleton's ShowUp: the main panel opens the ranking
 * panel directly, but opens the reinforcement (Raise) panel only when a registered socket reply
 * arrives after its list request. Picking three reinforcements in the Raise panel passes its
 * selection list by reference to the lineup panel. The lineup panel sends the enter request and
 * starts the game when its registered reply comes back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// Shows five lineup pages in a centering scroll view. On every page, slot 0 holds the player's
/// leader card and slots 1 to 3 hold the three chosen reinforcements. Whichever page the user
/// centers becomes currLineUp, the PlayerBattleArray row used to enter battle.
/// </summary>
public class GuoGuanZhanJiangLineUpUIManager : MainTypeUIViewBase
{
    /// <summary>
    /// Number of lineup pages, and so the number of PlayerBattleArray rows read by Init.
    /// ChapterCenter's indicator positions cover indexes 0 to 4.
    /// </summary>
    public const uint MAX_ZHANJIANGLINEUP_NUM = 5;
    /// <summary>
    /// 四个站位
    /// </summary>
    public const uint MAX_ZHANJIANGLINEUPPOS_NUM = 4;

    UIItemManager m_uiManager;

    UIGrid m_grid;

    public GameObject[] m_arrObjLineUps;
    public UIItemManager[] m_arrLineUpUIs;
    /// <summary>
    /// Indexed [page, slot]; filled once in UIInstance and shown or hidden in Init.
    /// </summary>
    public GameObject[,] m_arrObjLineUpHeadIcons;
    public UIItemManager[,] m_arrLineUpHeadIconUIs;
    /// <summary>
    /// Index of the centered page. Only ChapterCenter sets it, and it stays 0 until the first
    /// center event.
    /// </summary>
    public byte currLineUp;
    /// <summary>
    /// Indexes into weiWangReinforcementList. Init, OnEnterBattle and OnEnterBattleCallBack read
    /// entries 0 to 2, so it must hold at least three before the panel is shown.
    /// </summary>
    public List<int> m_lstHelp = new List<int>();

    /// <summary>
    /// 构造
    /// </summary>
    public GuoGuanZhanJiangLineUpUIManager()
    {
        UIInstance();
        // The enter-battle reply handler exists only once this singleton has been created, that
        // is, after the first access to instance.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(83, 14)] = OnEnterBattleCallBack;
    }

    #region 单例
    static GuoGuanZhanJiangLineUpUIManager m_instance = null;
    /// <summary>
    /// Creates the single instance lazily on first access. The constructor builds the whole panel,
    /// so that first access loads and instantiates the prefabs.
    /// </summary>
    public static GuoGuanZhanJiangLineUpUIManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GuoGuanZhanJiangLineUpUIManager();
            }
            return m_instance;
        }
    }
    #endregion

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("GuoGuanZhanJiang/GuoGuanZhanJiangLineUpPanel"));
        NGUITools.AdjustDepth(m_objSelf, 100);

        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        m_uiManager["btn_back"] = new EventDelegate(SelectLineUpPageBack);
        m_uiManager["btn_StartGame"] = new EventDelegate(OnEnterBattle);

        GameObject scrollViewInfinityItemControls = (GameObject)m_uiManager["obj_ScrollView"];
        m_grid = scrollViewInfinityItemControls.GetComponentInChildren<UIGrid>();

        // Centering a page on the grid reports it to ChapterCenter; this is the only way the
        // selected lineup changes.
        m_grid.GetComponent<UICenterOnChild>().onCenter = ChapterCenter;

        GameObject gridGameObject = m_grid.gameObject;
        GameObject lineUp = Resources.Load<GameObject>("GuoGuanZhanJiang/GuoGuanZhanJiangLineUp");

        m_arrObjLineUps = new GameObject[MAX_ZHANJIANGLINEUP_NUM];
        m_arrLineUpUIs = new UIItemManager[MAX_ZHANJIANGLINEUP_NUM];
        m_arrObjLineUpHeadIcons = new GameObject[MAX_ZHANJIANGLINEUP_NUM, MAX_ZHANJIANGLINEUPPOS_NUM];
        m_arrLineUpHeadIconUIs = new UIItemManager[MAX_ZHANJIANGLINEUP_NUM, MAX_ZHANJIANGLINEUPPOS_NUM];

        // Pages are named Line0 to Line4 because ChapterCenter parses the index back out of the
        // name. Each page gets four icons, placed under obj_CardParent0 to obj_CardParent3.
        for (int i = 0; i < MAX_ZHANJIANGLINEUP_NUM; i++)
        {
            m_arrObjLineUps[i] = NGUITools.AddChild(gridGameObject, lineUp);
            m_arrLineUpUIs[i] = m_arrObjLineUps[i].GetComponent<UIItemManager>();
            m_arrObjLineUps[i].name = "Line" + i;
            for (int j = 0; j < MAX_ZHANJIANGLINEUPPOS_NUM; j++)
            {
                GameObject icon = NGUITools.AddChild((GameObject)m_arrLineUpUIs[i]["obj_CardParent" + j]
                    , Resources.Load<GameObject>("Other/GameIcon"));
                m_arrObjLineUpHeadIcons[i, j] = icon;
                m_arrLineUpHeadIconUIs[i, j] = icon.GetComponent<UIItemManager>();
                NGUITools.AdjustDepth(icon.transform.parent.gameObject, 10);
            }
            // Sibling order matches the array index, so Reposition lays the pages out in Line0 to
            // Line4 order.
            m_arrObjLineUps[i].transform.SetSiblingIndex(i);
        }
        m_grid.Reposition();

    }

    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }

    /// <summary>
    /// Refreshes all five pages. The leader slot comes from PlayerBattleArray[i, 0], and slots 1 to
    /// 3 come from m_lstHelp, so the helpers are the same on every page. The leader card, or null,
    /// and the helper cards then go to CardItemUIManager.SetLineConten for the page's content area.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < MAX_ZHANJIANGLINEUP_NUM; i++)
        {
            List<PlayerSingleCard> card = new List<PlayerSingleCard>();
            PlayerSingleCard cardPlay = null;
            m_arrLineUpUIs[i]["label_MainName"] = CoreDataManager.instance.NickName;
            // Only column 0 of each row is read. 0xffff hides the leader icon and leaves cardPlay
            // null.
            if (CoreDataManager.instance.PlayerBattleArray[i, 0] != 0xffff)
            {
                PlayerSingleCard player = CoreDataManager.instance.GetPlayerSingleCard(CoreDataManager.instance.PlayerBattleArray[i, 0]);
                m_arrObjLineUpHeadIcons[i, 0].SetActive(true);
                player.SetIcon(m_arrLineUpHeadIconUIs[i, 0]);
                cardPlay = player;
            }
            else
                m_arrObjLineUpHeadIcons[i, 0].SetActive(false);


            // j runs 1 to 3 and reads m_lstHelp[j - 1]. For example, slot 2 shows the
            // reinforcement at m_lstHelp[1].
            for (int j = 1; j < MAX_ZHANJIANGLINEUPPOS_NUM; j++)
            {
                card.Add(CoreDataManager.instance.weiWangReinforcementList[m_lstHelp[j - 1]].m_Card);
                CoreDataManager.instance.weiWangReinforcementList[m_lstHelp[j - 1]].m_Card.SetIcon(m_arrLineUpHeadIconUIs[i, j]);
                m_arrLineUpUIs[i]["label_HelpName" + j] = CoreDataManager.instance.weiWangReinforcementList[m_lstHelp[j - 1]].m_szNickName;
            }
            UIItemManager conten = ((GameObject)m_arrLineUpUIs[i]["obj_Conten"]).GetComponent<UIItemManager>();
            CardItemUIManager.instance.SetLineConten(conten, cardPlay, card);
        }
    }

    /// <summary>
    /// Entry point from the Raise panel. It keeps a reference to the caller's list rather than a
    /// copy, so the Raise panel clearing its list later is visible here as well.
    /// </summary>
    public void ShowUp(List<int> lstHelp)
    {
        m_lstHelp = lstHelp;
        ShowUp();
    }

    #region Button回调
    /// <summary>
    /// 回上一页
    /// </summary>
    public void SelectLineUpPageBack()
    {
        // Reopening the Raise panel runs its Init, which clears the shared selection list.
        GuoGuanZhanJiangRaiseUIManager.instance.ShowUp();
    }

    /// <summary>
    /// Does nothing while a request is pending. If the centered page's leader slot is 0xffff, it
    /// shows a warning and sends nothing.
    /// </summary>
    private void OnEnterBattle()
    {
        if (MessageManager.s_instance.m_bWaiting)
            return;

        if (CoreDataManager.instance.PlayerBattleArray[currLineUp, 0] == 0xffff)
        {
            WarnManager.instance.ShowUp(Localization.Get("112108"), Localization.Get("btn_no"), null);
            return;
        }
        
        // An AI reinforcement is sent as 0xff; any other is sent as its list index cast to byte.
        // For example, m_lstHelp = {4, 7, 2} with entry 7 being AI sends 4, 0xff, 2.
        byte weiDouzhanId0 = CoreDataManager.instance.weiWangReinforcementList[m_lstHelp[0]].m_bISAI ? (byte)0xff : (byte)(m_lstHelp[0]);
        byte weiDouzhanId1 = CoreDataManager.instance.weiWangReinforcementList[m_lstHelp[1]].m_bISAI ? (byte)0xff : (byte)(m_lstHelp[1]);
        byte weiDouzhanId2 = CoreDataManager.instance.weiWangReinforcementList[m_lstHelp[2]].m_bISAI ? (byte)0xff : (byte)(m_lstHelp[2]);
        GuoGuanZhanJiangManager.instance.GuoGuanZhanJiangEnter(currLineUp, weiDouzhanId0, weiDouzhanId1, weiDouzhanId2);
    }

    /// <summary>
    /// Runs when the server answers the enter request. It reads currLineUp and m_lstHelp at reply
    /// time, so both must still match what OnEnterBattle sent. It passes the reinforcement cards
    /// themselves, not their ids.
    /// </summary>
    private void OnEnterBattleCallBack(object sender, EventArgs e)
    {
        ushort guoGuanId = CoreStaticDataManager.instance.GetGuoGuanZhanJiangID();
        GuoGuanZhanJiangGame.StartGame(
            guoGuanId,
            currLineUp,
            CoreDataManager.instance.weiWangReinforcementList[m_lstHelp[0]].m_Card,
            CoreDataManager.instance.weiWangReinforcementList[m_lstHelp[1]].m_Card,
            CoreDataManager.instance.weiWangReinforcementList[m_lstHelp[2]].m_Card
            );
    }
    #endregion

    /// <summary>
    /// Takes the lineup index from the centered object's name. "Line3" gives 3 and moves the
    /// indicator to x = -100 + 3 * 50 = 50, so pages 0 to 4 map to -100 to 100 in steps of 50.
    /// </summary>
    private void ChapterCenter(GameObject obj)
    {
        string position = obj.name.ToString();
        currLineUp = byte.Parse(position.Replace("Line", string.Empty));
        m_uiManager["localPos_Point"] = new Vector3(-100 + currLineUp * 50, 0);
    }

    public override void Hide()
    {
        base.Hide();
    }
}
/// <summary>
/// Lists every entry of weiWangReinforcementList through an infinity scroll view that recycles five
/// cells. Clicking a cell toggles its selection, and the third selection opens the lineup panel.
/// </summary>
public class GuoGuanZhanJiangRaiseUIManager : MainTypeUIViewBase
{
    public const uint MAX_RAISE_NUM = 5;

    public UIItemManager m_uiManager;

    private InfinityScroolView m_infinityScrollView;
    private UIGrid m_grid;

    public GameObject[] m_arrObjHelps;
    public UIItemManager[] m_arrHelpUIs;
    public GameObject[] m_arrObjHeadIcons;
    public UIItemManager[] m_arrHeadIconUIs;
    public GameObject[] m_arrObjAttributes;
    public UIItemManager[] m_arrAttributesUIs;

    /// <summary>
    /// Maps each recycled cell to the data index it currently shows. It is written on every cell
    /// change and read on click.
    /// </summary>
    private int[] m_arrRefIndex;

    /// <summary>
    /// Selected reinforcement indexes in selection order. Init clears it, and it is handed by
    /// reference to the lineup panel.
    /// </summary>
    public List<int> m_lstReinforcement = new List<int>();

    /// <summary>
    /// 构造
    /// </summary>
    public GuoGuanZhanJiangRaiseUIManager()
    {
        UIInstance();
    }

    #region 单例
    private static GuoGuanZhanJiangRaiseUIManager m_instance = null;
    public static GuoGuanZhanJiangRaiseUIManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GuoGuanZhanJiangRaiseUIManager();
            }
            return m_instance;
        }
    }
    #endregion

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("GuoGuanZhanJiang/GuoGuanZhanJiangRaisePanel"));
        NGUITools.AdjustDepth(m_objSelf, 100);

        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        m_uiManager["btn_back"] = new EventDelegate(Back);

        GameObject scrollViewInfinityItemControls = (GameObject)m_uiManager["obj_ScrollView"];
        m_infinityScrollView = scrollViewInfinityItemControls.GetComponent<InfinityScroolView>();
        m_grid = scrollViewInfinityItemControls.GetComponentInChildren<UIGrid>();

        GameObject gridGameObject = m_grid.gameObject;
        GameObject helpPre = Resources.Load<GameObject>("Battle/HelpUIManager");

        m_arrObjHelps = new GameObject[MAX_RAISE_NUM];
        m_arrHelpUIs = new UIItemManager[MAX_RAISE_NUM];
        m_arrObjHeadIcons = new GameObject[MAX_RAISE_NUM];
        m_arrHeadIconUIs = new UIItemManager[MAX_RAISE_NUM];
        m_arrObjAttributes = new GameObject[MAX_RAISE_NUM];
        m_arrAttributesUIs = new UIItemManager[MAX_RAISE_NUM];

        m_arrRefIndex = new int[MAX_RAISE_NUM];

        for (int i = 0; i < MAX_RAISE_NUM; i++)
        {
            m_arrObjHelps[i] = NGUITools.AddChild(gridGameObject, helpPre);
            m_arrHelpUIs[i] = m_arrObjHelps[i].GetComponent<UIItemManager>();
            GameObject icon = NGUITools.AddChild((GameObject)m_arrHelpUIs[i]["obj_headParent"]
                , Resources.Load<GameObject>("Other/GameIcon"));
            m_arrObjHeadIcons[i] = icon;
            m_arrHeadIconUIs[i] = icon.GetComponent<UIItemManager>();

            m_arrObjHelps[i].transform.SetSiblingIndex(i);

            GameObject attr = NGUITools.AddChild((GameObject)m_arrHelpUIs[i]["obj_AttributeParent"]
                ,Resources.Load<GameObject>("Card/Attribute"));
            m_arrObjAttributes[i] = attr;
            m_arrAttributesUIs[i] = attr.GetComponent<UIItemManager>();
            m_arrObjHelps[i].transform.SetSiblingIndex(i);

            NGUITools.AdjustDepth(m_arrObjAttributes[i], 110);

            // A per-iteration copy, so each click lambda captures its own cell index instead of
            // the single loop variable i.
            int j = i;
            m_arrObjHelps[i].GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(() => { SelectReinforcement(j); }));
        }
        m_grid.Reposition();

        // From here on, the scroll view calls OnScrollViewChange whenever a cell is bound to a
        // data index.
        m_infinityScrollView.OnCellChange = OnScrollViewChange;
    }

    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }

    public void Init()
    {
        m_lstReinforcement.Clear();
        // Clearing the selection before sizing the scroll view means every opening starts with
        // nothing selected.
        m_infinityScrollView.Init(CoreDataManager.instance.weiWangReinforcementList.Count);
    }

    /// <summary>
    /// Binds cell arrIndex to data row realIndex; indexes past the end of the list hide the cell.
    /// The raise mark is recomputed from m_lstReinforcement, so a recycled cell shows its new row's
    /// selection, not its old one. Friend points are blanked and hidden in this mode.
    /// </summary>
    private void OnScrollViewChange(int arrIndex, int realIndex)
    {
        m_arrRefIndex[arrIndex] = realIndex;
        if (realIndex >= CoreDataManager.instance.weiWangReinforcementList.Count)
        {
            m_arrObjHelps[arrIndex].SetActive(false);
            return;
        }
        m_arrObjHelps[arrIndex].SetActive(true);

        SingleReinforcement help = CoreDataManager.instance.weiWangReinforcementList[realIndex];
        BattleUIManager.instance.SetHelp(help, m_arrHelpUIs[arrIndex]);

        m_arrHelpUIs[arrIndex]["label_FriendPoint"] = string.Empty;
        m_arrHelpUIs[arrIndex]["active_FriendPoint"] = false;
        m_arrHelpUIs[arrIndex]["active_Raise"] = m_lstReinforcement.Contains(realIndex);
        // A new CardAttributeUI wrapper is built around the cell's attribute widgets on every
        // bind.
        CardAttributeUI attr = new CardAttributeUI(m_arrAttributesUIs[arrIndex]);
        attr.SetValue(CoreDataManager.instance.weiWangReinforcementList[realIndex].m_Card);
        CoreDataManager.instance.weiWangReinforcementList[realIndex].m_Card.SetIcon(m_arrHeadIconUIs[arrIndex]);
    }

    /// <summary>
    /// 选择支援
    /// </summary>
    /// <param name="arrIndex"></param>
    private void SelectReinforcement(int arrIndex)
    {
        // Toggles the data row behind the clicked cell. Count >= 3 is checked only when adding, so
        // deselecting never opens the lineup panel.
        int realIndex = m_arrRefIndex[arrIndex];
        if (m_lstReinforcement.Contains(realIndex))
        {
            m_lstReinforcement.Remove(realIndex);
            m_arrHelpUIs[arrIndex]["active_Raise"] = false;
        }
        else
        {
            m_lstReinforcement.Add(realIndex);
            m_arrHelpUIs[arrIndex]["active_Raise"] = true;
            if (m_lstReinforcement.Count >= 3)
            {
                GuoGuanZhanJiangLineUpUIManager.instance.ShowUp(m_lstReinforcement);
            }
        }
    }

    #region Button回调
    private void Back()
    {
        // Returns to the mode's main panel.
        GuoGuanZhanJiangUIManager.instance.ShowUp();
    }
    #endregion
    public override void Hide()
    {
        base.Hide();
    }
}
/// <summary>
/// Shows rankingList in an infinity scroll view that recycles six cells. Each bind fills rank, VIP,
/// name, combat, layer and round, and decodes a PlayerSingleCard from the entry's stream to get the
/// combat value and icon.
/// </summary>
public class GuoGuanZhanJiangRankingUIManager : MainTypeUIViewBase
{
    public const uint MAX_RANKING_NUM = 6;

    public UIItemManager m_uiManager;

    private InfinityScroolView m_infinityScrollView;
    private UIGrid m_grid;

    public GameObject[] m_arrObjRankings;
    public UIItemManager[] m_arrRankingUIs;
    public GameObject[] m_arrObjHeadIcons;
    public UIItemManager[] m_arrHeadIconUIs;

    /// <summary>
    /// 构造
    /// </summary>
    public GuoGuanZhanJiangRankingUIManager()
    {
        UIInstance();
    }

    #region 单例
    private static GuoGuanZhanJiangRankingUIManager m_instance = null;
    public static GuoGuanZhanJiangRankingUIManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GuoGuanZhanJiangRankingUIManager();
            }
            return m_instance;
        }
    }
    #endregion

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("GuoGuanZhanJiang/GuoGuanZhanJiangRankingPanel"));
        NGUITools.AdjustDepth(m_objSelf, 100);

        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        m_uiManager["btn_back"] = new EventDelegate(Back);

        GameObject scrollViewInfinityItemControls = (GameObject)m_uiManager["obj_ScrollView"];
        m_infinityScrollView = scrollViewInfinityItemControls.GetComponent<InfinityScroolView>();
        m_grid = scrollViewInfinityItemControls.GetComponentInChildren<UIGrid>();

        GameObject gridGameObject = m_grid.gameObject;
        GameObject rankingPre = Resources.Load<GameObject>("GuoGuanZhanJiang/GuoGuanZhanJiangRanking");

        m_arrObjRankings = new GameObject[MAX_RANKING_NUM];
        m_arrRankingUIs = new UIItemManager[MAX_RANKING_NUM];
        m_arrObjHeadIcons = new GameObject[MAX_RANKING_NUM];
        m_arrHeadIconUIs = new UIItemManager[MAX_RANKING_NUM];

        for (int i = 0; i < MAX_RANKING_NUM; i++)
        {
            m_arrObjRankings[i] = NGUITools.AddChild(gridGameObject, rankingPre);
            m_arrRankingUIs[i] = m_arrObjRankings[i].GetComponent<UIItemManager>();
            GameObject icon = NGUITools.AddChild((GameObject)m_arrRankingUIs[i]["obj_headIconParent"]
                , Resources.Load<GameObject>("Other/GameIcon"));
            m_arrObjHeadIcons[i] = icon;
            m_arrHeadIconUIs[i] = icon.GetComponent<UIItemManager>();
            m_arrObjRankings[i].transform.SetSiblingIndex(i);
            icon.transform.SetSiblingIndex(i + 1);
        }
        m_grid.Reposition();

        m_infinityScrollView.OnCellChange = OnScrollViewChange;
    }

    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }

    public void Init()
    {
        m_infinityScrollView.Init(CoreDataManager.instance.rankingList.Count);
    }

    private void OnScrollViewChange(int arrIndex, int realIndex)
    {
        if (realIndex >= CoreDataManager.instance.rankingList.Count)
        {
            m_arrObjRankings[arrIndex].SetActive(false);
            return;
        }
        m_arrObjRankings[arrIndex].SetActive(true);

        // The displayed rank is 1-based: row 0 shows 1.
        m_arrRankingUIs[arrIndex]["label_Ranking"] = realIndex + 1;
        // Rows 0, 1 and 2 each get their own background sprite; every later row shares the "other"
        // sprite.
        switch (realIndex)
        {
            case 0:
                m_arrRankingUIs[arrIndex]["sprite_RankingBg"] = "img_list_title_01";
                break;
            case 1:
                m_arrRankingUIs[arrIndex]["sprite_RankingBg"] = "img_list_title_02";
                break;
            case 2:
                m_arrRankingUIs[arrIndex]["sprite_RankingBg"] = "img_list_title_03";
                break;
            default:
                m_arrRankingUIs[arrIndex]["sprite_RankingBg"] = "img_list_title_other";
                break;
        }

        m_arrRankingUIs[arrIndex]["label_VIP"] = "VIP" + CoreDataManager.instance.rankingList[realIndex].m_byVip;
        // A fresh card is decoded on every bind, including when a cell scrolls back into view.
        PlayerSingleCard card = new PlayerSingleCard(CoreDataManager.instance.rankingList[realIndex].m_stream);
        m_arrRankingUIs[arrIndex]["label_Name"] = CoreDataManager.instance.rankingList[realIndex].m_szName;
        m_arrRankingUIs[arrIndex]["label_Attack"] = card.m_AllCombat;
        m_arrRankingUIs[arrIndex]["label_Layer"] = CoreDataManager.instance.rankingList[realIndex].m_byLayer;
        m_arrRankingUIs[arrIndex]["label_Round"] = CoreDataManager.instance.rankingList[realIndex].m_wRound;

        card.SetIcon(m_arrHeadIconUIs[arrIndex]);
    }

    #region Button回调
    public void Back()
    {
        GuoGuanZhanJiangUIManager.instance.ShowUp();
    }
    #endregion
    public override void Hide()
    {
        base.Hide();
    }
}
/// <summary>
/// Entry panel of the mode: shows kill layer, round and remaining attempts. It opens the ranking
/// panel directly and the reinforcement panel only after a server reply.
/// </summary>
public class GuoGuanZhanJiangUIManager : MainTypeUIViewBase
{
    public UIItemManager m_uiManager;

    /// <summary>
    /// 构造
    /// </summary>
    public GuoGuanZhanJiangUIManager()
    {
        UIInstance();
        // Both message words go to the same handler, so either reply opens the Raise panel.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(83, 11)] = OnSuccessRcements;
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(83, 12)] = OnSuccessRcements;
    }

    #region 单例
    private static GuoGuanZhanJiangUIManager m_instance = null;
    public static GuoGuanZhanJiangUIManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GuoGuanZhanJiangUIManager();
            }
            return m_instance;
        }
    }
    #endregion

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("GuoGuanZhanJiang/GuoGuanZhanJiangPanel"));
        NGUITools.AdjustDepth(m_objSelf, 100);

        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        // MainPageUIViewManager.instance is evaluated here, when this panel is built, not when the
        // button is clicked.
        m_uiManager["btn_Back"] = new EventDelegate(MainPageUIViewManager.instance.ShowUp);
        m_uiManager["btn_Raise"] = new EventDelegate(OnRaise);
        m_uiManager["btn_Sort"] = new EventDelegate(OnSort);
    }

    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }

    /// <summary>
    /// Remaining attempts = formula base - used count + VIP bonus for the current VIP level. For
    /// example, 5 - 2 + 1 shows 4.
    /// </summary>
    public void Init()
    {
        m_uiManager["label_KillNum"] = Localization.Get("21102") + CoreDataManager.instance.AllGuoGuanZhanJiangLayer;
        m_uiManager["label_Round"] = Localization.Get("21104") + CoreDataManager.instance.GuoGuanZhanJiangRound;
        //VIP增加次数
		byte viptimes = CoreStaticDataManager.instance.m_playerVip[CoreDataManager.instance.VIP].m_byGuoGuanZhanJiangTimes;
        m_uiManager["label_BattleNum"] = Localization.Get("21103") + (LuaFormulae.instance.GuoGuanZhanJiangTimes() - CoreDataManager.instance.GuoGuanZhanJiangCount + viptimes);
    }

    #region Button回调
    /// <summary>
    /// Does not open the Raise panel itself. It sends the list request, and OnSuccessRcements opens
    /// the panel when the reply arrives. Does nothing while another request is pending.
    /// </summary>
    public void OnRaise()
    {
        if (MessageManager.s_instance.m_bWaiting)
            return;

        GuoGuanZhanJiangManager.instance.WeiWangReinforcementsList();
    }

    public void OnSort()
    {
        GuoGuanZhanJiangRankingUIManager.instance.ShowUp();
    }

    public void OnSuccessRcements(object sender, EventArgs e)
    {
        GuoGuanZhanJiangRaiseUIManager.instance.ShowUp();
    }
    #endregion

    public override void Hide()
    {
        base.Hide();
    }
}
