using UnityEngine;

/// <summary>
/// One of a card's three pieces of equipment. The equipment is an item row: m_arg1 is its main
/// ATTR_TYPE, m_arg2 the main value at level 1, m_arg3 the growth per level, m_arg4 the PvP-point
/// cost of one polish, m_arg5 the ATTR_TYPE of its extra bonus and m_arg6 that bonus. Its level is
/// the last digit of the id times 10 plus the polish value. Code 0 is an empty slot.
/// </summary>
public class PlayerSingleEquip : IGameIcon
{
    public uint m_dwID;
    public byte m_byCurrBaptizeValue;
    public ushort m_wSingleBaptize;
    public string m_szName = string.Empty;
    public string m_szDescription = string.Empty;
    public ATTR_TYPE m_eMainAttrType;
    public uint m_dwAttrNum;
    public int m_iHP;
    public int m_iSpeed;
    public int m_iAttack;
    public int m_iCritical;
    public int m_iCriticalValue;
    public int m_iBlock;
    public int m_iBlockValue;
    private uint m_dwIconTextureID;

    public PlayerSingleEquip(uint _dwID, byte _byBaptize)
    {
        m_dwID = _dwID;
        m_byCurrBaptizeValue = _byBaptize;
        if (m_dwID == 0)
        {
            return;
        }
        StaticItemInfo info = CoreStaticDataManager.instance.m_dicItems[m_dwID];
        m_szName = info.m_itemName;
        m_szDescription = info.m_description;
        m_dwIconTextureID = info.m_iconTextureId;
        m_eMainAttrType = (ATTR_TYPE)info.m_arg1;
        ushort wLevel = (ushort)(m_dwID % 10 * 10 + m_byCurrBaptizeValue);
        m_dwAttrNum = LuaFormulae.instance.CalcBaseEquipValue((ushort)info.m_arg2, (ushort)info.m_arg3, wLevel);
        m_wSingleBaptize = (ushort)info.m_arg4;
        switch ((ATTR_TYPE)info.m_arg5)
        {
            case ATTR_TYPE.eATTR_HP: m_iHP = info.m_arg6; break;
            case ATTR_TYPE.eATTR_ATTACK: m_iAttack = info.m_arg6; break;
            case ATTR_TYPE.eATTR_SPEED: m_iSpeed = info.m_arg6; break;
            case ATTR_TYPE.eATTR_CRITICAL_RATIO: m_iCritical = info.m_arg6; break;
            case ATTR_TYPE.eATTR_CRITICAL_VALUE: m_iCriticalValue = info.m_arg6; break;
            case ATTR_TYPE.eATTR_BLOCK_RATIO: m_iBlock = info.m_arg6; break;
            case ATTR_TYPE.eATTR_BLOCK_VALUE: m_iBlockValue = info.m_arg6; break;
        }
    }

    /// <summary>
    /// What this piece adds to one stat: the main value if the stat is its main one, plus its extra
    /// bonus for that stat.
    /// </summary>
    public uint GetAttrValue(ATTR_TYPE _eType)
    {
        int iValue = m_eMainAttrType == _eType ? (int)m_dwAttrNum : 0;
        switch (_eType)
        {
            case ATTR_TYPE.eATTR_HP: iValue += m_iHP; break;
            case ATTR_TYPE.eATTR_ATTACK: iValue += m_iAttack; break;
            case ATTR_TYPE.eATTR_SPEED: iValue += m_iSpeed; break;
            case ATTR_TYPE.eATTR_CRITICAL_RATIO: iValue += m_iCritical; break;
            case ATTR_TYPE.eATTR_CRITICAL_VALUE: iValue += m_iCriticalValue; break;
            case ATTR_TYPE.eATTR_BLOCK_RATIO: iValue += m_iBlock; break;
            case ATTR_TYPE.eATTR_BLOCK_VALUE: iValue += m_iBlockValue; break;
        }
        return (uint)iValue;
    }

    /// <summary>
    /// Equipment picture, no count.
    /// </summary>
    public void SetIcon(UIItemManager _ui)
    {
        _ui["sprite2d_Icon"] = CoreStaticDataManager.instance.GetResourceTextureById(m_dwIconTextureID);
        ((GameObject)_ui["obj_Number"]).SetActive(false);
    }
}
