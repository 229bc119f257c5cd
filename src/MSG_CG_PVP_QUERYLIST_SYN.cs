//! Msg<MSG_CG_PVP_QUERYLIST_SYN>
//Client->CS
public class MSG_CG_PVP_QUERYLIST_SYN : MSG_BASE {
    //----------------------------------------------------
    //解析构造
    //----------------------------------------------------
    public MSG_CG_PVP_QUERYLIST_SYN(System.Collections.Generic.List<byte> _bytes) : base(_bytes) {
    }
    //----------------------------------------------------
    //构造函数
    //----------------------------------------------------
    public MSG_CG_PVP_QUERYLIST_SYN() {
    }
    //数据包转成流数据
    public override byte[] GetBytes() {
        //序列化专用容器
        System.Collections.Generic.List<byte> v_list = new System.Collections.Generic.List<byte>();
        //返回序列化后的数据
        return v_list.ToArray();
    }
    //流数据解析成数据包
    protected override void Init(System.Collections.Generic.List<byte> _bytes) {
    }
}
