/*
 * Builds and fills the PvP challenge screen, which shows the chosen opponent's three cards against
 * the player's five saved lineups of three slots each. The panel and all rows and icons are
 * created once, in the constructor of the lazily made singleton. Each ShowUp refills them from
 * CoreDataManager. A row name of the form LineN lets the centring callback record which lineup is
 * in the middle. Battle checks that lineup, works out the result locally through RecordPVPManager,
 * sends it through PVPManager, and opens PVPSceneUIManager only when the success reply arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// pvp 挑战阵容
/// </summary>
public class PVPBattleVSUIManager : MainTypeUIViewBase
{
    /// <summary>
    /// Number of lineup rows built, so PlayerBattleArray's first dimension must not exceed it or
    /// icon lookups go out of range.
    /// </summary>
    public const uint Max_PVPLINEUP_NUM = 5;
    /// <summary>
    /// Slots per lineup, which is also the number of enemy cards read and shown; bounds the second
    /// icon dimension.
    /// </summary>
    public const uint Max_ONEPVPLINEUPPOS_NUM = 3;
    public UIItemManager m_uiManager;
    private InfinityScroolView m_infinityScrollView;
    private UIGrid m_grid;

    private PVPPlayerInfo m_CurrEnemyInfo;

    public GameObject[] m_arrObjPVPPlayerInfos;
    public UIItemManager[] m_arrPVPPlayerInfoUIs;
    public GameObject m_objPVPEnemyInfos;
    public UIItemManager m_PVPEnemyInfoUIs;

    /// <summary>
    /// Indexed [lineup row, slot]; filled in UIInstance and shown or hidden per slot in Init.
    /// </summary>
    public GameObject[,] m_arrObjPlayerIcon;
    public UIItemManager[,] m_arrPlayerIconUI;
    public GameObject[] m_arrObjEnemyIcon;
    public UIItemManager[] m_arrEnemyIconUI;

    /// <summary>
    /// Index of the row currently centred in the scroll view, set by ChapterCenter and read by
    /// Battle, including inside its reply handler.
    /// </summary>
    public int currPlayerLineUp = 0;

    /// <summary>
    /// Enemy cards gathered by Init; Battle wraps them in PVPScenePlayer objects, so Init must run
    /// before Battle.
    /// </summary>
    private List<PlayerSingleCard> enemyList = new List<PlayerSingleCard>();
    public PVPBattleVSUIManager()
    {
        UIInstance();
    }

    static private PVPBattleVSUIManager m_instance = null;
    /// <summary>
    /// The first access builds the whole panel, because the constructor calls UIInstance.
    /// </summary>
    static public PVPBattleVSUIManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new PVPBattleVSUIManager();
            }
            return m_instance;
        }
    }

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>(@"PVP/PVPBattleVSPanel"));
        NGUITools.AdjustDepth(m_objSelf, 100);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        // Assigning an EventDelegate through the indexer wires the named button to the method.
        m_uiManager[@"btn_back"] = new EventDelegate(Back);

        var scrollView = (GameObject)m_uiManager[@"obj_ScrollView"];
        m_infinityScrollView = scrollView.GetComponent<InfinityScroolView>();
        m_grid = scrollView.GetComponentInChildren<UIGrid>();
        // Centring a row reports it to ChapterCenter, which turns its name into currPlayerLineUp.
        m_grid.GetComponent<UICenterOnChild>().onCenter = ChapterCenter;

        GameObject gridParent = m_grid.gameObject;

        m_arrObjPVPPlayerInfos = new GameObject[Max_PVPLINEUP_NUM];
        m_arrPVPPlayerInfoUIs = new UIItemManager[Max_PVPLINEUP_NUM];
        m_arrObjPlayerIcon = new GameObject[Max_PVPLINEUP_NUM, Max_ONEPVPLINEUPPOS_NUM];
        m_arrPlayerIconUI = new UIItemManager[Max_PVPLINEUP_NUM, Max_ONEPVPLINEUPPOS_NUM];
        m_arrObjEnemyIcon = new GameObject[Max_ONEPVPLINEUPPOS_NUM];
        m_arrEnemyIconUI = new UIItemManager[Max_ONEPVPLINEUPPOS_NUM];

        GameObject objPVPPlayerInfo = Resources.Load<GameObject>(@"PVP/PVPPlayerInfo");
        GameObject objIcon = Resources.Load<GameObject>(@"Other/GameIcon");
        for (int ii = 0; ii < Max_PVPLINEUP_NUM; ++ii)
        {
            m_arrObjPVPPlayerInfos[ii] = NGUITools.AddChild(gridParent, objPVPPlayerInfo);
            // The name LineN is the only link from a centred row back to its index; ChapterCenter
            // parses it, so renaming breaks selection.
            m_arrObjPVPPlayerInfos[ii].name = @"Line" + ii;
            m_arrPVPPlayerInfoUIs[ii] = m_arrObjPVPPlayerInfos[ii].GetComponent<UIItemManager>();
            // Lets a drag that starts on a row scroll the whole list.
            m_arrObjPVPPlayerInfos[ii].AddComponent(typeof(UIDragScrollView));
            m_arrObjPVPPlayerInfos[ii].transform.SetSiblingIndex(ii);

            for (int jj = 0; jj < Max_ONEPVPLINEUPPOS_NUM; ++jj)
            {
                m_arrObjPlayerIcon[ii, jj] = NGUITools.AddChild(m_arrPVPPlayerInfoUIs[ii][@"obj_IconParent" + jj] as GameObject, objIcon);
                m_arrPlayerIconUI[ii, jj] = m_arrObjPlayerIcon[ii, jj].GetComponent<UIItemManager>();
                m_arrObjPlayerIcon[ii, jj].transform.SetSiblingIndex(ii + 1);
            }
        }

        // The enemy card reuses the player-row prefab, placed under EnemyParent instead of the
        // grid.
        m_objPVPEnemyInfos = NGUITools.AddChild(m_uiManager[@"EnemyParent"] as GameObject, objPVPPlayerInfo);
        m_PVPEnemyInfoUIs = m_objPVPEnemyInfos.GetComponent<UIItemManager>();
        m_objPVPEnemyInfos.transform.SetSiblingIndex(2);

        for (int ii = 0; ii < Max_ONEPVPLINEUPPOS_NUM; ++ii)
        {
            m_arrObjEnemyIcon[ii] = NGUITools.AddChild(m_PVPEnemyInfoUIs[@"obj_IconParent" + ii] as GameObject, objIcon);
            m_arrEnemyIconUI[ii] = m_arrObjEnemyIcon[ii].GetComponent<UIItemManager>();
        }

        m_uiManager[@"btn_PVPBattle"] = new EventDelegate(Battle);
        m_uiManager[@"btn_LineUp"] = new EventDelegate(OnLineUp);


    }

    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }

    /// <summary>
    /// Sets the enemy first because Init, run from ShowUp, reads m_CurrEnemyInfo; calling the plain
    /// ShowUp before any enemy was set makes Init dereference null.
    /// </summary>
    public void ShowUp(PVPPlayerInfo enemyInfo)
    {
        m_CurrEnemyInfo = enemyInfo;
        ShowUp();
    }
    /// <summary>
    /// Refills every label and icon each time the panel opens: first the enemy block from the first
    /// three entries of m_arrPlayerPVPBattleArray, then one row per saved lineup.
    /// </summary>
    public void Init()
    {
        enemyList.Clear();
        uint dwEnemyAllHp = 0;
        for (int i = 0; i < Max_ONEPVPLINEUPPOS_NUM; i++)
        {
            PlayerSingleCard player = CoreDataManager.instance.m_sPlayerPVPBattleArray.m_arrPlayerPVPBattleArray[i];
            enemyList.Add(player);
            // The enemy HP label shows this unformatted sum of the three cards' m_AllHp.
            dwEnemyAllHp += player.m_AllHp;
            player.SetIcon(m_arrEnemyIconUI[i]);
        }
        // AI opponents store a localization key as their name, so only they go through
        // Localization.Get.
        m_PVPEnemyInfoUIs["label_Name"] = m_CurrEnemyInfo.m_bAI ? Localization.Get(m_CurrEnemyInfo.m_szName) : m_CurrEnemyInfo.m_szName;
        m_PVPEnemyInfoUIs["label_Sort"] = m_CurrEnemyInfo.m_dwRanking;
        m_PVPEnemyInfoUIs["label_Attack"] = m_CurrEnemyInfo.m_dwAttack;
        m_PVPEnemyInfoUIs["label_Hp"] = dwEnemyAllHp;

        for (int i = 0; i < CoreDataManager.instance.PlayerBattleArray.GetLength(0); i++)
        {
            List<PlayerSingleCard> tenPlayerList = new List<PlayerSingleCard>();
            uint dwAllHp = 0;
            uint dwAllCombat = 0;
            for (int j = 0; j < CoreDataManager.instance.PlayerBattleArray.GetLength(1); j++)
            {
                PlayerSingleCard player = null;
                // A slot holding 65535 counts as empty: no card is fetched, its HP and combat are
                // not added, and its icon is hidden.
                if (CoreDataManager.instance.PlayerBattleArray[i, j] != 65535)
                {
                    player = CoreDataManager.instance.GetPlayerSingleCard(CoreDataManager.instance.PlayerBattleArray[i, j]);
                    tenPlayerList.Add(player);
                    dwAllHp += player.m_AllHp;
                    dwAllCombat += player.m_AllCombat;
                    m_arrObjPlayerIcon[i, j].SetActive(true);
                }
                else
                {
                    m_arrObjPlayerIcon[i, j].SetActive(false);
                }
                if (player != null)
                {
                    player.SetIcon(m_arrPlayerIconUI[i, j]);
                }
            }

            m_arrPVPPlayerInfoUIs[i][@"label_Name"] = CoreDataManager.instance.NickName;
            // A ranking of 0 is shown as the text 2000+; any other value is printed as is.
            m_arrPVPPlayerInfoUIs[i][@"label_Sort"] = CoreDataManager.instance.queryList.m_dwYourRanking == 0 ? @"2000+" : CoreDataManager.instance.queryList.m_dwYourRanking.ToString();
            // Totals of zero, as for a lineup with every slot empty, leave the label blank instead
            // of showing 0.
            m_arrPVPPlayerInfoUIs[i][@"label_Attack"] = dwAllCombat == 0 ? string.Empty : dwAllCombat.ToString();
            m_arrPVPPlayerInfoUIs[i][@"label_Hp"] = dwAllHp == 0 ? string.Empty : dwAllHp.ToString();
        }


     }
    /// <summary>
    /// Refuses to fight unless all three slots of the centred lineup are filled, shows a localized
    /// warning otherwise, then decides and reports the result.
    /// </summary>
    public void Battle()
    {
        bool flag = true;
        for (int i = 0; i < Max_ONEPVPLINEUPPOS_NUM; i++)
        {
            if (CoreDataManager.instance.PlayerBattleArray[currPlayerLineUp, i] == 65535)
            {
                flag = false;
            }
        }
        if (!flag)
        {
            WarnManager.instance.ShowUp(string.Format(@"{0}", Localization.Get("tips_nomain")), string.Format(@"{0}", Localization.Get("btn_ok")), null);
            return;
        }
        List<PVPScenePlayer> enemys = new List<PVPScenePlayer>();
        for (int i = 0; i < enemyList.Count; i++)
        {
            enemys.Add(new PVPScenePlayer(enemyList[i]));

        }

        // While another message is pending, nothing is sent and the click does nothing.
        if (MessageManager.s_instance.m_bWaiting)
            return;
        // The win or loss is settled here, before the request, and passed on to both the save call
        // and the scene.
        bool isWin = RecordPVPManager.instance.Init((byte)currPlayerLineUp, enemys);
        // The success handler is registered only if the save request went out; otherwise only a
        // log line is written.
        if (PVPManager.instance.SavePlayerPVPBattleArray((byte)currPlayerLineUp, isWin))
        {
            // The lambda reads currPlayerLineUp and m_CurrEnemyInfo when the reply arrives, not
            // when Battle ran.
            SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)MainType.MT_PVP, (byte)PVPSubType.ST_REQ_PVP_SUCCESS)] = (sender, e) =>
            {
                // A fresh PVPScenePlayer list is built for the scene instead of reusing the one
                // given to RecordPVPManager.
                List<PVPScenePlayer> enemys2 = new List<PVPScenePlayer>();
                for (int i = 0; i < enemyList.Count; i++)
                {
                    enemys2.Add(new PVPScenePlayer(enemyList[i]));

                }
                
                PVPPointEventArgs ev = e as PVPPointEventArgs;
                PVPSceneUIManager.instance.ShowUp((byte)currPlayerLineUp, enemys2, isWin, ev.m_dwPvpPoint, m_CurrEnemyInfo.m_bAI ? Localization.Get(m_CurrEnemyInfo.m_szName) : m_CurrEnemyInfo.m_szName);

                // Clearing the handler makes it fire once per battle request.
                SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)MainType.MT_PVP, (byte)PVPSubType.ST_REQ_PVP_SUCCESS)] = null;
            };
        }
        else
        {
            MyDebugger.Log("conntion error!");
        }
    }

    private void ChapterCenter(GameObject obj)
    {
        string strobj = obj.name.ToString();
        // Row Line3 gives lineup 3, and the marker moves to x = -100 + 3 * 50 = 50; rows 0 to 4
        // map to x from -100 to 100.
        currPlayerLineUp = byte.Parse(strobj.Replace(@"Line", string.Empty));
        m_uiManager[@"localPos_Point"] = new Vector3(-100 + currPlayerLineUp * 50, 0);
    }
    public void OnLineUp()
    {
        // Opens the shared lineup editor in its Vs mode so the player can change the saved
        // lineups.
        PVELineUpUIViewManager.instance.ShowUp(LineUpType.LineUpType_Vs);
    }

    public void Back()
    {
        SelectPVPEnemyManager.instance.ShowUp();
    }
    public override void Hide()
    {
        base.Hide();

    }
}
