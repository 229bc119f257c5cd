using System;
using System.Collections.Generic;

/// <summary>
/// One activity as the Activity script defines it. m_szActivityActivityBattle is the
/// ActivityBattleType of an activity stage, as a number. Each activityGoodsID entry starts with
/// the id of a store good.
/// </summary>
public class GameActivity
{
    public UInt16 m_wID;
    public byte m_byType;
    public String m_szActivityName;
    public String m_szActivityDescription1;
    public String m_szActivityDescription2;
    public String m_szActivityDescription3;
    public int m_iParamLimit;
    public UInt16 m_wChapter;
    public int m_szActivityActivityBattle;
    public List<UInt16[]> activityGoodsID = new List<UInt16[]>();

    public GameActivity()
    {

    }
    /// <summary>
    /// Goods keep the order of the calls, and duplicate ids are kept.
    /// </summary>
    public void InsertGoods(UInt16 id)
    {
        activityGoodsID.Add(new UInt16[] { id });
    }
}
