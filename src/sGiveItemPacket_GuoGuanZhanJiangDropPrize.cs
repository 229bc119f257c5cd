/*
 * Carries the drop rewards for the type named GuoGuanZhanJiang: the base packet, an experience
 * amount and a money amount, then the card slots and item slots. Init reads these in the same
 * order GetBytes writes them. It then makes each array to the length given by the inherited count,
 * so the two counts decide how many slot records are read.
 */
using System.Collections.Generic;
using UnityEngine;

public class sGiveItemPacket_GuoGuanZhanJiangDropPrize : sGiveItemPacket
{
	public uint m_dwExp;
	public uint m_dwMoney;
	public CARDSLOTEX[] m_arrCards;
	public ITEMSLOTEX[] m_arrItems;

	public sGiveItemPacket_GuoGuanZhanJiangDropPrize()
	{
		m_arrCards = new CARDSLOTEX[10];
		m_arrItems = new ITEMSLOTEX[10];
	}

	public sGiveItemPacket_GuoGuanZhanJiangDropPrize(List<byte> _bytes)
		: base(_bytes)
	{
	}

	public override byte[] GetBytes()
	{
		List<byte> list = new List<byte>();
		list.AddRange(base.GetBytes());
		// Experience comes before money here, the reverse of the money-first order in the explore
		// packet.
		list.AddRange(GetBytes(m_dwExp));
		list.AddRange(GetBytes(m_dwMoney));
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
		m_dwExp = GetUInt32(_bytes);
		m_dwMoney = GetUInt32(_bytes);
		// Each slot constructor reads its own record from the shared list. The cards are read
		// first, so the item records follow the last card.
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
