/*
 * Carries the goods from a black-market purchase. It has only the base packet and the two slot
 * arrays, with no currency amounts. Init reads every card slot and then every item slot straight
 * after the base part, with the array sizes taken from the inherited counts. GetBytes writes
 * whatever the arrays hold, cards first.
 */
using System.Collections.Generic;
using UnityEngine;

public class sGiveItemPacket_BuyBlackMarket : sGiveItemPacket
{
	public CARDSLOTEX[] m_arrCards;
	public ITEMSLOTEX[] m_arrItems;

	public sGiveItemPacket_BuyBlackMarket()
	{
		m_arrCards = new CARDSLOTEX[10];
		m_arrItems = new ITEMSLOTEX[10];
	}

	public sGiveItemPacket_BuyBlackMarket(List<byte> _bytes)
		: base(_bytes)
	{
	}

	public override byte[] GetBytes()
	{
		List<byte> list = new List<byte>();
		list.AddRange(base.GetBytes());
		// Every entry is written, so an array's length sets how many slots follow the base bytes.
		for (int i = 0; i < m_arrCards.Length; i++)
		{
			list.AddRange(m_arrCards[i].GetBytes());
		}
		for (int j = 0; j < m_arrItems.Length; j++)
		{
			list.AddRange(m_arrItems[j].GetBytes());
		}
		return list.ToArray();
	}

	protected override void Init(List<byte> _bytes)
	{
		base.Init(_bytes);
		// The slots come right after the base part because this packet has no fields of its own
		// before them.
		m_arrCards = new CARDSLOTEX[m_byCardCount];
		m_arrItems = new ITEMSLOTEX[m_byItemCount];
		for (int i = 0; i < m_arrCards.Length; i++)
		{
			m_arrCards[i] = new CARDSLOTEX(_bytes);
		}
		for (int j = 0; j < m_arrItems.Length; j++)
		{
			m_arrItems[j] = new ITEMSLOTEX(_bytes);
		}
	}
}
