using System.Collections.Generic;

/// <summary>
/// What one purchase of a store good costs; filled by the Store script. m_dwRMB is the real-money
/// price of a pay good.
/// </summary>
public class GoodsCost
{
    public uint m_dwDiamond;
    public uint m_dwMoney;
    public uint m_dwFriendPoint;
    public uint m_dwSoulPoint;
    public uint m_dwRMB;
    public List<LuaGiveItem> m_lstItems = new List<LuaGiveItem>();
}
