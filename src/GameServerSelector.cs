/*
 * Defines the messages for listing game servers, choosing one and changing a nickname. Each
 * message turns its public fields into bytes with GetBytes and back with Init, and Init reads
 * fields in the same order GetBytes writes them, so that shared order is the whole wire layout.
 * The server list reply nests GameServerInfo records: its Init reads a count, then builds that
 * many records from the same byte list one after another. The NAK and ACK for the server choice
 * add no fields and take their layout from CG_RESULT_MSG_BASE.
 */
using System.Collections.Generic;
using System.Text;

public class MSG_CA_GAMESERVER_SELECTED_SYN : MSG_BASE
{
    public ushort m_wServerID;
	/// <summary>
	/// Builds an outgoing request holding only the chosen server id; the List&lt;byte&gt; overload
	/// hands its bytes to MSG_BASE instead.
	/// </summary>
	public MSG_CA_GAMESERVER_SELECTED_SYN(ushort _serID){
		m_wServerID=_serID;
	}
    public MSG_CA_GAMESERVER_SELECTED_SYN(List<byte> _bytes) : base(_bytes) { }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

		bytes.AddRange(GetBytes(m_wServerID));

        return bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
		m_wServerID=GetUInt16(_bytes);
    }
}

/// <summary>
/// Has no fields of its own; everything it carries is read and written by CG_RESULT_MSG_BASE, as
/// with the ACK below.
/// </summary>
public class MSG_CA_GAMESERVER_SELECTED_NAK : CG_RESULT_MSG_BASE
{
    public MSG_CA_GAMESERVER_SELECTED_NAK(List<byte> _bytes) : base(_bytes) { }
}

public class MSG_CA_GAMESERVER_SELECTED_ACK : CG_RESULT_MSG_BASE
{
    public MSG_CA_GAMESERVER_SELECTED_ACK(List<byte> _bytes) : base(_bytes) { }
}

public class MSG_CW_CONNECTION_CHANGE_NICK_NAME_SYN : MSG_BASE
{
    public string m_szNickName;
	
	public MSG_CW_CONNECTION_CHANGE_NICK_NAME_SYN(string _szNickName){
		m_szNickName=_szNickName;
	}
    public MSG_CW_CONNECTION_CHANGE_NICK_NAME_SYN(List<byte> _bytes) : base(_bytes) { }

    protected override void Init(List<byte> _bytes)
    {
        // Reads with the same MAX_NICKNAME bound that GetBytes writes with, so changing the
        // constant affects both directions together.
        m_szNickName = GetString(_bytes, CONST_DATA.MAX_NICKNAME);
    }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

        bytes.AddRange(GetBytes(m_szNickName, CONST_DATA.MAX_NICKNAME));

        return bytes.ToArray();
    }
}

/// <summary>
/// Same single-field layout as the SYN, but it can only be built from received bytes.
/// </summary>
public class MSG_CW_CONNECTION_CHANGE_NICK_NAME_CMD : MSG_BASE
{
    public string m_szNickName;
    public MSG_CW_CONNECTION_CHANGE_NICK_NAME_CMD(List<byte> _bytes) : base(_bytes) { }

    protected override void Init(List<byte> _bytes)
    {
        m_szNickName = GetString(_bytes, CONST_DATA.MAX_NICKNAME);
    }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

        bytes.AddRange(GetBytes(m_szNickName, CONST_DATA.MAX_NICKNAME));

        return bytes.ToArray();
    }
}

public class MSG_CW_CONNECTION_CHANGE_NICK_NAME_ACK : MSG_BASE
{
    /// <summary>
    /// The result code is read as one Int32 and written back the same way, with nothing else in the
    /// payload.
    /// </summary>
    public int m_iResultCode;
    public MSG_CW_CONNECTION_CHANGE_NICK_NAME_ACK(List<byte> _bytes) : base(_bytes) { }

    protected override void Init(List<byte> _bytes)
    {
        m_iResultCode = GetInt32(_bytes);
    }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

        bytes.AddRange(GetBytes(m_iResultCode));

        return bytes.ToArray();
    }
}

/// <summary>
/// One entry of the server list, with the layout m_wGameServerID, then m_dwCurrLoad, then the name
/// bounded by MAX_SERVERNAME.
/// </summary>
public class GameServerInfo : MSG_BASE
{
    public ushort m_wGameServerID;
    public uint m_dwCurrLoad;
    public string m_szServerName;

    public GameServerInfo(List<byte> _bytes):base(_bytes){}

    protected override void Init(List<byte> _bytes)
    {
        m_wGameServerID = GetUInt16(_bytes);
        m_dwCurrLoad = GetUInt32(_bytes);
        m_szServerName = GetString(_bytes, CONST_DATA.MAX_SERVERNAME);
    }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

        bytes.AddRange(GetBytes(m_wGameServerID));
        bytes.AddRange(GetBytes(m_dwCurrLoad));
        bytes.AddRange(GetBytes(m_szServerName,CONST_DATA.MAX_SERVERNAME));

        return bytes.ToArray();
    }

}

public class MSG_CA_GAMESERVERLIST_SYN : MSG_BASE
{
    /// <summary>
    /// Empty request: GetBytes returns no bytes and Init reads none.
    /// </summary>
    public MSG_CA_GAMESERVERLIST_SYN(){}
    public MSG_CA_GAMESERVERLIST_SYN(List<byte> _bytes):base(_bytes) { }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

        return bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        
    }
}

public class MSG_CA_GAMESERVERLIST_ACK : MSG_BASE
{
    public ushort m_wServerCount;
    public GameServerInfo[] m_arrServers;

    public MSG_CA_GAMESERVERLIST_ACK(List<byte> _bytes):base(_bytes){}

    protected override void Init(List<byte> _bytes)
    {
        // The count comes first and fixes how many records follow; a count of 0 leaves an empty
        // array and reads nothing more.
        m_wServerCount = GetUInt16(_bytes);

        m_arrServers = new GameServerInfo[m_wServerCount];

        for (int i = 0; i < m_arrServers.Length; i++)
        {
            // Each record is built from the same list, so the records must sit back to back after
            // the count, in this order.
            m_arrServers[i] = new GameServerInfo(_bytes);
        }
    }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

        bytes.AddRange(GetBytes(m_wServerCount));

        // Loops on m_wServerCount rather than the array's length, so the count must not exceed
        // m_arrServers.Length; for a count of 3, exactly elements 0 to 2 are written.
        for (int i = 0; i < m_wServerCount; i++)
            bytes.AddRange(m_arrServers[i].GetBytes());

        return bytes.ToArray();
    }
}
