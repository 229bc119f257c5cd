//============================================================
// ! Msg<MSG_CG_BATTLE_ENTERGUOGUANZHANJIANGBATTLE_SYN>               //进入国关战将战斗
//============================================================
public class MSG_CG_BATTLE_ENTERGUOGUANZHANJIANGBATTLE_SYN : MSG_BASE {
    /// <summary>
    /// Formation index, written first on the wire as one byte.
    /// </summary>
    public byte m_byBattleArrayIndex;
    /// <summary>
    /// Scene ID, written between the formation byte and the reinforcement bytes.
    /// </summary>
    public ushort m_wBattleSceneID;
    /// <summary>
    /// There are three separate reinforcement selections of one byte each. GetBytes always sends
    /// all three and no count goes with them, so an unused slot still takes its byte.
    /// </summary>
    public byte m_bySelectReinforcements1;
    public byte m_bySelectReinforcements2;
    public byte m_bySelectReinforcements3;
    //----------------------------------------------------
    //解析构造
    //----------------------------------------------------
    public MSG_CG_BATTLE_ENTERGUOGUANZHANJIANGBATTLE_SYN(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    //----------------------------------------------------
    //组包构造
    //----------------------------------------------------
    public MSG_CG_BATTLE_ENTERGUOGUANZHANJIANGBATTLE_SYN(byte byBattleArrayIndex, ushort wBattleSceneID, byte bySelectReinforcements1, byte bySelectReinforcements2, byte bySelectReinforcements3) {
        // Each argument maps to one field, in the same order as the wire layout.
        m_byBattleArrayIndex = byBattleArrayIndex;
        m_wBattleSceneID = wBattleSceneID;
        m_bySelectReinforcements1 = bySelectReinforcements1;
        m_bySelectReinforcements2 = bySelectReinforcements2;
        m_bySelectReinforcements3 = bySelectReinforcements3;
    }
    //数据包转成流数据
    public override byte[] GetBytes() {
        //序列化专用容器
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        // The layout is the formation byte, the scene ID ushort, then reinforcement bytes 1, 2 and
        // 3. This differs from MSG_CG_BATTLE_ENTERBATTLE_SYN, which puts both of its bytes before
        // its ushorts.
        v_list.Add(m_byBattleArrayIndex);
        v_list.AddRange(GetBytes(m_wBattleSceneID));
        v_list.Add(m_bySelectReinforcements1);
        v_list.Add(m_bySelectReinforcements2);
        v_list.Add(m_bySelectReinforcements3);
        //返回序列化后的数据
        return v_list.ToArray();
    }
    //流数据解析成数据包
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        // The reads mirror GetBytes one for one; reading the scene ID before the formation byte
        // would misplace every field after it.
        m_byBattleArrayIndex = this.GetByte(_bytes);
        m_wBattleSceneID = this.GetUInt16(_bytes);
        m_bySelectReinforcements1 = this.GetByte(_bytes);
        m_bySelectReinforcements2 = this.GetByte(_bytes);
        m_bySelectReinforcements3 = this.GetByte(_bytes);
    }
}
