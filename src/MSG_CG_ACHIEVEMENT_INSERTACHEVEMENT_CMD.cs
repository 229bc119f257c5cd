/*
 * The message body is a single ushort achievement ID, which GetBytes writes and Init reads back in
 * the same position.
 */
using System.Collections.Generic;


/// <summary>
/// 消息MSG_CG_ACHIEVEMENT_INSERTACHEVEMENT_CMD
/// </summary>
public class MSG_CG_ACHIEVEMENT_INSERTACHEVEMENT_CMD : MSG_BASE
{
	public ushort m_wAchievementID;

	public MSG_CG_ACHIEVEMENT_INSERTACHEVEMENT_CMD(List<byte> _bytes) : base(_bytes) { }
	
	public override byte[] GetBytes()
	{
		List<byte> bytes = new List<byte>();
		
		bytes.AddRange(GetBytes(this.m_wAchievementID));

		return	bytes.ToArray();
	}
	
	protected override void Init(List<byte> _bytes)
	{
		// This is the only field read, so nothing follows the ID.
		this.m_wAchievementID = GetUInt16(_bytes);

	}
}
