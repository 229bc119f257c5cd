/// <summary>
/// Carries a byte-counted list of sGoodsBuyPack entries: GetBytes writes m_byCount, then the first
/// m_byCount entries, and Init reads the count first and parses that many entries from the same
/// _bytes list. Because the count is a byte, the list holds at most 255 entries, and GetBytes needs
/// m_arrGoods to hold at least m_byCount entries.
/// </summary>
public class BlackMarketForPacket : MSG_BASE {
    public byte m_byCount;
    public sGoodsBuyPack[] m_arrGoods;
    //解析构造
    public BlackMarketForPacket(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    //数据包转成流数据
    public override byte[] GetBytes() {
        //序列化专用容器
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        v_list.Add(m_byCount);
        for (int i = 0; i < m_byCount; i++) {
            v_list.AddRange((System.Collections.Generic.IEnumerable<byte>)m_arrGoods[i].GetBytes());
        }
        //返回序列化后的数据
        return v_list.ToArray();
    }
    //流数据解析成数据包
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        m_byCount = this.GetByte(_bytes);
        m_arrGoods = new sGoodsBuyPack[m_byCount];
        for (int i = 0; i < m_byCount; i++) {
            m_arrGoods[i] = new sGoodsBuyPack(_bytes);
        }
    }
}
