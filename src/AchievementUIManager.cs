/*
 * Shows the player's achievements in a pooled scroll view and lets completed ones be claimed. The
 * lazily created singleton builds the panel once in UIInstance. It wires an
 * AchTaskShowDetailRewardScroolView with six reusable rows to callbacks that fill each row from
 * CoreDataManager.instance.m_lstPlayerAchievements and handle its get button. A claim goes out
 * through AchievementManager.GetAchievementPrize. When the matching socket response arrives,
 * OnGetAchievementPrice refreshes the list and opens the reward view.
 */
using System;
using UnityEngine;
public class AchTaskShowDetailRewardScroolView : ShowDetailRewardScrollView
{
    public AchTaskShowDetailRewardScroolView(GameObject _parent, int itemCount)
        : base(_parent, itemCount)
    { }
    /// <summary>
    /// Prefab path the base constructor loads for every row; it is read during base construction,
    /// so it must not depend on anything this class sets in its own constructor.
    /// </summary>
    protected override string m_szItemPath
    {
        get { return "Other/AchTaskObject"; }
    }
}

public class AchievementUIManager : MainTypeUIViewBase
{
    /// <summary>
    /// Number of row objects pooled and recycled by the scroll view, not a limit on how many
    /// achievements can be listed.
    /// </summary>
    const int MAX_INTANCE_ITEM_ROW_NUM = 6;
    UIItemManager m_uiManager;
    AchTaskShowDetailRewardScroolView m_achievementSV;

    public AchievementUIManager()
    {
        UIInstance();
    }
    private static AchievementUIManager m_instance = null;
    public static AchievementUIManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new AchievementUIManager();
            }
            return m_instance;
        }
    }
    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Task/AchievementPanel"));
        NGUITools.AdjustDepth(m_objSelf, 100);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        m_uiManager["btn_Back"] = new EventDelegate(Back);
        GameObject obj_sv = m_uiManager["obj_ScrollView"] as GameObject;
        m_achievementSV = new AchTaskShowDetailRewardScroolView(obj_sv, MAX_INTANCE_ITEM_ROW_NUM);
        m_achievementSV.m_deleOnItemClick = OnItemClick;
        m_achievementSV.m_deleOnCellChange = OnScrollViewChange;

        // Registered once at construction, under the key built from the achievement pack type and
        // the get-prize response code.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(ePackType.PACK_ACHIEVEMENT, (byte)eAchievementSTC.eAchievementSTC_GetprizeRes)] = OnGetAchievementPrice;
    }
    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }

    public override void Hide()
    {
        base.Hide();
    }

    void OnItemClick(int realIndex)
    {
        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }
        // Only the Complete status sends a claim; Progress and Gainprize rows ignore the click, as
        // does any click while MessageManager.s_instance.m_bWaiting is set.
        switch (CoreDataManager.instance.m_lstPlayerAchievements[realIndex].m_eStatus)
        {
            case eAchievementStatus.eAchievementStatus_Progress:
                break;
            case eAchievementStatus.eAchievementStatus_Complete:
                AchievementManager.instance.GetAchievementPrize(CoreDataManager.instance.m_lstPlayerAchievements[realIndex].m_wID);
                break;
            case eAchievementStatus.eAchievementStatus_Gainprize:
                break;
        }
    }

    public void Init()
    {
        // Passes the current achievement count, so the list must already be up to date;
        // OnGetAchievementPrice calls this again after a claim.
        m_achievementSV.Init(CoreDataManager.instance.m_lstPlayerAchievements.Count);
    }

    void OnScrollViewChange(int arrIndex, int realIndex)
    {
        // Only the first entry of m_lstRewards is used, for both the icon and the reward slots.
        GameAchievementData _data = CoreDataManager.instance.m_lstPlayerAchievements[realIndex];
        m_achievementSV.SetIcon(arrIndex, _data.m_lstRewards[0]);
        m_achievementSV.SetName(arrIndex, Localization.Get(_data.m_szName));
        m_achievementSV.SetDescription(arrIndex, Localization.Get( _data.m_szDescription));
        m_achievementSV.SetRewards(arrIndex, _data.m_lstRewards[0]);
        // The status picks which one of the three row widgets is visible: the get button for
        // Complete, the progress text for Progress, the claimed mark for Gainprize.
        switch (_data.m_eStatus)
        {
            case eAchievementStatus.eAchievementStatus_Complete:
                (m_achievementSV.m_arrItemUIs[arrIndex]["obj_GetBtn"] as GameObject).SetActive(true);
                (m_achievementSV.m_arrItemUIs[arrIndex]["obj_progressText"] as GameObject).SetActive(false);
                (m_achievementSV.m_arrItemUIs[arrIndex]["obj_isGet"] as GameObject).SetActive(false);
                break;
            case eAchievementStatus.eAchievementStatus_Progress:
                (m_achievementSV.m_arrItemUIs[arrIndex]["obj_GetBtn"] as GameObject).SetActive(false);
                (m_achievementSV.m_arrItemUIs[arrIndex]["obj_progressText"] as GameObject).SetActive(true);
                (m_achievementSV.m_arrItemUIs[arrIndex]["obj_isGet"] as GameObject).SetActive(false);
                // Current over maximum progress, e.g. 3 of 10 reads 3/10.
                m_achievementSV.m_arrItemUIs[arrIndex]["label_progressText"] = string.Format("{0}/{1}", _data.m_dwProgressVal, _data.m_dwMaxProgress);
                break;
            case eAchievementStatus.eAchievementStatus_Gainprize:
                (m_achievementSV.m_arrItemUIs[arrIndex]["obj_GetBtn"] as GameObject).SetActive(false);
                (m_achievementSV.m_arrItemUIs[arrIndex]["obj_progressText"] as GameObject).SetActive(false);
                (m_achievementSV.m_arrItemUIs[arrIndex]["obj_isGet"] as GameObject).SetActive(true);
                break;
        }
    }

    void OnGetAchievementPrice(object sender, EventArgs e)
    {
        // Init runs before the reward view opens so the rows show updated statuses; the response
        // arrives as EventArgs and the cast gives null if it is another type.
        Init();
        RewardUIViewManager.instance.ShowUp(e as AchievementGetPriceResponse);
    }
    void Back()
    {
        MainPageUIViewManager.instance.ShowUp();
    }
}
