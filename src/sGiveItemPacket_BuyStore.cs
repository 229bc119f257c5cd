/*
 * Carries the result of a store purchase: the base packet, a diamond amount and a money amount,
 * then the card slots and item slots. Init reads in the same order GetBytes writes. After the two
 * amounts, Init makes new arrays sized by the inherited card and item counts and fills each entry
 * from the same shared byte list.
 */
using System.Collections.Generic;
using UnityEngine;

public class sGiveItemPacket_BuyStore : sGiveItemPacket
{
	public uint m_dwDiamond;
	public uint m_dwMoney;
	public CARDSLOTEX[] m_arrCards;
	public ITEMSLOTEX[] m_arrItems;

	public sGiveItemPacket_BuyStore()
	{
		m_arrCards = new CARDSLOTEX[10];
		m_arrItems = new ITEMSLOTEX[10];
	}

	public sGiveItemPacket_BuyStore(List<byte> _bytes)
		: base(_bytes)
	{
	}

	public override byte[] GetBytes()
	{
		List<byte> list = new List<byte>();
		list.AddRange(base.GetBytes());
		// The diamond amount comes before money. Init depends on this order.
		list.AddRange(GetBytes(m_dwDiamond));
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
		m_dwDiamond = GetUInt32(_bytes);
		m_dwMoney = GetUInt32(_bytes);
		// The arrays are rebuilt here rather than reused. With counts of 2 and 1, for example, two
		// card slots are read and then one item slot.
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
