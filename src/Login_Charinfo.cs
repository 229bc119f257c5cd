/*
 * Defines role creation, the character-info commands, gate pings, and the item, equipment and card
 * stream records. Each list command writes a count and then that many records. Its Init reads the
 * count, sizes the array from it and builds each record from the same byte list in turn. The card
 * stream is the deepest record: an ITEMPART, a CARDOPTIONPART, then a fixed MAX_EQUIPMENT_SLOT_NUM
 * equipment streams, each an EQUIPPART plus an ITEMOPTIONPART. The parameterless constructors of
 * the stream records create each nested part, so GetBytes can run on a record built in code.
 */
using System.Collections.Generic;
using System.Text;

public class MSG_CA_ROLE_CREATE_SYN : MSG_BASE
{
    public ushort m_wServerID;
    public string m_szNickName;
    public bool m_bAI;

    /// <summary>
    /// m_bAI starts false here; the List&lt;byte&gt; path reads it from the bytes instead.
    /// </summary>
    public MSG_CA_ROLE_CREATE_SYN(ushort _serId, string _nickname)
    {
        m_wServerID = _serId;
        m_szNickName = _nickname;
        m_bAI = false;
    }

    public MSG_CA_ROLE_CREATE_SYN(List<byte> _bytes) : base(_bytes) { }

    /// <summary>
    /// Reads the server id, then the nickname bounded by MAX_NICKNAME, then the AI flag, the same
    /// order GetBytes writes them.
    /// </summary>
    protected override void Init(List<byte> _bytes)
    {
        m_wServerID = GetUInt16(_bytes);
        m_szNickName = GetString(_bytes, CONST_DATA.MAX_NICKNAME);
        m_bAI = GetBool(_bytes);
    }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

        bytes.AddRange(GetBytes(m_wServerID));
        bytes.AddRange(GetBytes(m_szNickName, CONST_DATA.MAX_NICKNAME));
        bytes.AddRange(GetBytes(m_bAI));

        return bytes.ToArray();
    }
}

/// <summary>
/// Carries no fields beyond those of CG_RESULT_MSG_BASE.
/// </summary>
public class MSG_CA_ROLE_CREATE_ACK : CG_RESULT_MSG_BASE
{
    public MSG_CA_ROLE_CREATE_ACK(List<byte> _bytes) : base(_bytes) { }
}

/// <summary>
/// All of its bytes belong to one PLAYERINFO_FOR_PACKET, which reads and writes them itself.
/// </summary>
public class MSG_CG_CHARINFO_ROLEBASEINFO_CMD : MSG_BASE
{
    public PLAYERINFO_FOR_PACKET m_playerInfo;
    public MSG_CG_CHARINFO_ROLEBASEINFO_CMD(List<byte> _bytes) : base(_bytes) { }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();
        bytes.AddRange(m_playerInfo.GetBytes());
        return bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_playerInfo = new PLAYERINFO_FOR_PACKET(_bytes);
    }
}

public class MSG_CG_CHARINFO_CARDINFO_CMD : MSG_BASE
{
    public CARDSLOTEX[] m_arrCards;
    public ushort m_wCardInventoryNum;

    public MSG_CG_CHARINFO_CARDINFO_CMD(List<byte> _bytes) : base(_bytes) { }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

        bytes.AddRange(GetBytes(m_wCardInventoryNum));
        // Loops on m_wCardInventoryNum, so the count must not exceed m_arrCards.Length.
        for (int i = 0; i < m_wCardInventoryNum; i++)
            bytes.AddRange(m_arrCards[i].GetBytes());

        return bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        // A count of 0 gives an empty array, and no card records are read.
        m_wCardInventoryNum = GetUInt16(_bytes);
        m_arrCards = new CARDSLOTEX[m_wCardInventoryNum];
        for (int i = 0; i < m_wCardInventoryNum; i++)
        {
            m_arrCards[i] = new CARDSLOTEX(_bytes);
        }
    }
}
public class MSG_CG_CHARINFO_ITEMINFO_CMD : MSG_BASE
{
    /// <summary>
    /// A single-byte count limits this message to 255 items, unlike the ushort counts of the card
    /// and battle lists.
    /// </summary>
    public byte m_byCount;
    public ITEMSLOTEX[] m_items;

    public MSG_CG_CHARINFO_ITEMINFO_CMD(List<byte> _bytes) : base(_bytes) { }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

        bytes.Add(m_byCount);
        for (int i = 0; i < m_byCount; i++)
            bytes.AddRange(m_items[i].GetBytes());

        return bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_byCount = GetByte(_bytes);
        m_items = new ITEMSLOTEX[m_byCount];
        for (int i = 0; i < m_byCount; i++)
        {
            m_items[i] = new ITEMSLOTEX(_bytes);
        }
    }
}

public class MSG_CG_CHARINFO_BATTLESCENESTATEQUERY_CMD : MSG_BASE
{
    public BattleScheduleForPacket[] m_arrBattleSceneStates;
    public ushort m_wCount;

