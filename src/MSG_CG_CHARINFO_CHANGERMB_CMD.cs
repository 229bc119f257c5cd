/*
 * Reports a change in yuanbao as a direction flag followed by an unsigned amount. The sign is
 * carried only by the flag, and Init reads both back in write order.
 */
using System.Collections.Generic;

/// <summary>
/// 元宝改变消息
/// </summary>
public class MSG_CG_CHARINFO_CHANGERMB_CMD : MSG_BASE
{
    public MSG_CG_CHARINFO_CHANGERMB_CMD(List<byte> _bytes) : base(_bytes) { }

    //由减至增删 true增加，false减少
    public bool m_bAdd;
    //参与本次变化元宝
    public uint m_dwRMB;

    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();
        _bytes.AddRange(GetBytes(m_bAdd));
        _bytes.AddRange(GetBytes(m_dwRMB));
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_bAdd = GetBool(_bytes);
        m_dwRMB = GetUInt32(_bytes);
    }
}
