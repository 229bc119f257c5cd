/*
 * Base record for client activity data that holds only an activity ID. Derived records call
 * base.GetBytes and base.Init first, so the ID leads their layout.
 */
using System.Collections.Generic;


/// <summary>
/// 结构sBaseActivity
/// </summary>
public class sBaseActivity : MSG_BASE
{
	public ushort m_wActivityID;

	public sBaseActivity(List<byte> _bytes) : base(_bytes) { }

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
