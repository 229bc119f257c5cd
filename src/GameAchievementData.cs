using System.Collections.Generic;

/// <summary>
/// One achievement as the player sees it: status and progress from the server record, name, goal,
/// text and rewards from the static entry. The achievement twin of GameTaskData.
/// </summary>
public class GameAchievementData
{
    public ushort m_wID;
    public eAchievementStatus m_eStatus;
    public uint m_dwProgressVal;
    public uint m_dwMaxProgress;
    public string m_szName;
    public string m_szDescription;
    public List<SingleStoreGood> m_lstRewards = new List<SingleStoreGood>();

    public GameAchievementData(SAchievement _achievement, StaticAchDataInfo _info)
    {
        m_wID = _achievement.m_wAchievementID;
        m_eStatus = _achievement.m_byAchievementStatus;
        m_dwProgressVal = _achievement.m_byAchievementProgressVal;
        m_dwMaxProgress = _info.m_byAchievementMax;
        m_szName = _info.m_wAchievementName;
        m_szDescription = _info.m_wAchievementDescription;
        // One reward per static goods id, in the same order.
        for (int i = 0; i < _info.m_lstGoods.Count; i++)
        {
            m_lstRewards.Add(new SingleStoreGood(_info.m_lstGoods[i]));
        }
    }
}
