/*
 * Defines activity messages, each turning its fields into a flat byte sequence and back. GetBytes
 * appends fields to a List<byte> in a fixed order, and Init reads them from the incoming list in
 * the same order. Nested activity records handle their own bytes through their list-taking
 * constructors and their own GetBytes. The three init messages carry a one-byte count followed by
 * that many records. The insert and reset messages wrap a single record, and the delete and update
 * messages carry an activity ID plus small parameters.
 */
using System.Collections.Generic;

public class MSG_CG_ACTIVITY_INIT_ACTIVITY_ACK : MSG_BASE
{
    /// <summary>
    /// Number of records written and read; it is one byte, so a list holds 0 to 255 entries.
    /// </summary>
    public byte m_byCount;
    /// <summary>
    /// Must hold at least m_byCount elements before GetBytes runs, since the loop indexes by the
    /// count rather than by the array length.
    /// </summary>
    public sActivityData_ForClient[] m_arrActivityDatas;

    public MSG_CG_ACTIVITY_INIT_ACTIVITY_ACK(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        // The count goes first so the reader knows how many records follow; for example, a count
        // of 3 yields one byte followed by three serialized records.
        msgbuffer.Add(m_byCount);
        for(int i = 0; i<(int)m_byCount; ++i)
        {
            msgbuffer.AddRange(m_arrActivityDatas[i].GetBytes());
        }

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        // The count is read before the array is allocated, so the array is sized exactly; a count
        // of 0 gives an empty array and no records are read.
        m_byCount = GetByte(_bytes);
        m_arrActivityDatas = new sActivityData_ForClient[m_byCount];
        for (int i = 0; i<(int)m_byCount; ++i)
        {
            // Each record constructor is handed the same list, so records are decoded one after
            // another in the order GetBytes wrote them.
            m_arrActivityDatas[i] = new sActivityData_ForClient(_bytes);
        }
    }
}
/// <summary>
/// Uses the same count-prefixed layout as the init ack, but the entries are non-battle activity
/// records.
/// </summary>
public class MSG_CG_ACTIVITY_INIT_ACTIVITY_NOBATTLE_CMD : MSG_BASE
{
    public byte m_byCount;
    public sActivityNoBattle_ForClient[] m_arrActivityDatas;

    public MSG_CG_ACTIVITY_INIT_ACTIVITY_NOBATTLE_CMD(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.Add(m_byCount);
        for(int i = 0; i<(int)m_byCount; ++i)
        {
            msgbuffer.AddRange(m_arrActivityDatas[i].GetBytes());
        }

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_byCount = GetByte(_bytes);
        m_arrActivityDatas = new sActivityNoBattle_ForClient[m_byCount];
        for (int i = 0; i<(int)m_byCount; ++i)
        {
            m_arrActivityDatas[i] = new sActivityNoBattle_ForClient(_bytes);
        }
    }
}
/// <summary>
/// Count-prefixed list of battle activity records, encoded the same way as the other init messages.
/// </summary>
public class MSG_CG_ACTIVITY_INIT_ACTIVITY_BATTLE_CMD : MSG_BASE
{
    public byte m_byCount;
    public sActivityBattle_ForClient[] m_arrActivityDatas;

    public MSG_CG_ACTIVITY_INIT_ACTIVITY_BATTLE_CMD(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.Add(m_byCount);
        for(int i = 0; i<(int)m_byCount; ++i)
        {
            msgbuffer.AddRange(m_arrActivityDatas[i].GetBytes());
        }

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_byCount = GetByte(_bytes);
        m_arrActivityDatas = new sActivityBattle_ForClient[m_byCount];
        for (int i = 0; i<(int)m_byCount; ++i)
        {
            m_arrActivityDatas[i] = new sActivityBattle_ForClient(_bytes);
        }
    }
}

/// <summary>
/// Carries one non-battle activity record with no count prefix; the payload is exactly that
/// record's bytes.
/// </summary>
public class MSG_CG_ACTIVITY_INSERT_ACTIVITY_NOBATTLE_CMD : MSG_BASE
{
    public sActivityNoBattle_ForClient m_sActivity;

    public MSG_CG_ACTIVITY_INSERT_ACTIVITY_NOBATTLE_CMD(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        // m_sActivity must be set before serializing, because the message adds nothing around the
        // record.
        msgbuffer.AddRange(m_sActivity.GetBytes());

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_sActivity = new sActivityNoBattle_ForClient(_bytes);
    }
}
/// <summary>
/// Battle counterpart of the non-battle insert message, wrapping one battle record.
/// </summary>
public class MSG_CG_ACTIVITY_INSERT_ACTIVITY_BATTLE_CMD : MSG_BASE
{
    public sActivityBattle_ForClient m_sActivity;

