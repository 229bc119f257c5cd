/*
 * Builds event arguments holding black market results, converting each card slot into a
 * PlayerSingleCard and each item slot, with the count at the same index of itemsNum, into a
 * PlayerSingleItem.
 */
using System;

public class BlackMarketGetPriceResponse : EventArgs
{
    public PlayerSingleCard[] m_arrCards;
    public PlayerSingleItem[] m_arrItems;
    public BlackMarketGetPriceResponse(CARDSLOTEX[] cards, ITEMSLOTEX[] items, int[] itemsNum)
    {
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
