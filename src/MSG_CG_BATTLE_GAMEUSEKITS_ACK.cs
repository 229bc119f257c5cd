//--------------------------------------------//
// Msg.战斗场景中的，使用道具
// 从背包扣除相应道具，告诉前端添加BUFF
//--------------------------------------------//
public class MSG_CG_BATTLE_GAMEUSEKITS_ACK : CG_RESULT_MSG_BASE {
    /// <summary>
    /// The class adds no fields, so all of its contents come from CG_RESULT_MSG_BASE.
    /// </summary>
    public MSG_CG_BATTLE_GAMEUSEKITS_ACK(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
}
