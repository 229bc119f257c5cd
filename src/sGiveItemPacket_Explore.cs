/*
 * Carries the rewards from an exploration: the base packet, four uint amounts, a one-byte
 * m_byKnocking value, then the card slots and item slots. This is the only layout here that puts a
 * raw byte among its fields, so everything after it is offset by one byte rather than four. Init
 * mirrors GetBytes field for field and sizes the arrays from the inherited counts.
 */
using System.Collections.Generic;
using UnityEngine;

public class sGiveItemPacket_Explore : sGiveItemPacket
{
	public uint m_dwMoney;
	public uint m_dwExp;
	public uint m_dwPVPPoint;
	public uint m_dwFriendPoint;
	public byte m_byKnocking;
	public CARDSLOTEX[] m_arrCards;
	public ITEMSLOTEX[] m_arrItems;

	public sGiveItemPacket_Explore()
	{
		m_arrCards = new CARDSLOTEX[10];
		m_arrItems = new ITEMSLOTEX[10];
	}

	public sGiveItemPacket_Explore(List<byte> _bytes)
		: base(_bytes)
	{
	}

	public override byte[] GetBytes()
	{
		List<byte> list = new List<byte>();
		list.AddRange(base.GetBytes());
		list.AddRange(GetBytes(m_dwMoney));
		list.AddRange(GetBytes(m_dwExp));
		list.AddRange(GetBytes(m_dwPVPPoint));
		list.AddRange(GetBytes(m_dwFriendPoint));
		// A single raw byte is added here with no conversion. Init reads it back with GetByte at
		// the same position.
		list.Add(m_byKnocking);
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
		m_dwMoney = GetUInt32(_bytes);
		m_dwExp = GetUInt32(_bytes);
		m_dwPVPPoint = GetUInt32(_bytes);
		m_dwFriendPoint = GetUInt32(_bytes);
		m_byKnocking = GetByte(_bytes);
		// Both arrays are sized only after the knocking byte has been read, so the slot data
		// starts directly after that byte.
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
