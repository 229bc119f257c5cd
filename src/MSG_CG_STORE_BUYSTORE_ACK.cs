//! Msg<MSG_CG_STORE_BUYSTORE_ACK>
//GateSvr->Cli
//更新物品
public class MSG_CG_STORE_BUYSTORE_ACK : MSG_BASE {
    /// <summary>
    /// A fixed block of CONST_DATA.MAX_BUYSTORE_COUNT entries with no count on the wire, so every
    /// slot is written even if unused.
    /// </summary>
    public sGoodsBuyPack[] m_arrGoodsBuyPack;
    public ushort m_wGoods;
    public sGiveItemPacket_BuyStore m_BuyStoreForPacket;
    //解析构造
    public MSG_CG_STORE_BUYSTORE_ACK(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    //数据包转成流数据
    public override byte[] GetBytes() {
        //序列化专用容器
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        // Every slot up to the constant is indexed, so m_arrGoodsBuyPack must hold that many
        // entries.
        for (int i = 0; i < CONST_DATA.MAX_BUYSTORE_COUNT; ++i) {
            v_list.AddRange((System.Collections.Generic.IEnumerable<byte>)m_arrGoodsBuyPack[i].GetBytes());
        }
        // m_wGoods sits after the goods block and before the give-item structure.
        v_list.AddRange(GetBytes(m_wGoods));
        v_list.AddRange((System.Collections.Generic.IEnumerable<byte>)m_BuyStoreForPacket.GetBytes());
        //返回序列化后的数据
        return v_list.ToArray();
    }
    //流数据解析成数据包
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        // Always allocates the full constant-size array and parses every slot, mirroring GetBytes.
        m_arrGoodsBuyPack = new sGoodsBuyPack[CONST_DATA.MAX_BUYSTORE_COUNT];
        for (int i = 0; i < CONST_DATA.MAX_BUYSTORE_COUNT; ++i) {
            m_arrGoodsBuyPack[i] = new sGoodsBuyPack(_bytes);
        }
        m_wGoods = this.GetUInt16(_bytes);
        m_BuyStoreForPacket = new sGiveItemPacket_BuyStore(_bytes);
    }
}
