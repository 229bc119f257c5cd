// 国战斩将结束
public class MSG_CG_BATTLE_OVERGUOGUANZHANJIANGBATTLE_SYN : MSG_CG_BATTLE_GUOGUANZHANJIANGBATTLESTEP_SYN {
    //----------------------------------------------------
    //解析构造
    //----------------------------------------------------
    public MSG_CG_BATTLE_OVERGUOGUANZHANJIANGBATTLE_SYN(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    //----------------------------------------------------
    //组包构造
    //----------------------------------------------------
    public MSG_CG_BATTLE_OVERGUOGUANZHANJIANGBATTLE_SYN(ushort _battleID, byte _byLayer, ushort _round) : base(_battleID, _byLayer, _round) {
    }
}