    public MSG_CG_ACTIVITY_INSERT_ACTIVITY_BATTLE_CMD(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.AddRange(m_sActivity.GetBytes());

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_sActivity = new sActivityBattle_ForClient(_bytes);
    }
}

/// <summary>
/// The payload is only the 16-bit activity ID, written and read as an unsigned short.
/// </summary>
public class MSG_CG_ACTIVITY_DELETE_ACTIVITY_CMD : MSG_BASE
{
    public ushort m_wActivityID;

    public MSG_CG_ACTIVITY_DELETE_ACTIVITY_CMD(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.AddRange(GetBytes(m_wActivityID));

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_wActivityID = GetUInt16(_bytes);
    }
}

/// <summary>
/// The layout is the activity ID followed by the int parameter, and Init must read them in that
/// order.
/// </summary>
public class MSG_CG_ACTIVITY_UPDATE_NOBATTLE_CONDITION_CMD : MSG_BASE
{
    public ushort m_wActivityID;
    public int m_iParam;

    public MSG_CG_ACTIVITY_UPDATE_NOBATTLE_CONDITION_CMD(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.AddRange(GetBytes(m_wActivityID));
        msgbuffer.AddRange(GetBytes(m_iParam));

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_wActivityID = GetUInt16(_bytes);
        m_iParam = GetInt32(_bytes);
    }
}

/// <summary>
/// Reward update made of the activity ID followed by a fixed run of six goods packs; no count is
/// sent.
/// </summary>
public class MSG_CG_ACTIVITY_UPDATE_NOBATTLE_REWARDS_CMD : MSG_BASE
{
    public ushort m_wActivityID;
    /// <summary>
    /// Must contain at least six populated elements before GetBytes runs, since exactly six are
    /// written whatever the array length.
    /// </summary>
    public sGoodsBuyPack[] m_arrGoods;

    public MSG_CG_ACTIVITY_UPDATE_NOBATTLE_REWARDS_CMD(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.AddRange(GetBytes(m_wActivityID));
        // Six is fixed on both sides; changing it here without the same change in Init would put
        // the reader out of step with the writer.
        for(int i = 0; i<6; ++i)
        {
            msgbuffer.AddRange(m_arrGoods[i].GetBytes());
        }

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_wActivityID = GetUInt16(_bytes);
        // Always allocates six slots, matching the fixed number written by GetBytes.
        m_arrGoods = new sGoodsBuyPack[6];
        for (int i = 0; i<6; ++i)
        {
            m_arrGoods[i] = new sGoodsBuyPack(_bytes);
        }
    }
}

/// <summary>
/// Layout is the activity ID, then the battle ID, then a single-byte parameter.
/// </summary>
public class MSG_CG_ACTIVITY_UPDATE_BATTLE_CONDITION_CMD : MSG_BASE
{
    public ushort m_wActivityID;
    public ushort m_wBattleID;
    public byte m_iParam;

    public MSG_CG_ACTIVITY_UPDATE_BATTLE_CONDITION_CMD(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.AddRange(GetBytes(m_wActivityID));
        msgbuffer.AddRange(GetBytes(m_wBattleID));
        // m_iParam is declared as a byte, so it is appended directly rather than through a
        // GetBytes overload.
        msgbuffer.Add(m_iParam);

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_wActivityID = GetUInt16(_bytes);
        m_wBattleID = GetUInt16(_bytes);
        m_iParam = GetByte(_bytes);
    }
}

/// <summary>
/// Wraps one battle activity record, with the same layout as the battle insert message.
/// </summary>
public class MSG_CG_ACTIVITY_RESET_BATTLE_CONDITION_CMD : MSG_BASE
{
    public sActivityBattle_ForClient m_sActivity;

    public MSG_CG_ACTIVITY_RESET_BATTLE_CONDITION_CMD(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.AddRange(m_sActivity.GetBytes());

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_sActivity = new sActivityBattle_ForClient(_bytes);
    }
}
/// <summary>
/// Non-battle counterpart of the reset message, wrapping one record.
/// </summary>
public class MSG_CG_ACTIVITY_RESET_NOBATTLE_CONDITION_CMD : MSG_BASE
{
    public sActivityNoBattle_ForClient m_sActivity;

    public MSG_CG_ACTIVITY_RESET_NOBATTLE_CONDITION_CMD(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.AddRange(m_sActivity.GetBytes());

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_sActivity = new sActivityNoBattle_ForClient(_bytes);
    }
}
