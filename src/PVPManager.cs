/*
 * Turns PVP data from the server, or from static robot entries, into client objects and sends PVP
 * requests. Each data class has one constructor for the server struct and one for a StaticRobot,
 * and sets an AI flag to tell them apart; robot cards are built from m_dicCards with the robot's
 * exp and plus values. PVPManager sends each request through MessageManager under the PVP
 * category, starting its timer only when SendMessage succeeds and returning true either way.
 */
using System;

public class PVPPointEventArgs : EventArgs
{
    public UInt32 m_dwPvpPoint;
    public PVPPointEventArgs( UInt32 dwPvpPoint )
    {
        m_dwPvpPoint = dwPvpPoint;
    }
}

public class PVPOverBattleAck : EventArgs
{
    public sGiveItemPacket_PVP m_sGiveItemPacket_PVP;
    /// <summary>
    /// Keeps the PVP prize packet as given, without converting its cards or items.
    /// </summary>
    public PVPOverBattleAck( sGiveItemPacket_PVP sGiveItemPacket_PVP )
    {
        m_sGiveItemPacket_PVP = sGiveItemPacket_PVP;
    }
}

public class PlayerPVPBattleArray
{
    public PlayerSingleCard[] m_arrPlayerPVPBattleArray;
    /// <summary>
    /// The array has the same length as the server's lineup, with one converted card per slot.
    /// </summary>
    public PlayerPVPBattleArray(sPlayerPVPBattleArray info)
    {
        int len = info.m_arrPlayerPVPBattleArray.Length;
        m_arrPlayerPVPBattleArray = new PlayerSingleCard[len];
        for (int i = 0; i < len; i++)
        {
            m_arrPlayerPVPBattleArray[i] = new PlayerSingleCard(info.m_arrPlayerPVPBattleArray[i]);
        }
    }

    /// <summary>
    /// A robot lineup always has exactly three cards, taken from its card 1, 2 and 3 IDs with their
    /// exp and plus values.
    /// </summary>
    public PlayerPVPBattleArray( StaticRobot info )
    {
        m_arrPlayerPVPBattleArray = new PlayerSingleCard[3];
        m_arrPlayerPVPBattleArray[0] = new PlayerSingleCard(CoreStaticDataManager.instance.m_dicCards[info.m_dwCard1ID], info.m_dwCard1Exp, info.m_dwCard1Plus);
        m_arrPlayerPVPBattleArray[1] = new PlayerSingleCard(CoreStaticDataManager.instance.m_dicCards[info.m_dwCard2ID], info.m_dwCard2Exp, info.m_dwCard2Plus);
        m_arrPlayerPVPBattleArray[2] = new PlayerSingleCard(CoreStaticDataManager.instance.m_dicCards[info.m_dwCard3ID], info.m_dwCard3Exp, info.m_dwCard3Plus);
    }
}

public class PVPPlayerInfo
{
    public string m_szName;
    public UInt16 m_dwRanking;
    public UInt32 m_dwIcon;
    public UInt32 m_dwAttack;
    public UInt32 m_dwCharID;
    public bool m_bAI;
    /// <summary>
    /// The server's m_dwIcon is treated as a card ID: a temporary card is built from it only to
    /// read m_battleTexture, so the stored m_dwIcon is a texture value, not the ID.
    /// </summary>
    public PVPPlayerInfo(sPVPPlayerInfo info)
    {
        m_szName = info.m_szName;
        m_dwRanking = info.m_dwRanking;
        PlayerSingleCard playerCard = new PlayerSingleCard(CoreStaticDataManager.instance.m_dicCards[info.m_dwIcon], 0, 0);
        m_dwIcon = playerCard.m_battleTexture;
        m_dwAttack = info.m_dwAttack;
        m_dwCharID = info.m_dwCharID;
        m_bAI = false;
    }

    public PVPPlayerInfo( StaticRobot info )
    {
        // The robot name is stored unlocalised, unlike SingleReinforcement, which passes it
        // through Localization.Get.
        m_szName = info.m_desRobotName;
        m_dwRanking = info.m_dwRobotIndex;        
        PlayerSingleCard playerCard1 = new PlayerSingleCard(CoreStaticDataManager.instance.m_dicCards[info.m_dwCard1ID], info.m_dwCard1Exp, info.m_dwCard1Plus);
        PlayerSingleCard playerCard2 = new PlayerSingleCard(CoreStaticDataManager.instance.m_dicCards[info.m_dwCard2ID], info.m_dwCard2Exp, info.m_dwCard2Plus);
        PlayerSingleCard playerCard3 = new PlayerSingleCard(CoreStaticDataManager.instance.m_dicCards[info.m_dwCard3ID], info.m_dwCard3Exp, info.m_dwCard3Plus);
        m_dwIcon = playerCard1.m_battleTexture;
        // Attack is the sum of the three cards' m_AllCombat values, for example 1200 + 900 + 800
        // gives 2900.
        m_dwAttack = playerCard1.m_AllCombat + playerCard2.m_AllCombat + playerCard3.m_AllCombat;
        // Robots use char ID 0, and their ranking comes from the robot index.
        m_dwCharID = 0;
        m_bAI = true;
    }
}

