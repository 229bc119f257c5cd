/// <summary>
/// Sends battle requests to the server through MessageManager. Each method builds one battle-type
/// message with its own subtype and starts MessageManager's timer only when SendMessage reports
/// success. Every method except ReinforcementsList returns true whether or not the send worked, so
/// the return value says nothing about delivery.
/// </summary>
public class BattleManager
{
    private static BattleManager m_instance = null;

    public static BattleManager inatance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new BattleManager();
            }
            return m_instance;
        }
    }

    public BattleManager()
    {

    }

    /// <summary>
    /// Returns false without sending while MessageManager is waiting on an earlier reply. If more
    /// than five reinforcements are already held, no request is sent: with 6 cached it returns true
    /// at once, with 5 it asks the server.
    /// </summary>
    public bool ReinforcementsList()
    {
        if ( MessageManager.s_instance.m_bWaiting )
            return false;

        if (CoreDataManager.instance.reinforcementList.Count > 5)
        {
            return true;
        }
        bool flag = MessageManager.s_instance.SendMessage(new MSG_CG_BATTLE_REINFORCEMENTSLIST_SYN(), MSG_TYPE.MSG_TYPE_BATTLE, (byte)OperType.SUBTYPE_BATTLE_REINFORCEMENTSLIST);
        if (flag)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }

    //进入战斗
    public bool EnterBattle(byte reinforcementIndex, byte formationId, ushort battleSceneID, ushort m_wBiographyCardPos)
    {
        // Reinforcement index, formation, scene ID and card position go into the message
        // unchanged, in that order.
        bool flag = MessageManager.s_instance.SendMessage(new MSG_CG_BATTLE_ENTERBATTLE_SYN(reinforcementIndex, formationId, battleSceneID, m_wBiographyCardPos), MSG_TYPE.MSG_TYPE_BATTLE, (byte)OperType.SUBTYPE_BATTLE_ENTERBATTLE);

        if (flag)
        {
            MessageManager.s_instance.StartTimer();
        }

        return true;
    }

    //正常检测战斗结束协议
    public bool OverBattle(ushort battleSceneID, OverBattleType _state)
    {
        // Sends the scene ID together with the OverBattleType value passed in.
        bool flag = MessageManager.s_instance.SendMessage(new MSG_CG_BATTLE_OVERBATTLE_SYN(battleSceneID, _state), MSG_TYPE.MSG_TYPE_BATTLE, (byte)OperType.SUBTYPE_BATTLE_OVERBATTLE);

        if (flag)
        {
            MessageManager.s_instance.StartTimer();
        }

        return true;
    }

    //发送复活协议
    public bool GameRevive()
    {
        bool flag = MessageManager.s_instance.SendMessage(new MSG_CG_BATTLE_GAMEREVIVE_SYN(), MSG_TYPE.MSG_TYPE_BATTLE, (byte)OperType.SUBTYPE_BATTLE_GAMEREVIVE);

        if (flag)
        {
            MessageManager.s_instance.StartTimer();
        }

        return true;
    }

    //发送复活丹道具
    public bool UseKit(ushort tipPos)
    {
        bool flag = MessageManager.s_instance.SendMessage(new MSG_CG_BATTLE_GAMEUSEKITS_SYN(tipPos), MSG_TYPE.MSG_TYPE_BATTLE, (byte)OperType.SUBTYPE_BATTLE_GAMEUSEKITS);
        if (flag)
        {
            MessageManager.s_instance.StartTimer();
        }

        return true;
    }

    //进入国关战场战斗;
    public bool GuoGuanZhanJiangEnter(byte lineUp, byte byReinforcements1, byte byReinforcements2, byte byReinforcements3)
    {
        // The scene ID is not a parameter; it is read from static data, so this always enters
        // whichever scene GetGuoGuanZhanJiangID returns.
        ushort sceneId = CoreStaticDataManager.instance.GetGuoGuanZhanJiangID();
        bool flag = MessageManager.s_instance.SendMessage( 
            new MSG_CG_BATTLE_ENTERGUOGUANZHANJIANGBATTLE_SYN(lineUp, sceneId, byReinforcements1, byReinforcements2, byReinforcements3), 
            MSG_TYPE.MSG_TYPE_BATTLE, (byte)OperType.SUBTYPE_BATTLE_ENTERGUOGUANZHANJIANGBATTLE);

        if ( flag )
        {
            MessageManager.s_instance.StartTimer();
        }

        return true;
    }

    //国关战场正常检测战斗结束协议
    public bool GuoGuanZhanJiangOverBattle(ushort battleSceneID, byte _byLayer, ushort round)
    {
        bool flag = MessageManager.s_instance.SendMessage(new MSG_CG_BATTLE_OVERGUOGUANZHANJIANGBATTLE_SYN(battleSceneID, _byLayer, round), MSG_TYPE.MSG_TYPE_BATTLE, (byte)OperType.SUBTYPE_BATTLE_OVERGUOGUANZHANJIANGBATTLE);

        if ( flag )
        {
            MessageManager.s_instance.StartTimer();
        }

        return true;
    }

    //设置下一关ID;
    public  bool GuoGuanZhanJiangStep(ushort battleSceneID, byte _byLayer, ushort round)
    {
        // Carries the same scene, layer and round fields as GuoGuanZhanJiangOverBattle and differs
        // only in message type and subtype.
        bool flag = MessageManager.s_instance.SendMessage(new MSG_CG_BATTLE_GUOGUANZHANJIANGBATTLESTEP_SYN(battleSceneID, _byLayer, round), MSG_TYPE.MSG_TYPE_BATTLE, (byte)OperType.SUBTYPE_BATTLE_GUOGUANZHANJIANGBATTLESTEP);

        if ( flag )
        {
            MessageManager.s_instance.StartTimer();
        }

        return true;
    }

    //战斗扫荡
    public  bool BattleSweep( ushort wBattleSceneID )
    {
        // ChapterBattleSweepManager checks energy, card space and sweep count before calling this;
        // its handler for the BATTLESWEEP_A subtype receives the result.
        bool flag = MessageManager.s_instance.SendMessage( new MSG_CG_BATTLE_BATTLESWEEP_SYN( wBattleSceneID ), MSG_TYPE.MSG_TYPE_BATTLE, (byte)OperType.SUBTYPE_BATTLE_BATTLESWEEP );

        if ( flag )
        {
            MessageManager.s_instance.StartTimer();
        }

        return true;
    }

}
