//! Msg<MSG_CG_ITEM_OPENCARDINVENTORY_NAK>
public class MSG_CG_ITEM_OPENCARDINVENTORY_NAK : CG_RESULT_MSG_BASE {
    //----------------------------------------------------
    //解析构造
    //----------------------------------------------------
    public MSG_CG_ITEM_OPENCARDINVENTORY_NAK(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
}
