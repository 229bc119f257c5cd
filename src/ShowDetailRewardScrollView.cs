/*
 * Base for scroll lists whose rows show an icon, name, description and up to four reward slots,
 * reusing a fixed pool of row objects. The constructor builds the pool under a parent that carries
 * a UIGrid and whose own parent carries the InfinityScroolView. On each cell change, rows past the
 * item count are hidden. Visible rows record their data index and are forwarded to
 * m_deleOnCellChange, where the owner fills them with SetIcon, SetName, SetDescription and
 * SetRewards. A click on a row's get button is translated back to its data index and passed to
 * m_deleOnItemClick.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class ShowDetailRewardScrollView
{
    /// <summary>
    /// Fixed number of reward slots per row; GetRewards may yield more, but SetRewards shows only
    /// this many.
    /// </summary>
    private const int MAX_REWARD_NUM = 4;
    private const uint DIAMOND_PIC_ID = 404102;
    private const string DIAMOND_NAME_ID = "10016";
    private const uint MONEY_PIC_ID = 404101;
    private const string MONEY_NAME_ID = "10015";
    private const uint FRIEND_POINT_PIC_ID = 404104;
    private const string FRIEND_POINT_NAME_ID = "10017";
    private const uint PVP_POINT_PIC_ID = 404105;
    private const string PVP_POINT_NAME_ID = "10039";
    private const uint SOUL_POINT_PIC_ID = 404103;
    private const string SOUL_POINT_NAME_ID = "14106";
    private const uint ENERGY_PIC_ID = 404128;
    private const string ENERGY_NAME_ID = "10040";

    private GameObject m_objParent;
    InfinityScroolView m_infiScrollView;
    int[] m_arrIndexRef;
    GameObject[] m_arrItemObjs;
    /// <summary>
    /// Public so owners can toggle extra widgets in a row by slot index, as the achievement list
    /// does.
    /// </summary>
    public UIItemManager[] m_arrItemUIs;
    UIItemManager[] m_arrIconUIs;

    GameObject[,] m_arrRewardItemObjs;
    UIItemManager[,] m_arrRewardItemUIs;
    UITable[] m_arrRwardTables;

    /// <summary>
    /// Data count from the last Init; rows whose data index reaches it are hidden.
    /// </summary>
    int m_iMaxCount;
    public System.Action<int> m_deleOnItemClick;
    public System.Action<int, int> m_deleOnCellChange;

    protected abstract string m_szItemPath{
        get;
    }

    public ShowDetailRewardScrollView(GameObject _parent, int itemCount)
    {
        m_objParent = _parent;
        // The scroll view is looked up on the parent's parent, so _parent must sit directly under
        // the InfinityScroolView object.
        m_infiScrollView = m_objParent.transform.parent.GetComponent<InfinityScroolView>();

        m_arrItemObjs = new GameObject[itemCount];
        m_arrItemUIs = new UIItemManager[itemCount];

        m_arrRewardItemObjs = new GameObject[itemCount, MAX_REWARD_NUM];
        m_arrRewardItemUIs = new UIItemManager[itemCount, MAX_REWARD_NUM];
        m_arrIndexRef = new int[itemCount];
        m_arrRwardTables = new UITable[itemCount];
        m_arrIconUIs = new UIItemManager[itemCount];
        for (int i = 0; i < itemCount; ++i)
        {
            // m_szItemPath is a virtual call made during base construction, before the subclass
            // constructor body has run.
            m_arrItemObjs[i] = NGUITools.AddChild(m_objParent, Resources.Load<GameObject>(m_szItemPath));
            m_arrItemUIs[i] = m_arrItemObjs[i].GetComponent<UIItemManager>();
            GameObject iconObj = NGUITools.AddChild(m_arrItemUIs[i]["obj_HeadIconParent"] as GameObject, Resources.Load<GameObject>("Other/GameIcon"));
            m_arrIconUIs[i] = iconObj.GetComponent<UIItemManager>();

            GameObject rewardParent = m_arrItemUIs[i]["obj_RewardIconParent"] as GameObject;
            for (int n = 0; n < MAX_REWARD_NUM; ++n)
            {
                m_arrRewardItemObjs[i, n] = NGUITools.AddChild(rewardParent, Resources.Load<GameObject>("Other/RewardTypeSingelItem"));
                m_arrRewardItemUIs[i, n] = m_arrRewardItemObjs[i, n].GetComponent<UIItemManager>();
            }
            m_arrRwardTables[i] = rewardParent.GetComponent<UITable>();

            // Copied per iteration so each closure keeps its own slot number instead of sharing i.
            int currentIndex = i;
            (m_arrItemUIs[i]["obj_GetBtn"] as GameObject).GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(delegate()
            {
                OnItemClick(m_arrIndexRef[currentIndex]);
            }));
        }


        m_objParent.GetComponent<UIGrid>().Reposition();
        m_infiScrollView.OnCellChange = OnScrollViewChange;
    }

    public void Init(int _maxCount)
    {
        // Stored first because OnScrollViewChange compares against it, including any calls made
        // from within m_infiScrollView.Init.
        m_iMaxCount = _maxCount;
        m_infiScrollView.Init(m_iMaxCount);
    }
    void OnItemClick(int realIndex)
    {
        if (m_deleOnItemClick != null)
        {
            m_deleOnItemClick(realIndex);
        }
    }
    void OnScrollViewChange(int arrIndex, int realIndex)
    {
        // Hidden rows keep their previous m_arrIndexRef entry and are not passed to the delegate.
        if (realIndex >= m_iMaxCount)
        {
            m_arrItemObjs[arrIndex].SetActive(false);
        }
        else
        {
            m_arrItemObjs[arrIndex].SetActive(true);
            m_arrIndexRef[arrIndex] = realIndex;
            if (m_deleOnCellChange != null)
            {
                m_deleOnCellChange(arrIndex, realIndex);
            }
        }
    }

    public void SetIcon(int arrIndex, SingleStoreGood icon)
    {
        icon.SetGoodIcon(m_arrIconUIs[arrIndex]);
    }

    public void SetName(int arrIndex, string _name)
    {
        m_arrItemUIs[arrIndex]["label_Name"] = _name;
    }
    public void SetDescription(int arrIndex, string _description)
    {
        m_arrItemUIs[arrIndex]["label_RewardDescription"] = _description;
    }

    public void SetRewards(int arrIndex, SingleStoreGood _good)
    {
        RewardUI[] rewards = GetRewards(_good);

        // Fills at most MAX_REWARD_NUM slots in list order, and the next loop hides the rest, e.g.
        // two rewards show slots 0 and 1 and hide 2 and 3.
        for (int j = 0; j < rewards.Length && j < MAX_REWARD_NUM; ++j)
        {
            m_arrRewardItemObjs[arrIndex, j].SetActive(true);
            m_arrRewardItemUIs[arrIndex, j]["sprite2d_pic"] = rewards[j].m_spritePic;
            m_arrRewardItemUIs[arrIndex, j]["label_description"] = rewards[j].m_szDescription;
        }
        for (int n = rewards.Length; n < MAX_REWARD_NUM; ++n)
        {
            m_arrRewardItemObjs[arrIndex, n].SetActive(false);
        }
        // Re-lays out the table after slots are toggled so the visible rewards close up.
        m_arrRwardTables[arrIndex].Reposition();
    }

    RewardUI[] GetRewards(SingleStoreGood _good)
    {
        // Builds entries in a fixed order: diamond, money, friend points, PVP points, soul points,
        // energy, then each listed item, then each listed card; currency entries appear only when
        // their amount is positive.
        List<RewardUI> _rewards = new List<RewardUI>();

        if (_good.m_reward.m_dwDiamond > 0)
        {
            // Labels join the localized name, an x and the amount, so a reward of 100 diamonds
            // reads as the diamond name followed by x100.
            _rewards.Add(new RewardUI(CoreStaticDataManager.instance.GetResourceTextureById(DIAMOND_PIC_ID), string.Format("{0}x{1}", Localization.Get(DIAMOND_NAME_ID), _good.m_reward.m_dwDiamond)));
        }
        if (_good.m_reward.m_dwMoney > 0)
        {
            _rewards.Add(new RewardUI(CoreStaticDataManager.instance.GetResourceTextureById(MONEY_PIC_ID), string.Format("{0}x{1}", Localization.Get(MONEY_NAME_ID), _good.m_reward.m_dwMoney)));
        }
        if (_good.m_reward.m_dwFriendPoint > 0)
        {
            _rewards.Add(new RewardUI(CoreStaticDataManager.instance.GetResourceTextureById(FRIEND_POINT_PIC_ID), string.Format("{0}x{1}", Localization.Get(FRIEND_POINT_NAME_ID), _good.m_reward.m_dwFriendPoint)));
        }
        if (_good.m_reward.m_dwPVPPoint > 0)
        {
            _rewards.Add(new RewardUI(CoreStaticDataManager.instance.GetResourceTextureById(PVP_POINT_PIC_ID), string.Format("{0}x{1}", Localization.Get(PVP_POINT_NAME_ID), _good.m_reward.m_dwPVPPoint)));
        }
        if (_good.m_reward.m_dwSoulPoint > 0)
        {
            _rewards.Add(new RewardUI(CoreStaticDataManager.instance.GetResourceTextureById(SOUL_POINT_PIC_ID), string.Format("{0}x{1}", Localization.Get(SOUL_POINT_NAME_ID), _good.m_reward.m_dwSoulPoint)));
        }
        
        if (_good.m_reward.m_wEnergy>0)
        {
            _rewards.Add(new RewardUI(CoreStaticDataManager.instance.GetResourceTextureById(ENERGY_PIC_ID), string.Format("{0}x{1}", Localization.Get(ENERGY_NAME_ID), _good.m_reward.m_wEnergy)));
        }

        for (int i = 0; i < _good.m_reward.m_lstItems.Count; ++i)
        {
            // Items and cards are looked up in static data by id for their texture and localized
            // name, while the count comes from the reward entry.
            StaticItemInfo item = CoreStaticDataManager.instance.m_dicItems[_good.m_reward.m_lstItems[i].m_dwId];
            _rewards.Add(new RewardUI(CoreStaticDataManager.instance.GetResourceTextureById(item.m_imageTextureId), string.Format("{0}x{1}", Localization.Get(item.m_itemName), _good.m_reward.m_lstItems[i].m_wNum)));
        }

        for (int n = 0; n < _good.m_reward.m_lstCards.Count; ++n)
        {
            StaticCardInfo card = CoreStaticDataManager.instance.m_dicCards[_good.m_reward.m_lstCards[n].m_dwId];
            _rewards.Add(new RewardUI(CoreStaticDataManager.instance.GetResourceTextureById(card.m_dwHeadTextureID), string.Format("{0}x{1}", Localization.Get(card.m_szCardName), _good.m_reward.m_lstCards[n].m_wNum)));
        }

        // These checks only log; the full list is still returned, and SetRewards caps or hides
        // slots as needed.
        if (_rewards.Count > MAX_REWARD_NUM)
        {
            MyDebugger.Log("{0} 这个物品的奖励数量怎么超过4个了?", _good.m_wGoodsID);
        }
        else if (_rewards.Count == 0)
        {
            MyDebugger.Log("{0} 这个物品怎么没有奖励?", _good.m_wGoodsID);
        }
        return _rewards.ToArray();
    }

    /// <summary>
    /// Sprite and label pair for one reward slot.
    /// </summary>
    class RewardUI
    {
        public Sprite m_spritePic;
        public string m_szDescription;
        public RewardUI(Sprite _pic, string _description)
        {
            m_spritePic = _pic;
            m_szDescription = _description;
        }
    }
}
