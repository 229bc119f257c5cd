/*
 * Holds one achievement's static definition, including its required completion count and a list of
 * reward goods IDs.
 */
using System;
using System.Collections.Generic;
public class StaticAchDataInfo
{
    public UInt16 m_wID;//序号

    public String m_wAchievementName;//成就名字
    public byte m_byGrade;//成就品质
    public String m_wAchievementDescription;//成就描述

    public String m_wachievementReward;//成就奖励
    public UInt32 m_byAchievementMax;//需要完成次数
    //奖励内容
    public List<UInt16> m_lstGoods = new List<UInt16>();


    public StaticAchDataInfo()
    {

    }
    /// <summary>
    /// Appends in call order; duplicate IDs are kept as separate entries.
    /// </summary>
    public void InsertGoods(UInt16 id)
    {
        m_lstGoods.Add(id);
    }
}
