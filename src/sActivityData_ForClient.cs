/*
 * Client-side activity data: a ushort activity ID and a uint seconds value. GetBytes writes them
 * and Init reads them back in the same order.
 */
using System.Collections.Generic;


/// <summary>
/// 结构sActivityData_ForClient
/// </summary>
public class sActivityData_ForClient : MSG_BASE
{
	public ushort m_wActivityID;
	public uint m_dwSecond;
		
	public sActivityData_ForClient(List<byte> _bytes) : base(_bytes) { }
	
	public override byte[] GetBytes()
	{
		List<byte> bytes = new List<byte>();
		
		bytes.AddRange(GetBytes(this.m_wActivityID));
		bytes.AddRange(GetBytes(this.m_dwSecond));
	 
		return	bytes.ToArray();
	}
	
	protected override void Init(List<byte> _bytes)
	{
		this.m_wActivityID = GetUInt16(_bytes);
		this.m_dwSecond = GetUInt32(_bytes);	
	}
}
