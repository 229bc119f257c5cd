/*
 * Defines friend messages and the two record types they carry, ApplyFriendInfo and FriendInfo.
 * Each class writes its fields in a fixed order in GetBytes and reads them back in the same order
 * in Init. Nested records and CARDSTREAMEX handle their own bytes through their own constructors
 * and GetBytes. Outgoing request classes add a constructor that takes the values to send, and the
 * two list replies prefix a one-byte count. The file ends with the sGiveItemPacket family: a base
 * holding a card count and an item count, and subclasses that append slot arrays sized by those
 * counts when decoding.
 */
using System.Collections.Generic;

/// <summary>
/// Record made of three 32-bit IDs, a nickname bounded by CONST_DATA.MAX_NICKNAME, a card stream, a
/// level byte and a VIP byte; it is used on its own and inside the apply-list reply.
/// </summary>
public class ApplyFriendInfo : MSG_BASE
{
    public uint m_dwApplyID;
    public uint m_dwApplyCharID;
    public uint m_dwTargetCharID;

    public string m_szApplyNickName;
    public CARDSTREAMEX m_GeneralStream;
    public byte m_byLv;
    public byte m_byVIP;

    public ApplyFriendInfo(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.AddRange(GetBytes(m_dwApplyID));
        msgbuffer.AddRange(GetBytes(m_dwApplyCharID));
        msgbuffer.AddRange(GetBytes(m_dwTargetCharID));
        // The nickname is written with CONST_DATA.MAX_NICKNAME, the same length Init passes when
        // reading, so both sides agree on where the nickname ends and the card stream begins.
        msgbuffer.AddRange(GetBytes(m_szApplyNickName, CONST_DATA.MAX_NICKNAME));
        // m_GeneralStream must be set here; its own GetBytes supplies the bytes that sit between
        // the nickname and the level.
        msgbuffer.AddRange(m_GeneralStream.GetBytes());
        msgbuffer.Add(m_byLv);
        msgbuffer.Add(m_byVIP);

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_dwApplyID = GetUInt32(_bytes);
        m_dwApplyCharID = GetUInt32(_bytes);
        m_dwTargetCharID = GetUInt32(_bytes);
        m_szApplyNickName = GetString(_bytes, CONST_DATA.MAX_NICKNAME);
        // The card stream is built from the same list between the nickname and the level, matching
        // the write order.
        m_GeneralStream = new CARDSTREAMEX(_bytes);
        m_byLv = GetByte(_bytes);
        m_byVIP = GetByte(_bytes);
    }
}

/// <summary>
/// Friend record whose field order differs from ApplyFriendInfo: the level comes before the 64-bit
/// end time, and VIP comes after it.
/// </summary>
public class FriendInfo : MSG_BASE
{
    public uint m_dwFriendCharID;
    public string m_szFriendNickName;
    public CARDSTREAMEX m_GeneralStream;
    public byte m_byLv;
    public long m_tEndTime;
    public byte m_byVIP;
    public uint m_dwFriendUserNumber;

    public FriendInfo(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.AddRange(GetBytes(m_dwFriendCharID));
        msgbuffer.AddRange(GetBytes(m_szFriendNickName, CONST_DATA.MAX_NICKNAME));
        msgbuffer.AddRange(m_GeneralStream.GetBytes());
        msgbuffer.Add(m_byLv);
        msgbuffer.AddRange(GetBytes(m_tEndTime));
        msgbuffer.Add(m_byVIP);
        msgbuffer.AddRange(GetBytes(m_dwFriendUserNumber));

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_dwFriendCharID =  GetUInt32(_bytes);
        m_szFriendNickName =  GetString(_bytes, CONST_DATA.MAX_NICKNAME);
        m_GeneralStream = new CARDSTREAMEX(_bytes);
        m_byLv = GetByte(_bytes);
        // The end time sits between the level and VIP, so the read order here must mirror GetBytes
        // exactly.
        m_tEndTime = GetInt64(_bytes);
        m_byVIP = GetByte(_bytes);
        m_dwFriendUserNumber = GetUInt32(_bytes);
    }
}

