/*
 * Reports a change in diamonds as a direction flag and an unsigned amount, so a loss of 50 is sent
 * as false with 50 rather than as a negative number; Init reads them in the same order.
 */
using System.Collections.Generic;

/// <summary>
/// 钻石数改变消息
/// </summary>
public class MSG_CG_CHARINFO_CHANGEDIAMOND_CMD : MSG_BASE
{
    public MSG_CG_CHARINFO_CHANGEDIAMOND_CMD(List<byte> _bytes)
        : base(_bytes)
    {
    }

    //由减至增删 true增加，false减少
    public bool m_bAdd;
    //参与本次变化钻石数
    public uint m_dwDiamond;

    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();
        _bytes.AddRange(GetBytes(m_bAdd));
        _bytes.AddRange(GetBytes(m_dwDiamond));
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_bAdd = GetBool(_bytes);
        m_dwDiamond = GetUInt32(_bytes);
    }
}
