/*
 * Reports a PVP point change as a bool direction and an unsigned amount, written and read in that
 * order; a drop of 10 points is false with 10, never a negative value.
 */
using System.Collections.Generic;

/// <summary>
/// PVP点数改变消息
/// </summary>
public class MSG_CG_CHARINFO_CHANGEPVPPOINT_CMD : MSG_BASE
{
    public MSG_CG_CHARINFO_CHANGEPVPPOINT_CMD(List<byte> _bytes)
        : base(_bytes)
    {

    }

    //由减至增删。true增加，false减少
    public bool m_bAdd;
    //参与本次变化点数
    public uint m_dwPVPPoint;

    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();
        _bytes.AddRange(GetBytes(m_bAdd));
        _bytes.AddRange(GetBytes(m_dwPVPPoint));
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_bAdd = GetBool(_bytes);
        m_dwPVPPoint = GetUInt32(_bytes);
    }
}