//친구목록 추가 - 이사람에게 추가요청
public class MSG_CG_FRIEND_FRIENDADD_SYN : MSG_BASE
{
    /// <summary>
    /// The only payload, a 32-bit user number identifying who the add request is addressed to.
    /// </summary>
    public uint m_dwTargetUserNumber;

    public MSG_CG_FRIEND_FRIENDADD_SYN(List<byte> _bytes):base(_bytes){}
    /// <summary>
    /// Value constructor for building an outgoing request; the byte-list constructor is used for
    /// decoding.
    /// </summary>
    public MSG_CG_FRIEND_FRIENDADD_SYN(uint dwTargetUserNumber )
    {
        m_dwTargetUserNumber = dwTargetUserNumber;
    }

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.AddRange( GetBytes( m_dwTargetUserNumber ) );

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_dwTargetUserNumber = GetUInt32(_bytes);
    }
}

//친구목록 추가 - 결과 반환
public class MSG_CG_FRIEND_FRIENDADD_ACK : CG_RESULT_MSG_BASE
{
    /// <summary>
    /// Adds no fields of its own; both directions defer entirely to CG_RESULT_MSG_BASE.
    /// </summary>
    public MSG_CG_FRIEND_FRIENDADD_ACK(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        // Forwarding to the base keeps the result layout defined in one place.
        msgbuffer.AddRange( base.GetBytes() );

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        base.Init(_bytes);
    }
}

//요청한 상대가 승락/거절 요청
public class MSG_CG_FRIEND_CONFIRMATIONFRIENDADD_SYN : MSG_BASE
{
    /// <summary>
    /// ID of the request being answered, and the only field sent.
    /// </summary>
    public uint m_dwApplyID;

    public MSG_CG_FRIEND_CONFIRMATIONFRIENDADD_SYN(List<byte> _bytes):base(_bytes){}
    public MSG_CG_FRIEND_CONFIRMATIONFRIENDADD_SYN(uint	dwApplyID)
    {
        m_dwApplyID = dwApplyID;
    }

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.AddRange( GetBytes( m_dwApplyID ) );

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_dwApplyID = GetUInt32( _bytes );
    }
}

//요청한 상대가 승락/거절 요청
public class MSG_CG_FRIEND_CONFIRMATIONFRIENDADD_ACK : MSG_BASE
{
    /// <summary>
    /// ID of the request this reply concerns, read first.
    /// </summary>
    public uint m_dwApplyID;
    public uint m_dwResultCode;

    public MSG_CG_FRIEND_CONFIRMATIONFRIENDADD_ACK(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.AddRange( GetBytes( m_dwApplyID ) );
        msgbuffer.AddRange( GetBytes( m_dwResultCode ) );

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_dwApplyID = GetUInt32( _bytes );
        m_dwResultCode = GetUInt16(	_bytes );
    }
}

//친구목록 추가됨 (승락시)
public class MSG_CG_FRIEND_FRIENDINFOADD_CMD : MSG_BASE
{
    /// <summary>
    /// Holds one friend record; the message bytes are exactly that record's bytes.
    /// </summary>
    public FriendInfo m_sFriendInfo;

    public MSG_CG_FRIEND_FRIENDINFOADD_CMD(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.AddRange(m_sFriendInfo.GetBytes());

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_sFriendInfo = new FriendInfo(_bytes);
    }
}

/// <summary>
/// Request with an empty payload: GetBytes returns a zero-length array and Init reads nothing.
/// </summary>
public class MSG_CG_FRIEND_APPLYFRIENDLIST_SYN : MSG_BASE
{
    public MSG_CG_FRIEND_APPLYFRIENDLIST_SYN(List<byte> _bytes):base(_bytes){}
    /// <summary>
    /// Parameterless constructor used to build the request for sending.
    /// </summary>
    public MSG_CG_FRIEND_APPLYFRIENDLIST_SYN() {;}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
    }
}

public class MSG_CG_FRIEND_APPLYFRIENDLIST_ACK : MSG_BASE
{
    /// <summary>
    /// One-byte count, so at most 255 request records fit in one message.
    /// </summary>
    public byte m_byCount;
    public ApplyFriendInfo[]	m_arrApplyFriendInfos ;

