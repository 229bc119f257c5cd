/// <summary>
/// 战斗进入 每关的战斗场景
/// </summary>
public class MSG_CG_BATTLE_ENTERBATTLE_ACK : CG_RESULT_MSG_BASE {
    //解析构造
    public MSG_CG_BATTLE_ENTERBATTLE_ACK(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
}
