using System;
using System.Collections.Generic;

/// <summary>
/// One prize as the Prize script defines it. m_byPrizeType is a PrizeTypeEnum; m_wServerID 0
/// means every server; arg is the VIP level a VIP prize needs.
/// </summary>
public class StaticPrizeInfo
{
    public UInt16 m_wPrizeID;
    public byte m_byPrizeType;
    public UInt16 m_wServerID;
    public String m_szContent;
    public byte arg;
    //奖励内容
    public List<UInt16> m_lstGoods = new List<UInt16>();

    public StaticPrizeInfo()
    {

    }
    /// <summary>
    /// Goods keep the order of the calls, and duplicate ids are kept.
    /// </summary>
    public void InsertGoods(UInt16 id)
    {
        m_lstGoods.Add(id);
    }
}
