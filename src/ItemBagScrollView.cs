/*
 * Configures RewardTypeScrollView for the item bag, loading the entry and icon prefabs lazily from
 * Resources and keeping them in the base class's fields.
 */
using UnityEngine;

public class ItemBagScrollView : RewardTypeScrollView
{
    public ItemBagScrollView(int _itemNum, int _rewardNum)
        : base(_itemNum, _rewardNum)
    { }

    protected override GameObject ArrayItemPrefab
    {
        get
        {
            // Loading waits until the first read, so constructing the view does no resource work.
            if (!m_arrItemPrefab)
                m_arrItemPrefab = UnityEngine.Resources.Load<GameObject>("Item/ItemBagItem");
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