    public MSG_CG_FRIEND_APPLYFRIENDLIST_ACK(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.Add(m_byCount);
        // The loop indexes by the count, so the array must have at least m_byCount entries.
        for(int i = 0; i< m_byCount;++i)
            msgbuffer.AddRange(m_arrApplyFriendInfos[i].GetBytes());

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_byCount = GetByte(_bytes);
        m_arrApplyFriendInfos = new ApplyFriendInfo[m_byCount];
        // Each ApplyFriendInfo is decoded in turn from the same list, in the order GetBytes wrote
        // them.
        for( int i=0; i<m_byCount; ++i )
            m_arrApplyFriendInfos[i] = new ApplyFriendInfo(_bytes);
    }
}

public class MSG_CG_FRIEND_APPLYFRIEND_CMD : MSG_BASE
{
    /// <summary>
    /// A single request record, sent with no count prefix.
    /// </summary>
    public ApplyFriendInfo	m_sApplyFriendInfo;

    public MSG_CG_FRIEND_APPLYFRIEND_CMD(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.AddRange(m_sApplyFriendInfo.GetBytes());

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_sApplyFriendInfo = new ApplyFriendInfo(_bytes);
    }
}

//친구 삭제
public class MSG_CG_FRIEND_FRIENDDEL_SYN : MSG_BASE
{
    /// <summary>
    /// 32-bit character ID of the friend to remove.
    /// </summary>
    public uint m_dwFriendCharID;

    public MSG_CG_FRIEND_FRIENDDEL_SYN(List<byte> _bytes):base(_bytes){}
    public MSG_CG_FRIEND_FRIENDDEL_SYN(uint dwFriendCharID)
    {
        m_dwFriendCharID = dwFriendCharID;
    }

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.AddRange( GetBytes( m_dwFriendCharID ) );

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_dwFriendCharID = GetUInt32( _bytes );
    }
}

//친구 삭제됨 (결과)
public class MSG_CG_FRIEND_FRIENDDELME_ACK : MSG_BASE
{
    /// <summary>
    /// 32-bit character ID of the removed friend.
    /// </summary>
    public uint m_dwDeleteCharID;

    public MSG_CG_FRIEND_FRIENDDELME_ACK(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.AddRange( GetBytes( m_dwDeleteCharID ) );

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_dwDeleteCharID = GetUInt32( _bytes );
    }
}

//친구 삭제됨
public class MSG_CG_FRIEND_FRIENDDELOTHER_CMD : MSG_BASE
{
    /// <summary>
    /// Same single-ID layout as the delete reply above.
    /// </summary>
    public uint m_dwDeleteCharID;

    public MSG_CG_FRIEND_FRIENDDELOTHER_CMD(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.AddRange( GetBytes( m_dwDeleteCharID ) );

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_dwDeleteCharID = GetUInt32(_bytes);
    }
}

//실패
public class MSG_CG_FRIEND_FRIENDDEL_NAK : CG_RESULT_MSG_BASE
{
    /// <summary>
    /// Defines no serialization of its own, so its layout is whatever CG_RESULT_MSG_BASE reads and
    /// writes.
    /// </summary>
    public MSG_CG_FRIEND_FRIENDDEL_NAK( List<byte> _bytes ) : base( _bytes ) {}
}

//친구 목록 정보
public class MSG_CG_FRIEND_FRIENDLIST_SYN : MSG_BASE
{
    public MSG_CG_FRIEND_FRIENDLIST_SYN(List<byte> _bytes):base(_bytes){}
    /// <summary>
    /// Parameterless constructor for building the empty list request.
    /// </summary>
    public MSG_CG_FRIEND_FRIENDLIST_SYN() {;}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
    }
}

public class MSG_CG_FRIEND_FRIENDLIST_ACK : MSG_BASE
{
    /// <summary>
    /// One-byte count; a reply with no friends is a single zero byte, and Init then allocates an
    /// empty array.
    /// </summary>
    public byte m_byCount;
    public FriendInfo[] m_arrFriendInfos;

