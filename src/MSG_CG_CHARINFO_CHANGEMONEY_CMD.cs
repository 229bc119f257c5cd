/*
 * Reports a copper-coin change as a direction flag followed by an unsigned amount. The sign lives
 * only in the flag, and Init reads the two fields back in the order GetBytes writes them.
 */
using System.Collections.Generic;

/// <summary>
/// 铜钱改变消息
/// </summary>
public class MSG_CG_CHARINFO_CHANGEMONEY_CMD : MSG_BASE
{
    public MSG_CG_CHARINFO_CHANGEMONEY_CMD(List<byte> _bytes) : base(_bytes) { }

    //由减至增，true增加，false减少
    public bool m_bAdd;
    //参与本次变化铜钱
    public uint m_dwMoney;

    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();
        _bytes.AddRange(GetBytes(m_bAdd));
        _bytes.AddRange(GetBytes(m_dwMoney));
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_bAdd = GetBool(_bytes);
        m_dwMoney = GetUInt32(_bytes);
    }
}
