//============================================================
// ! Msg<MSG_CG_BATTLE_ENTERGUOGUANZHANJIANGBATTLE_ACK>               //进入国关战将战斗
//============================================================
public class MSG_CG_BATTLE_ENTERGUOGUANZHANJIANGBATTLE_ACK : CG_RESULT_MSG_BASE {
    //----------------------------------------------------
    //解析构造
    //----------------------------------------------------
    public MSG_CG_BATTLE_ENTERGUOGUANZHANJIANGBATTLE_ACK(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
}
