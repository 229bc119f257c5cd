/*
 * Carries the gate's answer naming the least-loaded server. The payload is a result code, an IP
 * string fixed at CONST_DATA.MAX_IP_LEN, and a port held in the int field m_szProt, written and
 * read in that order.
 */
using System.Collections.Generic;

public class MSG_CB_GATE_MINLOAD_CMD : MSG_BASE
{
    public MSG_CB_GATE_MINLOAD_CMD(List<byte> _bytes) : base(_bytes) { }

    public int m_iResultCode;
    //最小负载IP地址
    public string m_szIP;
    //最小负载端口
    public int m_szProt;

    /// <summary>
    /// 得到消息的byte数组
    /// </summary>
    /// <returns></returns>
    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();
        _bytes.AddRange(GetBytes(m_iResultCode));
        _bytes.AddRange(GetBytes(m_szIP, CONST_DATA.MAX_IP_LEN));
        _bytes.AddRange(GetBytes(m_szProt));
        return _bytes.ToArray();
    }
    
    protected override void Init(List<byte> _bytes)
    {
        m_iResultCode = GetInt32(_bytes);
        m_szIP = GetString(_bytes, CONST_DATA.MAX_IP_LEN);
        m_szProt = GetInt32(_bytes);
    }
}
