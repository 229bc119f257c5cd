using System.Collections.Generic;

/// <summary>
/// One card or item grant: a code and a count, 6 bytes on the wire (u32 id, u16 num). The Store
/// script builds these for goods' costs and rewards; mail carries them on the wire.
/// </summary>
public class LuaGiveItem : MSG_BASE
{
    public uint m_dwId;
    public ushort m_wNum;

    public LuaGiveItem() { }
    public LuaGiveItem(List<byte> _bytes) : base(_bytes) { }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();
        bytes.AddRange(GetBytes(m_dwId));
        bytes.AddRange(GetBytes(m_wNum));
        return bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_dwId = GetUInt32(_bytes);
        m_wNum = GetUInt16(_bytes);
    }
}
