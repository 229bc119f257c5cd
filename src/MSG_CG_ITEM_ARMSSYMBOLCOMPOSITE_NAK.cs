/// <summary>
/// A reply class that adds no fields; its contents come entirely from CG_RESULT_MSG_BASE.
/// </summary>
public class MSG_CG_ITEM_ARMSSYMBOLCOMPOSITE_NAK : CG_RESULT_MSG_BASE {
    //----------------------------------------------------
    //解析构造
    //----------------------------------------------------
    public MSG_CG_ITEM_ARMSSYMBOLCOMPOSITE_NAK(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
}
