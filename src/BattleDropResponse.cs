/*
 * Builds a battle-end drop result: it copies the level-up flag, friend points, money and
 * experience, and wraps each dropped card slot and item slot in a PlayerSingleCard or
 * PlayerSingleItem.
 */
using System;
using UnityEngine;

public class BattleDropResponse : System.EventArgs
{
    //战斗结束玩家是否升级
    public byte m_bLevelUp;
    public UInt32 m_dwMoney;
    public UInt32 m_dwExp;
    public UInt32 m_dwFriendPoint;

    public PlayerSingleCard[] m_arrCards;
    public PlayerSingleItem[] m_arrItems;

    public BattleDropResponse(byte bLevelUp, UInt32 _friendPoint, UInt32 _money, UInt32 _exp, CARDSLOTEX[] _cards, ITEMSLOTEX[] _items, int[] arrItemsNum)
    {
        //保存获得的信息
        //复制玩家是否升级;
        m_bLevelUp = bLevelUp;

        //复制可能获得的武将友好点
        m_dwFriendPoint = _friendPoint;
        //复制可能获得的金钱;
        m_dwMoney = _money;
        //保存获得的经验值;
        m_dwExp = _exp;

        //创建掉落武将;
        m_arrCards = new PlayerSingleCard[_cards.Length];
        for (int i = 0; i < _cards.Length; i++)
        {
            m_arrCards[i] = new PlayerSingleCard(_cards[i]);
        }

        //创建掉落道具;
        m_arrItems = new PlayerSingleItem[_items.Length];
        for (int i = 0; i < _items.Length; i++)
        {
            // arrItemsNum is read in parallel with _items, so it needs at least as many entries;
            // each count is cast to UInt16.
            m_arrItems[i] = new PlayerSingleItem(_items[i].m_Stream.ItemPart.dwCode, (UInt16)arrItemsNum[i]);
        }
    }

}
