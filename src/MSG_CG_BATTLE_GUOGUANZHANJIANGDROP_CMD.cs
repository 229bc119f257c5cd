//============================================================
// ! Msg<MSG_CG_BATTLE_GUOGUANZHANJIANGDROP_CMD>
// CS->GS
//============================================================
public class MSG_CG_BATTLE_GUOGUANZHANJIANGDROP_CMD : MSG_BASE {
    /// <summary>
    /// Layer and round come before the prize structure on the wire.
    /// </summary>
    public byte m_byLayer;
    public ushort m_wRound;
    /// <summary>
    /// Prize payload, always written last; its own GetBytes decides the rest of the layout.
    /// </summary>
    public sGiveItemPacket_GuoGuanZhanJiangDropPrize m_BuyGuoGuanZhanJiangPacket;
    //----------------------------------------------------
    //构造函数
    //----------------------------------------------------
    public MSG_CG_BATTLE_GUOGUANZHANJIANGDROP_CMD(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    //数据包转成流数据
    public override byte[] GetBytes() {
        //序列化专用容器
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        // The layout is the layer byte, the round ushort, then the prize structure's bytes.
        v_list.Add(m_byLayer);
        v_list.AddRange(GetBytes(m_wRound));
        v_list.AddRange(m_BuyGuoGuanZhanJiangPacket.GetBytes());
        //返回序列化后的数据
        return v_list.ToArray();
    }
    //流数据解析成数据包
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        m_byLayer = this.GetByte(_bytes);
        m_wRound = this.GetUInt16(_bytes);
        // Parsed last from the same _bytes list, after the layer and round are read.
        m_BuyGuoGuanZhanJiangPacket = new sGiveItemPacket_GuoGuanZhanJiangDropPrize(_bytes);
    }
}
