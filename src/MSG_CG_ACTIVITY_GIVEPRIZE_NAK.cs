/*
 * A failure reply that adds no fields; its layout and parsing come from RESULT_MSG_BASE.
 */
using System.Collections.Generic;


/// <summary>
/// 消息MSG_CG_ACTIVITY_GIVEPRIZE_NAK
/// </summary>
public class MSG_CG_ACTIVITY_GIVEPRIZE_NAK : RESULT_MSG_BASE
{
	
	public MSG_CG_ACTIVITY_GIVEPRIZE_NAK(List<byte> _bytes) : base(_bytes) { }


}
