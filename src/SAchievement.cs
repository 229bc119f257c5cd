/*
 * One achievement record: a ushort ID, a status stored as one byte, and a uint progress value.
 * GetBytes and Init handle these fields in the same order.
 */
using System.Collections.Generic;


/// <summary>
/// 结构SAchievement
/// </summary>
public class SAchievement : MSG_BASE
{
	public ushort m_wAchievementID;//成就id
	public eAchievementStatus m_byAchievementStatus;//当前状态
	public uint m_byAchievementProgressVal;//当前进度值
	
	public SAchievement(List<byte> _bytes) : base(_bytes) { }
	
	/// <summary>
	/// Starts a new record at eAchievementStatus_Progress and leaves the progress value at its
	/// default of zero.
	/// </summary>
	public SAchievement(ushort _id) 
	{  
		m_wAchievementID = _id;
		m_byAchievementStatus = eAchievementStatus.eAchievementStatus_Progress;
	}
	
	public override byte[] GetBytes()
	{
		List<byte> bytes = new List<byte>();
		
		bytes.AddRange(GetBytes(this.m_wAchievementID));
		// The status is cast down to a single byte, so eAchievementStatus values must fit in 0–255
		// to survive the round trip through Init.
		bytes.Add((byte)this.m_byAchievementStatus);
		bytes.AddRange(GetBytes(this.m_byAchievementProgressVal));
		
		return	bytes.ToArray();
	}
	
	protected override void Init(List<byte> _bytes)
	{
		this.m_wAchievementID = GetUInt16(_bytes);
		this.m_byAchievementStatus = (eAchievementStatus)GetByte(_bytes);
		this.m_byAchievementProgressVal = GetUInt32(_bytes);
	}
}
