using UnityEngine;

/// <summary>
/// A store good or reward bundle: its static entry from the Store script, plus the player's buy
/// record when the server sent one. Shown by the icon of its first reward.
/// </summary>
public class SingleStoreGood : IGameIcon
{
    // Resource ids of the currency pictures, the same as the reward list uses.
    private const uint DIAMOND_PIC_ID = 404102;
    private const uint MONEY_PIC_ID = 404101;
    private const uint FRIEND_POINT_PIC_ID = 404104;
    private const uint PVP_POINT_PIC_ID = 404105;
    private const uint SOUL_POINT_PIC_ID = 404103;
    private const uint ENERGY_PIC_ID = 404128;

    public ushort m_wGoodsID;
    public string m_wGoodsName;
    public string m_wDiscribe;
    public string m_wDiscribe3;
    public byte m_byOnlyBuy;
    public sGoodsBuyPack m_BuyPack;
    public GoodsCost m_cost;
    public GoodsReward m_reward;

    /// <summary>
    /// The id must be in CoreStaticDataManager.m_marketList; there is no buy record.
    /// </summary>
    public SingleStoreGood(ushort _wGoodsID)
        : this(CoreStaticDataManager.instance.m_marketList[_wGoodsID], null)
    {
    }

    public SingleStoreGood(StaticMarketInfo _info, sGoodsBuyPack _buyPack)
    {
        m_wGoodsID = _info.m_wGoodsID;
        m_wGoodsName = _info.m_wGoodsName;
        m_wDiscribe = _info.m_wDiscribe;
        m_wDiscribe3 = _info.m_wDiscribe3;
        m_byOnlyBuy = _info.m_byOnlyBuy;
        m_cost = _info.m_cost;
        m_reward = _info.m_reward;
        m_BuyPack = _buyPack;
    }

    /// <summary>
    /// Icon of the first reward with its amount.
    /// </summary>
    public void SetIcon(UIItemManager _ui)
    {
        uint dwNum;
        _ui["sprite2d_Icon"] = GetFirstRewardSprite(out dwNum);
        ((GameObject)_ui["obj_Number"]).SetActive(true);
        _ui["label_Number"] = dwNum.ToString();
    }

    /// <summary>
    /// Icon of the first reward without the amount, for rows that list the rewards beside it.
    /// </summary>
    public void SetGoodIcon(UIItemManager _ui)
    {
        uint dwNum;
        _ui["sprite2d_Icon"] = GetFirstRewardSprite(out dwNum);
        ((GameObject)_ui["obj_Number"]).SetActive(false);
    }

    /// <summary>
    /// The first reward in the order the reward list shows them: diamond, money, friend points, PvP
    /// points, soul points, energy, items, cards. A good with no reward gives a null sprite and 0.
    /// </summary>
    private Sprite GetFirstRewardSprite(out uint _dwNum)
    {
        uint dwPicID = 0;
        _dwNum = 0;
        if (m_reward.m_dwDiamond > 0) { dwPicID = DIAMOND_PIC_ID; _dwNum = m_reward.m_dwDiamond; }
        else if (m_reward.m_dwMoney > 0) { dwPicID = MONEY_PIC_ID; _dwNum = m_reward.m_dwMoney; }
        else if (m_reward.m_dwFriendPoint > 0) { dwPicID = FRIEND_POINT_PIC_ID; _dwNum = m_reward.m_dwFriendPoint; }
        else if (m_reward.m_dwPVPPoint > 0) { dwPicID = PVP_POINT_PIC_ID; _dwNum = m_reward.m_dwPVPPoint; }
        else if (m_reward.m_dwSoulPoint > 0) { dwPicID = SOUL_POINT_PIC_ID; _dwNum = m_reward.m_dwSoulPoint; }
        else if (m_reward.m_wEnergy > 0) { dwPicID = ENERGY_PIC_ID; _dwNum = m_reward.m_wEnergy; }
        else if (m_reward.m_lstItems.Count > 0)
        {
            dwPicID = CoreStaticDataManager.instance.m_dicItems[m_reward.m_lstItems[0].m_dwId].m_iconTextureId;
            _dwNum = m_reward.m_lstItems[0].m_wNum;
        }
        else if (m_reward.m_lstCards.Count > 0)
        {
            dwPicID = CoreStaticDataManager.instance.m_dicCards[m_reward.m_lstCards[0].m_dwId].m_dwHeadTextureID;
            _dwNum = m_reward.m_lstCards[0].m_wNum;
        }
        return dwPicID == 0 ? null : CoreStaticDataManager.instance.GetResourceTextureById(dwPicID);
    }
}
