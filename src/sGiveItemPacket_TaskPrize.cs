/*
 * Carries task rewards: the base packet, five uint amounts (experience, diamond, money, soul,
 * friend), then the card slots and item slots. This is the only layout here that starts its
 * amounts with experience and has no PVP amount. Init reads exactly what GetBytes writes, in the
 * same order, and sizes both arrays from the inherited counts.
 */
using System.Collections.Generic;
using UnityEngine;

public class sGiveItemPacket_TaskPrize : sGiveItemPacket
{
	public uint m_dwExp;
	public uint m_dwDiamond;
	public uint m_dwMoney;
	public uint m_dwSoulPoint;
	public uint m_dwFriendPoint;
	public CARDSLOTEX[] m_arrCards;
	public ITEMSLOTEX[] m_arrItems;

	public sGiveItemPacket_TaskPrize()
	{
		m_arrCards = new CARDSLOTEX[10];
		m_arrItems = new ITEMSLOTEX[10];
	}

	public sGiveItemPacket_TaskPrize(List<byte> _bytes)
		: base(_bytes)
	{
	}

	public override byte[] GetBytes()
	{
		List<byte> list = new List<byte>();
		list.AddRange(base.GetBytes());
		// Experience is written first among the amounts. Init reads it first, before diamond.
		list.AddRange(GetBytes(m_dwExp));
		list.AddRange(GetBytes(m_dwDiamond));
		list.AddRange(GetBytes(m_dwMoney));
		list.AddRange(GetBytes(m_dwSoulPoint));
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
		m_dwExp = GetUInt32(_bytes);
		m_dwDiamond = GetUInt32(_bytes);
		m_dwMoney = GetUInt32(_bytes);
		m_dwSoulPoint = GetUInt32(_bytes);
		m_dwFriendPoint = GetUInt32(_bytes);
		// The arrays get new lengths from m_byCardCount and m_byItemCount. The entries are filled
		// one record at a time, cards first.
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
