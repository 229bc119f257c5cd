/*
 * Reports a card being consumed, identified by a long serial and a ushort position. GetBytes
 * writes these two fields and Init reads them back in that same order.
 */
using System.Collections.Generic;

/// <summary>
/// 吃卡消息
/// </summary>
public class MSG_CG_ITEM_CARDLOSE_CMD:MSG_BASE
{
    public MSG_CG_ITEM_CARDLOSE_CMD(List<byte> _bytes):base(_bytes){}

    public long m_i64Serial;
    public ushort m_wPos;

    /// <summary>
    /// 得到消息的byte数组
    /// </summary>
    /// <returns></returns>
    public override byte[] GetBytes()
    {
        List<byte> msgList = new List<byte>();
        msgList.AddRange(GetBytes(m_i64Serial));
        msgList.AddRange(GetBytes(m_wPos));
        return msgList.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_i64Serial = GetInt64(_bytes);
        m_wPos = GetUInt16(_bytes);
    }
}
