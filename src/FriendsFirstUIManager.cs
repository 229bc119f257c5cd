using UnityEngine;

/// <summary>
/// Friends hub page that only routes to the ranking, search and request screens.
/// </summary>
public class FriendsFirstUIManager : MainTypeUIViewBase
{
    #region 初始化
    /// <summary>
    /// Public so other code can reach the panel's named widgets.
    /// </summary>
    public UIItemManager m_uiManager;

    /// <summary>
    /// Building the instance creates its panel at once, so the first access to instance loads the
    /// prefab.
    /// </summary>
    public FriendsFirstUIManager()
    {
        UIInstance();
        
    }
    private static FriendsFirstUIManager m_instance = null;
    public static FriendsFirstUIManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new FriendsFirstUIManager();
            }
            return m_instance;
        }
    }


    protected override void UIInstance()
    {
        // GameObject
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Friends/FriendsFirstPanel"));
        // Same depth as the other friend pages, which swap with this one rather than stack over
        // it.
        NGUITools.AdjustDepth(m_objSelf, 100);

        // UI Item Manager
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        // 事件
        m_uiManager["btn_Back"] = new EventDelegate(Back);

        // Each button opens a singleton screen; the first press builds that screen's panel.
        m_uiManager["btn_FriendsRanking"] = new EventDelegate(OnFriendsRanking);
        m_uiManager["btn_FriendsSearch"] = new EventDelegate(OnFriendsSearch);
        m_uiManager["btn_FriendsApply"] = new EventDelegate(OnFriendsApply);
    }

    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }

    /// <summary>
    /// Nothing to refresh; kept so ShowUp matches the other pages.
    /// </summary>
    public void Init()
    {
        
    }
    #endregion

    #region 响应事件
    public void OnFriendsRanking()
    {
        FriendsRankingUIManager.instance.ShowUp();
    }

    public void OnFriendsSearch()
    {
        FriendsSearchUIManager.instance.ShowUp();
    }

    public void OnFriendsApply()
    {
        FriendsApplyUIManager.instance.ShowUp();
    }

    /// <summary>
    /// Leaves the friends section for the main page, not the previous screen.
    /// </summary>
    public void Back()
    {
        MainPageUIViewManager.instance.ShowUp();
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
