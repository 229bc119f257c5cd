//! Msg<MSG_CG_BATTLE_BATTLESWEEP_NAK> //关卡扫荡
//贬斥包(失败)
public class MSG_CG_BATTLE_BATTLESWEEP_NAK : CG_RESULT_MSG_BASE {
    //解析构造
    public MSG_CG_BATTLE_BATTLESWEEP_NAK(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
}
