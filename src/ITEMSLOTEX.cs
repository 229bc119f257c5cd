/// <summary>
/// Pairs an item position with an ITEMSTREAMEX, written as m_ItemPos then the stream's bytes and
/// read back in the same order. No constructor here creates m_Stream; only Init assigns it.
/// </summary>
public class ITEMSLOTEX : MSG_BASE {
    public ushort m_ItemPos;
    public ITEMSTREAMEX m_Stream;
    public ITEMSLOTEX(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    public override byte[] GetBytes() {
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        v_list.AddRange((System.Collections.Generic.IEnumerable<byte>)GetBytes(m_ItemPos));
        v_list.AddRange((System.Collections.Generic.IEnumerable<byte>)m_Stream.GetBytes());
        return v_list.ToArray();
    }
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        m_ItemPos = GetUInt16(_bytes);
        m_Stream = new ITEMSTREAMEX(_bytes);
    }
}
