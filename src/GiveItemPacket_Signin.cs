/*
 * Holds a sign-in reward grant and serialises it: two count bytes and three uint amounts, then
 * that many card and item records. Init reads in the same order GetBytes writes, so the two must
 * change together.
 */
using System.Collections.Generic;


/// <summary>
/// 结构GiveItemPacket_Signin
/// </summary>
public class GiveItemPacket_Signin : MSG_BASE
{
	public byte m_byCardCount;													// 发送卡牌数量
	public byte m_byItemCount;													// 发送物品数量
	public uint m_dwDiamond;													// 发放元宝数量
	public uint m_dwMoney;														// 发放铜钱数量
	public uint m_dwFriendPoint;												// 发放友情点数量
	public CARDSLOTEX[] m_arrCards;
	public ITEMSLOTEX[] m_arrItems;
	
	public GiveItemPacket_Signin(List<byte> _bytes) : base(_bytes) { }

	public override byte[] GetBytes()
	{
		List<byte> bytes = new List<byte>();
		
		bytes.Add(this.m_byCardCount);
		bytes.Add(this.m_byItemCount);
		bytes.AddRange(GetBytes(this.m_dwDiamond));
		bytes.AddRange(GetBytes(this.m_dwMoney));
		bytes.AddRange(GetBytes(this.m_dwFriendPoint));

		// Cards come before items, and the loop bounds come from the count bytes, so each array
		// needs at least that many entries.
		for (int i = 0; i < this.m_byCardCount; ++i)
		{
			bytes.AddRange(m_arrCards[i].GetBytes());
		}

		for (int i = 0; i < this.m_byItemCount; ++i)
		{
			bytes.AddRange(m_arrItems[i].GetBytes());
		}

		return	bytes.ToArray();
	}
	
	protected override void Init(List<byte> _bytes)
	{
		this.m_byCardCount = GetByte(_bytes);
		this.m_byItemCount = GetByte(_bytes);
		this.m_dwDiamond = GetUInt32(_bytes);
		this.m_dwMoney = GetUInt32(_bytes);
		this.m_dwFriendPoint = GetUInt32(_bytes);
		// Sized from the count just read, so a zero count leaves an empty array.
		this.m_arrCards = new CARDSLOTEX[m_byCardCount];
		for (int i = 0; i < m_byCardCount; ++i)
		{
			this.m_arrCards[i] = new CARDSLOTEX(_bytes);
		}
		this.m_arrItems = new ITEMSLOTEX[m_byItemCount];
		for (int i = 0; i < m_byItemCount; ++i)
		{
			this.m_arrItems[i] = new ITEMSLOTEX(_bytes);
		}
	}
}
