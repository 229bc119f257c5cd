/*
 * Announces an activity using a nested sActivityData_ForClient, which does all of the body's
 * writing and reading.
 */
using System.Collections.Generic;


/// <summary>
/// 消息MSG_CG_ACTIVITY_START_ACTIVITY_BRD
/// </summary>
public class MSG_CG_ACTIVITY_START_ACTIVITY_BRD : MSG_BASE
{
	public sActivityData_ForClient m_sData;
	
	public MSG_CG_ACTIVITY_START_ACTIVITY_BRD(List<byte> _bytes) : base(_bytes) { }
	
	public override byte[] GetBytes()
	{
		List<byte> bytes = new List<byte>();
		
		// m_sData must be set before GetBytes is called, since its bytes form the whole body.
		bytes.AddRange(this.m_sData.GetBytes());
		return	bytes.ToArray();
	}
	
	protected override void Init(List<byte> _bytes)
	{
		this.m_sData = new sActivityData_ForClient(_bytes);
	}
}
