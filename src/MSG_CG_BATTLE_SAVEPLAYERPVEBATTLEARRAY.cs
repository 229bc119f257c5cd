/*
 * Sends a formation-save request naming a formation index, a position within it and a target unit
 * position, and reads the reply through the shared result base. The request writes two single
 * bytes and then the ushort target position, and Init reads them back in that order.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家保存战队战场阵型信息
/// </summary>
public class MSG_CG_BATTLE_SAVEPLAYERPVEBATTLEARRAY_SYN : MSG_BASE
{
    public MSG_CG_BATTLE_SAVEPLAYERPVEBATTLEARRAY_SYN(List<byte> _bytes):base(_bytes){}
    /// <summary>
    /// Fills the request for sending; index and position are single bytes, while the target
    /// position is a ushort.
    /// </summary>
    public MSG_CG_BATTLE_SAVEPLAYERPVEBATTLEARRAY_SYN(byte _bArrayIndex, byte _bArrayPos, ushort _targetPos)
    {
        m_byBattleArrayIndex = _bArrayIndex;
        m_byBattleArrayPos = _bArrayPos;
        m_wTargetPos = _targetPos;
    }

    /// <summary>
    /// 战队阵型序号，1～10
    /// </summary>
    public byte m_byBattleArrayIndex = 0;
    /// <summary>
    /// 战队阵型位置，1～10
    /// </summary>
    public byte m_byBattleArrayPos = 0;
    /// <summary>
    /// 目标单位位置
    /// </summary>
    public ushort m_wTargetPos = 0;

    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();
        _bytes.Add(m_byBattleArrayIndex);
        _bytes.Add(m_byBattleArrayPos);
        _bytes.AddRange(GetBytes(m_wTargetPos));
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_byBattleArrayIndex = GetByte(_bytes);
        m_byBattleArrayPos = GetByte(_bytes);
        m_wTargetPos = GetUInt16(_bytes);
    }
}
/// <summary>
/// 玩家保存战队战场阵型信息回复
/// </summary>
public class MSG_CG_BATTLE_SAVEPLAYERPVEBATTLEARRAY_ACK : CG_RESULT_MSG_BASE
{
    public MSG_CG_BATTLE_SAVEPLAYERPVEBATTLEARRAY_ACK(List<byte> _bytes):base(_bytes){}

    /// <summary>
    /// The reply adds nothing to its base: GetBytes and Init delegate wholly to CG_RESULT_MSG_BASE,
    /// so its layout is the base's.
    /// </summary>
    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();
        _bytes.AddRange(base.GetBytes());
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        base.Init(_bytes);
    }
}
