/*
 * Carries the rewards attached to a mail: the base packet, five uint amounts (diamond, money,
 * friend, PVP, soul), then the card slots and item slots. Init reads each field in the order
 * GetBytes writes it, so the two methods must change together. The arrays Init builds have the
 * lengths of the inherited counts, not the ten entries the parameterless constructor makes.
 */
using System.Collections.Generic;
using UnityEngine;

public class sGiveItemPacket_Mail : sGiveItemPacket
{
	public uint m_dwDiamond;
	public uint m_dwMoney;
	public uint m_dwFriendPoint;
	public uint m_dwPVPPoint;
	public uint m_dwSoulPoint;
	public CARDSLOTEX[] m_arrCards;
	public ITEMSLOTEX[] m_arrItems;

	public sGiveItemPacket_Mail()
	{
		m_arrCards = new CARDSLOTEX[10];
		m_arrItems = new ITEMSLOTEX[10];
	}

	public sGiveItemPacket_Mail(List<byte> _bytes)
		: base(_bytes)
	{
	}

	public override byte[] GetBytes()
	{
		List<byte> list = new List<byte>();
		// The base bytes lead, so the inherited fields, including the counts, come before the
		// amounts.
		list.AddRange(base.GetBytes());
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
		// Both arrays are replaced here. No card or item slot is read until both arrays have their
		// final lengths.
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
