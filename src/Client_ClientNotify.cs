/*
 * Holds a stop-service notice record and the command that carries it, turning each between its
 * field values and a byte list. ClientNotify writes and reads six fields in a fixed order, ending
 * with content held to CONST_DATA.MAX_NOTIFY_LENGTH. The command message has no fields of its own
 * and hands its whole byte list to a nested ClientNotify.
 */
using System.Collections.Generic;

/// <summary>
/// 停服公告
/// </summary>
public class ClientNotify : MSG_BASE
{
    public ClientNotify(List<byte> _bytes) : base(_bytes) { }
    /// <summary>
    /// Builds a notice for sending; the list-based constructor is the one Init below uses when
    /// reading.
    /// </summary>
    public ClientNotify(ushort wNotifyID, byte byShowCounter, byte byNotifyType, byte byShowType, ushort wOccurTime, string szContent)
    {
        m_wNotifyID = wNotifyID;
        m_byShowCounter = byShowCounter;
        m_byNotifyType = byNotifyType;
        m_byShowType = byShowType;
        m_wOccurTime = wOccurTime;
        m_szContent = szContent;
    }
    public ushort m_wNotifyID; //停服公告序号
    public byte m_byShowCounter; //显示次数
    public byte m_byNotifyType; //公告类型枚举值
    public byte m_byShowType; //公告表现方式枚举值
    public ushort m_wOccurTime; //发生时间
    public string m_szContent;

    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();
        _bytes.AddRange(GetBytes(m_wNotifyID));
        _bytes.Add(m_byShowCounter);
        _bytes.Add(m_byNotifyType);
        _bytes.Add(m_byShowType);
        _bytes.AddRange(GetBytes(m_wOccurTime));
        // The same length constant is passed here and in Init, so both sides agree on the content
        // field's width.
        _bytes.AddRange(GetBytes(m_szContent, CONST_DATA.MAX_NOTIFY_LENGTH));
        return _bytes.ToArray();
    }

    /// <summary>
    /// Reads in exactly the order GetBytes writes: ID, counter, notice type, show type, time,
    /// content. Reordering one side breaks the other.
    /// </summary>
    protected override void Init(List<byte> _bytes)
    {
        m_wNotifyID = GetUInt16(_bytes);
        m_byShowCounter = GetByte(_bytes);
        m_byNotifyType = GetByte(_bytes);
        m_byShowType = GetByte(_bytes);
        m_wOccurTime = GetUInt16(_bytes);
        m_szContent = GetString(_bytes, CONST_DATA.MAX_NOTIFY_LENGTH);
    }
}

/// <summary>
/// 系统公告-停服公告
/// </summary>
public class MSG_CG_OTHER_SSYSNOTIFY_CMD : MSG_BASE
{
    public MSG_CG_OTHER_SSYSNOTIFY_CMD(List<byte> _bytes) : base(_bytes)
    {

    }

    public ClientNotify m_sNotify;
    public override byte[] GetBytes()
    {
        List<byte> _bytes = new List<byte>();
        // The command's payload is only the notice's bytes, so m_sNotify must be set before this
        // runs or it throws NullReferenceException.
        _bytes.AddRange(m_sNotify.GetBytes());
        return _bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_sNotify = new ClientNotify(_bytes);
    }
}
