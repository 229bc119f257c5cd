//! struct<sGoodsBuyPack>
public class sGoodsBuyPack : MSG_BASE {
    /// <summary>
    /// 物品ID
    /// </summary>
    public ushort m_wGoodsID;
    /// <summary>
    /// 购买数量
    /// </summary>
    public byte m_byBuyCount;
    //组包构造
    public sGoodsBuyPack() {
    }
    //解析构造
    public sGoodsBuyPack(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    //数据包转成流数据
    public override byte[] GetBytes() {
        //序列化专用容器
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        // The layout is the goods ID ushort, then the buy count byte. BlackMarketForPacket and
        // MSG_CG_STORE_BUYSTORE_ACK repeat this shape, so changing it moves every later field in
        // both.
        v_list.AddRange(GetBytes(m_wGoodsID));
        v_list.Add(m_byBuyCount);
        //返回序列化后的数据
        return v_list.ToArray();
    }
    //流数据解析成数据包
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        // The read order must match GetBytes, because entries are parsed one after another from a
        // single _bytes list.
        m_wGoodsID = this.GetUInt16(_bytes);
        m_byBuyCount = this.GetByte(_bytes);
    }
}
