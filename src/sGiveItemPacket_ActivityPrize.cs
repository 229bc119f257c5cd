/*
 * Carries activity rewards. After the base packet it holds five uint amounts, in the order
 * diamond, money, friend, PVP and soul, and then the card slots and item slots. This order differs
 * from the achievement packet, so the layouts cannot be swapped. Init reads the fields in exactly
 * the order GetBytes writes them, and it rebuilds both arrays at the lengths given by the
 * inherited counts.
 */
using System.Collections.Generic;
using UnityEngine;

public class sGiveItemPacket_ActivityPrize : sGiveItemPacket
{
	public uint m_dwDiamond;
	public uint m_dwMoney;
	public uint m_dwFriendPoint;
	public uint m_dwPVPPoint;
	public uint m_dwSoulPoint;
	public CARDSLOTEX[] m_arrCards;
	public ITEMSLOTEX[] m_arrItems;

	public sGiveItemPacket_ActivityPrize()
	{
		m_arrCards = new CARDSLOTEX[10];
		m_arrItems = new ITEMSLOTEX[10];
	}

	public sGiveItemPacket_ActivityPrize(List<byte> _bytes)
		: base(_bytes)
	{
	}

	public override byte[] GetBytes()
	{
		List<byte> list = new List<byte>();
		list.AddRange(base.GetBytes());
		// The five amounts are written back to back, one uint each, after the base bytes. A reader
		// that expects a different order would put each value into the wrong field.
		list.AddRange(GetBytes(m_dwDiamond));
		list.AddRange(GetBytes(m_dwMoney));
		list.AddRange(GetBytes(m_dwFriendPoint));
		list.AddRange(GetBytes(m_dwPVPPoint));
		list.AddRange(GetBytes(m_dwSoulPoint));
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
		m_dwFriendPoint = GetUInt32(_bytes);
		m_dwPVPPoint = GetUInt32(_bytes);
		m_dwSoulPoint = GetUInt32(_bytes);
		// These arrays replace whatever the constructors made. Their lengths come from
		// m_byCardCount and m_byItemCount, which are only used after base.Init has run.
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
