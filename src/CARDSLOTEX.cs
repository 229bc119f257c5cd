/// <summary>
/// Pairs an item position with a CARDSTREAMEX, written as m_ItemPos followed by the stream's own
/// bytes and read back in that order. The parameterless constructor creates an empty stream, so
/// GetBytes on a newly built slot does not meet a null m_Stream.
/// </summary>
public class CARDSLOTEX : MSG_BASE {
    public ushort m_ItemPos;
    public CARDSTREAMEX m_Stream;
    public CARDSLOTEX() {
        m_Stream = new CARDSTREAMEX();
    }
    public CARDSLOTEX(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    public override byte[] GetBytes() {
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        v_list.AddRange((System.Collections.Generic.IEnumerable<byte>)GetBytes(m_ItemPos));
        v_list.AddRange((System.Collections.Generic.IEnumerable<byte>)m_Stream.GetBytes());
        return v_list.ToArray();
    }
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        m_ItemPos = GetUInt16(_bytes);
        m_Stream = new CARDSTREAMEX(_bytes);
    }
}