public class PVPRankingInfo
{
    public UInt32 m_dwCharID;
    public string m_szNickName;
    public byte m_byLevel;
    public PlayerSingleCard m_CardStream;
    public UInt32 m_dwFighting;
    public UInt16 m_wPVPRanking;
    public bool m_bAI;
    public PVPRankingInfo(sPVPRankingInfo info)
    {
        m_dwCharID = info.m_dwCharID;
        m_szNickName = info.m_szNickName;
        m_byLevel = info.m_byLevel;
        m_CardStream = new PlayerSingleCard(info.m_CardStream);
        m_dwFighting = info.m_dwFighting;
        m_wPVPRanking = info.m_wPVPRanking;
        m_bAI = false;
    }

    /// <summary>
    /// Matches the PVPPlayerInfo robot form: card 1 becomes m_CardStream, m_dwFighting sums all
    /// three cards' m_AllCombat, and m_wPVPRanking takes the robot index.
    /// </summary>
    public PVPRankingInfo( StaticRobot info )
    {
        m_dwCharID = 0;
        m_szNickName = info.m_desRobotName;
        m_byLevel = info.m_byRobotLevel;
        m_CardStream = new PlayerSingleCard(CoreStaticDataManager.instance.m_dicCards[info.m_dwCard1ID], info.m_dwCard1Exp, info.m_dwCard1Plus);
        PlayerSingleCard playerCard2 = new PlayerSingleCard(CoreStaticDataManager.instance.m_dicCards[info.m_dwCard2ID], info.m_dwCard2Exp, info.m_dwCard2Plus);
        PlayerSingleCard playerCard3 = new PlayerSingleCard(CoreStaticDataManager.instance.m_dicCards[info.m_dwCard3ID], info.m_dwCard3Exp, info.m_dwCard3Plus);
        m_dwFighting = m_CardStream.m_AllCombat + playerCard2.m_AllCombat + playerCard3.m_AllCombat;
        m_wPVPRanking = info.m_dwRobotIndex;
        m_bAI = true;
    }
}

public class PVPManager
{
    public PVPManager() { }
    static PVPManager m_instance = null;
    /// <summary>
    /// Created on first access and reused afterwards; the public constructor still permits other
    /// instances.
    /// </summary>
    public static PVPManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new PVPManager();
            }
            return m_instance;
        }
    }

    public bool GetPVPQueryList()
    {
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_PVP_QUERYLIST_SYN(), (byte)eMsgType.MSG_CATEGORY_PVP, (byte)ePVPMsgType.MSG_CG_PVP_QUERYLIST_SYN);
        if (bSendSuccess)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }

    public bool GetPVPOnePlayer(UInt16 index)
    {
        // index goes into the choose-enemy request unchanged.
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_PVP_CHOOSEENEMY_SYN(index), (byte)eMsgType.MSG_CATEGORY_PVP, (byte)ePVPMsgType.MSG_CG_PVP_CHOOSEENEMY_SYN);
        if (bSendSuccess)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }

    /// <summary>
    /// 保存玩家的battle阵容
    /// </summary>
    /// <param name="bArrayIndex">battle阵容序号从0开始</param>
    public bool SavePlayerPVPBattleArray(Byte bArrayIndex,bool bWin)
    {
        // bArrayIndex and bWin go into the request unchanged; no range check is made locally.
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_SYN(bArrayIndex,bWin), (byte)eMsgType.MSG_CATEGORY_PVP, (byte)ePVPMsgType.MSG_CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_SYN);
        if (bSendSuccess)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }

    public bool SendPVPOverBattle( bool bWin )
    {
        // bWin is passed unchanged; the same flag also goes into the request that
        // SavePlayerPVPBattleArray sends.
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_PVP_OVERBATTLE_SYN(bWin), (byte)eMsgType.MSG_CATEGORY_PVP, (byte)ePVPMsgType.MSG_CG_PVP_OVERBATTLE_SYN);
        if (bSendSuccess)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }

    public bool GetPVPRankInfo()
    {
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_PVP_PVP_RANKING_SYN(), (byte)eMsgType.MSG_CATEGORY_PVP, (byte)ePVPMsgType.MSG_CG_PVP_PVP_RANKING_SYN);
        if (bSendSuccess)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }

    /// <summary>
    /// 购买PVP次数
    /// </summary>
    public bool BuyPVPTimes()
    {
        // The request carries no arguments, so neither the amount bought nor its cost is chosen
        // here.
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_PVP_BUYCOUNT_SYN(), (byte)eMsgType.MSG_CATEGORY_PVP, (byte)ePVPMsgType.MSG_CG_PVP_BUYCOUNT_SYN);
        if (bSendSuccess)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }
}
