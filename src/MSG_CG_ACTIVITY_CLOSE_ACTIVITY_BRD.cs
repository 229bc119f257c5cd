/*
 * The broadcast body is one ushort activity ID. GetBytes writes it and Init reads it back in the
 * same position.
 */
using System.Collections.Generic;


/// <summary>
/// 消息MSG_CG_ACTIVITY_CLOSE_ACTIVITY_BRD
/// </summary>
public class MSG_CG_ACTIVITY_CLOSE_ACTIVITY_BRD : MSG_BASE
{
	public ushort m_wActivityID;
	
	public MSG_CG_ACTIVITY_CLOSE_ACTIVITY_BRD(List<byte> _bytes) : base(_bytes) { }
	
	public override byte[] GetBytes()
	{
		List<byte> bytes = new List<byte>();
		
		bytes.AddRange(GetBytes(this.m_wActivityID));
		return	bytes.ToArray();
	}
	
	protected override void Init(List<byte> _bytes)
	{
		this.m_wActivityID = GetUInt16(_bytes);
	}
}
