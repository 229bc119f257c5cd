/*
 * A request carrying a single ushort position index. It is built from posIndex and is written and
 * read as one UInt16.
 */
using System.Collections.Generic;

public class MSG_CG_PVP_CHOOSEENEMY_SYN : MSG_BASE {
    public ushort m_dwPosIndex;
    //解析构造
    public MSG_CG_PVP_CHOOSEENEMY_SYN(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    //组包构造
    public MSG_CG_PVP_CHOOSEENEMY_SYN(ushort posIndex) {
        m_dwPosIndex = posIndex;
    }
    //包=> bytes
    public override byte[] GetBytes() {
        System.Collections.Generic.List<byte> v_list = new List<byte>();
        // The field is a ushort, so the ushort overload of GetBytes is used.
        v_list.AddRange(GetBytes(m_dwPosIndex));
        return v_list.ToArray();
    }
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        m_dwPosIndex = this.GetUInt16(_bytes);
    }
}
