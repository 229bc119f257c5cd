/*
 * Holds data for the GuoGuanZhanJiang mode and sends its requests. GuoGuanZhanJiangDrop carries
 * level-up, experience and money results as event arguments, SingleReinforcement turns three
 * sources of reinforcement into one shape, and GuoGuanZhanJiangManager sends the list, enter,
 * step, over and ranking requests through MessageManager, starting its timer only on a successful
 * send.
 */
using System;
using UnityEngine;

public class GuoGuanZhanJiangDrop : EventArgs
{
    public byte m_byLevelUp;
    public UInt32 m_dwExp;
    public UInt32 m_dwMoney;

    public GuoGuanZhanJiangDrop( byte _lv, UInt32 _exp, UInt32 _money )
    {
        m_byLevelUp = _lv;
        m_dwExp = _exp;
        m_dwMoney = _money;
    }
}

/// <summary>
/// m_bISAI tells robot entries from player ones; fields a constructor does not set stay at zero or
/// null.
/// </summary>
public class SingleReinforcement
{
    public UInt32 m_dwCharID;          // 玩家ID
    public string m_szNickName;        //玩家昵称
    public PlayerSingleCard m_Card;    //卡牌
    public byte m_byVIP;               //VIP等级
    public UInt32 m_dwNumber;          //该卡牌对于好友来说，是好友的第几张卡牌.（有能出现重复id的卡牌）
    public UInt32 m_dwFriendPoint;     //友情点
    public bool m_bISAI;               //是否AI

    /// <summary>
    /// This source carries no reinforcement number or friend point, so m_dwNumber and
    /// m_dwFriendPoint stay 0.
    /// </summary>
    public SingleReinforcement( WeiWangReinforcement _rein )
    {
        m_dwCharID = _rein.m_dwWeiWangReinforcementCharID;
        m_szNickName = _rein.m_szNickName;
        m_Card = new PlayerSingleCard(_rein.m_CardStream);
        m_byVIP = _rein.m_byVIP;
        m_bISAI = false;
    }

    public SingleReinforcement( Reinforcement _rein )
    {
        m_dwCharID = _rein.m_dwCharID;
        m_szNickName = _rein.m_szNickName;
        m_Card = new PlayerSingleCard(_rein.m_CardStream);
        m_dwNumber = _rein.m_dwReinforcementNumber;
        m_dwFriendPoint = _rein.m_dwFriendPoint;
        m_byVIP = _rein.m_byVIP;
        m_bISAI = false;
    }

    /// <summary>
    /// Robot entries get a localised name and leave m_dwCharID and m_byVIP at 0; the robot's first
    /// card ID must be a key of m_dicCards, and the card is built with its stored exp and plus
    /// values.
    /// </summary>
    public SingleReinforcement( StaticRobot _robot )
    {
        m_szNickName = Localization.Get( _robot.m_desRobotName );
        m_Card = new PlayerSingleCard(CoreStaticDataManager.instance.m_dicCards[_robot.m_dwCard1ID], _robot.m_dwCard1Exp, _robot.m_dwCard1Plus);
        m_bISAI = true;
    }
}

public class GuoGuanZhanJiangManager
{
    public GuoGuanZhanJiangManager() { }
    static GuoGuanZhanJiangManager m_instance = null;
    public static GuoGuanZhanJiangManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GuoGuanZhanJiangManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// 请求所需要显示的援军列表
    /// </summary>
    public bool WeiWangReinforcementsList()
    {
        // Every request method here returns true even when SendMessage fails.
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_BATTLE_WEIWANGREINFORCEMENTS_SYN(), (byte)eMsgType.MSG_CATEGORY_BATTLE, (byte)eBattleMsgType.MSG_CG_BATTLE_WEIWANGREINFORCEMENTS_SYN);
        if (bSendSuccess)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }

    /// <summary>
    /// 进入关卡
    /// </summary>
    public bool GuoGuanZhanJiangEnter(byte lineUp, byte byReinforcements1, byte byReinforcements2, byte byReinforcements3)
    {
        // The stage ID is read from static data at call time, not passed in by the caller.
        ushort _id = CoreStaticDataManager.instance.GetGuoGuanZhanJiangID();
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_BATTLE_ENTERGUOGUANZHANJIANGBATTLE_SYN(lineUp, _id, byReinforcements1, byReinforcements2, byReinforcements3), (byte)eMsgType.MSG_CATEGORY_BATTLE, (byte)eBattleMsgType.MSG_CG_BATTLE_ENTERGUOGUANZHANJIANGBATTLE_SYN);
        if (bSendSuccess)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }

    /// <summary>
    /// 结束关卡
    /// </summary>
    public bool GuoGuanZhanJiangOverBattle( ushort battleSceneID, byte _byLayer, ushort round )
    {
        // Sends the same scene, layer and round values as GuoGuanZhanJiangStep but under the
        // over-battle subtype.
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_BATTLE_OVERGUOGUANZHANJIANGBATTLE_SYN(battleSceneID, _byLayer, round), (byte)eMsgType.MSG_CATEGORY_BATTLE, (byte)eBattleMsgType.MSG_CG_BATTLE_OVERGUOGUANZHANJIANGBATTLE_SYN);
        if (bSendSuccess)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }

    /// <summary>
    /// 请求排名列表
    /// </summary>
    public bool RankingList()
    {
        // Unlike the other requests here, the ranking request uses the other-message category and
        // its subtype enum.
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_OTHER_RANKINGLIST_SYN(), (byte)eMsgType.MSG_CATEGORY_OTHER, (byte)eOtherMsgType.MSG_CG_OTHER_RANKINGLIST_SYN);
        if (bSendSuccess)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }

    /// <summary>
    /// 闯关帖子
    /// </summary>
    public bool GuoGuanZhanJiangStep( ushort battleSceneID, byte _byLayer, ushort round )
    {
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_BATTLE_GUOGUANZHANJIANGBATTLESTEP_SYN(battleSceneID, _byLayer, round), (byte)eMsgType.MSG_CATEGORY_BATTLE, (byte)eBattleMsgType.MSG_CG_BATTLE_GUOGUANZHANJIANGBATTLESTEP_SYN);
        if (bSendSuccess)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }
}
