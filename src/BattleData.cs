/*
 * Carries reward results as event arguments: PrizeGetPriceResponse turns raw card and item slots
 * into player-side card and item objects, while BattleSweepResponse keeps the raw arrays as given.
 */
using System;
using UnityEngine;

public class PrizeGetPriceResponse : EventArgs
{
    public UInt32 m_dwDiamond;
    public UInt32 m_dwMoney;
    public UInt32 m_dwSoulPoint;
    public UInt32 m_dwPVPPoint;
    public UInt32 m_dwFriendPoint;
    public PlayerSingleCard[] m_arrCards;
    public PlayerSingleItem[] m_arrItems;
    /// <summary>
    /// Argument order is money, diamond, PVP point, soul point, friend point, which differs from
    /// the field order, so callers must match it.
    /// </summary>
    public PrizeGetPriceResponse( uint dwMoney, uint dwDiamond, uint pvpPoint, uint sPoint, uint fPoint, CARDSLOTEX[] cards, ITEMSLOTEX[] items, int[] itemsNum )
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
            // itemsNum pairs with items by index and must be at least as long; the UInt16 cast
            // keeps only the low 16 bits when unchecked, so 70000 becomes 4464.
            m_arrItems[i] = new PlayerSingleItem(items[i].m_Stream.ItemPart.dwCode, (UInt16)itemsNum[i]);
        }
    }
}

public class BattleSweepResponse : EventArgs
{
    public byte m_bLevelUp;
    public uint m_dwMoney;
    public uint m_dwExp;
    public uint m_friendlyPoint;
    public CARDSLOTEX[] m_cardLotex;
    public ITEMSLOTEX[] m_itemSlotex;
    public int[] m_itemNumber;
    public BattleSweepResponse( byte bLevelUp, uint dwMoney, uint dwExp, uint fPoint, CARDSLOTEX[] cards, ITEMSLOTEX[] items, int[] itemsNum )
    {
        m_bLevelUp = bLevelUp;
        m_dwMoney = dwMoney;
        m_dwExp = dwExp;
        m_friendlyPoint = fPoint;
        // Arrays are stored by reference, so later changes the caller makes to them show through
        // this object.
        m_cardLotex = cards;
        m_itemSlotex = items;
        m_itemNumber = itemsNum;
    }
}
