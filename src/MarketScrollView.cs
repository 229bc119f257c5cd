/*
 * Configures RewardTypeScrollView with a market diamond-info entry prefab and a plain icon reward
 * prefab, each loaded from Resources on first read.
 */
using UnityEngine;

public class MarketScrollView : RewardTypeScrollView
{
    public MarketScrollView(int _itemNum, int _rewardNum)
        : base(_itemNum, _rewardNum)
    { }

    protected override GameObject ArrayItemPrefab
    {
        get
        {
            if (!m_arrItemPrefab)
                m_arrItemPrefab = UnityEngine.Resources.Load<GameObject>("Market/MarketDiamondInfo");
            return m_arrItemPrefab;
        }
    }
    protected override GameObject RewardItemPrefab
    {
        get
        {
            // The black-market and item-bag views use this same icon path, so all three show
            // rewards with the same prefab.
            if (!m_rewardItemPrefab)
                m_rewardItemPrefab = UnityEngine.Resources.Load<GameObject>("Other/GameIcon");
            return m_rewardItemPrefab;
        }
    }
}
