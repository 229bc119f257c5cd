//GateSvr->Cli
//道具使用失败
public class MSG_CG_ITEM_USE_NAK : RESULT_MSG_BASE {
    //----------------------------------------------------
    //解析构造
    //----------------------------------------------------
    public MSG_CG_ITEM_USE_NAK(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
}
