/// <summary>
/// 战斗结束
/// </summary>
public class MSG_CG_BATTLE_OVERBATTLE_ACK : CG_RESULT_MSG_BASE {
    //解析构造
    public MSG_CG_BATTLE_OVERBATTLE_ACK(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
}
