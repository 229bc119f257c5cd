/*
 * Configures RewardTypeScrollView with an activity-change entry prefab and a named-icon reward
 * prefab, passing both counts unchanged to the base constructor.
 */
using UnityEngine;

public class ChangeTypeScrollView : RewardTypeScrollView
{
    public ChangeTypeScrollView(int _itemNum, int _rewardNum)
        : base(_itemNum, _rewardNum)
    { }

    protected override GameObject ArrayItemPrefab
    {
        get
        {
            if (!m_arrItemPrefab)
                m_arrItemPrefab = UnityEngine.Resources.Load<GameObject>("Other/ActivityChangeObject");
            return m_arrItemPrefab;
        }
    }
    protected override GameObject RewardItemPrefab
    {
        get
        {
            // If Resources.Load finds nothing at this path it returns null, so every later read
            // tries the load again.
            if (!m_rewardItemPrefab)
                m_rewardItemPrefab = UnityEngine.Resources.Load<GameObject>("Other/GameIconWithName");
            return m_rewardItemPrefab;
        }
    }
}
