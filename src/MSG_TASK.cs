/*
 * Defines the task messages. Each GetBytes writes its fields into a byte list, and Init reads them
 * back from a byte list in exactly the same order, so a field added to one method must be added at
 * the same position in the other. SYN messages are requests, ACK messages carry the result, and
 * the NAK message adds nothing to its result base.
 */
using System.Collections.Generic;

////////////////////////////////////////////////////////////  CG C->G  EVENT  /////////////////////////////////////////////////////////////////
//  タスク更新通知
public class MSG_CG_TASK_UPDATETASK_CMD : MSG_BASE
{
    /// <summary>
    /// Payload is the task ID as a ushort, then the status and the progress value as one byte each.
    /// </summary>
    public MSG_CG_TASK_UPDATETASK_CMD(List<byte> _bytes) : base(_bytes) { }
    public ushort           m_wTaskID;
    public eTaskStatus      m_byTaskStatus;
    public byte             m_byTaskProgressVal;
    public override byte[] GetBytes()
    {
        var ret = new List<byte>();
        ret.AddRange(GetBytes(m_wTaskID));
        // The status enum is written as a single byte, which is why Init reads it back with
        // GetByte before casting.
        ret.Add((byte)m_byTaskStatus);
        ret.Add(m_byTaskProgressVal);

        return ret.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_wTaskID = GetUInt16(_bytes);
        m_byTaskStatus = (eTaskStatus)GetByte(_bytes);
        m_byTaskProgressVal = GetByte(_bytes);
    }
};

////////////////////////////////////////////////////////////  CG C->G  /////////////////////////////////////////////////////////////////
//  タスク報酬受領	SYN

public class MSG_CG_TASK_GIVETASKPRIZE_SYN : MSG_BASE
{
    public MSG_CG_TASK_GIVETASKPRIZE_SYN(List<byte> _bytes) : base(_bytes) { }
    /// <summary>
    /// Sending-side constructor that only sets the task ID, which is the whole payload.
    /// </summary>
    public MSG_CG_TASK_GIVETASKPRIZE_SYN(ushort byTaskID)
    {
        m_byTaskID = byTaskID;
    }
    public ushort               m_byTaskID;	//タスクID
    public override byte[] GetBytes()
    {
        var ret = new List<byte>();
        ret.AddRange(GetBytes(m_byTaskID));

        return ret.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_byTaskID = GetUInt16(_bytes);
    }
};
public class MSG_CG_TASK_GIVETASKPRIZE_ACK : MSG_BASE
{
    public MSG_CG_TASK_GIVETASKPRIZE_ACK(List<byte> _bytes)  : base(_bytes) { }

    public sGiveItemPacket_TaskPrize    m_sGiveTaskPrizeForPacket;
    public override byte[] GetBytes()
    {
        var ret = new List<byte>();
        // The prize structure serialises itself, and Init rebuilds it from the same byte list.
        ret.AddRange(m_sGiveTaskPrizeForPacket.GetBytes());

        return ret.ToArray();

    }

    protected override void Init(List<byte> _bytes)
    {
        m_sGiveTaskPrizeForPacket = new sGiveItemPacket_TaskPrize(_bytes);

    }
};
public class MSG_CG_TASK_GIVETASKPRIZE_NAK : CG_RESULT_MSG_BASE
{
    public MSG_CG_TASK_GIVETASKPRIZE_NAK(List<byte> _bytes)  : base(_bytes) { }
};


public class MSG_CG_TASK_INITTASKINFO_SYN : MSG_BASE
{
    public MSG_CG_TASK_INITTASKINFO_SYN() { }
    public MSG_CG_TASK_INITTASKINFO_SYN(List<byte> _bytes) : base(_bytes) { }
    /// <summary>
    /// The request carries no data, so the payload is empty and Init reads nothing.
    /// </summary>
    public override byte[] GetBytes()
    {
        var ret = new List<byte>();

        return ret.ToArray();

    }

    protected override void Init(List<byte> _bytes)
    {
    }
};
public class MSG_CG_TASK_INITTASKINFO_ACK : MSG_BASE
{
    public MSG_CG_TASK_INITTASKINFO_ACK(List<byte> _bytes)  : base(_bytes) { }

    public byte				m_byCount;
    public STaskInfo[]		m_arrTaskInfos;
    public override byte[] GetBytes()
    {
        var ret = new List<byte>();
        // The count byte comes before the entries, which limits one message to 255 task infos.
        ret.Add(m_byCount);

        // The loop is bounded by m_byCount rather than the array length, so the array must hold at
        // least that many entries or indexing throws.
        for (int i = 0; i < (int)m_byCount; ++i)
        {
            ret.AddRange(m_arrTaskInfos[i].GetBytes());
        }
        return ret.ToArray();

    }

    protected override void Init(List<byte> _bytes)
    {
        m_byCount = GetByte(_bytes);
        // The array is sized from the count just read, so a count of 0 gives an empty array. Each
        // STaskInfo then reads its own fields in turn from the list.
        m_arrTaskInfos = new STaskInfo[m_byCount];
        for (int i = 0; i < (int)m_byCount; ++i)
        {
            m_arrTaskInfos[i] = new STaskInfo(_bytes);
        }
    }
};
