/// <summary>
/// A reply whose body is one ITEMSLOTEX. GetBytes emits the slot's position and stream bytes, and
/// Init rebuilds the slot from the same _bytes list, so ITEMSLOTEX defines the whole layout.
/// </summary>
public class MSG_CG_ITEM_ARMSSYMBOLCOMPOSITE_ACK : MSG_BASE {
    public ITEMSLOTEX m_ItemSlotex;
    public MSG_CG_ITEM_ARMSSYMBOLCOMPOSITE_ACK(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    public override byte[] GetBytes() {
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        v_list.AddRange((System.Collections.Generic.IEnumerable<byte>)m_ItemSlotex.GetBytes());
        return v_list.ToArray();
    }
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        m_ItemSlotex = new ITEMSLOTEX(_bytes);
    }
}
