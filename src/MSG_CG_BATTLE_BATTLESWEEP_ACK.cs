//! Msg<MSG_CG_BATTLE_BATTLESWEEP_ACK> //关卡扫荡
//褒奖包（成功）
public class MSG_CG_BATTLE_BATTLESWEEP_ACK : MSG_BASE {
    /// <summary>
    /// Reward payload for the sweep; it is the only field, so the message body is exactly this
    /// structure.
    /// </summary>
    public sGiveItemPacket_Drop m_sDropInfoParket;
    //解析构造
    public MSG_CG_BATTLE_BATTLESWEEP_ACK(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    //数据包转成流数据
    public override byte[] GetBytes() {
        //序列化专用容器
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        // Serialization is left entirely to sGiveItemPacket_Drop, so changing that type changes
        // this message's layout.
        v_list.AddRange((System.Collections.Generic.IEnumerable<byte>)m_sDropInfoParket.GetBytes());
        //返回序列化后的数据
        return v_list.ToArray();
    }
    //流数据解析成数据包
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        // Mirrors GetBytes by rebuilding the structure from the same _bytes list.
        m_sDropInfoParket = new sGiveItemPacket_Drop(_bytes);
    }
}
