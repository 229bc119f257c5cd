/*
 * Shared body for activity replies: an activity ID, a fixed run of
 * CONST_DATA.MAX_ACTIVITYGOODS_COUNT goods packs, then an activity prize grant. The derived reply
 * classes add no fields, so they all use this layout.
 */
using System.Collections.Generic;


/// <summary>
/// 消息MSG_CG_ACTIVITY_ACK_BASE
/// </summary>
public abstract class MSG_CG_ACTIVITY_ACK_BASE : MSG_BASE
{
	public ushort m_wActivityID;
	public sGoodsBuyPack[] m_arrPacks;
	public GiveItemPacket_ActivityPrize m_giveItemPacket;

	public MSG_CG_ACTIVITY_ACK_BASE(List<byte> _bytes) : base(_bytes) { }

	public override byte[] GetBytes()
	{
		List<byte> bytes = new List<byte>();
		
		bytes.AddRange(GetBytes(this.m_wActivityID));
		// The pack count is a constant and is not sent. m_arrPacks must hold at least that many
		// entries, and both sides must agree on the constant.
		for (int i = 0; i < CONST_DATA.MAX_ACTIVITYGOODS_COUNT; i++)
			bytes.AddRange(m_arrPacks[i].GetBytes());
		bytes.AddRange(m_giveItemPacket.GetBytes());
		return	bytes.ToArray();
	}
	
	protected override void Init(List<byte> _bytes)
	{
		this.m_wActivityID = GetUInt16(_bytes);
		this.m_arrPacks = new sGoodsBuyPack[CONST_DATA.MAX_ACTIVITYGOODS_COUNT];
		for (int i = 0; i < CONST_DATA.MAX_ACTIVITYGOODS_COUNT; i++)
			m_arrPacks[i] = new sGoodsBuyPack(_bytes);
		// The grant is read last because GetBytes writes it after the packs.
		this.m_giveItemPacket = new GiveItemPacket_ActivityPrize(_bytes);

	}
}
