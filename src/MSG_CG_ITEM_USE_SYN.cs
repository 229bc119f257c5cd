//Cli->GateSvr
public class MSG_CG_ITEM_USE_SYN : MSG_BASE {
    //道具ID
    public uint m_dwItemCode;
    //使用个数
    public ushort m_wNum;
    public MSG_CG_ITEM_USE_SYN(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    /// <summary>
    /// Builds a use request from an item code and the number to use.
    /// </summary>
    public MSG_CG_ITEM_USE_SYN(uint _code, ushort _num) {
        m_dwItemCode = _code;
        m_wNum = _num;
    }
    public override byte[] GetBytes() {
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        // The layout is the item code as a uint, then the count as a ushort.
        v_list.AddRange(GetBytes(m_dwItemCode));
        v_list.AddRange(GetBytes(m_wNum));
        return v_list.ToArray();
    }
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        // The read order matches GetBytes: UInt32 first, then UInt16.
        m_dwItemCode = this.GetUInt32(_bytes);
        m_wNum = this.GetUInt16(_bytes);
    }
}
