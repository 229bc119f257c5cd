/*
 * Gate-server messages: a logon-elsewhere result that adds nothing to its result base, and a
 * packet-ID message whose only payload is the new packet serial, written and read back as a single
 * uint.
 */
using System.Collections.Generic;

/// <summary>
/// 帐号在其他地方登陆
/// </summary>
public class MSG_CA_GATE_LOGONOTHERWISE_CMD : CG_RESULT_MSG_BASE
{
    public MSG_CA_GATE_LOGONOTHERWISE_CMD(List<byte> _bytes) : base(_bytes) { }
}

/// <summary>
/// 登陆过程中指定新的消息包序列号
/// </summary>
public class MSG_CA_GATE_PACKETID_ERROR_CMD : MSG_BASE
{
    public MSG_CA_GATE_PACKETID_ERROR_CMD(List<byte> _bytes) : base(_bytes) { }

    public uint m_dwNewPacketID;

    /// <summary>
    /// 得到消息的byte数组
    /// </summary>
    /// <returns></returns>
    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();
        _bytes.AddRange(GetBytes(m_dwNewPacketID));
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_dwNewPacketID = GetUInt32(_bytes);
    }
}
