using System;
using System.Collections.Generic;

/// <summary>
/// One daily task as the TaskData script defines it; m_wjump is an eTaskJump.
/// </summary>
public class StaticTaskDataInfo
{
    public UInt16 m_wTaskID;
    public String m_wTaskName;
    public String m_wtaskDescription;
    public String taskReward;
    public UInt16 m_byTaskMaxProgress;
    public byte m_wjump;
    //奖励内容
    public List<UInt16> m_lstGoods = new List<UInt16>();

    public StaticTaskDataInfo()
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
