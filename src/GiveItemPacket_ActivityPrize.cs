/*
 * Holds an activity prize grant and converts it to and from bytes. The header is the card count,
 * the item count, five uint amounts and the VIP byte, and that many card and item records follow
 * it. Init reads fields in exactly the order GetBytes writes them, so a change to one must be made
 * to the other as well.
 */
using System.Collections.Generic;


/// <summary>
/// 结构GiveItemPacket_ActivityPrize
/// </summary>
public class GiveItemPacket_ActivityPrize : MSG_BASE
{
	public byte m_byCardCount;													// 发送卡牌数量
	public byte m_byItemCount;													// 发送物品数量
	public uint m_dwDiamond;													// 发放元宝数量
	public uint m_dwMoney;														// 发放铜钱数量
	public uint m_dwFriendPoint;												// 发放友情点数量
	public uint m_dwPVPPoint;
	public uint m_dwSoulPoint;
	public byte m_byVip;
	public CARDSLOTEX[] m_arrCards;
	public ITEMSLOTEX[] m_arrItems;
	
	public GiveItemPacket_ActivityPrize(List<byte> _bytes) : base(_bytes) { }

	public override byte[] GetBytes()
	{
		List<byte> bytes = new List<byte>();
		
		bytes.Add(this.m_byCardCount);
		bytes.Add(this.m_byItemCount);
		bytes.AddRange(GetBytes(this.m_dwDiamond));
		bytes.AddRange(GetBytes(this.m_dwMoney));
		bytes.AddRange(GetBytes(this.m_dwFriendPoint));
		bytes.AddRange(GetBytes(this.m_dwPVPPoint));
		bytes.AddRange(GetBytes(this.m_dwSoulPoint));
		bytes.Add(m_byVip);
		// The loops run to the count fields, not to the array lengths, so each array must hold at
		// least that many entries. For example, counts of 2 and 1 write two card records and then
		// one item record.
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
		this.m_dwPVPPoint = GetUInt32(_bytes);
		this.m_dwSoulPoint = GetUInt32(_bytes);
		this.m_byVip = GetByte(_bytes);
		// Arrays are sized from the counts just read, so a zero count gives an empty array rather
		// than null.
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
