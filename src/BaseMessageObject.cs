/*
 * Defines two messages that turn their fields into bytes and back for the socket layer. Each class
 * writes its fields in GetBytes and reads them in Init in the same order and at the same widths,
 * using the MSG_BASE helpers, so the two methods must change together. A field added to one method
 * and not the other shifts every later field. Reading consumes bytes from the front of the shared
 * list, so nested types such as CARDSTREAMEX and sGoodsBuyPack continue from where the outer
 * message stopped.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using System;
using UnityEngine;

/// <summary>
/// Player state snapshot. Its bytes are written and read by hand below, so the Pack = 1 attribute
/// has no effect on what GetBytes and Init produce.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
//个人信息
public class PLAYERINFO_FOR_PACKET : MSG_BASE
{
    public uint m_dwCharID;
    public ushort m_wServerID;
    public uint m_dwUserNumber; //表示服务器的UserNumber
    public string m_szNickName = null;
    public byte m_byLevel;

    public uint m_dwExp;

    public ushort m_wMaxStrategy;
    public uint m_dwDiamond;
    public uint m_dwMoney;
    public uint m_dwSoulPoint;
    public uint m_dwFriendPoint;
    public uint m_dwPVPPoint;
    public uint m_dwWeiMingPoint;
    public byte m_byGuoGuanZhanJiangLayer;
    public byte m_byAllGuoGuanZhanJiangLayer;
    public ushort m_wGuoGuanZhanJiangRound;
    public ushort m_wCurrEnergy;
    public ushort m_wMaxEnergy;
    public long m_tEndEnergyTime;
    public long m_tExploreTime;
    public byte m_byCurrExplore;
    public byte m_byMaxExplore;
    public byte m_byVIP;
    public int m_GuildGuid;
    public ushort m_wCardInventoryNum;
    /// <summary>
    /// Exactly 15 slots are read and written, and that count is written out literally in both
    /// methods rather than taken from a constant.
    /// </summary>
    public ushort[] m_sPlayerBattleArray;
    public CARDSTREAMEX[] m_sPlayerPVPBattleArray;

    public byte m_byPVPTodayLeftCount;
    public byte m_byPVPTodayBuyCount;

    public byte m_byBattleSweepCurrentCount;
    public byte m_byBattleSweepMaxCount;
    public uint m_dwRMB;

    public long m_lNoviceStep;

    public byte m_byBlackMarketCurrentCount;
    public byte m_byBlackMarketMaxCount;
    public long m_tAutoRefreshBlackMarketTime;

    public bool m_bIsFirstRecruit;
    public bool m_bIsFriendPointFree;
    public long m_tFriendPointFree;
    public bool m_bIsDiamondFree;
    public long m_tDiamondFree;

    public byte m_byGuoGuanZhanJiang;//已大解锁的国关章节

    public sGoodsBuyPack[] m_arrGuoGuanZhanJiangBuyPacks;
    public sGoodsBuyPack[] m_arrStoreBuyPacks;
    public sGoodsBuyPack[] m_arrBlackMarketBuyPacks;

    public PLAYERINFO_FOR_PACKET(List<byte> _bytes) : base(_bytes) { }

    /// <summary>
    /// Builds the body field by field with the BitConverter-based helpers, so multi-byte values
    /// come out in the platform's byte order. Each array must hold at least as many elements as its
    /// loop count, or indexing throws.
    /// </summary>
    public override byte[] GetBytes()
    {
        List<byte> pMsgBytes = new List<byte>();
        pMsgBytes.AddRange(GetBytes(m_dwCharID));
        pMsgBytes.AddRange(GetBytes(m_wServerID));
        pMsgBytes.AddRange(GetBytes(m_dwUserNumber));
        // Written into exactly CONST_DATA.MAX_NICKNAME bytes, zero-padded after the text. The name
        // must be set and its UTF-8 form no longer than that width, or the helper throws.
        pMsgBytes.AddRange(GetBytes(m_szNickName, CONST_DATA.MAX_NICKNAME));
        pMsgBytes.Add(m_byLevel);
        pMsgBytes.AddRange(GetBytes(m_dwExp));
        pMsgBytes.AddRange(GetBytes(m_wMaxStrategy));
        pMsgBytes.AddRange(GetBytes(m_dwDiamond));
        pMsgBytes.AddRange(GetBytes(m_dwMoney));
        pMsgBytes.AddRange(GetBytes(m_dwSoulPoint));
        pMsgBytes.AddRange(GetBytes(m_dwFriendPoint));
        pMsgBytes.AddRange(GetBytes(m_dwPVPPoint));
        pMsgBytes.AddRange(GetBytes(m_dwWeiMingPoint));
        pMsgBytes.Add(m_byGuoGuanZhanJiangLayer);
        pMsgBytes.Add(m_byAllGuoGuanZhanJiangLayer);
        pMsgBytes.AddRange(GetBytes(m_wGuoGuanZhanJiangRound));
        pMsgBytes.AddRange(GetBytes(m_wCurrEnergy));
        pMsgBytes.AddRange(GetBytes(m_wMaxEnergy));
        pMsgBytes.AddRange(GetBytes(m_tEndEnergyTime));
        pMsgBytes.AddRange(GetBytes(m_tExploreTime));
        pMsgBytes.Add(m_byCurrExplore);
        pMsgBytes.Add(m_byMaxExplore);
        pMsgBytes.Add(m_byVIP);
        pMsgBytes.AddRange(GetBytes(m_GuildGuid));
        pMsgBytes.AddRange(GetBytes(m_wCardInventoryNum));

        // The 15 slots become 15 two-byte values, 30 bytes in all, with no length prefix; the
        // reader relies on the same fixed count.
        for (int i = 0; i < 15; ++i)
        {
            pMsgBytes.AddRange(GetBytes(m_sPlayerBattleArray[i]));
        }

        // Each PVP slot serializes itself. The number of slots comes from CONST_DATA, not from the
        // array's length.
        for (int i = 0; i < CONST_DATA.MAX_PLAYERBATTLEARRAY_SLOT_PVP_COUNT; ++i)
        {
            pMsgBytes.AddRange(m_sPlayerPVPBattleArray[i].GetBytes());
        }

        pMsgBytes.Add(m_byPVPTodayLeftCount);
        pMsgBytes.Add(m_byPVPTodayBuyCount);

        pMsgBytes.Add(m_byBattleSweepCurrentCount);
        pMsgBytes.Add(m_byBattleSweepMaxCount);

        pMsgBytes.AddRange(GetBytes(m_dwRMB));

        pMsgBytes.AddRange(GetBytes(m_lNoviceStep));

        pMsgBytes.Add(m_byBlackMarketCurrentCount);
        pMsgBytes.Add(m_byBlackMarketMaxCount);
        pMsgBytes.AddRange(GetBytes(m_tAutoRefreshBlackMarketTime));

        // Each bool becomes a single byte through BitConverter.GetBytes(bool).
        pMsgBytes.AddRange(GetBytes(m_bIsFirstRecruit));
        pMsgBytes.AddRange(GetBytes(m_bIsFriendPointFree));
        pMsgBytes.AddRange(GetBytes(m_tFriendPointFree));
        pMsgBytes.AddRange(GetBytes(m_bIsDiamondFree));
        pMsgBytes.AddRange(GetBytes(m_tDiamondFree));

        pMsgBytes.Add(m_byGuoGuanZhanJiang);
 
        // The three purchase tables are written back to back, each with its own fixed count and no
        // separator, so their order must match Init.
        for (int i = 0; i < CONST_DATA.MAX_GUOGUANZHANJIANG; ++i)
        {
            pMsgBytes.AddRange(m_arrGuoGuanZhanJiangBuyPacks[i].GetBytes());
        }
        for (int i = 0; i < CONST_DATA.MAX_BUYSTORE_COUNT; ++i)
        {
            pMsgBytes.AddRange(m_arrStoreBuyPacks[i].GetBytes());
        }
        for (int i = 0; i < CONST_DATA.MAX_BUYBLACKMARKET_COUNT; ++i)
        {
            pMsgBytes.AddRange(m_arrBlackMarketBuyPacks[i].GetBytes());
        }

        return pMsgBytes.ToArray();
    }

    /// <summary>
    /// Runs from the MSG_BASE list constructor, before this class's constructor body. Each Get
    /// helper removes what it reads, so afterwards the list holds only what follows this message. A
    /// list shorter than this layout makes a helper throw partway through.
    /// </summary>
    protected override void Init(List<byte> _bytes)
    {
        this.m_dwCharID = GetUInt32(_bytes);
        this.m_wServerID = GetUInt16(_bytes);
        this.m_dwUserNumber = GetUInt32(_bytes);
        this.m_szNickName = GetString(_bytes, CONST_DATA.MAX_NICKNAME);
        this.m_byLevel = GetByte(_bytes);
        this.m_dwExp = GetUInt32(_bytes);
        this.m_wMaxStrategy = GetUInt16(_bytes);
        this.m_dwDiamond = GetUInt32(_bytes);
        this.m_dwMoney = GetUInt32(_bytes);

        this.m_dwSoulPoint = GetUInt32(_bytes);
        this.m_dwFriendPoint = GetUInt32(_bytes);
        this.m_dwPVPPoint = GetUInt32(_bytes);
        this.m_dwWeiMingPoint = GetUInt32(_bytes);

        this.m_byGuoGuanZhanJiangLayer = GetByte(_bytes);
        this.m_byAllGuoGuanZhanJiangLayer = GetByte(_bytes);
        this.m_wGuoGuanZhanJiangRound = GetUInt16(_bytes);

        this.m_wCurrEnergy = GetUInt16(_bytes);
        this.m_wMaxEnergy = GetUInt16(_bytes);
        this.m_tEndEnergyTime = GetInt64(_bytes);
        this.m_tExploreTime = GetInt64(_bytes);
        this.m_byCurrExplore = GetByte(_bytes);
        this.m_byMaxExplore = GetByte(_bytes);
        this.m_byVIP = GetByte(_bytes);
        this.m_GuildGuid = GetInt32(_bytes);
        this.m_wCardInventoryNum = GetUInt16(_bytes);

        // The arrays are allocated here at their fixed counts, replacing any earlier contents.
        this.m_sPlayerBattleArray = new ushort[15];
        for (int i = 0; i < 15; ++i)
        {
            this.m_sPlayerBattleArray[i] = GetUInt16(_bytes);
        }

        this.m_sPlayerPVPBattleArray = new CARDSTREAMEX[CONST_DATA.MAX_PLAYERBATTLEARRAY_SLOT_PVP_COUNT];
        for (int i = 0; i < CONST_DATA.MAX_PLAYERBATTLEARRAY_SLOT_PVP_COUNT; ++i)
        {
            // CARDSTREAMEX is built from the same list and consumes its own bytes, so the next
            // field starts right after it.
            this.m_sPlayerPVPBattleArray[i] = new CARDSTREAMEX(_bytes);
        }

        this.m_byPVPTodayLeftCount = GetByte(_bytes);
        this.m_byPVPTodayBuyCount = GetByte(_bytes);

        this.m_byBattleSweepCurrentCount = GetByte(_bytes);
        this.m_byBattleSweepMaxCount = GetByte(_bytes);

        this.m_dwRMB = GetUInt32(_bytes);

        this.m_lNoviceStep = GetInt64(_bytes);

        this.m_byBlackMarketCurrentCount = GetByte(_bytes);
        this.m_byBlackMarketMaxCount = GetByte(_bytes);
        this.m_tAutoRefreshBlackMarketTime = GetInt64(_bytes);

        // Any nonzero byte reads as true.
        this.m_bIsFirstRecruit = GetBool(_bytes);
        this.m_bIsFriendPointFree = GetBool(_bytes);
        this.m_tFriendPointFree = GetInt64(_bytes);
        this.m_bIsDiamondFree = GetBool(_bytes);
        this.m_tDiamondFree = GetInt64(_bytes);

        this.m_byGuoGuanZhanJiang = GetByte(_bytes);

        this.m_arrGuoGuanZhanJiangBuyPacks = new sGoodsBuyPack[CONST_DATA.MAX_GUOGUANZHANJIANG];
        for (int i = 0; i < CONST_DATA.MAX_GUOGUANZHANJIANG; ++i)
        {
            this.m_arrGuoGuanZhanJiangBuyPacks[i] = new sGoodsBuyPack(_bytes);
        }

        this.m_arrStoreBuyPacks = new sGoodsBuyPack[CONST_DATA.MAX_BUYSTORE_COUNT];
        for (int i = 0; i < CONST_DATA.MAX_BUYSTORE_COUNT; ++i)
        {
            this.m_arrStoreBuyPacks[i] = new sGoodsBuyPack(_bytes);
        }

        this.m_arrBlackMarketBuyPacks = new sGoodsBuyPack[CONST_DATA.MAX_BUYBLACKMARKET_COUNT];
        for (int i = 0; i < CONST_DATA.MAX_BUYBLACKMARKET_COUNT; ++i)
        {
            this.m_arrBlackMarketBuyPacks[i] = new sGoodsBuyPack(_bytes);
        }

    }
}

/// <summary>
/// Three-byte report of a finished battle: the two-byte battle ID followed by the state as one
/// byte.
/// </summary>
public class BattleScheduleForPacket : MSG_BASE
{
    public UInt16 m_wBattleID;       //本次战斗完结的关卡ID
    public OverBattleType m_bState;  //本次战斗完结的状态(OverBattleType，BYTE型)
    public BattleScheduleForPacket(List<byte> _bytes) : base(_bytes) { }

    /// <summary>
    /// Builds an outgoing message through the parameterless base constructor, so Init does not run.
    /// </summary>
    public BattleScheduleForPacket(UInt16 wBattleID, OverBattleType bState)
    {
        m_wBattleID = wBattleID;
        m_bState = bState;
    }

    public override byte[] GetBytes()
    {
        List<byte> pMsgBytes = new List<byte>();
        pMsgBytes.AddRange(GetBytes(this.m_wBattleID));
        // Only the low byte of the state is sent. For example, ID 0x0102 with state 1 gives 02 01
        // 01 on a little-endian machine.
        pMsgBytes.Add((byte)this.m_bState);

        return pMsgBytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        m_wBattleID = GetUInt16(_bytes);
        // The byte is cast straight back to OverBattleType without a range check, so any value
        // from 0 to 255 is accepted.
        m_bState = (OverBattleType)GetByte(_bytes);
    }
}
