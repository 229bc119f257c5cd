/*
 * Copies a server notification into a client object, casting its raw type bytes to enums, which C#
 * allows even for values that no enum member names.
 */
using System;

public class SSysNotify
{
    public UInt16 m_wNotifyID;
    public byte m_byShowCounter;
    public eSysSubActionType m_byNotifyType;
    public eSysNotifyShowType m_byShowType;
    public UInt16 m_wOccurTime;
    public string m_szContent;
    /// <summary>
    /// Set by its initializer, not by the constructor.
    /// </summary>
    public DateTime m_dtLastShowTime = new DateTime(1970, 01, 01);
    public SSysNotify( ClientNotify notify )
    {
        m_wNotifyID = notify.m_wNotifyID;
        m_byShowCounter = notify.m_byShowCounter;
        m_byNotifyType = (eSysSubActionType)notify.m_byNotifyType;
        m_byShowType = (eSysNotifyShowType)notify.m_byShowType;
        m_wOccurTime = notify.m_wOccurTime;
        m_szContent = notify.m_szContent;
    }
}
