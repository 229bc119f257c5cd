/*
 * Requests an achievement prize by ID. The ushort constructor builds a message to send, and the
 * byte-list constructor parses a received one.
 */
using System.Collections.Generic;


/// <summary>
/// 消息MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_SYN
/// </summary>
public class MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_SYN : MSG_BASE
{
	public ushort m_wAchievementID;

	public MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_SYN(List<byte> _bytes) : base(_bytes) { }
	/// <summary>
	/// Sets only the ID, which is all GetBytes writes.
	/// </summary>
	public MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_SYN(ushort _id)
	{ 
		m_wAchievementID = _id;
	}
	public override byte[] GetBytes()
	{
		List<byte> bytes = new List<byte>();
		
		bytes.AddRange(GetBytes(this.m_wAchievementID));

		return	bytes.ToArray();
	}
	
	protected override void Init(List<byte> _bytes)
	{
		this.m_wAchievementID = GetUInt16(_bytes);

	}
}
