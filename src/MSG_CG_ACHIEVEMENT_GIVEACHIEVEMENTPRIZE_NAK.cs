/*
 * A failure reply that adds no fields; its layout and parsing come from CG_RESULT_MSG_BASE.
 */
using System.Collections.Generic;


/// <summary>
/// 消息MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_NAK
/// </summary>
public class MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_NAK : CG_RESULT_MSG_BASE
{
	
	public MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_NAK(List<byte> _bytes) : base(_bytes) { }


}
