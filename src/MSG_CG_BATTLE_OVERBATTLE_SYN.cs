/// <summary>
/// 战斗结束
/// </summary>
public class MSG_CG_BATTLE_OVERBATTLE_SYN : MSG_BASE {
    /// <summary>
    /// 传到CS端不用
    /// </summary>
    public ushort m_wBattleSceneID;
    /// <summary>
    /// BYTE是否胜利 0， 失败 1胜利 2主武将死了 3:SYSTEM_OVER
    /// </summary>
    public OverBattleType m_bComplete;
    /// <summary>
    /// Parsing constructor; the other constructor builds the outgoing report.
    /// </summary>
    public MSG_CG_BATTLE_OVERBATTLE_SYN(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    /// <summary>
    /// Builds the outgoing end-of-battle report from a scene ID and an outcome.
    /// </summary>
    public MSG_CG_BATTLE_OVERBATTLE_SYN(ushort _bSceneId, OverBattleType _state) {
        m_wBattleSceneID = _bSceneId;
        m_bComplete = _state;
    }
    public override byte[] GetBytes() {
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        v_list.AddRange(GetBytes(m_wBattleSceneID));
        // The enum is cast to a single byte, so only its numeric value travels and values above
        // 255 are truncated.
        v_list.Add((byte)m_bComplete);
        return v_list.ToArray();
    }
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        m_wBattleSceneID = this.GetUInt16(_bytes);
        // Casting the byte back accepts any value, including one that matches no OverBattleType
        // member.
        m_bComplete = (OverBattleType)this.GetByte(_bytes);
    }
}
