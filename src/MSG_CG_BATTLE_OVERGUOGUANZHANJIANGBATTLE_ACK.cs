// 国战斩将结束
public class MSG_CG_BATTLE_OVERGUOGUANZHANJIANGBATTLE_ACK : CG_RESULT_MSG_BASE {
    //----------------------------------------------------
    //解析构造
    //----------------------------------------------------
    public MSG_CG_BATTLE_OVERGUOGUANZHANJIANGBATTLE_ACK(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
}
