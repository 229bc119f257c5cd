/*
 * Shows a reward popup listing currency amounts and up to ten card and item icons. RewardTypeUI
 * wraps the panel's table: it builds the icon pool once, hides every currency row on reset, shows
 * a row only for a nonzero amount, and fills icons with cards first, then items.
 * RewardUIViewManager is a single lazily created popup whose typed ShowUp overloads each reset the
 * rows through the parameterless ShowUp, set the amounts their response carries, fill the icons,
 * and finally recompute layout and background height.
 */
using UnityEngine;

public class RewardTypeUI
{
    /// <summary>
    /// Size of the icon pool; the cards and items of one reward share these ten slots.
    /// </summary>
    const int MAX_ICON_INSTANCE_COUNT = 10;

    UIItemManager m_uiRewardManager;
    GameObject[] m_arrIconObjs;
    UIItemManager[] m_arrIconUIs;
    GameObject m_objTable;
    GameObject m_objValueType;
    GameObject m_objIconType;

    UITable m_table;
    UIGrid m_gridValue;
    UIGrid m_gridIcon; 

    public RewardTypeUI(GameObject _obj)
    {
        m_objTable = _obj;
        m_table = m_objTable.GetComponent<UITable>();
        m_uiRewardManager = m_objTable.GetComponent<UIItemManager>();

        m_arrIconObjs = new GameObject[MAX_ICON_INSTANCE_COUNT];
        m_arrIconUIs = new UIItemManager[MAX_ICON_INSTANCE_COUNT];

        m_objValueType = (GameObject)m_uiRewardManager["obj_ValueTypeGrid"];
        m_gridValue = m_objValueType.GetComponent<UIGrid>();

        m_objIconType = (GameObject)m_uiRewardManager["obj_IconTypeGrid"];
        m_gridIcon = m_objIconType.GetComponent<UIGrid>();

        // Icons are created once here and reused by SetIcons, which only toggles them on and off.
        for (int i = 0; i < MAX_ICON_INSTANCE_COUNT; i++)
        {
            m_arrIconObjs[i] = NGUITools.AddChild(m_objIconType, Resources.Load("Other/GameIcon") as GameObject);
            m_arrIconUIs[i] = m_arrIconObjs[i].GetComponent<UIItemManager>();
        }
    }

    /// <summary>
    /// Hides all five currency rows; each Set method only turns its own row on, so this has to run
    /// first to clear amounts from a previous reward.
    /// </summary>
    public void ResetValueType()
    {
        ((GameObject)m_uiRewardManager["obj_Diamond"]).SetActive(false);
        ((GameObject)m_uiRewardManager["obj_Money"]).SetActive(false);
        ((GameObject)m_uiRewardManager["obj_SoulPoint"]).SetActive(false);
        ((GameObject)m_uiRewardManager["obj_FriendPoint"]).SetActive(false);
        ((GameObject)m_uiRewardManager["obj_PvpPoint"]).SetActive(false);
    }

    public void InitPostion()
    {
        // Lays out the two inner grids before the table that holds them, so the table places them
        // after their contents are arranged.
        m_gridValue.Reposition();
        m_gridIcon.Reposition();
        m_table.Reposition();
    }

    public void SetDiamond(uint v)
    {
        // An amount of 0 leaves the row hidden as ResetValueType left it.
        if (v > 0)
        {
            ((GameObject)m_uiRewardManager["obj_Diamond"]).SetActive(true);
            m_uiRewardManager["label_Diamond"] = v.ToString();
        }
    }

    public void SetMoney(uint v)
    {
        if (v > 0)
        {
            ((GameObject)m_uiRewardManager["obj_Money"]).SetActive(true);
            m_uiRewardManager["label_Money"] = v.ToString();
        }
    }

    public void SetSoulPoint(uint v)
    {
        if (v > 0)
        {
            ((GameObject)m_uiRewardManager["obj_SoulPoint"]).SetActive(true);
            m_uiRewardManager["label_SoulPoint"] = v.ToString();
        }
    }

    public void SetFriendPoint(uint v)
    {
        if (v > 0)
        {
            ((GameObject)m_uiRewardManager["obj_FriendPoint"]).SetActive(true);
            m_uiRewardManager["label_FriendPoint"] = v.ToString();
        }
    }
    
    public void SetPvpPoint(uint v)
    {
        if (v > 0)
        {
            ((GameObject)m_uiRewardManager["obj_PvpPoint"]).SetActive(true);
            m_uiRewardManager["label_PvpPoint"] = v.ToString();
        }
    }

    public void SetIcons(PlayerSingleCard[] cards, PlayerSingleItem[] items)
    {
        // Cards take slots from 0 and items follow: 3 cards and 2 items fill slots 0 to 4, and
        // slots 5 to 9 are hidden.
        for (int i = 0; i < cards.Length; ++i )
        {
            m_arrIconObjs[i].SetActive(true);
            cards[i].SetIcon(m_arrIconUIs[i]);
        }

        for (int i = 0; i < items.Length; ++i)
        {
            int index = i + cards.Length;
            m_arrIconObjs[index].SetActive(true);
            items[i].SetIcon(m_arrIconUIs[index]);
        }

        // Hides the slots left showing by a previous, larger reward.
        for (int i = items.Length + cards.Length; i < MAX_ICON_INSTANCE_COUNT; i++)
        {
            m_arrIconObjs[i].SetActive(false);
        }
    }
}


public class RewardUIViewManager : PopUpTypeUIViewBase
{
    UIItemManager m_uiManager = null;

    RewardTypeUI m_cReward;
    GameObject m_objTable;

