/*
 * Event arguments for payment rewards, built the same way as PrizeGetPriceResponse: currency
 * amounts are copied, and card slots and item slots with their counts are converted to player
 * objects.
 */
using System;

public class PayGetPriceResponse : EventArgs
{
    public UInt32 m_dwDiamond;
    public UInt32 m_dwMoney;
    public UInt32 m_dwSoulPoint;
    public UInt32 m_dwPVPPoint;
    public UInt32 m_dwFriendPoint;
    public PlayerSingleCard[] m_arrCards;
    public PlayerSingleItem[] m_arrItems;
    /// <summary>
    /// Argument order is money, diamond, PVP point, soul point, friend point; itemsNum must be at
    /// least as long as items.
    /// </summary>
    public PayGetPriceResponse(uint dwMoney, uint dwDiamond, uint pvpPoint, uint sPoint, uint fPoint, CARDSLOTEX[] cards, ITEMSLOTEX[] items, int[] itemsNum)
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
            m_arrItems[i] = new PlayerSingleItem(items[i].m_Stream.ItemPart.dwCode, (UInt16)itemsNum[i]);
        }
    }
}
