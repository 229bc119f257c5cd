/*
 * Tells the client about a formation change using the same layout as the formation-save request:
 * index byte, position byte, then ushort target position. GetBytes and Init walk the fields in
 * that order, so any change must be made to both.
 */
using System.Collections.Generic;

/// <summary>
/// 通知客户端玩家战队阵型信息
/// </summary>
public class MSG_CG_CHARINFO_CHANGEPLAYERPVEBATTLEARRAY_CMD : MSG_BASE
{
    public MSG_CG_CHARINFO_CHANGEPLAYERPVEBATTLEARRAY_CMD(List<byte> _bytes):base(_bytes){}
    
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
