/*
 * An activity request that reuses MSG_CG_ACTIVITY_SYN_BASE. The ushort constructor sets the goods
 * value, and the byte-list one parses it.
 */
using System.Collections.Generic;


/// <summary>
/// 消息MSG_CG_ACTIVITY_XIANSHIWUPING_SYN
/// </summary>
public class MSG_CG_ACTIVITY_XIANSHIWUPING_SYN : MSG_CG_ACTIVITY_SYN_BASE
{
    public MSG_CG_ACTIVITY_XIANSHIWUPING_SYN(ushort _good) : base(_good) { }
	public MSG_CG_ACTIVITY_XIANSHIWUPING_SYN(List<byte> _bytes) : base(_bytes) { }

}
