/*
 * Handles the achievement and activity messages sent by the server and keeps the player data in
 * this partial class up to date. Each On_MSG handler wraps the CacheMessage buffer in a typed
 * message and updates the cached state. Reply handlers call
 * MessageManager.s_instance.DisposeTimer, and most then raise the SocketMessageEvent entry for
 * their opcode when a listener is registered. Achievements are kept in a dictionary keyed by ID
 * and in a display list; Init, Update, Insert and Delete change both, then re-sort the list. Most
 * activity reward replies pass through ActivityGetReward, which stores the returned packs, credits
 * currencies, cards and items, and refreshes the main-page activity markers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ICSharpCode.SharpZipLib;

public partial class CoreDataManager
{
    private const int MAX_ACTIVITY_REWARD_GOODS_NUM = 1;
    /// <summary>
    /// Activity type codes. The numbering has gaps (3, 4 and 7 to 9 have no name here).
    /// </summary>
    public const int YUEDUQIANDAO = 0;
    public const int LINQUTILI = 1;
    public const int LEIJIDENGLU = 2;
    public const int ZHAOCAIJINBAO = 5;
    public const int QIFUJIANGHUN = 6;
    public const int LEIJICHONGZHI = 10;
    public const int XINFULIANDENG = 11;
    private const int XIANSHIDUIHUAN = 12;

    /// <summary>
    /// Keyed by achievement ID. Every achievement method below changes this dictionary and
    /// m_lstPlayerAchievements together so both hold the same IDs.
    /// </summary>
    public Dictionary<ushort, SAchievement>             m_dicAchievements;                  //服务器返回的所有成就信息
    /// <summary>
    /// Each entry pairs the server record with the static definition from CoreStaticDataManager.
    /// After every insert, update or delete the list is reordered by SortPlayerAchievement.
    /// </summary>
    public List<GameAchievementData>                    m_lstPlayerAchievements;            //这个是排序用的

    public Dictionary<ushort, sActivityNoBattle_ForClient> m_dicActivityNoBattle = new Dictionary<ushort, sActivityNoBattle_ForClient>();
    public Dictionary<ushort, sActivityBattle_ForClient> m_dicActivityBattle = new Dictionary<ushort, sActivityBattle_ForClient>();
    public Dictionary<ushort, DateTime> m_dicActivityEndTime = new Dictionary<ushort, DateTime>();

    /// <summary>
    /// Keyed by the custom ID from GetNoBattleActivityCustomID. ActivityGetReward writes the
    /// returned buy packs into the goods entries of this map by position.
    /// </summary>
    public Dictionary<int, GameNoBattleActivity>    m_dicNoBattleActivity = new Dictionary<int, GameNoBattleActivity>(); //这个是服务器返回的那堆奇怪的东西!!
    public List<SingleReinforcement> reinforcementList = new List<SingleReinforcement>();//同盟援助界面需要显示的所有援助数据，主数据 
    private List<BattleScheduleForPacket> m_arrBattleSceneList = null;            //玩家的战斗进度信息    
    public List<CARDSLOTEX> m_cardBag;
    public List<FriendInfo> friendsInfo = new List<FriendInfo>();//同盟界面中的所有成员数据;告诉你一件事，此类只包含两个成员，成员本身就是一个类
    public List<ApplyFriendInfo> appleyFriendsInfo = new List<ApplyFriendInfo>();//同盟界面中的所有 申请加入同盟的玩家的信息
    public List<SingleReinforcement> weiWangReinforcementList = new List<SingleReinforcement>();//新加入的二级数据 用于成员列表中显示
    public List<RANKINGLIST> rankingList = new List<RANKINGLIST>();//同盟拍卖点排名
    private List<ITEMSLOTEX> m_itemBag = new List<ITEMSLOTEX>();
    private List<MailTitle> m_lstMails = new List<MailTitle>();//存储了玩家的所有邮件
    private DateTime        m_tAutoRefreshBlackMarketTime;                      //黑市刷新时间
    private sGoodsBuyPack[] m_BlackMarketBuyPack;                               //黑市购物包
    public  List<SingleStoreGood> m_lstPlayerBlackMarketGoods = new List<SingleStoreGood>();

    public List<PVPPlayerInfo> m_lstPVPPlayerInfo = new List<PVPPlayerInfo>();//PVP玩家信息
    public PlayerPVPBattleArray m_sPlayerPVPBattleArray;    //玩家PVP阵型信息


    public List<PVPRankingInfo> m_lstPVPRankingInfos = new List<PVPRankingInfo>();
    public MSG_CG_PVP_QUERYLIST_ACK queryList;

    private ushort          m_wServerID;                    //服务器ID
    private uint            m_dwUserNumber;                 //玩家UserNumber
    private uint            m_dwCharID;                     //玩家CharID
    private string          m_szNickName;                   //玩家昵称
    public byte             m_byLevel;                      //玩家等级
    private uint            m_dwExp;                        //经验值
    private ushort          m_wMaxStrategy;                 //最大单体战策
    private uint            m_dwDiamond;                    //钻石
    private uint            m_dwMoney;                      //金钱
    private uint            m_dwSoulPoint;                  //魂石
    private uint            m_dwFriendPoint;                //友谊点
    private uint            m_dwPVPPoint;                   //竞技点
    private uint            m_dwWeiMingPoint;               //威名

    private byte            m_byGuoGuanZhanJiangLayer;      //当前国关斩将完成进度
    private byte            m_byAllGuoGuanZhanJiangLayer;   //过关斩将总层数
    private ushort          m_wGuoGuanZhanJiangRound;       //过关斩将副本轮数

    private ushort          m_wCurrEnergy;                  //当前精力
    private ushort          m_wMaxEnergy;                   //当前精力上限
    private DateTime        m_tEndEnergyTime;               //体力到期时间
    private DateTime        m_tExploreTime;                 //当前剩余体力重置时间
    private byte            m_byCurrExplore;                //已消耗探索次数
    private byte            m_byMaxExplore;                 //最大探索次数
    private byte            m_byVIP;                        //VIP等级
    private int             m_GuildGuid; //同盟Guid
    private ushort          m_wCardInventoryNum;                 //卡牌上限
    private ushort[,]       m_arrBattleArray;               //玩家战斗阵型
    private CARDSTREAMEX[]  m_arrPVPBattleArray;            //PVP阵型

    private byte            m_byPVPTodayLeftCount;          //今日PVP剩余次数
    private byte            m_byPVPTodayBuyCount;           //今日购买PVP次数
    private byte            m_byBattleSweepCurrentCount;    //扫荡已完成次数
    private byte            m_byBattleSweepMaxCount;        //最大扫荡次数
    private byte            m_byBlackMarketCurrentCount;    //黑市已完成次数
    private byte            m_byBlackMarketMaxCount;        //黑市已刷新次数
    private bool            m_bIsFirstRecruit;              //是否第一次招募
    private bool            m_bIsFriendPointFree;           //是否第一次免费招募友情点卡牌
    private DateTime        m_dtFriendPointFree;            //免费招募友情点卡牌冷却时间
    private bool            m_bIsDiamondFree;               //是否第一次免费招募钻石卡牌
    private DateTime        m_dtDiamondFree;                //免费招募钻石卡牌冷却时间

    private byte          m_byGuoGuanZhanJiang;           //国关斩将可挑战次数
    /// <summary>
    /// The constructor does not create this list, so it must be assigned before
    /// On_MSG_CG_ACTIVITY_GIVEPRIZE_ACK appends to it.
    /// </summary>
    public List<ushort>     m_lstGetedPrizes;               //活动领取的列表  
    private long          m_lNoviceStep;		        //玩家新手进度
    private sGoodsBuyPack[] m_GuoGuanZhanJiangBuyPack;      //过关斩将购物包
    private sGoodsBuyPack[] m_arrStoreBuyPack;              //商城购物包
    private uint            m_dwRMB;                        //充值额度
    public bool           m_bIsNewPlayer;                 //登陆获取的，显示是否为新手

    private static CoreDataManager m_instance = null;

    //提示信息
    public Dictionary<ushort, SSysNotify> m_dicNotify;

    private Dictionary<ushort, STaskInfo> m_dicTasks;
    public List<GameTaskData> m_lstPlayerTasks;

    /// <summary>
    /// Creates the notification, task and achievement collections before InitMsgReceiveFuncs runs,
    /// so the achievement handlers find them ready. The other collections come from their field
    /// initialisers.
    /// </summary>
    public CoreDataManager()
    {
        m_dicNotify = new Dictionary<ushort, SSysNotify>();
        m_dicTasks = new Dictionary<ushort, STaskInfo>();
        m_lstPlayerTasks = new List<GameTaskData>();
        m_dicAchievements = new Dictionary<ushort, SAchievement>();
        m_lstPlayerAchievements = new List<GameAchievementData>();

        InitMsgReceiveFuncs();
    }

    /// <summary>
    /// Full achievement reload. The opcode is built from the message type and command so the
    /// matching listener can be looked up. The whole state is rebuilt before listeners are told,
    /// and they receive this manager as sender and a null argument.
    /// </summary>
    private void On_MSG_CG_ACHIEVEMENT_INIT_ACK( CacheMessage _msg )
    {
        ushort usOpcode = SocketMessageConverter.MakeWord( (byte)eMSG_TYPE.MSG_TYPE_ACHIEVEMENT, (byte)eACHIEVEMENT_CMD.ACHIEVEMENT_C_INIT_ACK );

        MSG_CG_ACHIEVEMENT_INIT_ACK achievementInitAckMessage = new MSG_CG_ACHIEVEMENT_INIT_ACK( _msg.msgBuffer );

        InitAchievements( achievementInitAckMessage.m_arrAchievements );

        MessageManager.s_instance.DisposeTimer();

        // The event indexer yields null when no one is subscribed, so every invoke in this file is
        // guarded this way.
        if (SocketMessageEvent.instance[usOpcode] != null)
        {
            SocketMessageEvent.instance[usOpcode](this,null);
        }
    }

    /// <summary>
    /// Server-pushed change. Unlike the reply handlers, this one neither calls DisposeTimer nor
    /// raises an event, and neither do the insert and delete handlers below.
    /// </summary>
    private void On_MSG_CG_ACHIEVEMENT_UPDATEACHEVEMENT_STATUS_CMD( CacheMessage _msg )
    {
        MSG_CG_ACHIEVEMENT_UPDATEACHEVEMENT_STATUS_CMD achievementUpdateAchievementStatusMessage = new MSG_CG_ACHIEVEMENT_UPDATEACHEVEMENT_STATUS_CMD( _msg.msgBuffer );

        UpdateAchievement( achievementUpdateAchievementStatusMessage.m_sAchievement );
    }

    private void On_MSG_CG_ACHIEVEMENT_INSERTACHEVEMENT_CMD( CacheMessage _msg )
    {
        MSG_CG_ACHIEVEMENT_INSERTACHEVEMENT_CMD achievementInsertMessage = new MSG_CG_ACHIEVEMENT_INSERTACHEVEMENT_CMD( _msg.msgBuffer );

        InsertAchievement( achievementInsertMessage.m_wAchievementID );
    }

    private void On_MSG_CG_ACHIEVEMENT_DELETEACHEVEMENT_CMD( CacheMessage _msg )
    {
        MSG_CG_ACHIEVEMENT_DELETEACHEVEMENT_CMD achievementDeleteMessage = new MSG_CG_ACHIEVEMENT_DELETEACHEVEMENT_CMD( _msg.msgBuffer );

        DeleteAchievement( achievementDeleteMessage.m_wAchievementID );
    }

    /// <summary>
    /// Applies an achievement prize. Each currency goes through its PlayerGet method, and the
    /// returned values, not the raw packet fields, go into the response and the analytics check.
    /// </summary>
    private void On_MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_ACK( CacheMessage _msg )
    {
        MessageManager.s_instance.DisposeTimer();

        var opcode = SocketMessageConverter.MakeWord( (byte)eMSG_TYPE.MSG_TYPE_ACHIEVEMENT, (byte)eACHIEVEMENT_CMD.ACHIEVEMENT_C_GIVEACHIEVEMENTPRIZE_ACK );

        MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_ACK msg = new MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_ACK( _msg.msgBuffer );

        uint diamond = PlayerGetDiamond( msg.m_sGiveItemPacket_Achievement.m_dwDiamond );
        uint money = PlayerGetMoney( msg.m_sGiveItemPacket_Achievement.m_dwMoney );
        uint soulPoint = PlayerGetSoulPoint( msg.m_sGiveItemPacket_Achievement.m_dwSoulPoint );
        uint PVPPoint = PlayerGetPVPPoint( msg.m_sGiveItemPacket_Achievement.m_dwPVPPoint );
        uint friendPoint = PlayerGetFriendPoint( msg.m_sGiveItemPacket_Achievement.m_dwFriendPoint );

        // Only a positive diamond amount is reported to TDGAVirtualCurrency.OnReward, under the
        // tag "Achievement".
        if( diamond > 0 )
        {
            TDGAVirtualCurrency.OnReward( diamond , "Achievement" );
        }

        // Cards are handed to PlayerGetCards only when the packet's card count is above zero. The
        // card array is still passed to the response either way.
        if( msg.m_sGiveItemPacket_Achievement.m_byCardCount > 0 )
        {
            PlayerGetCards( msg.m_sGiveItemPacket_Achievement.m_arrCards );
        }

        int[] arrItemid;
        if( msg.m_sGiveItemPacket_Achievement.m_byItemCount > 0 )
        {
            arrItemid = PlayerGetItem( msg.m_sGiveItemPacket_Achievement.m_arrItems );
        }
        else
        {
            // With no items the response still receives a non-null item-ID array. For example, a
            // prize of only money gives arrItemid a length of 0.
            arrItemid = new int[ 0 ];
        }

        AchievementGetPriceResponse achievementGetPriceResponse = new AchievementGetPriceResponse( money , diamond , PVPPoint , soulPoint , friendPoint , msg.m_sGiveItemPacket_Achievement.m_arrCards , msg.m_sGiveItemPacket_Achievement.m_arrItems , arrItemid );

        if( SocketMessageEvent.instance[opcode] != null )
        {
            SocketMessageEvent.instance[opcode]( this , achievementGetPriceResponse );
        }
    }

    /// <summary>
    /// Ends the wait on a failed prize request. The result code is read, but no event is raised and
    /// no warning is shown.
    /// </summary>
    private void On_MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_NAK( CacheMessage _msg )
    {
        MessageManager.s_instance.DisposeTimer();

        MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_NAK msg = new MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_NAK( _msg.msgBuffer );

        int result = msg.m_iResultCode;
    }

    /// <summary>
    /// Replaces all achievement state. Dictionary.Add throws ArgumentException if the server array
    /// repeats an ID, so the IDs must be unique. Each entry's static definition is fetched by ID.
    /// The menu's achievement flag is then set from whether any entry is Complete.
    /// </summary>
    private void InitAchievements( SAchievement[] _achievements )
    {
        m_dicAchievements.Clear();
        m_lstPlayerAchievements.Clear();

        for( int i = 0 ; i < _achievements.Length ; i++ )
        {
            m_dicAchievements.Add( _achievements[ i ].m_wAchievementID , _achievements[ i ] );
            m_lstPlayerAchievements.Add( new GameAchievementData( _achievements[ i ] , CoreStaticDataManager.instance.GetAchievementInfoByID( _achievements[ i ].m_wAchievementID ) ) );
        }

        SortPlayerAchievement();
        MenuSceneButtomUIViewManager.instance.SetAchActive( GetCompleteAchievement() );
    }

    /// <summary>
    /// Scans the display list and returns true on the first Complete entry. It returns false when
    /// no entry is Complete, including when the list is empty.
    /// </summary>
    public bool GetCompleteAchievement()
    {
        for( int i = 0 ; i < m_lstPlayerAchievements.Count ; i++ )
        {
            if( m_lstPlayerAchievements[ i ].m_eStatus == eAchievementStatus.eAchievementStatus_Complete )
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Applies a status or progress change to an existing achievement. The assert expects the ID to
    /// be present already; the dictionary indexer on the next line would add it anyway.
    /// </summary>
    private void UpdateAchievement( SAchievement _achievement )
    {
        UnityAssert.Assert( m_dicAchievements.ContainsKey( _achievement.m_wAchievementID ) , string.Format( "反正现在内存里面没有这个成就 id : {0}，怎么更新" , _achievement.m_wAchievementID ) );

        m_dicAchievements[ _achievement.m_wAchievementID ] = _achievement;

        // Only the first list entry with this ID is changed, and it is mutated in place, so its
        // static definition is kept. A change of status can move the entry, hence the re-sort.
        for( int i = 0 ; i < m_lstPlayerAchievements.Count ; i++ )
        {
            if( m_lstPlayerAchievements[ i ].m_wID == _achievement.m_wAchievementID )
            {
                m_lstPlayerAchievements[ i ].m_dwProgressVal = _achievement.m_byAchievementProgressVal;
                m_lstPlayerAchievements[ i ].m_eStatus = _achievement.m_byAchievementStatus;

                break;
            }
        }

        SortPlayerAchievement();
        MenuSceneButtomUIViewManager.instance.SetAchActive( GetCompleteAchievement() );
    }

    /// <summary>
    /// Adds an achievement known only by its ID. The assert expects it to be new, and
    /// Dictionary.Add throws on a duplicate, so the list gets no second entry for the same ID.
    /// </summary>
    private void InsertAchievement( ushort _id )
    {
        UnityAssert.Assert( !m_dicAchievements.ContainsKey( _id ) , string.Format( "内存里面有这个成就 id : {0}，怎么插入" , _id ) );

        // The new record is built from the ID alone. Progress and status come from the
        // SAchievement constructor.
        SAchievement achievement = new SAchievement( _id );
        m_dicAchievements.Add( _id , achievement );
        m_lstPlayerAchievements.Add( new GameAchievementData( achievement , CoreStaticDataManager.instance.GetAchievementInfoByID( _id ) ) );

        SortPlayerAchievement();
        MenuSceneButtomUIViewManager.instance.SetAchActive( GetCompleteAchievement() );
    }

    /// <summary>
    /// Removes an achievement from both structures. Dictionary.Remove does nothing for an absent
    /// ID, and only the first list entry with the ID is removed.
    /// </summary>
    private void DeleteAchievement( ushort _id )
    {
        UnityAssert.Assert( m_dicAchievements.ContainsKey( _id ) , string.Format( "反正现在内存里面没有这个成就 id : {0}，怎么删除" , _id ) );

        m_dicAchievements.Remove( _id );
        for( int i = 0 ; i < m_lstPlayerAchievements.Count ; i++ )
        {
            if( m_lstPlayerAchievements[ i ].m_wID == _id )
            {
                m_lstPlayerAchievements.RemoveAt( i );
                break;
            }
        }

        SortPlayerAchievement();
    }

    /// <summary>
    /// Orders the display list by status: Complete first, then Progress, then Gainprize. For
    /// example, Gainprize 1, Progress 2 and Complete 7 sort as 7, 2, 1.
    /// </summary>
    private void SortPlayerAchievement()
    {
        m_lstPlayerAchievements.Sort(
            ( GameAchievementData x , GameAchievementData y ) =>
            {
                if( x.m_eStatus == eAchievementStatus.eAchievementStatus_Complete )
                {
                    if( y.m_eStatus == eAchievementStatus.eAchievementStatus_Progress || y.m_eStatus == eAchievementStatus.eAchievementStatus_Gainprize )
                    {
                        return -1;
                    }
                }
                else if( x.m_eStatus == eAchievementStatus.eAchievementStatus_Gainprize )
                {
                    if( y.m_eStatus == eAchievementStatus.eAchievementStatus_Progress || y.m_eStatus == eAchievementStatus.eAchievementStatus_Complete )
                    {
                        return 1;
                    }
                }
                else if( x.m_eStatus == eAchievementStatus.eAchievementStatus_Progress )
                {
                    if( y.m_eStatus == eAchievementStatus.eAchievementStatus_Gainprize )
                    {
                        return -1;
                    }
                    else if( y.m_eStatus == eAchievementStatus.eAchievementStatus_Complete )
                    {
                        return 1;
                    }
                }

                // Reached when both statuses are equal or either is outside the three handled
                // ones. Entries then sort by ascending ID, so two Progress entries with IDs 12 and
                // 5 sort as 5, 12.
                return x.m_wID.CompareTo( y.m_wID );
            }
        );
    }

    /// <summary>
    /// Records a claimed activity prize pack. The ID is added before CheckNormalActivity runs so
    /// the normal-activity marker is computed with this claim included.
    /// </summary>
    private void On_MSG_CG_ACTIVITY_GIVEPRIZE_ACK( CacheMessage _msg )
    {
        ushort wOpcode = SocketMessageConverter.MakeWord( (byte)eMSG_TYPE.MSG_TYPE_ACTIVITY , (byte)eACTIVITY_CMD.ACTIVITY_C_GIVEPRIZE_ACK );

        MessageManager.s_instance.DisposeTimer();

        MSG_CG_ACTIVITY_GIVEPRIZE_ACK msg = new MSG_CG_ACTIVITY_GIVEPRIZE_ACK( _msg.msgBuffer );

        m_lstGetedPrizes.Add( msg.m_PrizePackID );

        MainPageUIViewManager.instance.SetNormalActivityPoint( CheckNormalActivity() );

        if( SocketMessageEvent.instance[wOpcode] != null )
        {
            SocketMessageEvent.instance[wOpcode]( this , null );
        }
    }

    /// <summary>
    /// Shows a warning chosen by result code. RC_GAME_GAIN_PRIZE_EXIST has its own text, and the
    /// seven listed failure codes share another. Any other code shows nothing, though the timer is
    /// still disposed.
    /// </summary>
    private void On_MSG_CG_ACTIVITY_GIVEPRIZE_NAK( CacheMessage _msg )
    {
        MessageManager.s_instance.DisposeTimer();

        MSG_CG_ACTIVITY_GIVEPRIZE_NAK msg = new MSG_CG_ACTIVITY_GIVEPRIZE_NAK( _msg.msgBuffer );

        switch( (eGAME_GAIN_PRIZE_RESULTCODE)msg.m_iResultCode )
        {
            case eGAME_GAIN_PRIZE_RESULTCODE.RC_GAME_GAIN_PRIZE_EXIST:
                WarnManager.instance.ShowUp( Localization.Get( "116119" ) , Localization.Get( "btn_ok" ) , null );
                break;
            case eGAME_GAIN_PRIZE_RESULTCODE.RC_GAME_GAIN_PRIZE_FAILED:
            case eGAME_GAIN_PRIZE_RESULTCODE.RC_GAME_GAIN_PRIZE_TIMEOUT:
            case eGAME_GAIN_PRIZE_RESULTCODE.RC_GAME_GAIN_PRIZE_EARLY:
            case eGAME_GAIN_PRIZE_RESULTCODE.RC_GAME_GAIN_PRIZE_CHECK_FAILED:
            case eGAME_GAIN_PRIZE_RESULTCODE.RC_GAME_GAIN_PRIZE_VIP_UNABLE:
            case eGAME_GAIN_PRIZE_RESULTCODE.RC_GAME_GAIN_PRIZE_VIP_EARLY:
            case eGAME_GAIN_PRIZE_RESULTCODE.RC_GAME_GAIN_PRIZE_VIP_TIMEOUT:
                WarnManager.instance.ShowUp( Localization.Get( "116118" ) , Localization.Get( "btn_ok" ) , null );
                break;
        }
    }

    /// <summary>
    /// Sign-in reply. The response built by ActivityGetReward is passed as the event argument.
    /// </summary>
    private void On_MSG_CG_ACTIVITY_PLAYERSIGNIN_ACK( CacheMessage _msg )
    {
        MessageManager.s_instance.DisposeTimer();

        ushort wOpcode = SocketMessageConverter.MakeWord( (byte)eMSG_TYPE.MSG_TYPE_ACTIVITY , (byte)eACTIVITY_CMD.ACTIVITY_C_PLAYERSIGNIN_ACK );

        MSG_CG_ACTIVITY_PLAYERSIGNIN_ACK msgInfo = new MSG_CG_ACTIVITY_PLAYERSIGNIN_ACK( _msg.msgBuffer );

        if( SocketMessageEvent.instance[wOpcode] != null )
        {
            SocketMessageEvent.instance[wOpcode]( this , ActivityGetReward( msgInfo ) );
        }
    }

    /// <summary>
    /// Shared reward path for activity replies. The m_dicActivityNoBattle indexer throws
    /// KeyNotFoundException if the activity ID was never initialised. The returned packs replace
    /// that activity's reward array, and the activity's static type picks which no-battle goods
    /// entry to refresh.
    /// </summary>
    private ActivityGetPriceResponse ActivityGetReward( MSG_CG_ACTIVITY_ACK_BASE info )
    {
        m_dicActivityNoBattle[ info.m_wActivityID ].m_arrActivityRewards = info.m_arrPacks;

        GameActivity gameActivity = CoreStaticDataManager.instance.GetActivityByID( info.m_wActivityID );
        int nGoodsId = GetNoBattleActivityCustomID( gameActivity.m_byType );
        // A result of -1 means the activity type has no goods entry, so only the currency, card
        // and item rewards apply.
        if( nGoodsId != -1 )
        {
            // The loop runs over the goods array, so m_arrPacks must be at least as long. For
            // example, 3 goods entries read packs 0, 1 and 2.
            for( int i = 0 ; i < m_dicNoBattleActivity[ nGoodsId ].m_arrGoodInfos.Length ; ++i )
            {
                m_dicNoBattleActivity[ nGoodsId ].m_arrGoodInfos[ i ].m_BuyPack = info.m_arrPacks[ i ];
            }
        }

        uint diamond = PlayerGetDiamond( info.m_giveItemPacket.m_dwDiamond );
        uint money = PlayerGetMoney( info.m_giveItemPacket.m_dwMoney );
        uint friendPoint = PlayerGetFriendPoint( info.m_giveItemPacket.m_dwFriendPoint );
        uint soulPoint = PlayerGetSoulPoint( info.m_giveItemPacket.m_dwSoulPoint );
        uint PVPPoint = PlayerGetPVPPoint( info.m_giveItemPacket.m_dwPVPPoint );

        // Same analytics rule as achievement prizes, but with the tag "Activity".
        if( diamond > 0 )
        {
            TDGAVirtualCurrency.OnReward( diamond , "Activity" );
        }

        if( info.m_giveItemPacket.m_byCardCount > 0 )
        {
            PlayerGetCards( info.m_giveItemPacket.m_arrCards );
        }

        int[] arrItemid;
        if( info.m_giveItemPacket.m_byItemCount > 0 )
        {
            arrItemid = PlayerGetItem( info.m_giveItemPacket.m_arrItems );
        }
        else
        {
            arrItemid = new int[ 0 ];
        }

        // Both main-page markers are recomputed because claiming can change the normal and timed
        // activities.
        MainPageUIViewManager.instance.SetNormalActivityPoint( CheckNormalActivity() );
        MainPageUIViewManager.instance.SetTimeActivityPoint(CheckTimeActivity());

        return new ActivityGetPriceResponse( money , diamond , PVPPoint , soulPoint , friendPoint , info.m_giveItemPacket.m_arrCards , info.m_giveItemPacket.m_arrItems , arrItemid );
    }

    /// <summary>
    /// The reply body is not parsed. The listener is notified before DisposeTimer is called.
    /// </summary>
    private void On_MSG_CG_ACTIVITY_LINQUTILI_ACK( CacheMessage _msg )
    {
        ushort wOpcode = SocketMessageConverter.MakeWord( (byte)eMSG_TYPE.MSG_TYPE_ACTIVITY , (byte)eACTIVITY_CMD.ACTIVITY_C_LINQUTILI_ACK );

        if( SocketMessageEvent.instance[wOpcode] != null )
        {
            SocketMessageEvent.instance[wOpcode]( this , null );
        }

        MessageManager.s_instance.DisposeTimer();
    }

    /// <summary>
    /// Like the sign-in reply, the reward response is built while raising the event. Here
    /// DisposeTimer comes last.
    /// </summary>
    private void On_MSG_CG_ACTIVITY_ZHAOCAIJINGBAO_ACK( CacheMessage _msg )
    {
        ushort wOpcode = SocketMessageConverter.MakeWord( (byte)eMSG_TYPE.MSG_TYPE_ACTIVITY , (byte)eACTIVITY_CMD.ACTIVITY_C_ZHAOCAIJINGBAO_ACK );

        MSG_CG_ACTIVITY_ZHAOCAIJINGBAO_ACK msgInfo = new MSG_CG_ACTIVITY_ZHAOCAIJINGBAO_ACK( _msg.msgBuffer );
        if( SocketMessageEvent.instance[wOpcode] != null )
        {
            SocketMessageEvent.instance[wOpcode]( this , ActivityGetReward( msgInfo ) );
        }

        MessageManager.s_instance.DisposeTimer();
    }

    private void On_MSG_CG_ACTIVITY_QIFUJIANGHUN_ACK( CacheMessage _msg )
    {
        ushort wOpcode = SocketMessageConverter.MakeWord( (byte)eMSG_TYPE.MSG_TYPE_ACTIVITY , (byte)eACTIVITY_CMD.ACTIVITY_C_QIFUJIANGHUN_ACK );

        MSG_CG_ACTIVITY_QIFUJIANGHUN_ACK msgInfo = new MSG_CG_ACTIVITY_QIFUJIANGHUN_ACK( _msg.msgBuffer );
        if( SocketMessageEvent.instance[wOpcode] != null )
        {
            SocketMessageEvent.instance[wOpcode]( this , ActivityGetReward( msgInfo ) );
        }

        MessageManager.s_instance.DisposeTimer();
    }

    /// <summary>
    /// Calls ActivityGetReward unconditionally before notifying listeners. Listeners get null
    /// instead of the reward response, and the next handler works the same way.
    /// </summary>
    private void On_MSG_CG_ACTIVITY_JITIANFANLI_ACK( CacheMessage _msg )
    {
        ushort wOpcode = SocketMessageConverter.MakeWord( (byte)eMSG_TYPE.MSG_TYPE_ACTIVITY , (byte)eACTIVITY_CMD.ACTIVITY_C_JITIANFANLI_ACK );

        MSG_CG_ACTIVITY_JITIANFANLI_ACK msgInfo = new MSG_CG_ACTIVITY_JITIANFANLI_ACK( _msg.msgBuffer );
        ActivityGetReward( msgInfo );

        if( SocketMessageEvent.instance[wOpcode] != null )
        {
            SocketMessageEvent.instance[wOpcode]( this , null );
        }

        MessageManager.s_instance.DisposeTimer();
    }

    private void On_MSG_CG_ACTIVITY_CHONGJIYOULI_ACK( CacheMessage _msg )
    {
        ushort wOpcode = SocketMessageConverter.MakeWord( (byte)eMSG_TYPE.MSG_TYPE_ACTIVITY , (byte)eACTIVITY_CMD.ACTIVITY_C_CHONGJIYOULI_ACK );

        MSG_CG_ACTIVITY_CHONGJIYOULI_ACK msgInfo = new MSG_CG_ACTIVITY_CHONGJIYOULI_ACK( _msg.msgBuffer );
        ActivityGetReward( msgInfo );

        if( SocketMessageEvent.instance[wOpcode] != null )
        {
            SocketMessageEvent.instance[wOpcode]( this , null );
        }

        MessageManager.s_instance.DisposeTimer();
    }

    /// <summary>
    /// This and the next three handlers share one pattern: the reward response is the event
    /// argument, and DisposeTimer is called afterwards.
    /// </summary>
    private void On_MSG_CG_ACTIVITY_LIANDENGSONGLI_ACK( CacheMessage _msg )
    {
        ushort wOpcode = SocketMessageConverter.MakeWord( (byte)eMSG_TYPE.MSG_TYPE_ACTIVITY , (byte)eACTIVITY_CMD.ACTIVITY_C_LIANDENGSONGLI_ACK );

        MSG_CG_ACTIVITY_LIANDENGSONGLI_ACK msgInfo = new MSG_CG_ACTIVITY_LIANDENGSONGLI_ACK( _msg.msgBuffer );
        if( SocketMessageEvent.instance[wOpcode] != null )
        {
            SocketMessageEvent.instance[wOpcode]( this , ActivityGetReward( msgInfo ) );
        }

        MessageManager.s_instance.DisposeTimer();
    }

    private void On_MSG_CG_ACTIVITY_QITIANDENGLU_ACK( CacheMessage _msg )
    {
        ushort wOpcode = SocketMessageConverter.MakeWord( (byte)eMSG_TYPE.MSG_TYPE_ACTIVITY , (byte)eACTIVITY_CMD.ACTIVITY_C_QITIANDENGLU_ACK );

        MSG_CG_ACTIVITY_QITIANDENGLU_ACK msgInfo = new MSG_CG_ACTIVITY_QITIANDENGLU_ACK( _msg.msgBuffer );
        if( SocketMessageEvent.instance[wOpcode] != null )
        {
            SocketMessageEvent.instance[wOpcode]( this , ActivityGetReward( msgInfo ) );
        }

        MessageManager.s_instance.DisposeTimer();
    }

    private void On_MSG_CG_ACTIVITY_LEIJICHONGZHI_ACK( CacheMessage _msg )
    {
        ushort wOpcode = SocketMessageConverter.MakeWord( (byte)eMSG_TYPE.MSG_TYPE_ACTIVITY , (byte)eACTIVITY_CMD.ACTIVITY_C_LEIJICHONGZHI_ACK );

        MSG_CG_ACTIVITY_LEIJICHONGZHI_ACK msgInfo = new MSG_CG_ACTIVITY_LEIJICHONGZHI_ACK( _msg.msgBuffer );
        if( SocketMessageEvent.instance[wOpcode] != null )
        {
            SocketMessageEvent.instance[wOpcode]( this , ActivityGetReward( msgInfo ) );
        }

        MessageManager.s_instance.DisposeTimer();
    }

    private void On_MSG_CG_ACTIVITY_XIANSHIWUPING_ACK( CacheMessage _msg )
    {
        ushort wOpcode = SocketMessageConverter.MakeWord( (byte)eMSG_TYPE.MSG_TYPE_ACTIVITY , (byte)eACTIVITY_CMD.ACTIVITY_C_XIANSHIWUPING_ACK );

        MSG_CG_ACTIVITY_XIANSHIWUPING_ACK msgInfo = new MSG_CG_ACTIVITY_XIANSHIWUPING_ACK( _msg.msgBuffer );
        if( SocketMessageEvent.instance[wOpcode] != null )
        {
            SocketMessageEvent.instance[wOpcode]( this , ActivityGetReward( msgInfo ) );
        }

        MessageManager.s_instance.DisposeTimer();
    }

    /// <summary>
    /// Handles activity prize errors. The code relies on case fall-through: RC_ACTIVITY_DATA_NOEXIT
    /// and the GIVE_FAILURE codes share one localized warning, while the four prize and material
    /// codes go to UnknowError.
    /// </summary>
    private void On_MSG_CG_ACTIVITY_PRIZE_ERROR_NAK( CacheMessage _msg )
    {
        MSG_CG_ACTIVITY_PRIZE_ERROR_NAK msgInfo = new MSG_CG_ACTIVITY_PRIZE_ERROR_NAK( _msg.msgBuffer );

        switch( (eACTIVITY_RESULTCODE)msgInfo.m_iResultCode )
        {
            case eACTIVITY_RESULTCODE.RC_ACTIVITY_DATA_NOEXIT:
                //没有这条活动的发奖信息
            case eACTIVITY_RESULTCODE.RC_ACTIVITY_SIGNIN_GIVE_FAILURE:
            case eACTIVITY_RESULTCODE.RC_ACTIVITY_LINQUTILI_GIVE_FAILURE:
            case eACTIVITY_RESULTCODE.RC_ACTIVITY_ZHAOCAIJINGBAO_GIVE_FAILURE:
            case eACTIVITY_RESULTCODE.RC_ACTIVITY_QIFUJIANGHUN_GIVE_FAILURE:
            case eACTIVITY_RESULTCODE.RC_ACTIVITY_JITIANFANLI_GIVE_FAILURE:
            case eACTIVITY_RESULTCODE.RC_ACTIVITY_LIANDENGSONGLI_GIVE_FAILURE:
            case eACTIVITY_RESULTCODE.RC_ACTIVITY_CHONGJIYOULI_GIVE_FAILURE:
            case eACTIVITY_RESULTCODE.RC_ACTIVITY_XIANGSHIWUPING_GIVE_FAILURE:
                WarnManager.instance.ShowUp( Localization.Get( "116120" ) , Localization.Get( "btn_ok" ) , null );
                break;
            case eACTIVITY_RESULTCODE.RC_ACTIVITYPRIZE_NOGOODSPRIZE:
                //活动礼品发送失败，礼品领取失败
            case eACTIVITY_RESULTCODE.RC_ACTIVITYPRIZE_FAILE:
                //活动礼品发送失败，发送失败
            case eACTIVITY_RESULTCODE.RC_ACTIVITYPRIZE_GETFAILE:
                //领取物品失败
            case eACTIVITY_RESULTCODE.RC_ACTIVITY_GOODSMATERIAL_FAILURE:
                // The enum name is appended with no separator. For example, RC_ACTIVITYPRIZE_FAILE
                // produces "eACTIVITY_RESULTCODERC_ACTIVITYPRIZE_FAILE".
                UnknowError( "eACTIVITY_RESULTCODE" + ((eACTIVITY_RESULTCODE)msgInfo.m_iResultCode).ToString() );
                break;
        }

        // Called after the switch, so the wait ends for every result code, including unlisted
        // ones.
        MessageManager.s_instance.DisposeTimer();
    }

    /// <summary>
    /// Activity list reply. End times are stored by InitActivityEndTime before listeners are
    /// notified, so they can read m_dicActivityEndTime straight away.
    /// </summary>
    private void On_MSG_CG_ACTIVITY_INIT_ACTIVITY_ACK( CacheMessage _msg )
    {
        MessageManager.s_instance.DisposeTimer();

        ushort wOpcode = SocketMessageConverter.MakeWord( (byte)eMSG_TYPE.MSG_TYPE_ACTIVITY , (byte)eACTIVITY_CMD.ACTIVITY_C_INIT_ACTIVITY_ACK );

        MSG_CG_ACTIVITY_INIT_ACTIVITY_ACK msgInfo = new MSG_CG_ACTIVITY_INIT_ACTIVITY_ACK( _msg.msgBuffer );

        InitActivityEndTime( msgInfo.m_arrActivityDatas );

        if( SocketMessageEvent.instance[wOpcode] != null )
        {
            SocketMessageEvent.instance[wOpcode]( this , null );
        }
    }

    /// <summary>
    /// The no-battle and battle init and update commands below are server pushes. Each one only
    /// delegates to its Init or Update method, without a timer call or an event.
    /// </summary>
    private void On_MSG_CG_ACTIVITY_INIT_ACTIVITY_NOBATTLE_CMD( CacheMessage _msg )
    {
        MSG_CG_ACTIVITY_INIT_ACTIVITY_NOBATTLE_CMD msg = new MSG_CG_ACTIVITY_INIT_ACTIVITY_NOBATTLE_CMD( _msg.msgBuffer );

        InitNoBattleActivity( msg.m_arrActivityDatas );
    }

    private void On_MSG_CG_ACTIVITY_INIT_ACTIVITY_BATTLE_CMD( CacheMessage _msg )
    {
        MSG_CG_ACTIVITY_INIT_ACTIVITY_BATTLE_CMD msg = new MSG_CG_ACTIVITY_INIT_ACTIVITY_BATTLE_CMD( _msg.msgBuffer );

        InitBattleActivity( msg.m_arrActivityDatas );
    }

    private void On_MSG_CG_ACTIVITY_UPDATE_NOBATTLE_CONDITION_CMD( CacheMessage _msg )
    {
        MSG_CG_ACTIVITY_UPDATE_NOBATTLE_CONDITION_CMD msg = new MSG_CG_ACTIVITY_UPDATE_NOBATTLE_CONDITION_CMD( _msg.msgBuffer );

        UpdateNoBattleActivity( msg );
    }

    private void On_MSG_CG_ACTIVITY_UPDATE_BATTLE_CONDITION_CMD( CacheMessage _msg )
    {
        MSG_CG_ACTIVITY_UPDATE_BATTLE_CONDITION_CMD msg = new MSG_CG_ACTIVITY_UPDATE_BATTLE_CONDITION_CMD( _msg.msgBuffer );

        UpdateBattleActivity( msg );
    }

    private void On_MSG_CG_ACTIVITY_UPDATE_NOBATTLE_REWARDS_CMD( CacheMessage _msg )
    {
        MSG_CG_ACTIVITY_UPDATE_NOBATTLE_REWARDS_CMD msg = new MSG_CG_ACTIVITY_UPDATE_NOBATTLE_REWARDS_CMD( _msg.msgBuffer );

        UpdateNoBattleActivityReward( msg );
    }

    /// <summary>
    /// Start and close broadcasts pass the activity data or ID to ActivityStart and ActivityClose.
    /// </summary>
    private void On_MSG_CG_ACTIVITY_START_ACTIVITY_BRD( CacheMessage _msg )
    {
        MSG_CG_ACTIVITY_START_ACTIVITY_BRD msg = new MSG_CG_ACTIVITY_START_ACTIVITY_BRD( _msg.msgBuffer );

        ActivityStart( msg.m_sData );
    }

    private void On_MSG_CG_ACTIVITY_CLOSE_ACTIVITY_BRD( CacheMessage _msg )
    {
        MSG_CG_ACTIVITY_CLOSE_ACTIVITY_BRD msg = new MSG_CG_ACTIVITY_CLOSE_ACTIVITY_BRD( _msg.msgBuffer );

        ActivityClose( msg.m_wActivityID );
    }
}
