using System;
using UnityEngine;

/// <summary>
/// Screen listing incoming friend requests; accepting one asks for confirmation, then sends the
/// acceptance and drops the request locally.
/// </summary>
public class FriendsApplyUIManager : MainTypeUIViewBase
{
    #region 初始化

    /// <summary>
    /// Size of the recycled row pool, not a cap on requests; the infinity scroll view rebinds these
    /// rows as the list scrolls.
    /// </summary>
    public const uint MAX_FRIENDSAPPLY_NUM = 5;
    UIItemManager m_uiManager;

    private InfinityScroolView m_infinityScrollView;
    private UIGrid m_grid;

    private GameObject[] m_arrObjApply; UIItemManager[] m_arrApplyUIs;
    private GameObject[] m_arrObjApplyHeadIcons; UIItemManager[] m_arrApplyHeadIconUIs;


    /// <summary>
    /// Maps each pooled row to the request index it currently shows, so a click reads the row's
    /// present data rather than the index it was built with.
    /// </summary>
    private int[] m_arrIndexRef;

    public FriendsApplyUIManager()
    {
        this.UIInstance();
        // Server reply 82/15 removes one request; the handler is registered once because the
        // instance is built once.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(82, 15)] = DeleteOneApplyInfo;
    }

    // 单态类实体
    private static FriendsApplyUIManager m_instance = null;
    /// <summary>
    /// Lazily built on first access; construction loads the panel and creates the row pool, so the
    /// first call costs the most.
    /// </summary>
    public static FriendsApplyUIManager instance
    {
        get
        {
            if( m_instance == null )
            {
                m_instance = new FriendsApplyUIManager();
            }
            return m_instance;
        }
    }

