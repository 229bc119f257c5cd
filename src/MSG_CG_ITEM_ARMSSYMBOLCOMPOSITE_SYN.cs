// 兵符合成
public class MSG_CG_ITEM_ARMSSYMBOLCOMPOSITE_SYN : MSG_BASE {
    /// <summary>
    /// 目的地
    /// </summary>
    public uint m_wTargetPos;
    public MSG_CG_ITEM_ARMSSYMBOLCOMPOSITE_SYN(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    //组包构造
    public MSG_CG_ITEM_ARMSSYMBOLCOMPOSITE_SYN(uint _target) {
        // The target is stored as a uint and sent as one.
        m_wTargetPos = _target;
    }
    public override byte[] GetBytes() {
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        // The body is this single uint, written with the overload that the field's type selects.
        v_list.AddRange(GetBytes(m_wTargetPos));
        return v_list.ToArray();
    }
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        // GetUInt32 matches the uint type written by GetBytes.
        m_wTargetPos = this.GetUInt32(_bytes);
    }
}
