/*
 * Reports an energy change as a direction flag, an unsigned energy amount and a long time at which
 * the change begins, written and read back in that order. The amount is a ushort, so one message
 * covers at most 65535 energy.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家角色信息改变消息
/// </summary>
public class MSG_CG_CHARINFO_CHANGEENERGY_CMD : MSG_BASE
{
    public MSG_CG_CHARINFO_CHANGEENERGY_CMD(List<byte> _bytes)
        : base(_bytes)
    {

    }

    //由减至增删 true增加，false减少
    public bool m_bAdd;
    //参与本次变化的能量值
    public ushort m_wEnergy;
    //能量起始变换的时间
    public long m_tChangeTime;

    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();
        _bytes.AddRange(GetBytes(m_bAdd));
        _bytes.AddRange(GetBytes(m_wEnergy));
        _bytes.AddRange(GetBytes(m_tChangeTime));
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_bAdd = GetBool(_bytes);
        m_wEnergy = GetUInt16(_bytes);
        m_tChangeTime = GetInt64(_bytes);
    }
}