    protected override void UIInstance()
    {
        // GameObject
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Friends/FriendsApplyPanel")) as GameObject;
        // Depth 100 keeps the panel above the main page; the search popup uses 250 to sit above
        // this.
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
        GameObject objFriendRanking = Resources.Load<GameObject>("Friends/FriendsApply");

        // 初始化申请信息
        m_arrObjApply = new GameObject[MAX_FRIENDSAPPLY_NUM];
        m_arrApplyUIs = new UIItemManager[MAX_FRIENDSAPPLY_NUM];

        m_arrObjApplyHeadIcons = new GameObject[MAX_FRIENDSAPPLY_NUM];
        m_arrApplyHeadIconUIs = new UIItemManager[MAX_FRIENDSAPPLY_NUM];

        m_arrIndexRef = new int[MAX_FRIENDSAPPLY_NUM];
        for (int i = 0; i < MAX_FRIENDSAPPLY_NUM; i++)
        {
            m_arrObjApply[i] = NGUITools.AddChild(objFriendRankingsParent, objFriendRanking);
            m_arrApplyUIs[i] = m_arrObjApply[i].GetComponent<UIItemManager>();

            GameObject headIcon = NGUITools.AddChild(m_arrApplyUIs[i]["obj_headParent"] as GameObject, Resources.Load<GameObject>("Other/GameIcon"));
            m_arrObjApplyHeadIcons[i] = headIcon;
            m_arrApplyHeadIconUIs[i] = headIcon.GetComponent<UIItemManager>();

            // 顺序
            m_arrObjApply[i].transform.SetSiblingIndex(i);
            // Copy the loop variable so each closure keeps its own row slot; capturing i would
            // leave every row with the final value.
            int tmp = i;
            m_arrObjApply[i].GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(() =>
                {
                    OnItemClick(m_arrIndexRef[tmp]);
                }));
        }
        // Lay out the pooled rows once, before the scroll view starts rebinding them.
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
        // Sizing the scroll view to the request count makes it call OnScrollViewChange for the
        // visible rows; call it again whenever the list changes.
        m_infinityScrollView.Init((int)CoreDataManager.instance.appleyFriendsInfo.Count);
    }
    #endregion

    #region 事件响应
    private void OnItemClick(int realIndex)
    {

        // The accept action runs only from the confirm button; realIndex is read when it is
        // pressed, so the list must not shift first.
        WarnManager.instance.ShowUp(Localization.Get("tips_friendship_ifadd"), Localization.Get("btn_no"), () =>
            {
                // Refusing: the (82,15) reply removes the row at currIndex.
                currIndex = realIndex;
                FriendsManager.instance.RefuseApply(CoreDataManager.instance.appleyFriendsInfo[realIndex].m_dwApplyID);
            }, Localization.Get("btn_friendship_offer_agree"), () =>
            {
                AgreenBtnEvent(CoreDataManager.instance.appleyFriendsInfo[realIndex]); 
            });
    }

    private void OnScrollViewChange(int arrIndex, int realIndex)
    {
        // Recorded before the range check, so a hidden row still holds the index it was last
        // given.
        m_arrIndexRef[arrIndex] = realIndex;

        // Rows past the end of the list are hidden, not destroyed, so the pool can be reused when
        // the list grows.
        if (realIndex >= CoreDataManager.instance.appleyFriendsInfo.Count)
        {
            m_arrObjApply[arrIndex].SetActive(false);
            return;
        }
        m_arrObjApply[arrIndex].SetActive(true);

        ApplyFriendInfo item = CoreDataManager.instance.appleyFriendsInfo[realIndex];
        UIItemManager itemUI = m_arrApplyUIs[arrIndex];
        itemUI["label_RankingName"] = item.m_szApplyNickName;
        itemUI["label_RankingVIP"] = "VIP" + item.m_byVIP;

        CARDSTREAMEX headIcon = item.m_GeneralStream;
        // A serial of 0, or a card code missing from the static table, means no usable head card;
        // the icon is hidden and power shows as placeholders.
        if (headIcon.ItemPart.ui64Serial != 0 && CoreStaticDataManager.instance.m_dicCards.ContainsKey(headIcon.ItemPart.dwCode))
        {
            MyDebugger.Log(headIcon.ItemPart.dwCode.ToString());
            m_arrObjApplyHeadIcons[arrIndex].SetActive(true);
            PlayerSingleCard cardInfo = new PlayerSingleCard(headIcon);
            cardInfo.SetIcon(m_arrApplyHeadIconUIs[arrIndex]);
            itemUI["label_RankingAttack"] = cardInfo.m_AllCombat;
        }
        else
        {
            m_arrObjApplyHeadIcons[arrIndex].SetActive(false);
            itemUI["label_RankingAttack"] = "????";
        }
    }

    private void AgreenBtnEvent(ApplyFriendInfo applyFriendInfo)
    {
        // Ignore the tap while another server request is pending, so one request is not accepted
        // twice.
        if (MessageManager.s_instance.m_bWaiting)
            return;

        // Friend cap of 40, the same limit the search screen checks.
        if (CoreDataManager.instance.friendsInfo.Count >= 40)
        {
            WarnManager.instance.ShowUp(Localization.Get("tips_friendship_addfriend_mefull"), Localization.Get("btn_ok"), null);
            return;
        }

        // Friends are matched by nickname here; a request from someone already a friend is dropped
        // without contacting the server.
        for (int i = 0; i < CoreDataManager.instance.friendsInfo.Count; i++)
        {
            if (CoreDataManager.instance.friendsInfo[i].m_szFriendNickName == applyFriendInfo.m_szApplyNickName)
            {
                WarnManager.instance.ShowUp(Localization.Get("tips_friendship_old"), Localization.Get("btn_ok"), null);
                CoreDataManager.instance.DeleteApplyFriends(applyFriendInfo.m_szApplyNickName);
                Init();
                return;
            }
        }

        // Local removal happens only if the message was sent; if sending fails the request stays
        // listed.
        if (FriendsManager.instance.ConfirmationFriendAdd(applyFriendInfo.m_dwApplyID))
        {
            CoreDataManager.instance.DeleteApplyFriends(applyFriendInfo.m_szApplyNickName);
            Init();
        }
        else
        {
            MyDebugger.Log("conntion error!");
        }
    }

    private void Back()
    {
        FriendsFirstUIManager.instance.ShowUp();
    }

    private int currIndex;
    /// <summary>
    /// Removes the entry at currIndex, the request just refused (set in OnItemClick); (82,15)
    /// answers only a refusal.
    /// </summary>
    private void DeleteOneApplyInfo(object sender, EventArgs e)
    {
        CoreDataManager.instance.DeleteApplyFriends(CoreDataManager.instance.appleyFriendsInfo[currIndex].m_szApplyNickName);
        Init();
    }
    #endregion

    /// <summary>
    /// 隐藏,释放资源
    /// </summary>
    public override void Hide()
    {

        base.Hide();
    }
}
