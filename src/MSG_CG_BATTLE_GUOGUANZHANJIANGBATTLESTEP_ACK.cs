//============================================================
// ! Msg<MSG_CG_BATTLE_GUOGUANZHANJIANGBATTLESTEP_ACK>                //请求战将国关斩将一波怪战斗中
//============================================================
public class MSG_CG_BATTLE_GUOGUANZHANJIANGBATTLESTEP_ACK : CG_RESULT_MSG_BASE {
    //----------------------------------------------------
    //解析构造
    //----------------------------------------------------
    public MSG_CG_BATTLE_GUOGUANZHANJIANGBATTLESTEP_ACK(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    //数据包转成流数据
    public override byte[] GetBytes() {
        //序列化专用容器
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        // The class declares no fields of its own, so the result is exactly what
        // CG_RESULT_MSG_BASE produces. Wrapping those bytes in a new list only copies them.
        v_list.AddRange(base.GetBytes());
        //返回序列化后的数据
        return v_list.ToArray();
    }
    //流数据解析成数据包
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
        // Parsing is left entirely to the base class, which keeps this message's layout identical
        // to its parent's.
        base.Init(_bytes);
    }
}
