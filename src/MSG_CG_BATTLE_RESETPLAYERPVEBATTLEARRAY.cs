/*
 * Asks the game server to reset one battle formation, sending only the formation index byte. The
 * reply echoes that index, followed by an int result code.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家重置战队战场阵型
/// </summary>
public class MSG_CG_BATTLE_RESETPLAYERPVEBATTLEARRAY_SYN : MSG_BASE
{
    public MSG_CG_BATTLE_RESETPLAYERPVEBATTLEARRAY_SYN(List<byte> _bytes):base(_bytes){}
    /// <summary>
    /// Stores the index as given; the caller keeps it within the documented 1 to 10.
    /// </summary>
    public MSG_CG_BATTLE_RESETPLAYERPVEBATTLEARRAY_SYN(byte _bArrayIndex)
    {
        m_byBattleArrayIndex = _bArrayIndex;
    }

    /// <summary>
    /// 战队阵型序号，1～10
    /// </summary>
    public byte m_byBattleArrayIndex;

    public override byte[] GetBytes()
    {
        List<byte> _bytes=new List<byte>();
        _bytes.Add(m_byBattleArrayIndex);
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_byBattleArrayIndex=GetByte(_bytes);
    }
}
/// <summary>
/// 玩家重置战队战场阵型回复
/// </summary>
public class MSG_CG_BATTLE_RESETPLAYERPVEBATTLEARRAY_ACK : MSG_BASE
{
    public MSG_CG_BATTLE_RESETPLAYERPVEBATTLEARRAY_ACK(List<byte> _bytes):base(_bytes){}

    /// <summary>
    /// 战队阵型序号，1～10
    /// </summary>
    public byte m_byBattleArrayIndex;

    public int m_iResultCode;

    public override byte[] GetBytes()
    {
        List<byte> _bytes=new List<byte>();
        _bytes.Add(m_byBattleArrayIndex);
        _bytes.AddRange(GetBytes(m_iResultCode));
        return _bytes.ToArray();
    }

    /// <summary>
    /// Index first, then result code, matching GetBytes; swapping the order would misread both
    /// fields.
    /// </summary>
    protected override void Init(List<byte> _bytes)
    {
        m_byBattleArrayIndex=GetByte(_bytes);
        m_iResultCode=GetInt32(_bytes);
    }
}
