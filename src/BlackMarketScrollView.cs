/*
 * Configures RewardTypeScrollView with a black-market entry prefab and a plain icon reward prefab.
 * Each prefab is loaded from Resources the first time it is read and then cached in inherited
 * fields.
 */
using UnityEngine;

public class BlackMarketScrollView : RewardTypeScrollView
{
    public BlackMarketScrollView(int _itemNum, int _rewardNum)
        : base(_itemNum, _rewardNum)
    { }

    protected override GameObject ArrayItemPrefab
    {
        get
        {
            // Unity's null test is also true for a destroyed object, so the prefab is reloaded in
            // that case too.
            if (!m_arrItemPrefab)
                m_arrItemPrefab = UnityEngine.Resources.Load<GameObject>("Market/BlackMarketObject");
            return m_arrItemPrefab;
        }
    }
    protected override GameObject RewardItemPrefab
    {
        get
        {
            if (!m_rewardItemPrefab)
                m_rewardItemPrefab = UnityEngine.Resources.Load<GameObject>("Other/GameIcon");
            return m_rewardItemPrefab;
        }
    }
}
