/*
 * Reports a change in soul points as a bool direction and an unsigned amount, written and read in
 * that order; a gain of 5 is true with 5, and a loss of 5 is false with 5.
 */
using System.Collections.Generic;

/// <summary>
/// 英魂值改变消息
/// </summary>
public class MSG_CG_CHARINFO_CHANGESOULPOINT_CMD : MSG_BASE
{
    public MSG_CG_CHARINFO_CHANGESOULPOINT_CMD(List<byte> _bytes)
        : base(_bytes)
    {

    }

    //由减至增删,true增加，false减少
    public bool m_bAdd;
    //参与本次变化英魂值
    public uint m_dwSoulPoint;

    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();
        _bytes.AddRange(GetBytes(m_bAdd));
        _bytes.AddRange(GetBytes(m_dwSoulPoint));
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_bAdd = GetBool(_bytes);
        m_dwSoulPoint = GetUInt32(_bytes);
    }
}
