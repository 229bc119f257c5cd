/// <summary>
/// 排行榜
/// </summary>
public class MSG_CG_OTHER_RANKINGLIST_SYN : MSG_BASE {
    /// <summary>
    /// Builds a request with no payload, so the constructor takes nothing.
    /// </summary>
    public MSG_CG_OTHER_RANKINGLIST_SYN() {
    }
    public MSG_CG_OTHER_RANKINGLIST_SYN(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    /// <summary>
    /// Always serializes to zero bytes, matching an Init that reads nothing.
    /// </summary>
    public override byte[] GetBytes() {
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        return v_list.ToArray();
    }
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
    }
}
