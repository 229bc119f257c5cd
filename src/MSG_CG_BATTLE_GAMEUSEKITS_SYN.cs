//--------------------------------------------//
// 战斗场景中的，使用道具
// 包括 对方过场时，下药
//--------------------------------------------//
public class MSG_CG_BATTLE_GAMEUSEKITS_SYN : MSG_BASE {
    /// <summary>
    /// 目标位置
    /// </summary>
    public ushort m_wTargetPos;
    //解析构造
    public MSG_CG_BATTLE_GAMEUSEKITS_SYN(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    //组包构造
    public MSG_CG_BATTLE_GAMEUSEKITS_SYN(ushort _pos) {
        // Set when building the request; the target position is the only data sent.
        m_wTargetPos = _pos;
    }
    //转化为字节 
    public override byte[] GetBytes() {
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        // The body is this single value, written with the ushort overload that the field's type
        // selects.
        v_list.AddRange(GetBytes(m_wTargetPos));
        return v_list.ToArray();
    }
    //组合包解析
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        // Reads one UInt16 back into m_wTargetPos, mirroring GetBytes.
        m_wTargetPos = this.GetUInt16(_bytes);
    }
}
