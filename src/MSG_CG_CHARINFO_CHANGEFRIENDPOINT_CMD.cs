/*
 * Reports a friendship-point change as a bool direction and an unsigned amount, written and read
 * in that order; a gain of 20 is true with 20, and a loss of 20 is false with 20.
 */
using System.Collections.Generic;

/// <summary>
/// 角色的友情点变化消息
/// </summary>
public class MSG_CG_CHARINFO_CHANGEFRIENDPOINT_CMD : MSG_BASE
{
    public MSG_CG_CHARINFO_CHANGEFRIENDPOINT_CMD(List<byte> _bytes)
        : base(_bytes)
    {
    }

    //由减至增删。true增加，false减少
    public bool m_bAdd;
    //参与本次变化友情点
    public uint m_dwFriendPoint;

    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();
        _bytes.AddRange(GetBytes(m_bAdd));
        _bytes.AddRange(GetBytes(m_dwFriendPoint));
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_bAdd = GetBool(_bytes);
        m_dwFriendPoint = GetUInt32(_bytes);
    }
}
