/*
 * Builds and fills a PVP ranking panel that shows the ranking list through a scroll view backed by
 * a fixed pool of row objects. The singleton's first access runs UIInstance, which loads the
 * panel, creates the pooled rows with their head icons and registers OnScrollViewChange as the
 * scroll view's cell callback. ShowUp then calls Init, which passes the scroll view the size of
 * CoreDataManager's ranking list. The callback binds one list entry to one pooled row. Both Init
 * and the callback read that same list, so it must be filled before the panel is shown.
 */
using System;
using UnityEngine;

public class PVPRankingUIManager : MainTypeUIViewBase
{
    /// <summary>
    /// The panel creates exactly this many rows; longer ranking lists are shown by rebinding these
    /// rows, not by adding more.
    /// </summary>
    public const uint MAX_RANKING_NUM = 6;
    public UIItemManager m_uiManager;
    private InfinityScroolView m_infinityScrollView;
    private UIGrid m_grid;

    public GameObject[] m_arrObjRankings;
    public UIItemManager[] m_arrRankingUIs;

    public GameObject[] m_arrObjHeadIcons;
    public UIItemManager[] m_arrHeadIconUIs;

    public PVPRankingUIManager()
    {
        UIInstance();
    }

    /// <summary>
    /// Created on the first read of instance; the constructor then builds the whole panel through
    /// UIInstance.
    /// </summary>
    static private PVPRankingUIManager m_instance = null;
    static public PVPRankingUIManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new PVPRankingUIManager();
            }
            return m_instance;
        }
    }

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>(@"PVP/PVPRankingPanel"));
        // Raises the panel's NGUI depth by 100.
        NGUITools.AdjustDepth(m_objSelf, 100);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        m_uiManager[@"btn_back"] = new EventDelegate(Back);

        var scrollView = (GameObject)m_uiManager[@"obj_ScrollView"];
        m_infinityScrollView = scrollView.GetComponent<InfinityScroolView>();
        m_grid = scrollView.GetComponentInChildren<UIGrid>();
        GameObject parentGrid = m_grid.gameObject;
        GameObject source = Resources.Load<GameObject>(@"PVP/PVPRanking");

        m_arrObjRankings = new GameObject[MAX_RANKING_NUM];
        m_arrRankingUIs = new UIItemManager[MAX_RANKING_NUM];
        m_arrObjHeadIcons = new GameObject[MAX_RANKING_NUM];
        m_arrHeadIconUIs = new UIItemManager[MAX_RANKING_NUM];
        // Each row gets a head icon created inside its own obj_headParent, and both UIItemManagers
        // are stored at the same index so the callback can reach them by arrIndex.
        for (int i = 0; i < MAX_RANKING_NUM; ++i)
        {
            m_arrObjRankings[i] = NGUITools.AddChild(parentGrid, source);
            m_arrRankingUIs[i] = m_arrObjRankings[i].GetComponent<UIItemManager>();

            GameObject template = Resources.Load<GameObject>(@"Other/GameIcon");
            GameObject headIcon = NGUITools.AddChild((GameObject)m_arrRankingUIs[i][@"obj_headParent"], template);
            m_arrObjHeadIcons[i] = headIcon;
            m_arrHeadIconUIs[i] = headIcon.GetComponent<UIItemManager>();

            m_arrObjRankings[i].transform.SetSiblingIndex(i);
            headIcon.transform.SetSiblingIndex(i + 1);
        }
        // Lays the rows out once; the callback registered next fills them with content.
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
        // The scroll view only receives the entry count; row content comes from
        // OnScrollViewChange.
        m_infinityScrollView.Init(CoreDataManager.instance.m_lstPVPRankingInfos.Count);
    }


    /// <summary>
    /// arrIndex picks one of the pooled rows, and realIndex is the position in the ranking list.
    /// With four entries, realIndex 5 hides its row instead of binding it.
    /// </summary>
    private void OnScrollViewChange(int arrIndex, int realIndex)
    {
        if (realIndex >= CoreDataManager.instance.m_lstPVPRankingInfos.Count)
        {
            m_arrObjRankings[arrIndex].SetActive(false);
            return;
        }
        m_arrObjRankings[arrIndex].SetActive(true);
        //Ranking
        m_arrRankingUIs[arrIndex][@"label_Ranking"] = realIndex + 1;
        // Only the top three ranks get their own border sprite; rank 4 and below share one.
        switch (realIndex)
        {
            case 0:
                m_arrRankingUIs[arrIndex][@"sprite_RankBonder"] = @"img_list_title_01";
                break;
            case 1:
                m_arrRankingUIs[arrIndex][@"sprite_RankBonder"] = @"img_list_title_02";
                break;
            case 2:
                m_arrRankingUIs[arrIndex][@"sprite_RankBonder"] = @"img_list_title_03";
                break;
            default:
                m_arrRankingUIs[arrIndex][@"sprite_RankBonder"] = @"img_list_title_other";
                break;
        }

        PVPRankingInfo rankInfo = CoreDataManager.instance.m_lstPVPRankingInfos[realIndex];
        PlayerSingleCard player = rankInfo.m_CardStream;
        //Name
        m_arrRankingUIs[arrIndex][@"label_Name"] = rankInfo.m_bAI ? Localization.Get(rankInfo.m_szNickName) : rankInfo.m_szNickName;
        //Attack
        m_arrRankingUIs[arrIndex][@"label_Attack"] = rankInfo.m_dwFighting;
        //HeadICon
        player.SetIcon(m_arrHeadIconUIs[arrIndex]);
    }
    /// <summary>
    /// Shows the PVP enemy selection screen; this panel is not hidden here.
    /// </summary>
    public void Back()
    {
        SelectPVPEnemyManager.instance.ShowUp();
    }
    public override void Hide()
    {
        base.Hide();

    }
}