    public MSG_CG_FRIEND_FRIENDLIST_ACK(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.Add(m_byCount);
        for(int i = 0; i< m_byCount;++i)
            msgbuffer.AddRange(m_arrFriendInfos[i].GetBytes());

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_byCount = GetByte(_bytes);
        m_arrFriendInfos = new FriendInfo[m_byCount];
        // Records are decoded in order from the shared list, each FriendInfo reading its character
        // ID, nickname, card stream, level, end time, VIP byte and user number.
        for( int i= 0; i<(int)m_byCount; ++i )
        {
            m_arrFriendInfos[i] = new FriendInfo(_bytes);
        }
    }
}

//신청 거절
public class MSG_CG_FRIEND_REFUSEONEAPPLYFRIEND_SYN : MSG_BASE
{
    /// <summary>
    /// ID of the single request to decline.
    /// </summary>
    public uint m_dwApplyID;

    public MSG_CG_FRIEND_REFUSEONEAPPLYFRIEND_SYN(List<byte> _bytes):base(_bytes){}
    public MSG_CG_FRIEND_REFUSEONEAPPLYFRIEND_SYN(uint dwApplyID)
    {
        m_dwApplyID = dwApplyID;
    }

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.AddRange( GetBytes( m_dwApplyID ) );

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_dwApplyID = GetUInt32( _bytes );
    }
}

//신청 거절 결과
public class MSG_CG_FRIEND_REFUSEONEAPPLYFRIEND_ACK : MSG_BASE
{
    /// <summary>
    /// The request ID comes first, followed by a 32-bit result; both are read back as UInt32 in
    /// that order.
    /// </summary>
    public uint m_dwApplyID;
    public uint m_dwResult;

    public MSG_CG_FRIEND_REFUSEONEAPPLYFRIEND_ACK(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.AddRange( GetBytes( m_dwApplyID ) );
        msgbuffer.AddRange( GetBytes( m_dwResult ) );

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_dwApplyID = GetUInt32( _bytes );
        m_dwResult = GetUInt32( _bytes );
    }
}

//모두 거절
public class MSG_CG_FRIEND_REFUSEALLAPPLYFRIEND_SYN : MSG_BASE
{
    public MSG_CG_FRIEND_REFUSEALLAPPLYFRIEND_SYN(List<byte> _bytes):base(_bytes){}
    /// <summary>
    /// Empty payload, like the other parameterless requests.
    /// </summary>
    public MSG_CG_FRIEND_REFUSEALLAPPLYFRIEND_SYN()
    {
    }

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
    }
}

//모두 거절 결과
public class MSG_CG_FRIEND_REFUSEALLAPPLYFRIEND_ACK : MSG_BASE
{
    /// <summary>
    /// The only field, a 32-bit result code.
    /// </summary>
    public uint m_dwResult;

    public MSG_CG_FRIEND_REFUSEALLAPPLYFRIEND_ACK(List<byte> _bytes):base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.AddRange( GetBytes( m_dwResult ) );

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_dwResult = GetUInt32(_bytes);
    }
}

/// <summary>
/// Header holding two counts, cards first and then items; the subclasses append the slot arrays
/// these counts describe.
/// </summary>
public class sGiveItemPacket : MSG_BASE
{
    public byte			m_byCardCount;
    public byte			m_byItemCount;

    /// <summary>
    /// Parameterless constructor for building a packet to send; both counts start at zero as byte
    /// defaults.
    /// </summary>
    public sGiveItemPacket(){;}
    public sGiveItemPacket (List<byte> _bytes) : base(_bytes) {}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.Add(m_byCardCount);
        msgbuffer.Add(m_byItemCount);

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_byCardCount = GetByte(_bytes);
        m_byItemCount = GetByte(_bytes);
    }
}

public class sGiveItemPacket_Recruit : sGiveItemPacket
{
    /// <summary>
    /// Slot arrays sized from the counts when decoding, or from the CONST_DATA maxima when built
    /// with the parameterless constructor.
    /// </summary>
    public CARDSLOTEX[] m_arrCards;
    public ITEMSLOTEX[] m_arrItems;

