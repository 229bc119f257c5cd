//============================================================
// ! Msg<MSG_CG_BATTLE_GUOGUANZHANJIANGBATTLESTEP_SYN>                //请求战将国关斩将一波怪战斗中
//============================================================
public class MSG_CG_BATTLE_GUOGUANZHANJIANGBATTLESTEP_SYN : MSG_BASE {
    /// <summary>
    /// These fields also make up the whole layout of MSG_CG_BATTLE_OVERGUOGUANZHANJIANGBATTLE_SYN,
    /// which derives from this class, so changing them changes both messages.
    /// </summary>
    public ushort m_wBattleSceneID;
    /// <summary>
    /// One-byte layer, written between the two ushorts.
    /// </summary>
    public byte m_byLayer;
    public ushort m_wRound;
    //----------------------------------------------------
    //解析构造
    //----------------------------------------------------
    public MSG_CG_BATTLE_GUOGUANZHANJIANGBATTLESTEP_SYN(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    //----------------------------------------------------
    //组包构造
    //----------------------------------------------------
    public MSG_CG_BATTLE_GUOGUANZHANJIANGBATTLESTEP_SYN(ushort _battleID, byte _byLayer, ushort _round) {
        // Arguments are stored as given, with no range check.
        m_wBattleSceneID = _battleID;
        m_byLayer = _byLayer;
        m_wRound = _round;
    }
    //数据包转成流数据
    public override byte[] GetBytes() {
        //序列化专用容器
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        // The layout is the scene ID ushort, the layer byte, then the round ushort.
        v_list.AddRange(GetBytes(m_wBattleSceneID));
        v_list.Add(m_byLayer);
        v_list.AddRange(GetBytes(m_wRound));
        //返回序列化后的数据
        return v_list.ToArray();
    }
    //流数据解析成数据包
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        // Reads must keep the ushort, byte, ushort order that GetBytes writes.
        m_wBattleSceneID = this.GetUInt16(_bytes);
        m_byLayer = this.GetByte(_bytes);
        m_wRound = this.GetUInt16(_bytes);
    }
}
