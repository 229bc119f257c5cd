/*
 * An activity init request with an empty body. GetBytes returns a zero-length array, Init reads
 * nothing, and the parameterless constructor builds one for sending.
 */
using System.Collections.Generic;


/// <summary>
/// 消息MSG_CG_ACTIVITY_INIT_ACTIVITY_SYN
/// </summary>
public class MSG_CG_ACTIVITY_INIT_ACTIVITY_SYN : MSG_BASE
{
	public MSG_CG_ACTIVITY_INIT_ACTIVITY_SYN()
	{}
	public MSG_CG_ACTIVITY_INIT_ACTIVITY_SYN(List<byte> _bytes) : base(_bytes) { }
	
	public override byte[] GetBytes()
	{
		List<byte> bytes = new List<byte>();
		
		return	bytes.ToArray();
	}
	
	protected override void Init(List<byte> _bytes)
	{
	}
}
