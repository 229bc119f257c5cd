/*
 * A reply that adds no fields; its layout and parsing come from CG_RESULT_MSG_BASE.
 */
using System.Collections.Generic;


/// <summary>
/// 消息MSG_CG_ACTIVITY_LINQUTILI_ACK
/// </summary>
public class MSG_CG_ACTIVITY_LINQUTILI_ACK : CG_RESULT_MSG_BASE
{
	
	public MSG_CG_ACTIVITY_LINQUTILI_ACK(List<byte> _bytes) : base(_bytes) { }


}