    public RewardUIViewManager()
        : base()
    {
        UIInstance();
    }

    static RewardUIViewManager m_instance = null;
    public static RewardUIViewManager instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new RewardUIViewManager();
            return m_instance;
        }
    }

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI((GameObject)Resources.Load("Other/RewardPanel"));
        NGUITools.AdjustDepth(m_objSelf, 250);

        m_uiManager = m_objSelf.GetComponent<UIItemManager>();


        m_objTable = (GameObject)m_uiManager["obj_table"];

        m_cReward = new RewardTypeUI(m_objTable);

        // onclick
        m_uiManager["onclick_CloseBtn"] = new EventDelegate(OnCloseBtn);
    }

    public override void ShowUp()
    {
        base.ShowUp();
        // Each typed overload calls this ShowUp first, so the currency rows are reset before the
        // new amounts are set.
        Init();
        SoundManager.instance.PlaySound(100085);
    }

    void InitPostion()
    {
        // Runs last in each overload, once rows and icons are set.
        m_cReward.InitPostion();
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(m_objTable.transform);
        // Background height is the table's measured height plus 440: content spanning 300 units
        // gives 740.
        m_uiManager["height_bg"] = (int)(bounds.max.y - bounds.min.y + 440);
    }

    void Init()
    {
        m_cReward.ResetValueType();
    }

    public void ShowUp(MailPriceResponse prize)
    {
        ShowUp();

        m_cReward.SetDiamond(prize.m_dwDiamond);
        m_cReward.SetMoney(prize.m_dwMoney);
        m_cReward.SetSoulPoint(prize.m_dwSoulPoint);
        m_cReward.SetFriendPoint(prize.m_dwFriendlyPoint);
        m_cReward.SetPvpPoint(prize.m_dwPvpPoint);
        m_cReward.SetIcons(prize.m_arrCards, prize.m_arrItems);

        InitPostion();
    }

    /// <summary>
    /// This response type sets no PvP point amount, so that row stays hidden.
    /// </summary>
    public void ShowUp(TaskGetPriceResponse prize)
    {
        ShowUp();

        m_cReward.SetDiamond(prize.m_dwDiamond);
        m_cReward.SetMoney(prize.m_dwMoney);
        m_cReward.SetSoulPoint(prize.m_dwSoulPoint);
        m_cReward.SetFriendPoint(prize.m_dwFriendPoint);
        m_cReward.SetIcons(prize.m_arrCards, prize.m_arrItems);

        InitPostion();
    }

    public void ShowUp(AchievementGetPriceResponse prize)
    {
        ShowUp();

        m_cReward.SetDiamond(prize.m_dwDiamond);
        m_cReward.SetMoney(prize.m_dwMoney);
        m_cReward.SetSoulPoint(prize.m_dwSoulPoint);
        m_cReward.SetPvpPoint(prize.m_dwPVPPoint);
        m_cReward.SetFriendPoint(prize.m_dwFriendPoint);
        m_cReward.SetIcons(prize.m_arrCards, prize.m_arrItems);

        InitPostion();
    }

    public void ShowUp(ActivityGetPriceResponse prize)
    {
        ShowUp();

        m_cReward.SetDiamond(prize.m_dwDiamond);
        m_cReward.SetMoney(prize.m_dwMoney);
        m_cReward.SetSoulPoint(prize.m_dwSoulPoint);
        m_cReward.SetPvpPoint(prize.m_dwPVPPoint);
        m_cReward.SetFriendPoint(prize.m_dwFriendPoint);
        m_cReward.SetIcons(prize.m_arrCards, prize.m_arrItems);

        InitPostion();
    }

    public void ShowUp(PrizeGetPriceResponse prize)
    {
        ShowUp();

        m_cReward.SetDiamond(prize.m_dwDiamond);
        m_cReward.SetMoney(prize.m_dwMoney);
        m_cReward.SetSoulPoint(prize.m_dwSoulPoint);
        m_cReward.SetPvpPoint(prize.m_dwPVPPoint);
        m_cReward.SetFriendPoint(prize.m_dwFriendPoint);
        m_cReward.SetIcons(prize.m_arrCards, prize.m_arrItems);

        InitPostion();
    }

    public void ShowUp(PayGetPriceResponse prize)
    {
        ShowUp();

        m_cReward.SetDiamond(prize.m_dwDiamond);
        m_cReward.SetMoney(prize.m_dwMoney);
        m_cReward.SetSoulPoint(prize.m_dwSoulPoint);
        m_cReward.SetPvpPoint(prize.m_dwPVPPoint);
        m_cReward.SetFriendPoint(prize.m_dwFriendPoint);
        m_cReward.SetIcons(prize.m_arrCards, prize.m_arrItems);

        InitPostion();
    }

    /// <summary>
    /// Only icons are shown; every currency row stays hidden from the reset.
    /// </summary>
    public void ShowUp(BlackMarketGetPriceResponse prize)
    {
        ShowUp();

        m_cReward.SetIcons(prize.m_arrCards, prize.m_arrItems);

        InitPostion();
    }

    /// <summary>
    /// For a response passed as object: shows it through its typed overload.
    /// </summary>
    public void ShowUp(object prize)
    {
        // Only these two response types are handled; any other object, including null, shows
        // nothing.
        if (prize is TaskGetPriceResponse)
        {
            ShowUp((TaskGetPriceResponse)prize);
        }
        else if (prize is BlackMarketGetPriceResponse)
        {
            ShowUp((BlackMarketGetPriceResponse)prize);
        }
    }

    void OnCloseBtn()
    {
        // Hides the popup; the icon pool and rows stay built for the next show.
        this.Hide();
    }
}
