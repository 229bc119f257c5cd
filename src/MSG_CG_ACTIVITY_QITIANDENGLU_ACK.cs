/*
 * An activity reply with no fields of its own; its layout and parsing come from
 * MSG_CG_ACTIVITY_ACK_BASE.
 */
using System.Collections.Generic;


/// <summary>
/// 消息MSG_CG_ACTIVITY_QITIANDENGLU_ACK
/// </summary>
public class MSG_CG_ACTIVITY_QITIANDENGLU_ACK : MSG_CG_ACTIVITY_ACK_BASE
{

	public MSG_CG_ACTIVITY_QITIANDENGLU_ACK(List<byte> _bytes) : base(_bytes) { }


}
