//! Msg<MSG_CG_ITEM_INDEX_CHANGE_CMD>
//CS->GS
public class MSG_CG_ITEM_INDEX_CHANGE_CMD : MSG_BASE {
    /// <summary>
    /// Signed 64-bit serial, first on the wire.
    /// </summary>
    public long m_i64Serial;
    public ushort m_wNum;
    public ushort m_wPos;
    //解析构造
    public MSG_CG_ITEM_INDEX_CHANGE_CMD(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    //数据包转成流数据
    public override byte[] GetBytes() {
        //序列化专用容器
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        // The layout is the serial long, then the count ushort, then the position ushort.
        v_list.AddRange(GetBytes(m_i64Serial));
        v_list.AddRange(GetBytes(m_wNum));
        v_list.AddRange(GetBytes(m_wPos));
        //返回序列化后的数据
        return v_list.ToArray();
    }
    //流数据解析成数据包
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        // Reads follow the long, ushort, ushort order. The message has only a parsing constructor,
        // not a building one.
        m_i64Serial = this.GetInt64(_bytes);
        m_wNum = this.GetUInt16(_bytes);
        m_wPos = this.GetUInt16(_bytes);
    }
}
