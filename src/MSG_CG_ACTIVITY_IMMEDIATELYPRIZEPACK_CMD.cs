/*
 * Carries an immediate prize grant. The whole body is the nested sGiveItemPacket_Immediately,
 * which does both the writing and the reading.
 */
using System.Collections.Generic;


/// <summary>
/// 消息MSG_CG_ACTIVITY_IMMEDIATELYPRIZEPACK_CMD
/// </summary>
public class MSG_CG_ACTIVITY_IMMEDIATELYPRIZEPACK_CMD : MSG_BASE
{
	//立即领取
	public sGiveItemPacket_Immediately m_sGiveItemPacket_Immediately;

	public MSG_CG_ACTIVITY_IMMEDIATELYPRIZEPACK_CMD(List<byte> _bytes) : base(_bytes) { }
	
	public override byte[] GetBytes()
	{
		List<byte> bytes = new List<byte>();
		
		// The nested packet must be set before GetBytes is called, since its bytes form the entire
		// body.
		bytes.AddRange(this.m_sGiveItemPacket_Immediately.GetBytes());
		return	bytes.ToArray();
	}
	
	protected override void Init(List<byte> _bytes)
	{
		m_sGiveItemPacket_Immediately = new sGiveItemPacket_Immediately(_bytes);
	}
}
