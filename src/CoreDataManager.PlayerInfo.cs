/*
 * Keeps the local player's profile (currencies, energy, explore charges, VIP tier, formations,
 * daily counters) inside CoreDataManager and updates it from server messages. InitPlayerBaseInfo
 * loads a whole snapshot. The CHANGE*_CMD handlers apply deltas given as an add flag plus an
 * amount. The PlayerGet* helpers instead take final totals and return the increment. Several
 * maxima are computed on read by adding the current VIP tier's bonus from CoreStaticDataManager,
 * so raising m_byVIP changes them at once. Reply handlers parse the buffer, update state, call
 * DisposeTimer and invoke any SocketMessageEvent delegate registered under the message id; failure
 * replies show a localized warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class CoreDataManager
{
    /// <summary>
    /// Only the failure and unknown-error codes show a warning, each with its own text; success and
    /// unlisted codes show nothing. DisposeTimer runs after the switch whatever the code.
    /// </summary>
    private void On_MSG_CG_PVP_QUERYLIST_NAK(CacheMessage _msg)
    {
        ushort id = SocketMessageConverter.MakeWord(88, 2);

        MSG_CG_PVP_QUERYLIST_NAK nak = new MSG_CG_PVP_QUERYLIST_NAK(_msg.msgBuffer);

        switch ((ePVP_QUERY_LIST_RESULTCODE)nak.m_iResultCode)
        {
            case ePVP_QUERY_LIST_RESULTCODE.RC_DB_CLEINT_QUERY_PVP_LIST_FAILED:
                WarnManager.instance.ShowUp(Localization.Get("119107"), Localization.Get("btn_ok"), null);
                break;

            case ePVP_QUERY_LIST_RESULTCODE.RC_DB_CLEINT_QUERY_PVP_LIST_SUCCESS:
                break;

            case ePVP_QUERY_LIST_RESULTCODE.RC_DB_CLEINT_QUERY_PVP_LIST_UNKNOW_ERROR:
                WarnManager.instance.ShowUp(Localization.Get("119108"), Localization.Get("btn_ok"), null);
                break;
        }

        MessageManager.s_instance.DisposeTimer();
    }

    /// <summary>
    /// The ranking is stored through InitPvpRanking before listeners are invoked, so a delegate
    /// registered under this id reads the new data; it receives no event arguments.
    /// </summary>
    public void On_MSG_CG_PVP_PVP_RANKING_ACK(CacheMessage _msg)
    {
        ushort id = SocketMessageConverter.MakeWord(88, 15);

        MSG_CG_PVP_PVP_RANKING_ACK ack = new MSG_CG_PVP_PVP_RANKING_ACK(_msg.msgBuffer);

        InitPvpRanking(ack);

        if (SocketMessageEvent.instance[id] != null)
        {
            SocketMessageEvent.instance[id](this, null);
        }

        MessageManager.s_instance.DisposeTimer();
    }

    public void On_MSG_CG_PVP_PVP_RANKING_NAK(CacheMessage _msg)
    {
        ushort id = SocketMessageConverter.MakeWord(88, 16);

        MSG_CG_PVP_PVP_RANKING_NAK nak = new MSG_CG_PVP_PVP_RANKING_NAK(_msg.msgBuffer);

        // Failed and unknown-error codes share one warning text here; success and any other code
        // pass silently.
        switch ((ePVP_SELECT_LIST_RESULTCODE)nak.m_iResultCode)
        {
            case ePVP_SELECT_LIST_RESULTCODE.RC_DB_CLEINT_PVP_RANKING_PVP_LIST_FAILED:
            case ePVP_SELECT_LIST_RESULTCODE.RC_DB_CLEINT_PVP_RANKING_PVP_LIST_UNKNOW_ERROR:
                WarnManager.instance.ShowUp(Localization.Get("119109"), Localization.Get("btn_ok"), null);
                break;

            case ePVP_SELECT_LIST_RESULTCODE.RC_DB_CLEINT_PVP_RANKING_PVP_LIST_SUCCESS:
                break;
        }

        MessageManager.s_instance.DisposeTimer();
    }

    /// <summary>
    /// DisposeTimer is called before parsing. The order serial then goes to the delegate registered
    /// for this id, wrapped in GetOrderSerialResponse; with no delegate the serial is dropped.
    /// </summary>
    void On_MSG_CW_CONNECTION_GETORDERSERIAL_ACK(CacheMessage _msg)
    {
        MessageManager.s_instance.DisposeTimer();
        ushort id = SocketMessageConverter.MakeWord(100, 1);
        MSG_CW_CONNECTION_GETORDERSERIAL_ACK msg = new MSG_CW_CONNECTION_GETORDERSERIAL_ACK(_msg.msgBuffer);
        if (SocketMessageEvent.instance[id] != null)
        {
            SocketMessageEvent.instance[id](this, new GetOrderSerialResponse(msg.m_szOrderSerial));
        }
    }

    /// <summary>
    /// The packet carries final totals, so each PlayerGet* call stores the total and returns the
    /// gain: 300 diamonds held and 360 received gives d = 60. Cards and items are only granted when
    /// their counts are above zero, but both arrays still go to the reward view, and the item
    /// result array is empty when no items came.
    /// </summary>
    void On_MSG_CG_PAY_PAYDELIVERGOODS_CMD(CacheMessage _msg)
    {
        MSG_CG_PAY_PAYDELIVERGOODS_CMD msg = new MSG_CG_PAY_PAYDELIVERGOODS_CMD(_msg.msgBuffer);
        // The charge is reported by its order serial through TDGAVirtualCurrency before any
        // balance changes.
        TDGAVirtualCurrency.OnChargeSuccess(msg.m_szPayOrderSerial);
        uint d = PlayerGetDiamond(msg.m_sGiveItemPacket_Immediately.m_dwDiamond);
        uint m = PlayerGetMoney(msg.m_sGiveItemPacket_Immediately.m_dwMoney);
        uint f = PlayerGetFriendPoint(msg.m_sGiveItemPacket_Immediately.m_dwFriendPoint);
        uint s = PlayerGetSoulPoint(msg.m_sGiveItemPacket_Immediately.m_dwSoulPoint);
        uint pp = PlayerGetPVPPoint(msg.m_sGiveItemPacket_Immediately.m_dwPVPPoint);

        if (msg.m_sGiveItemPacket_Immediately.m_byCardCount > 0)
        {
            PlayerGetCards(msg.m_sGiveItemPacket_Immediately.m_arrCards);
        }

        int[] i;
        if (msg.m_sGiveItemPacket_Immediately.m_byItemCount > 0)
        {
            i = PlayerGetItem(msg.m_sGiveItemPacket_Immediately.m_arrItems);
        }
        else
        {
            i = new int[] { };
        }

        // The constructor takes money, diamond, PVP, soul and friend points in that order, not the
        // order they are computed above.
        RewardUIViewManager.instance.ShowUp(new PayGetPriceResponse(m, d, pp, s, f, msg.m_sGiveItemPacket_Immediately.m_arrCards, msg.m_sGiveItemPacket_Immediately.m_arrItems, i));
    }

    public ushort ServerID
    {
        get { return m_wServerID; }
    }
    public uint UserNumber
    {
        get { return m_dwUserNumber; }
    }
    public uint dwCharID
    {
        get { return m_dwCharID; }
    }
    public string NickName
    {
        get { return m_szNickName; }
        set { m_szNickName = value; }
    }
    public byte Level
    {
        get { return m_byLevel; }
        set { m_byLevel = value; }
    }
    public uint Exp
    {
        get { return m_dwExp; }
        set { MyDebugger.Log("Exp has been changed to " + value); m_dwExp = value; }
    }
    /// <summary>
    /// Reads as the stored base plus the current VIP tier's strategy bonus: base 40 with a tier
    /// bonus of 5 reads 45. The setter writes only the base, so setting 45 then reading gives 50.
    /// MaxEnergy, MaxExplore, BattleSweepMaxCount and BlackMarketMaxCount follow the same pattern.
    /// </summary>
    public ushort MaxStrategy
    {
        get { return (ushort)(m_wMaxStrategy + CoreStaticDataManager.instance.m_playerVip[m_byVIP].m_wStrategy); }
        set { m_wMaxStrategy = value; }
    }
    public uint Diamond
    {
        get { return m_dwDiamond; }
        set { MyDebugger.Log("Diamond has been changed to " + value); m_dwDiamond = value; }
    }
    public uint Money
    {
        get { return m_dwMoney; }
        set { MyDebugger.Log("Money has been changed to " + value); m_dwMoney = value; }
    }
    public uint SoulPoint
    {
        get { return m_dwSoulPoint; }
        set { MyDebugger.Log("SoulPoint has been changed to " + value); m_dwSoulPoint = value; }
    }
    public uint FriendPoint
    {
        get { return m_dwFriendPoint; }
        set { m_dwFriendPoint = value; }
    }
    public uint PVPPoint
    {
        get { return m_dwPVPPoint; }
        set { m_dwPVPPoint = value; }
    }
    public uint WeiMingPoint
    {
        get { return m_dwWeiMingPoint; }
        set { m_dwWeiMingPoint = value; }
    }
    public byte GuoGuanZhanJiangLayer
    {
        get { return m_byGuoGuanZhanJiangLayer; }
        set { m_byGuoGuanZhanJiangLayer = value; }
    }
    public byte AllGuoGuanZhanJiangLayer
    {
        get { return m_byAllGuoGuanZhanJiangLayer; }
        set { m_byAllGuoGuanZhanJiangLayer = value; }
    }
    public ushort GuoGuanZhanJiangRound
    {
        get { return m_wGuoGuanZhanJiangRound; }
        set { m_wGuoGuanZhanJiangRound = value; }
    }

    public ushort CurrEnergy
    {
        get { return m_wCurrEnergy; }
        set { m_wCurrEnergy = (ushort)Mathf.Clamp(value, 0, ushort.MaxValue); }
    }
    public ushort MaxEnergy
    {
        get { return (ushort)((m_wMaxEnergy + CoreStaticDataManager.instance.m_playerVip[m_byVIP].m_dwEnergy)); }
        set { m_wMaxEnergy = value; }
    }
    public DateTime EndEnergyTime
    {
        get { return m_tEndEnergyTime; }
        set { m_tEndEnergyTime = value; }
    }
    public DateTime ExploreTime
    {
        get { return m_tExploreTime; }
        set { m_tExploreTime = value; }
    }
    public byte CurrExplore
    {
        get { return m_byCurrExplore; }
        set { m_byCurrExplore = value; }
    }
    public byte MaxExplore
    {
        get { return (byte)(m_byMaxExplore + CoreStaticDataManager.instance.m_playerVip[m_byVIP].m_byExploreCount); }
        set { m_byMaxExplore = value; }
    }
    public byte VIP
    {
        get { return m_byVIP; }
        set { m_byVIP = value; }
    }
    public int GuildGuid
    {
        get { return m_GuildGuid; }
    }
    /// <summary>
    /// The getter reports the stored number minus 20, so stored 50 reads as 30, while the setter
    /// and InitPlayerBaseInfo store the raw value; reading and writing back lowers it by 20.
    /// </summary>
    public ushort CardInventoryNum
    {
        get { return (ushort)(m_wCardInventoryNum - 20); }
        set { m_wCardInventoryNum = value; }
    }
    public ushort[,] PlayerBattleArray
    {
        get { return m_arrBattleArray; }
    }
    public CARDSTREAMEX[] PlayerPVPBattleArray
    {
        get { return m_arrPVPBattleArray; }
    }
    public byte PVPTodayLeftCount
    {
        get { return m_byPVPTodayLeftCount; }
        set { m_byPVPTodayLeftCount = value; }
    }
    public byte PVPTodayBuyCount
    {
        get { return m_byPVPTodayBuyCount; }
        set { m_byPVPTodayBuyCount = value; }
    }
    public byte BattleSweepCurrentCount
    {
        get { return m_byBattleSweepCurrentCount; }
        set { m_byBattleSweepCurrentCount = value; }
    }
    public byte BattleSweepMaxCount
    {
        get { return (byte)(m_byBattleSweepMaxCount + CoreStaticDataManager.instance.m_playerVip[m_byVIP].m_byBattleSweepCount); }
        set { m_byBattleSweepMaxCount = value; }
    }

    public byte BlackMarketCurrentCount
    {
        get { return m_byBlackMarketCurrentCount; }
        set { m_byBlackMarketCurrentCount = value; }
    }
    public byte BlackMarketMaxCount
    {
        get { return (byte)(m_byBlackMarketMaxCount + CoreStaticDataManager.instance.m_playerVip[m_byVIP].m_byBlackMarketCount); }
        set { m_byBlackMarketMaxCount = value; }
    }
    public bool IsFirstRecruit
    {
        get { return m_bIsFirstRecruit; }
        set { m_bIsFirstRecruit = value; }
    }
    public bool IsFriendPointFree
    {
        get { return m_bIsFriendPointFree; }
        set { m_bIsFriendPointFree = value; }
    }
    public DateTime FriendPointFree
    {
        get { return m_dtFriendPointFree; }
        set { m_dtFriendPointFree = value; }
    }
    public bool IsDiamondFree
    {
        get { return m_bIsDiamondFree; }
        set { m_bIsDiamondFree = value; }
    }
    public DateTime DiamondFree
    {
        get { return m_dtDiamondFree; }
        set { m_dtDiamondFree = value; }
    }
    public byte GuoGuanZhanJiangCount
    {
        get { return m_byGuoGuanZhanJiang; }
        set { m_byGuoGuanZhanJiang = value; }
    }
    public long NoviceStep
    {
        get { return m_lNoviceStep; }
        set { m_lNoviceStep = value; }
    }
    public sGoodsBuyPack[] GuoGuanZhanJiangBuyPack
    {
        get { return m_GuoGuanZhanJiangBuyPack; }
        set { m_GuoGuanZhanJiangBuyPack = value; }
    }
    public sGoodsBuyPack[] StoreBuyPack
    {
        get { return m_arrStoreBuyPack; }
        set { m_arrStoreBuyPack = value; }
    }
    /// <summary>
    /// The getter divides the stored value by 100 with integer division (12345 reads 123), while
    /// the setter stores the raw value. GetVipUpNumber compares the divided value with the VIP
    /// table.
    /// </summary>
    public uint RMB
    {
        get { return m_dwRMB / 100; }
        set { m_dwRMB = value; }
    }

    /// <summary>
    /// Overwrites the profile from a server snapshot by writing fields directly, so the logging
    /// setters and UI refreshes are bypassed. Time fields arrive as seconds to go and become
    /// absolute local times measured from DateTime.Now at the moment of the call.
    /// </summary>
    public void InitPlayerBaseInfo(PLAYERINFO_FOR_PACKET info)
    {
        m_dwCharID = info.m_dwCharID;
        m_wServerID = info.m_wServerID;
        m_dwUserNumber = info.m_dwUserNumber;

        m_szNickName = info.m_szNickName;
        m_byLevel = info.m_byLevel;
        m_dwExp = info.m_dwExp;
        m_wMaxStrategy = info.m_wMaxStrategy;
        m_dwDiamond = info.m_dwDiamond;
        m_dwMoney = info.m_dwMoney;
        m_dwSoulPoint = info.m_dwSoulPoint;
        m_dwFriendPoint = info.m_dwFriendPoint;
        m_dwPVPPoint = info.m_dwPVPPoint;
        m_dwWeiMingPoint = info.m_dwWeiMingPoint;
        m_byGuoGuanZhanJiangLayer = info.m_byGuoGuanZhanJiangLayer;
        m_byAllGuoGuanZhanJiangLayer = info.m_byAllGuoGuanZhanJiangLayer;
        m_wGuoGuanZhanJiangRound = info.m_wGuoGuanZhanJiangRound;
        m_wCurrEnergy = info.m_wCurrEnergy;
        m_wMaxEnergy = info.m_wMaxEnergy;
        m_lNoviceStep = info.m_lNoviceStep;

        Debug.LogWarning("m_wMaxEnergy        " + m_wMaxEnergy);

        m_tEndEnergyTime = DateTime.Now.AddSeconds(info.m_tEndEnergyTime);

        m_tExploreTime = DateTime.Now.AddSeconds(info.m_tExploreTime);

        m_byCurrExplore = info.m_byCurrExplore;
        m_byMaxExplore = info.m_byMaxExplore;

        m_byVIP = info.m_byVIP;

        m_GuildGuid = info.m_GuildGuid;

        m_wCardInventoryNum = info.m_wCardInventoryNum;

        // The packet's formation is flat, 15 entries row by row. Entry [i, j] comes from index
        // i*3+j, so [2, 1] reads element 7; the packet array needs at least 15 entries or the copy
        // throws.
        m_arrBattleArray = new ushort[5, 3];

        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                m_arrBattleArray[i, j] = info.m_sPlayerBattleArray[i * 3 + j];
            }
        }

        m_arrPVPBattleArray = new CARDSTREAMEX[3];

        for (int j = 0; j < 3; j++)
        {
            m_arrPVPBattleArray[j] = info.m_sPlayerPVPBattleArray[j];
        }

        PVPTodayLeftCount = info.m_byPVPTodayLeftCount;
        PVPTodayBuyCount = info.m_byPVPTodayBuyCount;

        m_byBattleSweepCurrentCount = info.m_byBattleSweepCurrentCount;
        m_byBattleSweepMaxCount = info.m_byBattleSweepMaxCount;

        m_dwRMB = info.m_dwRMB;

        m_byBlackMarketCurrentCount = info.m_byBlackMarketCurrentCount;
        m_byBlackMarketMaxCount = info.m_byBlackMarketMaxCount;

        m_tAutoRefreshBlackMarketTime = DateTime.Now.AddSeconds(info.m_tAutoRefreshBlackMarketTime);

        m_bIsFirstRecruit = info.m_bIsFirstRecruit;
        m_bIsFriendPointFree = info.m_bIsFriendPointFree;
        m_dtFriendPointFree = DateTime.Now.AddSeconds(info.m_tFriendPointFree);
        m_bIsDiamondFree = info.m_bIsDiamondFree;
        m_dtDiamondFree = DateTime.Now.AddSeconds(info.m_tDiamondFree);

        m_byGuoGuanZhanJiang = info.m_byGuoGuanZhanJiang;
        m_GuoGuanZhanJiangBuyPack = info.m_arrGuoGuanZhanJiangBuyPacks;

        m_arrStoreBuyPack = info.m_arrStoreBuyPacks;

        // InitBlackMarketData runs last, after the black-market counts, refresh time and buy packs
        // have been stored.
        m_BlackMarketBuyPack = info.m_arrBlackMarketBuyPacks;

        InitBlackMarketData();
    }

    /// <summary>
    /// The recovery end time is reset from the message before the energy changes; m_tChangeTime
    /// becomes seconds through its string form and double.Parse. The signed change then goes
    /// through CurrEnergy and the bottom bar is refreshed.
    /// </summary>
    private void On_MSG_CG_CHARINFO_CHANGEENERGY_CMD(CacheMessage _msg)
    {
        MSG_CG_CHARINFO_CHANGEENERGY_CMD msg = new MSG_CG_CHARINFO_CHANGEENERGY_CMD(_msg.msgBuffer);
        m_tEndEnergyTime = DateTime.Now.AddSeconds(double.Parse(msg.m_tChangeTime.ToString()));

        if (msg.m_bAdd)
        {
            CurrEnergy += msg.m_wEnergy;
        }
        else
        {
            CurrEnergy -= msg.m_wEnergy;
        }

        MenuSceneButtomUIViewManager.instance.SetEnergy();
    }
    /// <summary>
    /// This takes a delta, unlike PlayerGetDiamond, which takes a total. The sound plays only on a
    /// gain, and the bottom bar is refreshed either way.
    /// </summary>
    private void On_MSG_CG_CHARINFO_CHANGEDIAMOND_CMD(CacheMessage _msg)
    {
        MSG_CG_CHARINFO_CHANGEDIAMOND_CMD msg = new MSG_CG_CHARINFO_CHANGEDIAMOND_CMD(_msg.msgBuffer);
        if (msg.m_bAdd)
        {
            m_dwDiamond += msg.m_dwDiamond;
            SoundManager.instance.PlaySound(100013);
        }
        else
        {
            m_dwDiamond -= msg.m_dwDiamond;
        }
        MenuSceneButtomUIViewManager.instance.SetDiamond();
    }
    /// <summary>
    /// Goes through the WeiMingPoint property, which has no side effects; no view is refreshed.
    /// </summary>
    private void On_MSG_CG_CHARINFO_CHANGEWEIMING_CMD(CacheMessage _msg)
    {
        MSG_CG_CHARINFO_CHANGEWEIMING_CMD msg = new MSG_CG_CHARINFO_CHANGEWEIMING_CMD(_msg.msgBuffer);
        if (msg.m_bAdd)
        {
            WeiMingPoint += msg.m_dwWeiMingPoint;
        }
        else
        {
            WeiMingPoint -= msg.m_dwWeiMingPoint;
        }
    }
    /// <summary>
    /// Money and soul point changes refresh the upper bar, while diamond and energy changes refresh
    /// the bottom one.
    /// </summary>
    private void On_MSG_CG_CHARINFO_CHANGEMONEY_CMD(CacheMessage _msg)
    {
        MSG_CG_CHARINFO_CHANGEMONEY_CMD msg = new MSG_CG_CHARINFO_CHANGEMONEY_CMD(_msg.msgBuffer);
        if (msg.m_bAdd)
        {
            m_dwMoney += msg.m_dwMoney;
        }
        else
        {
            m_dwMoney -= msg.m_dwMoney;
        }
        MenuSceneUpperUIViewManager.instance.SetMoney();
    }
    private void On_MSG_CG_CHARINFO_CHANGESOULPOINT_CMD(CacheMessage _msg)
    {
        MSG_CG_CHARINFO_CHANGESOULPOINT_CMD msg = new MSG_CG_CHARINFO_CHANGESOULPOINT_CMD(_msg.msgBuffer);
        if (msg.m_bAdd)
        {
            m_dwSoulPoint += msg.m_dwSoulPoint;
        }
        else
        {
            m_dwSoulPoint -= msg.m_dwSoulPoint;
        }
        MenuSceneUpperUIViewManager.instance.SetSoulPoint();
    }
    private void On_MSG_CG_CHARINFO_CHANGEFRIENDPOINT_CMD(CacheMessage _msg)
    {
        MSG_CG_CHARINFO_CHANGEFRIENDPOINT_CMD msg = new MSG_CG_CHARINFO_CHANGEFRIENDPOINT_CMD(_msg.msgBuffer);
        if (msg.m_bAdd)
        {
            FriendPoint += msg.m_dwFriendPoint;
        }
        else
        {
            FriendPoint -= msg.m_dwFriendPoint;
        }
    }
    /// <summary>
    /// PVP point changes update the field only; no view is refreshed.
    /// </summary>
    private void On_MSG_CG_CHARINFO_CHANGEPVPPOINT_CMD(CacheMessage _msg)
    {
        MSG_CG_CHARINFO_CHANGEPVPPOINT_CMD msg = new MSG_CG_CHARINFO_CHANGEPVPPOINT_CMD(_msg.msgBuffer);
        if (msg.m_bAdd)
        {
            m_dwPVPPoint += msg.m_dwPVPPoint;
        }
        else
        {
            m_dwPVPPoint -= msg.m_dwPVPPoint;
        }
    }
    /// <summary>
    /// After the recharge total changes, GetVipUpNumber re-evaluates the tier, which may raise it,
    /// adjust daily counts and refresh the VIP display.
    /// </summary>
    private void On_MSG_CG_CHARINFO_CHANGERMB_CMD(CacheMessage _msg)
    {
        MSG_CG_CHARINFO_CHANGERMB_CMD msg = new MSG_CG_CHARINFO_CHANGERMB_CMD(_msg.msgBuffer);
        if (msg.m_bAdd)
        {
            m_dwRMB += msg.m_dwRMB;
        }
        else
        {
            m_dwRMB -= msg.m_dwRMB;
        }

        GetVipUpNumber();
    }
    private void On_MSG_CG_CHARINFO_CHANGEPLAYERPVEBATTLEARRAY_CMD(CacheMessage _msg)
    {
        MSG_CG_CHARINFO_CHANGEPLAYERPVEBATTLEARRAY_CMD msg = new MSG_CG_CHARINFO_CHANGEPLAYERPVEBATTLEARRAY_CMD(_msg.msgBuffer);
        SavePlayerPVEFormation(msg.m_byBattleArrayIndex, msg.m_byBattleArrayPos, msg.m_wTargetPos);
    }
    private void On_MSG_CG_CHARINFO_CHANGEBATTLESTATE_CMD(CacheMessage _msg)
    {
        MSG_CG_CHARINFO_CHANGEBATTLESTATE_CMD msg = new MSG_CG_CHARINFO_CHANGEBATTLESTATE_CMD(_msg.msgBuffer);
        UpDatePlayerBattleSceneState(msg.m_battleSceneState);
    }

    /// <summary>
    /// Replaces every field InitPlayerBaseInfo sets with this fresh snapshot.
    /// </summary>
    private void On_MSG_CG_CHARINFO_ROLEBASEINFO_CMD(CacheMessage _msg)
    {
        MSG_CG_CHARINFO_ROLEBASEINFO_CMD msg = new MSG_CG_CHARINFO_ROLEBASEINFO_CMD(_msg.msgBuffer);
        InitPlayerBaseInfo(msg.m_playerInfo);
    }

    /// <summary>
    /// The claimed-prize list is replaced by a new list of the packet's IDs; earlier entries are
    /// discarded.
    /// </summary>
    private void On_MSG_CG_CHARINFO_PRIZE_PACKET_CMD(CacheMessage _msg)
    {
        MSG_CG_CHARINFO_PRIZE_PACKET_CMD msg = new MSG_CG_CHARINFO_PRIZE_PACKET_CMD(_msg.msgBuffer);

        m_lstGetedPrizes = new List<ushort>(msg.m_arrPrizeIDs);
    }

    /// <summary>
    /// Must run after m_byLevel is incremented: it reads the table row for the new level and adds
    /// its energy, strategy and explore amounts to the base maxima. When the new level is the first
    /// with m_bStartExplore set (the row for m_byLevel - 1 has it false), explore charges are
    /// filled to the base maximum and the explore timer restarts now. Both rows must exist in the
    /// table.
    /// </summary>
    void PlayerLevelUpDataInit()
    {
        StaticPlayerExp currLevelData = CoreStaticDataManager.instance.m_dicPlayerExp[m_byLevel];
        m_wMaxEnergy += (ushort)(currLevelData.m_dwEnergy);
        m_wMaxStrategy += currLevelData.m_wStrategy;
        m_byMaxExplore += currLevelData.m_byExploreCount;
        if (currLevelData.m_bStartExplore && !CoreStaticDataManager.instance.m_dicPlayerExp[(byte)(m_byLevel - 1)].m_bStartExplore)
        {
            m_byCurrExplore = m_byMaxExplore;
            m_tExploreTime = DateTime.Now;
        }
    }

    #region Get

    /// <summary>
    /// At or above row 99's exp the count is 99 minus the level. Otherwise rows are scanned by
    /// position in the dictionary's Values, not by key, from the current level until one needs more
    /// exp than m_dwExp, and the count is i - 1 - level: at level 5 with position 8 the first
    /// above, the count is 2 and levels 6 and 7 are applied. If no row needs more, the count stays
    /// 0.
    /// </summary>
    public byte GetLevelUpNumber()
    {
        byte levelUpCount = 0;

        if (m_dwExp >= CoreStaticDataManager.instance.m_dicPlayerExp[99].m_dwExp)
        {
            levelUpCount = (byte)(99 - m_byLevel);
        }
        else
        {
            for (byte i = m_byLevel; i < CoreStaticDataManager.instance.m_dicPlayerExp.Count; i++)
            {
                if (m_dwExp < CoreStaticDataManager.instance.m_dicPlayerExp.Values.ElementAt(i).m_dwExp)
                {
                    levelUpCount = (byte)(i - 1 - m_byLevel);
                    break;
                }
            }
        }

        for (byte i = 0; i < levelUpCount; i++)
        {
            m_byLevel++;
            PlayerLevelUpDataInit();
        }

        // The exp bar and the SDK level callback run even when no level was gained.
        MenuSceneUpperUIViewManager.instance.SetExp();

        HTSDK.instance.OnLvChange(m_byLevel);

        return levelUpCount;
    }

    #endregion

    #region PlayerGet
    /// <summary>
    /// Takes the server's final total and returns the increment: held 200, final 250 returns 50.
    /// The subtraction is unsigned, so a final below the held value gives a wrapped large number
    /// unless checked arithmetic is on.
    /// </summary>
    uint PlayerGetDiamond(uint final)
    {
        uint add = final - m_dwDiamond;
        m_dwDiamond = final;
        MenuSceneButtomUIViewManager.instance.SetDiamond();
        return add;
    }

    /// <summary>
    /// Same pattern as PlayerGetDiamond, refreshing the upper bar instead.
    /// </summary>
    uint PlayerGetMoney(uint final)
    {
        uint add = final - m_dwMoney;
        m_dwMoney = final;
        MenuSceneUpperUIViewManager.instance.SetMoney();
        return add;
    }

    /// <summary>
    /// Same total-to-increment pattern; WeiMing, friend and PVP points refresh no view.
    /// </summary>
    uint PlayerGetWeiMing(uint final)
    {
        uint add = final - m_dwWeiMingPoint;
        m_dwWeiMingPoint = final;
        return add;
    }

    uint PlayerGetFriendPoint(uint final)
    {
        uint add = final - m_dwFriendPoint;
        m_dwFriendPoint = final;
        return add;
    }

    uint PlayerGetPVPPoint(uint final)
    {
        uint add = final - m_dwPVPPoint;
        m_dwPVPPoint = final;
        return add;
    }

    /// <summary>
    /// Stores the new exp and refreshes the bar but does not call GetLevelUpNumber, so the level is
    /// not recomputed here.
    /// </summary>
    uint PlayerGetExp(uint final)
    {
        uint add = final - m_dwExp;
        m_dwExp = final;
        MenuSceneUpperUIViewManager.instance.SetExp();
        return add;
    }

    uint PlayerGetSoulPoint(uint final)
    {
        uint add = final - m_dwSoulPoint;
        m_dwSoulPoint = final;
        MenuSceneUpperUIViewManager.instance.SetSoulPoint();
        return add;
    }
    #endregion

    /// <summary> 存储玩家的PVE站位 </summary>
    public void SavePlayerPVEFormation(byte arrIndex, byte posIndex, ushort targetPos)
    {
        // arrIndex picks the row of the 5x3 formation and posIndex the slot; both must be in
        // range. Only row 0 feeds GetPlayerZhandouli, so only changes there refresh the
        // combat-power display.
        m_arrBattleArray[arrIndex, posIndex] = targetPos;

        if (arrIndex == 0)
        {
            MenuSceneUpperUIViewManager.instance.SetZhandouli();
        }
    }

    /// <summary> 获取玩家VIP提升次数 </summary>
    public byte GetVipUpNumber()
    {
        // At or above tier 15's threshold the count is 15 minus the tier. Otherwise tiers are
        // scanned from the current one for the first threshold above RMB, and the count is i - 1 -
        // tier: at tier 2 with tier 5 the first above, the count is 2. No match leaves 0.
        byte raiseCount = 0;
        // 达到可能最大值
        if (RMB >= CoreStaticDataManager.instance.m_playerVip[15].m_dwRMB)
        {
            // 设置可提升VIP数量为拥有VIP数量与最大数量之差
            raiseCount = (byte)(15 - m_byVIP);
        }
        else
        {
            // 遍历计算当前VIP
            for (int i = m_byVIP; i < CoreStaticDataManager.instance.m_playerVip.Length; i++)
            {
                if (RMB < CoreStaticDataManager.instance.m_playerVip[i].m_dwRMB)
                {
                    // 当前VIP满足升级条件
                    raiseCount = (byte)(i - 1 - m_byVIP);
                    break;
                }
            }
        }

        // 执行VIP提升
        for (int i = 0; i < raiseCount; i++)
        {
            // 增加VIP
            m_byVIP++;

            // Clamp
            m_byVIP = (byte)Mathf.Clamp(m_byVIP, 0, 15);

            // 获取当前vip数据与 1vip提升的数据
            StaticPlayerVIP upOne = CoreStaticDataManager.instance.m_playerVip[m_byVIP - 1];
            // Each step adds the difference between the new and previous tiers' sweep and
            // black-market allowances to today's counts: tier 3 allowing 10 sweeps and tier 4
            // allowing 13 adds 3.
            StaticPlayerVIP upTo = CoreStaticDataManager.instance.m_playerVip[m_byVIP];

            // 该数据将会变为vip等级变化 新的vip数据值
            // 扫荡卷
            m_byBattleSweepCurrentCount += (byte)(upTo.m_byBattleSweepCount - upOne.m_byBattleSweepCount);
            // 黑市刷新
            m_byBlackMarketCurrentCount += (byte)(upTo.m_byBlackMarketCount - upOne.m_byBlackMarketCount);
            // 体力上限由实时获取，这里不作变化值，客户端不执行改变
        }

        // The VIP display refreshes even when the count is 0.
        MenuSceneUpperUIViewManager.instance.SetVipLevel();
        return raiseCount;
    }

    ///<summary> 更新玩家的BattleSceneSate </summary>
    public void UpDatePlayerBattleSceneState(BattleScheduleForPacket battleSceneState)
    {
        // One entry is kept per battle ID. An existing entry is replaced only by a strictly higher
        // m_bState, so states never go down, and an unseen battle is appended. Lookup is a linear
        // scan.
        for (int i = 0; i < m_arrBattleSceneList.Count; i++)
        {
            if (m_arrBattleSceneList[i].m_wBattleID == battleSceneState.m_wBattleID)
            {
                if (battleSceneState.m_bState > m_arrBattleSceneList[i].m_bState)
                {
                    m_arrBattleSceneList[i] = battleSceneState;
                }
                return;
            }
        }
        m_arrBattleSceneList.Add(battleSceneState);
    }

    public UInt32 GetPlayerZhandouli()
    {
        // Sums m_AllCombat over the occupied slots of formation row 0 only; ushort.MaxValue marks
        // an empty slot and is skipped. GetLength(1) is 3 for arrays built by InitPlayerBaseInfo.
        uint zhandouli = 0;
        for (int i = 0; i < m_arrBattleArray.GetLength(1); ++i)
        {
            if (m_arrBattleArray[0, i] != ushort.MaxValue)
            {
                PlayerSingleCard card = GetPlayerSingleCard(m_arrBattleArray[0, i]);
                zhandouli += card.m_AllCombat;
            }
        }

        return zhandouli;
    }

    #region 系统轮播

    /// <summary> 插入新轮播 </summary>
    public void AddNewNotify(ClientNotify notify)
    {
        // Only notices with show type eSNS_TYPE_RUN are kept; others are dropped. A notice whose
        // ID is already held replaces the stored object, including its counter and last show time.
        SSysNotify val = new SSysNotify(notify);

        if (val.m_byShowType != eSysNotifyShowType.eSNS_TYPE_RUN)
        {
            return;
        }

        if (m_dicNotify.ContainsKey(val.m_wNotifyID))
        {
            m_dicNotify[notify.m_wNotifyID] = val;
        }
        else
        {
            m_dicNotify.Add(val.m_wNotifyID, val);
        }
    }

    /// <summary> 获取一条可用的轮播 </summary>
    public SSysNotify GetSingleNotify()
    {
        // Types are checked in fixed priority: notify, then activity, then normal; the first due
        // notice of the highest type wins. Returns null when none is due.
        ushort t = GetNotifyByType(eSysSubActionType.eSYS_ACTION_NOTIFY);

        if (t != ushort.MaxValue)
        {
            return m_dicNotify[t];
        }

        t = GetNotifyByType(eSysSubActionType.eSYS_ACTION_ACTIVITY);
        if (t != ushort.MaxValue)
        {
            return m_dicNotify[t];
        }

        t = GetNotifyByType(eSysSubActionType.eSYS_ACTION_NORMAL);
        if (t != ushort.MaxValue)
        {
            return m_dicNotify[t];
        }

        return null;
    }

    /// <summary> 获取可播的轮播 返回 id </summary>
    private ushort GetNotifyByType(eSysSubActionType _type)
    {
        // Walks the values in dictionary order and returns the first of the given type whose
        // seconds since its last show exceed m_wOccurTime. ushort.MaxValue signals that none was
        // found.
        for (int i = 0; i < m_dicNotify.Count; i++)
        {
            SSysNotify temp = m_dicNotify.Values.ElementAt(i);
            if (temp.m_byNotifyType == _type)
            {
                if ((DateTime.Now - temp.m_dtLastShowTime).TotalSeconds > temp.m_wOccurTime)
                {
                    return temp.m_wNotifyID;
                }
            }
        }

        return ushort.MaxValue;
    }

    /// <summary> 修改轮播次数 </summary>
    public void ChangeNotifyShowCount(ushort _id)
    {
        // Lowers the remaining count and stamps the show time so the notice's interval restarts;
        // at zero it is removed. Editing through the indexer changes the stored object because
        // SSysNotify is a reference type. Unknown IDs are ignored.
        if (m_dicNotify.ContainsKey(_id))
        {
            m_dicNotify[_id].m_byShowCounter--;
            m_dicNotify[_id].m_dtLastShowTime = DateTime.Now;

            if (m_dicNotify[_id].m_byShowCounter == 0)
            {
                m_dicNotify.Remove(_id);
            }
        }
    }

    #endregion

    #region 任务系统
    /// <summary>
    /// DisposeTimer is called before the tasks load, and listeners are invoked after InitTask so
    /// they see the new list.
    /// </summary>
    void On_MSG_CG_TASK_INITTASKINFO_ACK(CacheMessage _msg)
    {
        ushort id = SocketMessageConverter.MakeWord(84, 1);
        MSG_CG_TASK_INITTASKINFO_ACK msg = new MSG_CG_TASK_INITTASKINFO_ACK(_msg.msgBuffer);

        MessageManager.s_instance.DisposeTimer();

        InitTask(msg.m_arrTaskInfos);

        if (SocketMessageEvent.instance[id] != null)
        {
            SocketMessageEvent.instance[id](this, null);
        }
    }

    /// <summary>
    /// Unlike the ACK, this push does not call DisposeTimer. Listeners are invoked after UpdateTask
    /// applies the change.
    /// </summary>
    void On_MSG_CG_TASK_UPDATETASK_CMD(CacheMessage _msg)
    {
        ushort id = SocketMessageConverter.MakeWord(84, 2);
        MSG_CG_TASK_UPDATETASK_CMD msg = new MSG_CG_TASK_UPDATETASK_CMD(_msg.msgBuffer);

        UpdateTask(msg);

        if (SocketMessageEvent.instance[id] != null)
        {
            SocketMessageEvent.instance[id](this, null);
        }
    }

    void On_MSG_CG_TASK_GIVETASKPRIZE_NAK(CacheMessage _msg)
    {
        MSG_CG_TASK_GIVETASKPRIZE_NAK msg = new MSG_CG_TASK_GIVETASKPRIZE_NAK(_msg.msgBuffer);

        // The three failure codes share one warning, other codes show nothing, and DisposeTimer
        // runs in every case.
        switch ((eTASKPRIZE_RESULTCODE)msg.m_iResultCode)
        {
            case eTASKPRIZE_RESULTCODE.RC_TASKPRIZE_FAILE:
            case eTASKPRIZE_RESULTCODE.RC_TASKPRIZE_NOEXIST:
            case eTASKPRIZE_RESULTCODE.RC_TASKPRIZE_NOGAINPRIZE:
                WarnManager.instance.ShowUp(Localization.Get("116120"), Localization.Get("btn_ok"), null);
                break;
        }

        MessageManager.s_instance.DisposeTimer();
    }
    #endregion

}
