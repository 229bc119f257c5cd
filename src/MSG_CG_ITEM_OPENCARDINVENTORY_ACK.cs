//! Msg<MSG_CG_ITEM_OPENCARDINVENTORY_ACK>
/// <summary>
/// 打开武将仓库
/// </summary>
public class MSG_CG_ITEM_OPENCARDINVENTORY_ACK : MSG_BASE {
    /// <summary>
    /// The only value in the reply, sent as a ushort.
    /// </summary>
    public ushort m_wCardInventory;
    //解析构造
    public MSG_CG_ITEM_OPENCARDINVENTORY_ACK(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    public override byte[] GetBytes() {
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        // The body is exactly this ushort; nothing comes before or after it.
        v_list.AddRange(GetBytes(m_wCardInventory));
        return v_list.ToArray();
    }
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        // Read back with GetUInt16 to mirror GetBytes.
        m_wCardInventory = this.GetUInt16(_bytes);
    }
}
