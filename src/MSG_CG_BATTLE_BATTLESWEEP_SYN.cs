//! Msg<MSG_CG_BATTLE_BATTLESWEEP_SYN> //关卡扫荡
//客户端请求扫荡
public class MSG_CG_BATTLE_BATTLESWEEP_SYN : MSG_BASE {
    /// <summary>
    /// Scene to sweep; it is the only field, so the request body is this single ushort.
    /// </summary>
    public ushort m_wBattleSceneID;
    //解析构造
    public MSG_CG_BATTLE_BATTLESWEEP_SYN(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    //客户端组包构造
    public MSG_CG_BATTLE_BATTLESWEEP_SYN(ushort wBattleSceneID) {
        // Used when building a request to send; the list constructor is used when parsing one.
        m_wBattleSceneID = wBattleSceneID;
    }
    //数据包转成流数据
    public override byte[] GetBytes() {
        //序列化专用容器
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        // The ushort overload of GetBytes is chosen by the field's type.
        v_list.AddRange(GetBytes(m_wBattleSceneID));
        //返回序列化后的数据
        return v_list.ToArray();
    }
    //流数据解析成数据包
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        // Read back as a UInt16, matching the single value GetBytes writes.
        m_wBattleSceneID = this.GetUInt16(_bytes);
    }
}