    public MSG_CG_CHARINFO_BATTLESCENESTATEQUERY_CMD(List<byte> _bytes) : base(_bytes) { }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

        // m_wCount drives both loops and must not exceed the array's length when serializing.
        bytes.AddRange(GetBytes(m_wCount));
        for (int i = 0; i < m_wCount; i++)
            bytes.AddRange(m_arrBattleSceneStates[i].GetBytes());

        return bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_wCount = GetUInt16(_bytes);
        m_arrBattleSceneStates = new BattleScheduleForPacket[m_wCount];
        for (int i = 0; i < m_wCount; i++)
        {
            m_arrBattleSceneStates[i] = new BattleScheduleForPacket(_bytes);
        }
    }
}

public class MSG_CG_CHARINFO_PRIZE_PACKET_CMD : MSG_BASE
{
    public ushort[] m_arrPrizeIDs;
    public ushort m_byCount;

    public MSG_CG_CHARINFO_PRIZE_PACKET_CMD(List<byte> _bytes) : base(_bytes) { }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

        bytes.AddRange(GetBytes(m_byCount));
        for (int i = 0; i < m_byCount; i++)
            bytes.AddRange(GetBytes(m_arrPrizeIDs[i]));

        return bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        // The count is a ushort; for a count of 4, the payload is the count followed by 4 ushort
        // ids.
        m_byCount = GetUInt16(_bytes);
        m_arrPrizeIDs = new ushort[m_byCount];
        for (int i = 0; i < m_byCount; i++)
        {
            m_arrPrizeIDs[i] = GetUInt16(_bytes);
        }
    }
}

/// <summary>
/// A signal with no payload: GetBytes returns an empty array and Init reads nothing.
/// </summary>
public class MSG_CG_OTHER_PLAYERINITOVER_CMD : MSG_BASE
{
    public MSG_CG_OTHER_PLAYERINITOVER_CMD(List<byte> _bytes) : base(_bytes) { }
    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();
        return bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {

    }
}

public class MSG_CA_LOGIN_GATEPING_SYN : MSG_BASE
{
    public MSG_CA_LOGIN_GATEPING_SYN(List<byte> _bytes) : base(_bytes) { }
	/// <summary>
	/// The parameterless constructor builds the empty request for sending; there is no payload
	/// either way.
	/// </summary>
	public MSG_CA_LOGIN_GATEPING_SYN():base(){}

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

        return bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
    }
}

public class MSG_CA_LOGIN_GATEPING_ACK : MSG_BASE
{
    /// <summary>
    /// An empty reply that can only be built from received bytes.
    /// </summary>
    public MSG_CA_LOGIN_GATEPING_ACK(List<byte> _bytes) : base(_bytes) { }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

        return bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
    }
}

/// <summary>
/// The wire order is ui64Serial, dwCode, wDura; ui64Serial is a signed long read with GetInt64.
/// </summary>
public class ITEMPART : MSG_BASE
{
    public long ui64Serial;
    public uint dwCode;
    public ushort wDura;

    /// <summary>
    /// Leaves every field at zero so the record can be built in code.
    /// </summary>
    public ITEMPART() { }
    public ITEMPART(List<byte> _bytes):base(_bytes)
    {
    }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();
        bytes.AddRange(GetBytes(ui64Serial));
        bytes.AddRange(GetBytes(dwCode));
        bytes.AddRange(GetBytes(wDura));
        return bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        ui64Serial = GetInt64(_bytes);
        dwCode = GetUInt32(_bytes);
        wDura = GetUInt16(_bytes);
    }
}

public class CARDOPTIONPART : MSG_BASE
{
    public uint m_dwCardExp;
    public ushort m_wAttackAppendAttrValue;
    public ushort m_wHPAppendAttrValue;
    public ushort m_wSpeedAppendAttrValue;
    public ushort m_wCriticalAppendAttrRatio;
    public ushort m_wBlockAppendAttrRatio;

    public byte m_byIntensify;

    public CARDOPTIONPART() { }
    public CARDOPTIONPART(List<byte> _bytes):base(_bytes)
    {
    }

	public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

        // Writes m_dwCardExp, then five ushort values from attack to block, then m_byIntensify as
        // one raw byte added directly rather than through a GetBytes overload.
        bytes.AddRange(GetBytes(m_dwCardExp));
        bytes.AddRange(GetBytes(m_wAttackAppendAttrValue));
        bytes.AddRange(GetBytes(m_wHPAppendAttrValue));
        bytes.AddRange(GetBytes(m_wSpeedAppendAttrValue));
        bytes.AddRange(GetBytes(m_wCriticalAppendAttrRatio));
        bytes.AddRange(GetBytes(m_wBlockAppendAttrRatio));

        bytes.Add(m_byIntensify);

