//! Msg<MSG_CG_ITEM_OPENCARDINVENTORY_SYN>
/// <summary>
/// 打开武将仓库
/// </summary>
public class MSG_CG_ITEM_OPENCARDINVENTORY_SYN : MSG_BASE {
    /// <summary>
    /// Building constructor; it takes no arguments because the request carries no data.
    /// </summary>
    public MSG_CG_ITEM_OPENCARDINVENTORY_SYN() {
    }
    //解析构造
    public MSG_CG_ITEM_OPENCARDINVENTORY_SYN(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    /// <summary>
    /// Returns an empty array every time, and Init reads nothing, so both sides agree on an empty
    /// body.
    /// </summary>
    public override byte[] GetBytes() {
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        return v_list.ToArray();
    }
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
    }
}
