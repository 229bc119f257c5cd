/// <summary>
/// 战场复活
/// </summary>
public class MSG_CG_BATTLE_GAMEREVIVE_ACK : MSG_BASE {
    /// <summary>
    /// Result code, sent first as an int.
    /// </summary>
    public int m_iResultCode;
    /// <summary>
    /// Signed 16-bit value, read right after the result code.
    /// </summary>
    public short m_sTimes;
    //解析构造
    public MSG_CG_BATTLE_GAMEREVIVE_ACK(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    public override byte[] GetBytes() {
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        // The order is the result code, then m_sTimes.
        v_list.AddRange(GetBytes(m_iResultCode));
        v_list.AddRange(GetBytes(m_sTimes));
        return v_list.ToArray();
    }
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        // GetInt32 and then GetInt16 match the int and short written by GetBytes.
        m_iResultCode = this.GetInt32(_bytes);
        m_sTimes = this.GetInt16(_bytes);
    }
}
