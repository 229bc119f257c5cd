/// <summary>
/// What claiming an achievement prize gave: currencies, cards and items. Same shape as
/// ActivityGetPriceResponse.
/// </summary>
public class AchievementGetPriceResponse : System.EventArgs
{
    public uint m_dwDiamond;
    public uint m_dwMoney;
    public uint m_dwSoulPoint;
    public uint m_dwPVPPoint;
    public uint m_dwFriendPoint;
    public PlayerSingleCard[] m_arrCards;
    public PlayerSingleItem[] m_arrItems;

    /// <summary>
    /// Argument order differs from field order: money before diamond, PvP before soul point.
    /// itemsNum pairs with items by index.
    /// </summary>
    public AchievementGetPriceResponse(uint dwMoney, uint dwDiamond, uint pvpPoint, uint sPoint, uint fPoint, CARDSLOTEX[] cards, ITEMSLOTEX[] items, int[] itemsNum)
    {
        m_dwMoney = dwMoney;
        m_dwDiamond = dwDiamond;
        m_dwSoulPoint = sPoint;
        m_dwPVPPoint = pvpPoint;
        m_dwFriendPoint = fPoint;
        m_arrCards = new PlayerSingleCard[cards.Length];
        for (int i = 0; i < m_arrCards.Length; i++)
        {
            m_arrCards[i] = new PlayerSingleCard(cards[i]);
        }
        m_arrItems = new PlayerSingleItem[items.Length];
        for (int i = 0; i < m_arrItems.Length; i++)
        {
            m_arrItems[i] = new PlayerSingleItem(items[i].m_Stream.ItemPart.dwCode, (ushort)itemsNum[i]);
        }
    }
}
