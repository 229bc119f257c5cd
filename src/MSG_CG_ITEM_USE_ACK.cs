//GateSvr->Cli
//道具使用成功
public class MSG_CG_ITEM_USE_ACK : MSG_BASE {
    /// <summary>
    /// Only a parsing constructor exists, and the reply holds no fields.
    /// </summary>
    public MSG_CG_ITEM_USE_ACK(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    /// <summary>
    /// The body is empty: the result is always a zero-length array.
    /// </summary>
    public override byte[] GetBytes() {
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        return v_list.ToArray();
    }
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
    }
}
