//! Msg<MSG_CG_STORE_BUYSTORE_SYN>
//商店购买请求
public class MSG_CG_STORE_BUYSTORE_SYN : MSG_BASE {
    /// <summary>
    /// The goods ID to buy; the request carries nothing else.
    /// </summary>
    public ushort m_wGoodsID;
    //解析构造
    public MSG_CG_STORE_BUYSTORE_SYN(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    //组包构造
    public MSG_CG_STORE_BUYSTORE_SYN(ushort wGoodsID) {
        // Building constructor used when sending; no quantity is sent with the ID.
        m_wGoodsID = wGoodsID;
    }
    //数据包转成流数据
    public override byte[] GetBytes() {
        //序列化专用容器
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        // The body is this one ushort.
        v_list.AddRange(GetBytes(m_wGoodsID));
        //返回序列化后的数据
        return v_list.ToArray();
    }
    //流数据解析成数据包
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        // Reads the same single UInt16 that GetBytes writes.
        m_wGoodsID = this.GetUInt16(_bytes);
    }
}
