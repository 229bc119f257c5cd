/*
 * Requests an order serial for a goods ID and reads back the serial string. The request carries
 * only the ushort goods ID. The reply carries the serial as a string bounded by
 * CONST_DATA.PAY_ORDER_SERIAL_MAX, passed to both the write and the read so their widths agree.
 */
using System.Collections.Generic;
//请求订单序列号
public class MSG_CW_CONNECTION_GETORDERSERIAL_SYN : MSG_BASE
{
    public MSG_CW_CONNECTION_GETORDERSERIAL_SYN (List<byte> _bytes):base(_bytes){}
    /// <summary>
    /// Builds the outgoing request from the goods ID chosen by the caller.
    /// </summary>
    public MSG_CW_CONNECTION_GETORDERSERIAL_SYN(ushort _id)
    {
        m_wGoodID = _id;
    }

    public ushort m_wGoodID;

    /// <summary>
    /// 获取消息的byte数组
    /// </summary>
    /// <returns></returns>
    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();
        _bytes.AddRange(GetBytes(m_wGoodID));
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_wGoodID = GetUInt16(_bytes);
    }
}

// Connect_Server到Client的回应订单序列号消息
public class MSG_CW_CONNECTION_GETORDERSERIAL_ACK : MSG_BASE
{
    public MSG_CW_CONNECTION_GETORDERSERIAL_ACK(List<byte> _bytes) : base(_bytes) { }
    public string m_szOrderSerial;//订单序列号

    /// <summary>
    /// 获取消息的byte数组
    /// </summary>
    /// <returns></returns>
    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();

        _bytes.AddRange(GetBytes(m_szOrderSerial, CONST_DATA.PAY_ORDER_SERIAL_MAX));

        return _bytes.ToArray();
    }
    protected override void Init(List<byte> _bytes)
    {
        m_szOrderSerial = GetString(_bytes, CONST_DATA.PAY_ORDER_SERIAL_MAX);
    }
}
