/*
 * Wraps an achievement prize grant. The whole body is the nested packet, and both writing and
 * reading are handed to it.
 */
using System.Collections.Generic;


/// <summary>
/// 消息MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_ACK
/// </summary>
public class MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_ACK : MSG_BASE
{
	public sGiveItemPacket_AchievementPrize m_sGiveItemPacket_Achievement;//成就

	public MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_ACK(List<byte> _bytes) : base(_bytes) { }

	public override byte[] GetBytes()
	{
		List<byte> bytes = new List<byte>();
		
		// m_sGiveItemPacket_Achievement must be set before GetBytes is called, or this call has no
		// object to serialise.
		bytes.AddRange(this.m_sGiveItemPacket_Achievement.GetBytes());

		return	bytes.ToArray();
	}
	
	protected override void Init(List<byte> _bytes)
	{
		this.m_sGiveItemPacket_Achievement = new sGiveItemPacket_AchievementPrize(_bytes);

	}
}
