/*
 * Reports a legion contribution point change as a bool direction and an unsigned amount, written
 * and read in that order; a loss of 30 is false with 30, never a negative number.
 */
using System.Collections.Generic;

/// <summary>
/// 军团贡献点改变消息
/// </summary>
public class MSG_CG_CHARINFO_CHANGEWEIMING_CMD : MSG_BASE
{
    public MSG_CG_CHARINFO_CHANGEWEIMING_CMD(List<byte> _bytes)
        : base(_bytes)
    {
    }

    //由减至增删 true增加，false减少
    public bool m_bAdd;
    //参与本次变化军团贡献点
    public uint m_dwWeiMingPoint;

    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();
        _bytes.AddRange(GetBytes(m_bAdd));
        _bytes.AddRange(GetBytes(m_dwWeiMingPoint));
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_bAdd = GetBool(_bytes);
        m_dwWeiMingPoint = GetUInt32(_bytes);
    }
}
