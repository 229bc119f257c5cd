/*
 * Requests a prize pack by its ushort ID. The ID constructor builds an outgoing message, and the
 * byte-list constructor parses a received one.
 */
using System.Collections.Generic;


/// <summary>
/// 消息MSG_CG_ACTIVITY_GIVEPRIZE_SYN
/// </summary>
public class MSG_CG_ACTIVITY_GIVEPRIZE_SYN : MSG_BASE
{
	public ushort m_PrizePackID;

	public MSG_CG_ACTIVITY_GIVEPRIZE_SYN(List<byte> _bytes) : base(_bytes) { }

	/// <summary>
	/// Sets only the pack ID, which is the whole body GetBytes writes.
	/// </summary>
	public MSG_CG_ACTIVITY_GIVEPRIZE_SYN(ushort _id) 
	{
		m_PrizePackID = _id;
	}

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
