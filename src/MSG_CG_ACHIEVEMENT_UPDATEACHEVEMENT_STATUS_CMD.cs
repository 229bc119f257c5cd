/*
 * Carries one achievement's updated state as a nested SAchievement. Both serialisation and parsing
 * are handed to that record.
 */
using System.Collections.Generic;


/// <summary>
/// 消息MSG_CG_ACHIEVEMENT_UPDATEACHEVEMENT_STATUS_CMD
/// </summary>
public class MSG_CG_ACHIEVEMENT_UPDATEACHEVEMENT_STATUS_CMD : MSG_BASE
{
	public SAchievement m_sAchievement;
	
	public MSG_CG_ACHIEVEMENT_UPDATEACHEVEMENT_STATUS_CMD(List<byte> _bytes) : base(_bytes) { }
	
	public override byte[] GetBytes()
	{
		List<byte> bytes = new List<byte>();
		
		// m_sAchievement must be set before this call, since its bytes form the whole body.
		bytes.AddRange(this.m_sAchievement.GetBytes());
		return	bytes.ToArray();
	}
	
	protected override void Init(List<byte> _bytes)
	{
		this.m_sAchievement = new SAchievement(_bytes);
	}
}
