/*
 * Carries the rewards for an achievement: the base packet, then five uint amounts, then the card
 * slots and item slots. GetBytes and Init cover the same fields in the same order, so a field
 * moved in one must be moved in the other. The parameterless constructor makes ten-entry arrays
 * whose entries start as null, while Init sizes the arrays from the inherited card and item
 * counts.
 */
using System.Collections.Generic;
using UnityEngine;

public class sGiveItemPacket_AchievementPrize : sGiveItemPacket
{
	public uint m_dwDiamond;
	public uint m_dwMoney;
	public uint m_dwSoulPoint;
	public uint m_dwPVPPoint;
	public uint m_dwFriendPoint;
	public CARDSLOTEX[] m_arrCards;
	public ITEMSLOTEX[] m_arrItems;

	public sGiveItemPacket_AchievementPrize()
	{
		m_arrCards = new CARDSLOTEX[10];
		m_arrItems = new ITEMSLOTEX[10];
	}

	public sGiveItemPacket_AchievementPrize(List<byte> _bytes)
		: base(_bytes)
	{
	}

	public override byte[] GetBytes()
	{
		List<byte> list = new List<byte>();
		// The base part goes first, ahead of this type's own fields, which matches Init calling
		// base.Init before it reads anything.
		list.AddRange(base.GetBytes());
		list.AddRange(GetBytes(m_dwDiamond));
		list.AddRange(GetBytes(m_dwMoney));
		list.AddRange(GetBytes(m_dwSoulPoint));
		list.AddRange(GetBytes(m_dwPVPPoint));
		list.AddRange(GetBytes(m_dwFriendPoint));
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
		m_dwSoulPoint = GetUInt32(_bytes);
		m_dwPVPPoint = GetUInt32(_bytes);
		m_dwFriendPoint = GetUInt32(_bytes);
		// Sizing happens only after base.Init returns and the five amounts are read. With a card
		// count of 0, for example, the array is empty and no card slot is read before the item
		// slots.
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
