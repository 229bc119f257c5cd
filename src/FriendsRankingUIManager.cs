using System;
using UnityEngine;

/// <summary>
/// Friend list in the order held in friendsInfo, drawn through a recycled pool of rows; position 0
/// is shown as rank 1.
/// </summary>
public class FriendsRankingUIManager : MainTypeUIViewBase
{
    #region 初始化

    /// <summary>
    /// Pooled row count, not a friend limit; the friend cap of 40 is checked on the search and
    /// request screens.
    /// </summary>
    public const uint MAX_FRIENDSRANKING_NUM = 6;
    UIItemManager m_uiManager;

    private InfinityScroolView m_infinityScrollView;
    private UIGrid m_grid;


    private GameObject[] m_arrObjFriendRankings; UIItemManager[] m_arrFriendRankingsUI;
    private GameObject[] m_arrObjHeadIcons; UIItemManager[] m_arrHeadIconUIs;

    public FriendsRankingUIManager()
    {
        this.UIInstance();
        // Server reply 82/7 confirms a removal; rebuild the list so the removed row goes away.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(82, 7)] = OnDeleteFriendSuccess;
    }

    // 单态类实体
    private static FriendsRankingUIManager m_instance = null;
    public static FriendsRankingUIManager instance
    {
        get
        {
            if( m_instance == null )
            {
                m_instance = new FriendsRankingUIManager();
            }
            return m_instance;
        }
    }

    protected override void UIInstance()
    {
        // GameObject
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Friends/FriendsRankingPanel")) as GameObject;
        // Depth 100 matches the other friend main pages.
        NGUITools.AdjustDepth(m_objSelf, 100);


        // UI Item Manager
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        // 事件
        m_uiManager["btn_back"] = new EventDelegate(Back);

        // 无限循环滚动框
        GameObject gridParent = m_uiManager["obj_ScrollView"] as GameObject;
        m_infinityScrollView = gridParent.GetComponent<InfinityScroolView>();
        m_grid = gridParent.GetComponentInChildren<UIGrid>();

        GameObject objFriendRankingsParent = m_grid.gameObject;
        GameObject objFriendRanking = Resources.Load<GameObject>("Friends/FriendsRanking");

        m_arrObjFriendRankings = new GameObject[MAX_FRIENDSRANKING_NUM];
        m_arrFriendRankingsUI = new UIItemManager[MAX_FRIENDSRANKING_NUM];

        m_arrObjHeadIcons = new GameObject[MAX_FRIENDSRANKING_NUM];
        m_arrHeadIconUIs = new UIItemManager[MAX_FRIENDSRANKING_NUM];
        for( int i = 0; i < MAX_FRIENDSRANKING_NUM; i++ )
        {
            m_arrObjFriendRankings[i] = NGUITools.AddChild(objFriendRankingsParent, objFriendRanking);
            m_arrFriendRankingsUI[i] = m_arrObjFriendRankings[i].GetComponent<UIItemManager>();

            GameObject headIcon = NGUITools.AddChild(m_arrFriendRankingsUI[i]["obj_headParent"] as GameObject, Resources.Load<GameObject>("Other/GameIcon"));
            m_arrObjHeadIcons[i] = headIcon;
            m_arrHeadIconUIs[i] = headIcon.GetComponent<UIItemManager>();

            // 顺序
            m_arrFriendRankingsUI[i].transform.SetSiblingIndex(i);
        }

        m_grid.Reposition();
        m_infinityScrollView.OnCellChange = OnScrollViewChange;
    }

    /// <summary>
    /// Called by the scroll view each time a pooled row (arrIndex) takes a new list position
    /// (realIndex).
    /// </summary>
    private void OnScrollViewChange(int arrIndex, int realIndex)
    {
        // Hide spare rows when there are fewer friends than pooled rows.
        if( realIndex >= CoreDataManager.instance.friendsInfo.Count )
        {
            m_arrObjFriendRankings[arrIndex].SetActive(false);
            return;
        }
        m_arrObjFriendRankings[arrIndex].SetActive(true);

        UIItemManager itemUI = m_arrFriendRankingsUI[arrIndex];
        FriendInfo friendInfo = CoreDataManager.instance.friendsInfo[realIndex];

        

        // Unlike the request screen, no check for an empty head card; the card is always built and
        // shown.
        CARDSTREAMEX headIcon = friendInfo.m_GeneralStream;
        PlayerSingleCard cardInfo = new PlayerSingleCard(headIcon);
        cardInfo.SetIcon(m_arrHeadIconUIs[arrIndex]);
        itemUI["label_RankingAttack"] = cardInfo.m_AllCombat;
        // The top three positions get their own borders; the rest share one.
        switch (realIndex)
        {
            case 0:
                itemUI["sprite_RankBonder"] = "img_list_title_01";
                break;

            case 1:
                itemUI["sprite_RankBonder"] = "img_list_title_02";
                break;

            case 2:
                itemUI["sprite_RankBonder"] = "img_list_title_03";
                break;

            default:
                itemUI["sprite_RankBonder"] = "img_list_title_other";
                break;
        }

        itemUI["label_RankingName"] = friendInfo.m_szFriendNickName;
        // Rank shown from 1, so realIndex 0 reads "1".
        itemUI["label_Ranking"] = realIndex + 1;
        itemUI["label_RankingVIP"] = "VIP" + friendInfo.m_byVIP;

        UIEventTrigger eventTrigger = m_arrObjFriendRankings[arrIndex].GetComponent<UIEventTrigger>();
        // Rows are reused, so the old handler must be cleared or a tap would act on every friend
        // this row has shown.
        eventTrigger.onClick.Clear();
        eventTrigger.onClick.Add(new EventDelegate(() =>
            {
                SoundManager.instance.NormalBtnSound();
                ShowFriendsInfo(friendInfo);
            }));

        // m_tEndTime is Unix seconds; e.g. 86400 gives 1970-01-02 00:00. The epoch is built
        // without a kind and compared to UtcNow as UTC.
        DateTime serverTime = new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(friendInfo.m_tEndTime);
        TimeSpan t = DateTime.UtcNow - serverTime;
        string strTime;
        // Whole units, truncated: 50 hours shows as 2 days, 90 minutes as 1 hour, and anything
        // under an hour shows as the 1-unit text.
        if( t.TotalDays > 1 )
        {
            strTime = string.Format(Localization.Get("115118"), (int)t.TotalDays);
        }
        else if( t.TotalHours > 1 )
        {
            strTime = string.Format(Localization.Get("115119"), (int)t.TotalHours);
        }
        else
        {
            strTime = string.Format(Localization.Get("115117"), 1);
        }
        itemUI["label_FinallyTime"] = strTime;
    }

    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }

    private void ShowFriendsInfo(FriendInfo friendsInfo)
    {
        // Tapping a friend offers removal; the delete request goes out only on confirm, and the
        // list refreshes when reply 82/7 arrives.
        WarnManager.instance.ShowUp(Localization.Get("115104"), Localization.Get("btn_ok"), () =>
        {
            uint charid = friendsInfo.m_dwFriendCharID;
            FriendsManager.instance.FriendDelete(charid);
        }, Localization.Get("btn_no"));
    }

    public void Init()
    {
        m_infinityScrollView.Init((int)CoreDataManager.instance.friendsInfo.Count);
    }

    private void OnDeleteFriendSuccess(object sender, EventArgs e)
    {
        Init();
    }

    #endregion

    #region 事件响应

    public void Back()
    {
        FriendsFirstUIManager.instance.ShowUp();
    }
    #endregion
}
