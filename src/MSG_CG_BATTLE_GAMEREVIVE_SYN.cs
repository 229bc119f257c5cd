/// <summary>
/// 战场复活
/// </summary>
public class MSG_CG_BATTLE_GAMEREVIVE_SYN : MSG_BASE {
    /// <summary>
    /// Builds an outgoing request; the message has no fields.
    /// </summary>
    public MSG_CG_BATTLE_GAMEREVIVE_SYN() {
    }
    //解析构造
    public MSG_CG_BATTLE_GAMEREVIVE_SYN(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    /// <summary>
    /// Always returns an empty array, so the body is empty and Init has nothing to read.
    /// </summary>
    public override byte[] GetBytes() {
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        return v_list.ToArray();
    }
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
    }
}
