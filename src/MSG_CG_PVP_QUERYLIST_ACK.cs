//! Msg<MSG_CG_PVP_QUERYLIST_ACK>
//CS->Client 本地排名 前20个排名
public class MSG_CG_PVP_QUERYLIST_ACK : MSG_BASE {
    public ushort m_dwYourRanking;
    /// <summary>
    /// A fixed-length block: GetBytes writes exactly CONST_DATA.MAX_PVP_PLAYER_LIST entries with no
    /// count, so the array must hold at least that many.
    /// </summary>
    public ushort[] m_wTwentyRanking;
    //列表个数
    public byte m_byCount;
    /// <summary>
    /// A variable-length list sized by m_byCount, which is written just before it.
    /// </summary>
    public sPVPPlayerInfo[] m_sPVPPlayerInfo;
    //解析构造
    public MSG_CG_PVP_QUERYLIST_ACK(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    //数据包转成流数据
    public override byte[] GetBytes() {
        //序列化专用容器
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        v_list.AddRange(GetBytes(m_dwYourRanking));
        // The fixed block is written before the count byte, and Init depends on this order.
        for (int i = 0; i < CONST_DATA.MAX_PVP_PLAYER_LIST; ++i) {
            v_list.AddRange(GetBytes(m_wTwentyRanking[i]));
        }
        v_list.Add(m_byCount);
        // Only the first m_byCount players are written, so m_sPVPPlayerInfo needs at least that
        // many entries.
        for (int i = 0; i < m_byCount; ++i) {
            v_list.AddRange((System.Collections.Generic.IEnumerable<byte>)m_sPVPPlayerInfo[i].GetBytes());
        }
        //返回序列化后的数据
        return v_list.ToArray();
    }
    //流数据解析成数据包
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        m_dwYourRanking = this.GetUInt16(_bytes);
        // Always allocated at the constant size, because no length is sent with this block.
        m_wTwentyRanking = new ushort[CONST_DATA.MAX_PVP_PLAYER_LIST];
        for (int i = 0; i < CONST_DATA.MAX_PVP_PLAYER_LIST; ++i) {
            m_wTwentyRanking[i] = this.GetUInt16(_bytes);
        }
        m_byCount = this.GetByte(_bytes);
        m_sPVPPlayerInfo = new sPVPPlayerInfo[m_byCount];
        // A count of zero gives an empty array and parses no players.
        for (int i = 0; i < m_byCount; ++i) {
            m_sPVPPlayerInfo[i] = new sPVPPlayerInfo(_bytes);
        }
    }
}