    public sGiveItemPacket_Recruit()
    {
        // Callers should set m_byCardCount and m_byItemCount to match these lengths, because
        // GetBytes writes one slot per array element while Init reads as many slots as the counts
        // say.
        m_arrCards = new CARDSLOTEX[CONST_DATA.MAX_RECRUITCARD_COUNT];
        m_arrItems = new ITEMSLOTEX[CONST_DATA.MAX_RECRUITITEM_COUNT];
    }
    public sGiveItemPacket_Recruit(List<byte> _bytes) : base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.AddRange(base.GetBytes());

        // Serializes every array element rather than only the counted ones, so each element must
        // be populated.
        for(int i = 0; i<m_arrCards.Length; ++i)
            msgbuffer.AddRange(m_arrCards[i].GetBytes());
        for(int i = 0; i<m_arrItems.Length; ++i)
            msgbuffer.AddRange(m_arrItems[i].GetBytes());

        return msgbuffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        // The base reads the two counts first, and they size the arrays below; for example, counts
        // 2 and 1 read two card slots and then one item slot.
        base.Init(_bytes);

        m_arrCards = new CARDSLOTEX[m_byCardCount];
        m_arrItems = new ITEMSLOTEX[m_byItemCount];

        for(int i = 0; i<m_arrCards.Length; ++i)
            m_arrCards[i] = new CARDSLOTEX(_bytes);
        for(int i = 0; i<m_arrItems.Length; ++i)
            m_arrItems[i] = new ITEMSLOTEX(_bytes);
    }
}

public class sGiveItemPacket_Drop : sGiveItemPacket
{
    /// <summary>
    /// Money, experience and friend points follow the two counts on the wire and come before any
    /// slots.
    /// </summary>
    public uint			m_dwMoney;
    public uint			m_dwExp;
    public uint			m_dwFriendPoint;

    public CARDSLOTEX[]		m_arrCards;
    public ITEMSLOTEX[]		m_arrItems;

    public sGiveItemPacket_Drop()
    {
        // As with the recruit packet, keep the count fields equal to these lengths so the writer
        // and the reader agree.
        m_arrCards = new CARDSLOTEX[CONST_DATA.MAX_DROPCARD_COUNT];
        m_arrItems = new ITEMSLOTEX[CONST_DATA.MAX_DROPITEM_COUNT];
    }
    public sGiveItemPacket_Drop(List<byte> _bytes) : base(_bytes){}

    public override byte[] GetBytes()
    {
        List<byte> msgbuffer = new List<byte>();
        msgbuffer.AddRange(base.GetBytes());
        // These three 32-bit values come after the base counts and before the slot arrays,
        // matching the read order in Init.
        msgbuffer.AddRange(GetBytes(m_dwMoney));
        msgbuffer.AddRange(GetBytes(m_dwExp));
        msgbuffer.AddRange(GetBytes(m_dwFriendPoint));
        for(int i = 0; i<m_arrCards.Length; ++i)
        {
            msgbuffer.AddRange(m_arrCards[i].GetBytes());
        }
        for(int i = 0; i<m_arrItems.Length; ++i)
        {
            msgbuffer.AddRange(m_arrItems[i].GetBytes());
        }

        return msgbuffer.ToArray();
    }
    protected override void Init(List<byte> _bytes)
    {
        base.Init(_bytes);
        m_dwMoney = GetUInt32(_bytes);
        m_dwExp = GetUInt32(_bytes);
        m_dwFriendPoint = GetUInt32(_bytes);

        // Arrays are sized from the counts read by base.Init; a count of zero skips reading that
        // kind of slot entirely.
        m_arrCards = new CARDSLOTEX[m_byCardCount];
        m_arrItems = new ITEMSLOTEX[m_byItemCount];

        for(int i = 0; i<m_arrCards.Length; ++i)
        {
            m_arrCards[i] = new CARDSLOTEX(_bytes);
        }
        for(int i = 0; i<m_arrItems.Length; ++i)
        {
            m_arrItems[i] = new ITEMSLOTEX(_bytes);
        }
    }
}
