/*
 * Carries PVP rewards: the base packet, one PVP point amount, then the card slots and item slots.
 * It has the fewest fields of the packets here besides the black-market one. Init reads in the
 * same order GetBytes writes, and it sizes each array from the inherited card or item count.
 */
using System.Collections.Generic;
using UnityEngine;

public class sGiveItemPacket_PVP : sGiveItemPacket
{
	public uint m_dwPVPPoint;
	public CARDSLOTEX[] m_arrCards;
	public ITEMSLOTEX[] m_arrItems;

	public sGiveItemPacket_PVP()
	{
		m_arrCards = new CARDSLOTEX[10];
		m_arrItems = new ITEMSLOTEX[10];
	}

	public sGiveItemPacket_PVP(List<byte> _bytes)
		: base(_bytes)
	{
	}

	public override byte[] GetBytes()
	{
		List<byte> list = new List<byte>();
		list.AddRange(base.GetBytes());
		// The single uint sits between the base part and the slots, so the slot data starts four
		// bytes after the base part.
		list.AddRange(GetBytes(m_dwPVPPoint));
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
		m_dwPVPPoint = GetUInt32(_bytes);
		// A count of zero gives an empty array, and no slot data is read for that type.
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
