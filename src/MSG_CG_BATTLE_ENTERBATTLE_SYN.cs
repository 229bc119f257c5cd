/// <summary>
/// 战斗进入 每关的战斗场景
/// </summary>
public class MSG_CG_BATTLE_ENTERBATTLE_SYN : MSG_BASE {
    /// <summary>
    /// Written first on the wire, ahead of the formation index.
    /// </summary>
    public byte m_reinforcementIndex;
    /// <summary>
    /// 攻击阵型
    /// </summary>
    public byte m_byBattleArrayIndex;
    public ushort m_wBattleSceneID;
    public ushort m_wBiographyCardPos;
    public MSG_CG_BATTLE_ENTERBATTLE_SYN(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    /// <summary>
    /// The argument order matches the wire order, but _formationId is stored in
    /// m_byBattleArrayIndex and _pos in m_wBiographyCardPos.
    /// </summary>
    public MSG_CG_BATTLE_ENTERBATTLE_SYN(byte reinforceIndex, byte _formationId, ushort _battleSceneId, ushort _pos) {
        m_reinforcementIndex = reinforceIndex;
        m_byBattleArrayIndex = _formationId;
        m_wBattleSceneID = _battleSceneId;
        m_wBiographyCardPos = _pos;
    }
    public override byte[] GetBytes() {
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        // The layout is two single bytes, then two ushorts, in field order; Init must read them in
        // exactly this sequence.
        v_list.Add(m_reinforcementIndex);
        v_list.Add(m_byBattleArrayIndex);
        v_list.AddRange(GetBytes(m_wBattleSceneID));
        v_list.AddRange(GetBytes(m_wBiographyCardPos));
        return v_list.ToArray();
    }
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        // Reordering a read here without the same change in GetBytes shifts every later field.
        m_reinforcementIndex = this.GetByte(_bytes);
        m_byBattleArrayIndex = this.GetByte(_bytes);
        m_wBattleSceneID = this.GetUInt16(_bytes);
        m_wBiographyCardPos = this.GetUInt16(_bytes);
    }
}
