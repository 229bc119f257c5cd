using System.Collections.Generic;

/// <summary>
/// What one purchase of a store good gives; filled by the Store script.
/// </summary>
public class GoodsReward
{
    public uint m_dwDiamond;
    public uint m_dwMoney;
    public uint m_dwFriendPoint;
    public uint m_dwPVPPoint;
    public uint m_dwSoulPoint;
    public ushort m_wEnergy;
    public List<LuaGiveItem> m_lstItems = new List<LuaGiveItem>();
    public List<LuaGiveItem> m_lstCards = new List<LuaGiveItem>();
}
