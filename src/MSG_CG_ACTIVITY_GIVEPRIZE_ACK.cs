/*
 * The body is a single ushort prize pack ID. GetBytes writes it and Init reads it back in the same
 * position.
 */
using System.Collections.Generic;


/// <summary>
/// 消息MSG_CG_ACTIVITY_GIVEPRIZE_ACK
/// </summary>
public class MSG_CG_ACTIVITY_GIVEPRIZE_ACK : MSG_BASE
{
	public ushort m_PrizePackID;//将要领取的活动奖励

	public MSG_CG_ACTIVITY_GIVEPRIZE_ACK(List<byte> _bytes) : base(_bytes) { }

	public override byte[] GetBytes()
	{
		List<byte> bytes = new List<byte>();
		
		bytes.AddRange(GetBytes(this.m_PrizePackID));
		return	bytes.ToArray();
	}
	
	protected override void Init(List<byte> _bytes)
	{
		this.m_PrizePackID = GetUInt16(_bytes);

	}
}
