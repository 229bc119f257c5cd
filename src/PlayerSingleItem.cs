using UnityEngine;

/// <summary>
/// A stack of one item, as the player holds it or as a reward shows it. Name, type and the
/// type-dependent arguments come from the item's static row: for card-exp items m_arg1 is the exp
/// given; for attribute items m_arg1 is the ATTR_TYPE and m_arg2 the amount; for kits m_arg1 is
/// the strategy cost.
/// </summary>
public class PlayerSingleItem : IGameIcon
{
    public uint m_id;
    public ushort m_wNum;
    public ushort m_wItemPos;
    public string m_itemName;
    public string m_description;
    public ItemType m_itemType;
    public int m_arg1;
    public uint m_dwDevourExp;
    public ATTR_TYPE m_eSwallowAttrType;
    public uint m_dwSwallowAttrValue;
    private uint m_dwIconTextureID;

    public PlayerSingleItem(uint _dwCode)
        : this(_dwCode, 1)
    {
    }

    /// <summary>
    /// The code must be in CoreStaticDataManager.m_dicItems.
    /// </summary>
    public PlayerSingleItem(uint _dwCode, ushort _wNum)
        : this(CoreStaticDataManager.instance.m_dicItems[_dwCode], _wNum)
    {
    }

    /// <summary>
    /// A bag slot: the stack size travels as the item's durability.
    /// </summary>
    public PlayerSingleItem(ITEMSLOTEX _slot)
        : this(_slot.m_Stream.ItemPart.dwCode, _slot.m_Stream.ItemPart.wDura)
    {
        m_wItemPos = _slot.m_ItemPos;
    }

    public PlayerSingleItem(StaticItemInfo _info, ushort _wNum)
    {
        m_id = _info.m_id;
        m_wNum = _wNum;
        m_itemName = _info.m_itemName;
        m_description = _info.m_description;
        m_itemType = _info.m_itemType;
        m_arg1 = _info.m_arg1;
        m_dwDevourExp = (uint)_info.m_arg1;
        m_eSwallowAttrType = (ATTR_TYPE)_info.m_arg1;
        m_dwSwallowAttrValue = (uint)_info.m_arg2;
        m_dwIconTextureID = _info.m_iconTextureId;
    }

    /// <summary>
    /// Item picture and stack size.
    /// </summary>
    public void SetIcon(UIItemManager _ui)
    {
        _ui["sprite2d_Icon"] = CoreStaticDataManager.instance.GetResourceTextureById(m_dwIconTextureID);
        ((GameObject)_ui["obj_Number"]).SetActive(true);
        _ui["label_Number"] = m_wNum.ToString();
    }
}
