/*
 * Defines the mail, gift-code and task messages exchanged with the server. Each one is a MSG_BASE
 * subclass that writes its fields in GetBytes and rebuilds them in Init from a byte list. Requests
 * carry at most a mail ID or a key, while replies carry titles, mail details or granted rewards.
 * Composite messages pass their own byte list into nested constructors such as MailTitle,
 * GiveItemPacket_Mail, CARDSLOTEX and LuaGiveItem, so each nested read falls between its parent's
 * reads. In every class, the write order in GetBytes and the read order in Init must match field
 * for field, or every later field is misread.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 直接從邏輯服務器領取優惠
/// 利用郵件格式搭配客戶端跳轉指令
/// </summary>
public class GiveItemPacket_Mail : MSG_BASE
{
    /// <summary>
    /// Both counts are single bytes, so one packet holds at most 255 card slots and 255 item slots.
    /// They are written first and size the arrays that Init allocates.
    /// </summary>
    public byte m_byCardCount;     // 물건 들어 있는 카드 개수
    public byte m_byItemCount;       // 물건 개수
    public uint m_dwDiamond;              // 장금 그릇 
    public uint m_dwMoney;                // 돈
    public uint m_dwFriendPoint;        // 친구 포인트(Fans Pts)
    public uint m_dwPVPPoint;             // Chobat Pts
    public uint m_dwSoulPoint;            // Bonus Pts

    /// <summary>
    /// GetBytes writes only the first m_byCardCount and m_byItemCount entries, so each array must
    /// hold at least that many, or indexing throws IndexOutOfRangeException.
    /// </summary>
    public CARDSLOTEX[] m_arrCards;
    public ITEMSLOTEX[] m_arrItems;

    public GiveItemPacket_Mail(List<byte> _bytes) : base(_bytes) { }
    /// <summary>
    /// The layout is the two counts, then the five uint totals in declaration order, then the card
    /// slots followed by the item slots. For example, with 2 cards and 0 items, two CARDSLOTEX
    /// blocks follow the totals and nothing comes after them.
    /// </summary>
    public override byte[] GetBytes()
    {
        List<byte> packet = new List<byte>();
        packet.Add(m_byCardCount);
        packet.Add(m_byItemCount);
        packet.AddRange(GetBytes(m_dwDiamond));
        packet.AddRange(GetBytes(m_dwMoney));
        packet.AddRange(GetBytes(m_dwFriendPoint));
        packet.AddRange(GetBytes(m_dwPVPPoint));
        packet.AddRange(GetBytes(m_dwSoulPoint));
        for (int i = 0; i < m_byCardCount; ++i)
            packet.AddRange(m_arrCards[i].GetBytes());
        for (int i = 0; i < m_byItemCount; ++i)
            packet.AddRange(m_arrItems[i].GetBytes());

        return packet.ToArray();
    }

    /// <summary>
    /// Reads in the same order that GetBytes writes. A zero count yields an empty array rather than
    /// null, so callers can loop over it without a null check.
    /// </summary>
    protected override void Init(List<byte> _bytes)
    {
        m_byCardCount = GetByte(_bytes);
        m_byItemCount = GetByte(_bytes);
        m_dwDiamond = GetUInt32(_bytes);
        m_dwMoney = GetUInt32(_bytes);
        m_dwFriendPoint = GetUInt32(_bytes);
        m_dwPVPPoint = GetUInt32(_bytes);
        m_dwSoulPoint = GetUInt32(_bytes);
        m_arrCards = new CARDSLOTEX[m_byCardCount];
        for (int i = 0; i < m_byCardCount; ++i)
        {
            // Each slot builds itself from the same list, so the slot's own layout decides where
            // the next slot begins.
            var t = new CARDSLOTEX(_bytes);
            m_arrCards[i] = t;
        }

        m_arrItems = new ITEMSLOTEX[m_byItemCount];
        for (int i = 0; i < m_byItemCount; ++i)
        {
            var t = new ITEMSLOTEX(_bytes);
            m_arrItems[i] = t;
        }
    }
}

// 取得郵件基本資料(ID+Title+Read Flag)
public class MailTitle : MSG_BASE
{
    public uint m_dwMailID;                // メールのユニークID
    public string m_szMailTitle;        // 메일 제목
    public bool m_bReadFlag;             // 봤나?

    public MailTitle(List<byte> _bytes) : base(_bytes) { }

    /// <summary>
    /// Takes its values directly instead of reading them from bytes, for a title built locally.
    /// </summary>
    public MailTitle(uint _id, string _title, bool _read)
    {
        m_dwMailID = _id;
        m_szMailTitle = _title;
        m_bReadFlag = _read;
    }

    public override byte[] GetBytes()
    {
        List<byte> packet = new List<byte>();
        packet.AddRange(GetBytes(m_dwMailID));
        // The title is written and read with the same CONST_DATA.MAX_MAIL_TITLE_LEN limit, so
        // sender and receiver must agree on that constant or the read flag and every later title
        // shift.
        packet.AddRange(GetBytes(m_szMailTitle, CONST_DATA.MAX_MAIL_TITLE_LEN));
        packet.AddRange(GetBytes(m_bReadFlag));
        return packet.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_dwMailID = GetUInt32(_bytes);
        m_szMailTitle = GetString(_bytes, CONST_DATA.MAX_MAIL_TITLE_LEN);
        m_bReadFlag = GetBool(_bytes);
    }
}

public class MSG_CG_MAIL_TITLELIST_QUERY_SYN : MSG_BASE
{
    public MSG_CG_MAIL_TITLELIST_QUERY_SYN(List<byte> _bytes) : base(_bytes) { }
    public MSG_CG_MAIL_TITLELIST_QUERY_SYN() { }
    /// <summary>
    /// The request has an empty body, so Init has nothing to read.
    /// </summary>
    public override byte[] GetBytes()
    {
        var packet = new List<byte>();
        return packet.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
    }
}

public class MSG_CG_MAIL_TITLELIST_QUERY_ACK : MSG_BASE
{
    public byte m_byCount;
    public MailTitle[] m_arrMailTitles;

    public MSG_CG_MAIL_TITLELIST_QUERY_ACK(List<byte> _bytes) : base(_bytes) { }
    public override byte[] GetBytes()
    {
        var packet = new List<byte>();
        packet.Add(m_byCount);
        // A byte counter is enough because the count is itself a byte, so i never has to go past
        // 255.
        for (byte i = 0; i < m_byCount; ++i)
        {
            packet.AddRange(m_arrMailTitles[i].GetBytes());
        }

        return packet.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_byCount = GetByte(_bytes);
        // m_byCount sizes the array. Each MailTitle then reads its ID, title and read flag in turn
        // from the same list, so entry 2 starts where entry 1 ended.
        m_arrMailTitles = new MailTitle[m_byCount];
        for (byte i = 0; i < m_byCount; ++i)
        {
            MailTitle mailTitle = new MailTitle(_bytes);
            m_arrMailTitles[i] = mailTitle;
        }
    }
}
/// <summary>
/// 請求告示內容
/// </summary>
public class MSG_CG_MAIL_OPENONEMAIL_SYN : MSG_BASE
{
    public uint m_dwMailID;

    public MSG_CG_MAIL_OPENONEMAIL_SYN(List<byte> _bytes) : base(_bytes) { }
    /// <summary>
    /// Sets the mail ID to send, without parsing any bytes. The body is just that ID.
    /// </summary>
    public MSG_CG_MAIL_OPENONEMAIL_SYN(uint dwMailID)
    {
        m_dwMailID = dwMailID;
    }
    public override byte[] GetBytes()
    {
        var packet = new List<byte>();
        packet.AddRange(GetBytes(m_dwMailID));

        return packet.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_dwMailID = GetUInt32(_bytes);
    }
}

/// <summary>
/// 告示内容
/// </summary>
public class MSG_CG_MAIL_OPENONEMAIL_ACK : MSG_BASE
{
    public MailDetailInfo m_sMailDetailInfo;
    public uint m_dwDiamond;              // 장금 그릇
    public uint m_dwMoney;                // 돈
    public uint m_dwFriendPoint;        // 친구 포인트(Fans Pts)
    public uint m_dwPVPPoint;             // Chobat Pts
    public uint m_dwSoulPoint;            // Bonus Pts

    public byte m_byCardCount;
    public byte m_byItemCount;

    public LuaGiveItem[] m_arrCards;
    public LuaGiveItem[] m_arrItems;

    public MSG_CG_MAIL_OPENONEMAIL_ACK(List<byte> _bytes) : base(_bytes) { }
    /// <summary>
    /// Unlike GiveItemPacket_Mail, the two counts come after the five totals here, and both lists
    /// use LuaGiveItem entries.
    /// </summary>
    public override byte[] GetBytes()
    {
        var packet = new List<byte>();
        packet.AddRange(m_sMailDetailInfo.GetBytes());
        packet.AddRange(GetBytes(m_dwDiamond));
        packet.AddRange(GetBytes(m_dwMoney));
        packet.AddRange(GetBytes(m_dwFriendPoint));
        packet.AddRange(GetBytes(m_dwPVPPoint));
        packet.AddRange(GetBytes(m_dwSoulPoint));
        packet.Add(m_byCardCount);
        packet.Add(m_byItemCount);
        // These loops follow the array lengths while the count bytes above are written separately.
        // Each count must equal its array's length, or Init on the other side reads a different
        // number of entries.
        for (int i = 0; i < m_arrCards.Length; i++)
        {
            packet.AddRange(m_arrCards[i].GetBytes());
        }
        for (int i = 0; i < m_arrItems.Length; i++)
        {
            packet.AddRange(m_arrItems[i].GetBytes());
        }
        return packet.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        // MailDetailInfo reads first, so its size decides where the five totals begin.
        m_sMailDetailInfo = new MailDetailInfo(_bytes);
        m_dwDiamond = GetUInt32(_bytes);
        m_dwMoney = GetUInt32(_bytes);
        m_dwFriendPoint = GetUInt32(_bytes);
        m_dwPVPPoint = GetUInt32(_bytes);
        m_dwSoulPoint = GetUInt32(_bytes);

        m_byCardCount = GetByte(_bytes);
        m_byItemCount = GetByte(_bytes);
        // A count of 0 gives an empty array and the loop body never runs.
        m_arrCards = new LuaGiveItem[m_byCardCount];
        for (int i = 0; i < m_arrCards.Length; i++)
        {
            m_arrCards[i] = new LuaGiveItem(_bytes);
        }
        m_arrItems = new LuaGiveItem[m_byItemCount];
        for (int i = 0; i < m_arrItems.Length; i++)
        {
            m_arrItems[i] = new LuaGiveItem(_bytes);
        }
    }
}
/// <summary>
/// 新郵件提醒
/// </summary>
public class MSG_CG_MAIL_NEWONEMAIL_CMD : MSG_BASE
{
    /// <summary>
    /// 新郵件信息
    /// </summary>
    public MailTitle m_sMailInfo;
    public MSG_CG_MAIL_NEWONEMAIL_CMD(List<byte> _bytes) : base(_bytes) { }
    public override byte[] GetBytes()
    {
        var packet = new List<byte>();
        // Wraps one MailTitle with no extra header, so the body has the same layout as a single
        // entry of the title-list reply.
        packet.AddRange(m_sMailInfo.GetBytes());
        return packet.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_sMailInfo = new MailTitle(_bytes);
    }
}

/// <summary>
/// All fields and parsing come from CG_RESULT_MSG_BASE.
/// </summary>
public class MSG_CG_MAIL_NEWONEMAIL_NAK : CG_RESULT_MSG_BASE
{
    public MSG_CG_MAIL_NEWONEMAIL_NAK(List<byte> _bytes) : base(_bytes) { }
}
/// <summary>
/// 領取郵件物品
/// </summary>
public class MSG_CG_MAIL_GIVEPRIZE_SYN : MSG_BASE
{
    public uint m_dwMailID;
    public MSG_CG_MAIL_GIVEPRIZE_SYN(List<byte> _bytes) : base(_bytes) { }
    /// <summary>
    /// Sets the ID of the mail whose rewards are claimed. This form skips byte parsing.
    /// </summary>
    public MSG_CG_MAIL_GIVEPRIZE_SYN(uint dwMailID)
    {
        m_dwMailID = dwMailID;
    }
    public override byte[] GetBytes()
    {
        var packet = new List<byte>();
        packet.AddRange(GetBytes(m_dwMailID));
        return packet.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_dwMailID = GetUInt32(_bytes);
    }
}

/// <summary>
/// 領取郵件物品回復
/// </summary>
public class MSG_CG_MAIL_GIVEPRIZE_ACK : MSG_BASE
{
    public uint m_dwMailID;
    public bool m_bGive;
    public GiveItemPacket_Mail m_sGiveMailForPacket;
    public MSG_CG_MAIL_GIVEPRIZE_ACK(List<byte> _bytes) : base(_bytes) { }

    public override byte[] GetBytes()
    {
        var packet = new List<byte>();
        packet.AddRange(GetBytes(m_dwMailID));
        packet.AddRange(GetBytes(m_bGive));
        // m_sGiveMailForPacket must be set before this is called, since its bytes follow the ID
        // and flag directly.
        packet.AddRange(m_sGiveMailForPacket.GetBytes());
        return packet.ToArray();
    }

    /// <summary>
    /// The nested reward block is parsed whatever m_bGive holds. A reply must include that block
    /// even when the flag is false, or the read runs past the data.
    /// </summary>
    protected override void Init(List<byte> _bytes)
    {
        m_dwMailID = GetUInt32(_bytes);
        m_bGive = GetBool(_bytes);
        m_sGiveMailForPacket = new GiveItemPacket_Mail(_bytes);
    }
}
/// <summary>
/// 刪除郵件
/// </summary>
public class MSG_CG_MAIL_DELETEONEMAIL_SYN : MSG_BASE
{
    public uint m_dwMailID;

    public MSG_CG_MAIL_DELETEONEMAIL_SYN(List<byte> _bytes) : base(_bytes) { }
    /// <summary>
    /// Sets the ID of the mail to delete. The body is just that ID.
    /// </summary>
    public MSG_CG_MAIL_DELETEONEMAIL_SYN(uint dwMailID)
    {
        m_dwMailID = dwMailID;
    }
    public override byte[] GetBytes()
    {
        var packet = new List<byte>();
        packet.AddRange(GetBytes(m_dwMailID));
        return packet.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_dwMailID = GetUInt32(_bytes);
    }
}

/// <summary>
/// 刪除一封郵件 回覆
/// </summary>
public class MSG_CG_MAIL_DELETEONEMAIL_ACK : MSG_BASE
{
    public uint m_dwMailID;

    public MSG_CG_MAIL_DELETEONEMAIL_ACK(List<byte> _bytes) : base(_bytes) { }
    /// <summary>
    /// The reply echoes only the deleted mail's ID, which lets the receiver match it to the
    /// request.
    /// </summary>
    public override byte[] GetBytes()
    {
        var packet = new List<byte>();
        packet.AddRange(GetBytes(m_dwMailID));
        return packet.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_dwMailID = GetUInt32(_bytes);
    }
}

/// <summary>
/// 刪除郵件否定
/// </summary>
public class MSG_CG_MAIL_DELETEONEMAIL_NAK : CG_RESULT_MSG_BASE
{
    /// <summary>
    /// Has no fields of its own; everything comes from CG_RESULT_MSG_BASE.
    /// </summary>
    public MSG_CG_MAIL_DELETEONEMAIL_NAK(List<byte> _bytes) : base(_bytes) { }
}
/// <summary>
/// 全部刪除郵件
/// </summary>
public class MSG_CG_MAIL_DELETEALLMAIL_SYN : MSG_BASE
{
    public MSG_CG_MAIL_DELETEALLMAIL_SYN() { }
    public MSG_CG_MAIL_DELETEALLMAIL_SYN(List<byte> _bytes) : base(_bytes) { }
    /// <summary>
    /// Deleting all mail needs no parameters, so the body is empty.
    /// </summary>
    public override byte[] GetBytes()
    {
        var packet = new List<byte>();
        return packet.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
    }
}
public class MSG_CG_MAIL_DELETEALLMAIL_ACK : CG_RESULT_MSG_BASE
{
    public MSG_CG_MAIL_DELETEALLMAIL_ACK(List<byte> _bytes) : base(_bytes) { }
    /// <summary>
    /// Adds no fields; both directions defer entirely to CG_RESULT_MSG_BASE, so the body is exactly
    /// the base result layout.
    /// </summary>
    public override byte[] GetBytes()
    {
        var packet = new List<byte>();
        packet.AddRange(base.GetBytes());
        return packet.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        base.Init(_bytes);
    }
}
//使用兌換碼

public class MSG_CG_OTHER_USECDKEY_SYN : MSG_BASE
{
    /// <summary>
    /// The redemption code is an unsigned 64-bit number, written and read with the UInt64 helpers
    /// so both ends use one width.
    /// </summary>
    public System.UInt64 m_i64CdKey;
    public MSG_CG_OTHER_USECDKEY_SYN(System.UInt64 cdk)
    {
        m_i64CdKey = cdk;
    }
    public MSG_CG_OTHER_USECDKEY_SYN(List<byte> _bytes) : base(_bytes) { }
    public override byte[] GetBytes()
    {
        var packet = new List<byte>();
        packet.AddRange(GetBytes(m_i64CdKey));
        return packet.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_i64CdKey = GetUInt64(_bytes);
    }
}
/// <summary>
/// Derives from RESULT_MSG_BASE, not from CG_RESULT_MSG_BASE like the other NAK messages here, so
/// its layout follows that base.
/// </summary>
public class MSG_CG_OTHER_USECDKEY_NAK : RESULT_MSG_BASE
{
    public MSG_CG_OTHER_USECDKEY_NAK(List<byte> _bytes) : base(_bytes) { }
}
/// <summary>
/// 任务
/// </summary>
public class STaskInfo : MSG_BASE
{
    /// <summary>
    /// 任务ID
    /// </summary>
    public ushort m_wTaskID;
    /// <summary>
    /// 任务类型 每天，每周，每月。。。
    /// </summary>
    public byte m_byTaskType;
    /// <summary>
    /// 任务状态
    /// </summary>
    public eTaskStatus m_byTaskStatus;
    /// <summary>
    /// 进度数值
    /// </summary>
    public byte m_byTaskProgressVal = 0;
    public STaskInfo(List<byte> _bytes) : base(_bytes) { }
    /// <summary>
    /// Writes four fields in order: the task ID as a ushort, then type, status and progress as one
    /// byte each.
    /// </summary>
    public override byte[] GetBytes()
    {
        var packet = new List<byte>();
        packet.AddRange(GetBytes(m_wTaskID));
        packet.Add(m_byTaskType);
        // The status enum is cast to one byte, so its values must fit in 0 to 255. On read, the
        // cast back accepts any byte, even one that matches no named eTaskStatus value.
        packet.Add((byte)m_byTaskStatus);
        // Progress is a single byte, so it ranges from 0 to 255; a larger value would need a wider
        // field on both sides.
        packet.Add(m_byTaskProgressVal);
        return packet.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_wTaskID = GetUInt16(_bytes);
        m_byTaskType = GetByte(_bytes);
        m_byTaskStatus = (eTaskStatus)GetByte(_bytes);
        m_byTaskProgressVal = GetByte(_bytes);
    }
}
