/*
 * Carries a list of achievements: one count byte, then that many SAchievement records, each parsed
 * from the same byte list in turn.
 */
using System.Collections.Generic;


/// <summary>
/// 消息MSG_CG_ACHIEVEMENT_INIT_ACK
/// </summary>
public class MSG_CG_ACHIEVEMENT_INIT_ACK : MSG_BASE
{
	public byte m_byCount;
	public SAchievement[] m_arrAchievements;

	public MSG_CG_ACHIEVEMENT_INIT_ACK(List<byte> _bytes) : base(_bytes) { }

	public override byte[] GetBytes()
	{
		List<byte> bytes = new List<byte>();
		
		bytes.Add(this.m_byCount);

		// The loop bound is m_byCount, so m_arrAchievements must hold at least that many entries.
		// The count byte limits the list to 255.
		for (int i = 0; i < m_byCount; i++)
		{
			bytes.AddRange(this.m_arrAchievements[i].GetBytes());
		}
		
		return	bytes.ToArray();
	}
	
	protected override void Init(List<byte> _bytes)
	{
		this.m_byCount = GetByte(_bytes);
		m_arrAchievements = new SAchievement[m_byCount];

		for (int i = 0; i < m_byCount; i++)
		{
			m_arrAchievements[i] = new SAchievement(_bytes);
		}
	}
}
