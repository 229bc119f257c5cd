/// <summary>
/// A notice carrying an item serial and a position. GetBytes writes the long serial and then the
/// ushort position, and Init reads them back in that order. Only a parsing constructor exists.
/// </summary>
public class MSG_CG_ITEM_ITEMLOSE_CMD : MSG_BASE {
    public long m_i64Serial;
    public ushort m_wPos;
    //解析构造
    public MSG_CG_ITEM_ITEMLOSE_CMD(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    //数据包转成流数据
    public override byte[] GetBytes() {
        //序列化专用容器
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        v_list.AddRange(GetBytes(m_i64Serial));
        v_list.AddRange(GetBytes(m_wPos));
        //返回序列化后的数据
        return v_list.ToArray();
    }
    //流数据解析成数据包
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        m_i64Serial = this.GetInt64(_bytes);
        m_wPos = this.GetUInt16(_bytes);
    }
}