        return bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_dwCardExp = GetUInt32(_bytes);
        m_wAttackAppendAttrValue = GetUInt16(_bytes);
        m_wHPAppendAttrValue = GetUInt16(_bytes);
        m_wSpeedAppendAttrValue = GetUInt16(_bytes);
        m_wCriticalAppendAttrRatio = GetUInt16(_bytes);
        m_wBlockAppendAttrRatio = GetUInt16(_bytes);

        m_byIntensify = GetByte(_bytes);
    }
}

/// <summary>
/// Holds one byte, m_byCurrBaptizeValue, written and read raw.
/// </summary>
public class ITEMOPTIONPART : MSG_BASE
{
    public byte m_byCurrBaptizeValue;

    public ITEMOPTIONPART() { }
    public ITEMOPTIONPART(List<byte> _bytes):base(_bytes)
    {
    }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

        bytes.Add(m_byCurrBaptizeValue);

        return bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_byCurrBaptizeValue = GetByte(_bytes);
    }
}

/// <summary>
/// Wraps one ITEMPART with nothing added, so its bytes are exactly that part's bytes.
/// </summary>
public class ITEMSTREAMEX : MSG_BASE
{
    public ITEMPART ItemPart;

    /// <summary>
    /// Creates an empty ITEMPART so that GetBytes has a part to serialize.
    /// </summary>
    public ITEMSTREAMEX() { ItemPart = new ITEMPART(); }
    public ITEMSTREAMEX(List<byte> _bytes)
        : base(_bytes)
    {
    }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

        bytes.AddRange(ItemPart.GetBytes());

        return bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        ItemPart = new ITEMPART(_bytes);
    }
}


/// <summary>
/// Holds only dwCode, written with a GetBytes overload and read with GetUInt32.
/// </summary>
public class EQUIPPART : MSG_BASE
{

    public uint dwCode;

    public EQUIPPART() { }
    public EQUIPPART(List<byte> _bytes):       base(_bytes)
    {
    }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

        bytes.AddRange(GetBytes(dwCode));

        return bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        dwCode = GetUInt32(_bytes);
    }
}

public class EQUIPSTREAMEX : MSG_BASE
{
    public EQUIPPART EquipPart;
    public ITEMOPTIONPART OptionPart;

    /// <summary>
    /// EquipPart comes before OptionPart in both GetBytes and Init.
    /// </summary>
    public EQUIPSTREAMEX() { EquipPart = new EQUIPPART(); OptionPart = new ITEMOPTIONPART(); }
    public EQUIPSTREAMEX(List<byte> _bytes):       base(_bytes)
    {
    }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

        bytes.AddRange(EquipPart.GetBytes());
        bytes.AddRange(OptionPart.GetBytes());

        return bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        EquipPart = new EQUIPPART(_bytes);
        OptionPart = new ITEMOPTIONPART(_bytes);
    }
}


/// <summary>
/// The wire order is ItemPart, OptionPart, then the equipment streams, which differs from the order
/// the fields are declared in.
/// </summary>
public class CARDSTREAMEX : MSG_BASE
{
    public ITEMPART ItemPart;
    public EQUIPSTREAMEX[] EquipStream;
    public CARDOPTIONPART OptionPart;

    /// <summary>
    /// Fills every one of the MAX_EQUIPMENT_SLOT_NUM slots, because GetBytes calls GetBytes on each
    /// slot.
    /// </summary>
    public CARDSTREAMEX()
    {
        ItemPart = new ITEMPART();
        OptionPart = new CARDOPTIONPART();
        EquipStream = new EQUIPSTREAMEX[CONST_DATA.MAX_EQUIPMENT_SLOT_NUM];
        for (int i = 0; i < EquipStream.Length; i++)
            EquipStream[i] = new EQUIPSTREAMEX();
    }

    public CARDSTREAMEX(List<byte> _bytes):base(_bytes)
    {
    }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

        bytes.AddRange(ItemPart.GetBytes());
        bytes.AddRange(OptionPart.GetBytes());
        // Writes exactly MAX_EQUIPMENT_SLOT_NUM streams whatever the array's length, so the array
        // needs at least that many non-null entries.
        for (int i = 0; i < CONST_DATA.MAX_EQUIPMENT_SLOT_NUM; i++)
            bytes.AddRange(EquipStream[i].GetBytes());
        return bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        // The slot count is fixed, not read from the bytes; with a constant of 4, for example,
        // four EQUIPSTREAMEX records follow the card option part.
        EquipStream = new EQUIPSTREAMEX[CONST_DATA.MAX_EQUIPMENT_SLOT_NUM];

        // ItemPart and OptionPart must be read before the slots to match GetBytes.
        ItemPart = new ITEMPART(_bytes);
        OptionPart = new CARDOPTIONPART(_bytes);

        for (int i = 0; i < EquipStream.Length; i++)
        {
            EquipStream[i] = new EQUIPSTREAMEX(_bytes);
        }
    }
}
