using System;

/// <summary>
/// One store good as the Store script defines it: what it costs and what it gives. m_byGoodsType
/// is an eGoodsType; m_byOnlyBuy the purchases allowed a day (0 = no limit); m_wDiscribe3 the
/// store product id of a pay good.
/// </summary>
public class StaticMarketInfo
{
    public UInt16 m_wGoodsID;
    public String m_wGoodsName;
    public String m_wDiscribe;
    public String m_wDiscribe3;
    public byte m_byGoodsType;
    public byte m_byOnlyBuy;
    public GoodsCost m_cost = new GoodsCost();
    public GoodsReward m_reward = new GoodsReward();

    public StaticMarketInfo()
    {

    }
}
