/// <summary>
/// Declares the enumerations the game shares for round hits, star ratings, board cells, skills and
/// their triggers, payments, rewards, achievements, guides, activities, server result codes,
/// client–server protocol ids and iOS service states, and holds no logic. Many members take
/// implicit values, so a member's position is its number, and inserting or reordering members
/// renumbers everything after it. Several enums are backed by byte, which limits their values to
/// 0–255. Members ending in _Max sit one past the last real member and can serve as a count or
/// upper bound. Because default(T) of any enum is 0, the member at 0 is what an unset field reads
/// as.
/// </summary>
public enum RoundHitType
{
    /// <summary>
    /// None is 0, so an unset RoundHitType reads as no hit; the four hit grades follow as 1 to 4.
    /// </summary>
    None,    //没打
    Pojun,   //砸中
    Yiqi,    //一骑当千
    Wanfu,   //万夫不挡
    Tianxia, //天下无敌
}

/// <summary>
/// Star ratings run from a failure value of -1 through 6, so a rating cannot be stored in an
/// unsigned type without handling the negative member.
/// </summary>
public enum StarType 
{
    /// <summary>
    /// The only negative member; an unset StarType is eStarType_None (0), not this failure value.
    /// </summary>
    eStarType_Fiald = -1,     //关卡失败
    eStarType_None = 0,       //无星
    eStarType_OneStar = 1,    //一星
    eStarType_TwoStar = 2,    // 二星
    eStarType_ThreeStar = 3,  // 三星
    eStarType_FourStar = 4,   // 四星
    eStarType_FiveStar = 5,   // 五星
    eStarType_SixStar = 6,    //无杀
    /// <summary>
    /// Takes 7, one past eStarType_SixStar, so a loop over valid ratings runs from 0 while below
    /// this value.
    /// </summary>
    eStarType_Max       //最大值
}

/// <summary>
/// Members are numbered 0 to 9 in declaration order, with LargeBoss at 0, so an unset cell type
/// reads as LargeBoss.
/// </summary>
public enum SingleGridType
{
    LargeBoss,      //大型Boss，按照一个英雄的攻击力为标准
    SmallBoss,      //小型Boss，boss大概是一个英雄攻击力的2倍
    NormalEnemy,    //普通敌人，用于规划关卡，行进关卡里计算友军英雄攻击力的参考（多少个……）
    Mire,           //泥沼
    Poison,         //毒圈
    Fire,           //火区
    HorseStoper,    //鹿砦
    Shield,         //甲盾
    PlayerMain,     //玩家英雄主将
    Playersub,      //玩家英雄副将
}

/// <summary>
/// Small, Mid and Large are 0, 1 and 2, so comparing the numbers orders the sizes.
/// </summary>
public enum Shield_JuMaZhuangType
{
    Small,
    Mid,
    Large,
}

// 不同的wall 代表不同的方位
public enum WallDefine
{
    /// <summary>
    /// The four walls are numbered 0 to 3 in the order up, right, bottom, left, so any code that
    /// stores a wall by number depends on this order.
    /// </summary>
    UP = 0,
    RIGHT,
    BUTTOM,
    LEFT,
}


/// <summary>
/// NONE is 0, so an unset card is an ordinary card rather than one of the two sector shapes.
/// </summary>
public enum SectorType
{
    NONE,  //普通卡
    Deg120,  //120度扇形卡
    Deg240,  //240度扇形卡
}

/// <summary>
/// 支付结果状态
/// </summary>
public enum PayResultState
{
    /// <summary>
    /// NETWORK_ERROR holds 0, so an unset PayResultState reads as a network error, not as a failure
    /// or success.
    /// </summary>
    NETWORK_ERROR = 0, //网络错误
    FAILED,  // 支付状态：失败
    SUCCESS, // 支付状态：成功
}

/// <summary>
/// 性别
/// </summary>
public enum Gender 
{
	/// <summary>
	/// Values are explicit and match the comments' order, so reordering members does not change
	/// them.
	/// </summary>
	UNKNOW = 0,//未知
	MALE = 1,//男
	FEMALE = 2,//女
}

/// <summary>
/// 充值奖励类型
/// </summary>
public enum RewardType
{
    /// <summary>
    /// These numbers differ from eBuyGoodsType for the same currencies (diamond is 1 here but 5
    /// there, copper money 2 here but 1 there), so a value of one enum must not be cast to the
    /// other.
    /// </summary>
    RewardType_None = 0,        // 无
    RewardType_Diamond = 1,     // 钻石
    RewardType_Money = 2,       // 铜钱
    RewardType_SoulPoint = 3,   // 将魂
    RewardType_PVPPoint = 4,    // 阅历
    RewardType_Exp = 5,         // 经验
    RewardType_FriendPoint = 6, // 情义
}  

#region NGUI UI 系统
/// <summary>
/// NONE at 0 means an unset speaker is neither the player nor the enemy.
/// </summary>
public enum TalkingPerson 
{
	NONE,
	Player,
	Enemy,
}

public enum TalkingShowTime
{
	NONE,
	Paragraph, //章节
	BallteScene, //战斗场景
}


#endregion

#region Skill

/// <summary>
/// 技能作用对象
/// </summary>
public enum SkillTargetType 
{
    /// <summary>
    /// NONE is 0, so a skill whose target was never set applies to no side.
    /// </summary>
    NONE,
    ALL,  //直接作用己方全体
    SELF, 
    TARGET, //作用到目标身上
}

/// <summary>
/// 技能类型
/// </summary>
public enum SkillType
{
    /// <summary>
    /// Values are grouped by thousands as the block comments mark: 1xxx captain, 2xxx passive, 3xxx
    /// unique, 4xxx assist, 5xxx enemy and 6xxx stratagem skills, so the group can be read as value
    /// / 1000 (3005 / 1000 = 3).
    /// </summary>
    None = 0,
    /* 班长技能 */
    CaptainSkillAttribute = 1001,   //特殊技能（无实际技能 暂时作为记录技能id使用）        



    /* 被动技能 */
    PassivitySkillIgroneWeiShe = 2001, // 尾射忽略(暂时无表示）
    /// <summary>
    /// Passive skills run without gaps from 2001 to 2008.
    /// </summary>
    PassivitySkillIgroneJuMaZhuang = 2002, // 鹿砦忽略
    PassivitySkillIgroneFireWall = 2003, // 火墙忽略
    PassivitySkillIgroneReflection = 2004, // 敌方反射忽略
    PassivitySkillHydra = 2005, // 九头蛇技能buff 
    PassivityIgnoreFireArea = 2006, // 免伤火区
    PassivityIgnoreEarthArea = 2007, // 免伤泥沼
    PassivityIgnorePoisonArea = 2008, // 免伤灰区


    /* 爆灰技能 */
    UniqueSkillTracer = 3001,         //追踪
    UniqueSkillGeneral = 3002,        //通用
    UniqueSkillDirectivityMoving = 3003,//定向移动
    UniqueSkillNormalScatter = 3005,    //散射技能
    UniqueSkillRotateMoving = 3007,     //环形移动
    UniqueSkillDirectivityGeneral = 3008,//定向1个以上穿透
    UniqueSkillDirectivityMovingThroughing = 3009,
    UniqueSkillMadAttack = 3010, //疯狂攻击（舌杀）
    UniqueSkillInvisible = 3011,//隐身（触击后攻击会动画板重播播2遍）

    /*触发类型*/
    UniqueSkillTriggerFriendly = 3030,
    /// <summary>
    /// Trigger-style unique skills occupy 3030 to 3035, apart from the plain move and buff skills.
    /// </summary>
    UniqueSkillIncreaseBossWeaknessNum = 3031,
    UniqueSkillAttackTypeChange = 3032,
    UniqueSkillCDChange = 3033,
    UniqueSkillAttackedAttackAgain = 3034,   //以自己为中心 受击反弹攻击
    UniqueSkillChickenBlood = 3035, // 残血攻击加成 鸡血

    /*BUFF类型*/
    UniqueSkillAttackBuff = 3100, //攻击BUFF
    UniqueSkillSpeedBuff = 3102, //攻速BUFF
    UniqueSkillCriticalBuff = 3103,  //暴击BUFF
    UniqueSkillMovingSpeedChange = 3104, //移动速度
    UniqueSkillMovingTimeChange = 3105, //移动时间
    UniqueSkillHpChangeImmediately = 3106,//生命值直接增加或者减少
    UniqueSkillHpRoundChange = 3107,//持续加血或者掉血buff



    /*助战技能*/
    AssistSkillTracer = 4001,         //追踪
    AssistSkillGeneral = 4002,        //通用
    AssistSkillDirectivityMoving = 4003,//定向移动
    AssistSkillNormalScatter = 4005,    //散射技能

    AssistSkillTriggerFriendly = 4030,


    /*敌方技能*/
    EnemySkillTracer = 5001,         //追踪
    EnemySkillGeneral = 5002,        //通用
    EnemySkillDirectivityMoving = 5003,//定向移动
    EnemySkillNormalScatter = 5005,    //散射技能
    EnemySkillCoilScatter = 5006,         //螺旋散射（40张）
    EnemySkillRotateMoving = 5007,      //环形移动
    EnemySkillDirectivityGeneral = 5008,//定向一个以上穿透
    EnemySkillDirectivityMovingThroughing = 5009, // 定向穿透敌人
    EnemySkillSummonEarthArea = 5011, //召唤泥沼区域
    EnemySkillSummonPoisonrea = 5012, //召唤毒区
    EnemySkillSummonFireArea = 5013, //召唤火区
    EnemySkillSummonJuMaZhuang = 5014, //召唤鹿砦
    EnemySkillSummonShield = 5015, //召唤甲盾
    EnemySkillSummonFireWall = 5016, //召唤火墙
    EnemySkillSummonWeiShe = 5017,//召唤尾射
    EnemySkillReflection = 5018, // 敌方反射


    /* 计策技能*/
    TipFiveLighting = 6001, // 五雷轰顶
    QuanjunTuji = 6002, // 全军突击
    ShendongJixi = 6003,  // 神动击袭
    PofuChengzhou =6004, // 破釜沉舟
    YibingZhiji = 6005,  //义兵之计
    QuanjunJiebei = 6006,  // 全军戒备
    JinChanTuoQiao = 6007,//金蝉脱壳
    BaMenJinSuo = 6008,//八门金锁 
    WuguFengdeng = 6009,//乌鼓风灯
    YiyiDaiLao = 6010,//以逸待劳
    PiJinZhanJi = 6011,//披靡战机
    BeishuiYizhan = 6014,//背水一战
    MianCeZhiJi = 6016,//庙算之机

}

/// <summary>
/// 震动类型
/// </summary>
public enum SkillUnderAttackCameraType
{
    /// <summary>
    /// Values are explicit, so NONE stays 0 and SHAKE stays 1 if members move.
    /// </summary>
    NONE = 0,
    SHAKE = 1,
}

/// <summary>
/// Implicit values make AssistSkill 0, UniqueSkill 1 and NPCSkill 2, and an unset field reads as
/// AssistSkill.
/// </summary>
public enum SkillRealType
{
    AssistSkill, //助战技能
    UniqueSkill, //独有技能
    NPCSkill,    //NPC技能
}

/// <summary>
/// Implicit numbering runs None = 0 through AfterMove = 13; the First* variants (5 to 7) follow the
/// plain impact members (2 to 4).
/// </summary>
public enum SkillTriggerType
{
    None,
    FriendlyShot, //发射
    ImpactEnemy,  //触击敌方
    ImpactWall,   //触击墙壁
    ImpactFriendly, //触击友军
    FirstImpactEnemy,  //第一次触击敌方
    FirstImpactWall,   //第一次触击墙壁
    FirstImpactFriendly, //第一次触击友军
    TimeBatch3 , // 每移动三张卡
    EnemyShot, // 被役军攻击
    Immediately, // 立即执行
    Kill, // 杀死敌人
    SkillTrigger, // 技能带动
    AfterMove, // 技能卡停止之后
}


/// <summary>
/// None at 0 lets an unset value type be told apart from an absolute or a percent value.
/// </summary>
public enum SkillValueType
{
    None,
    Absolutely,  //绝对值
    Percent,     //百分比
}
#endregion

#region 成就

/// <summary>
/// 成就状态
/// </summary>
public enum eAchievementStatus : byte
{
    /// <summary>
    /// Stored as a byte with explicit values; the status moves from Progress (1) to Complete (2) to
    /// Gainprize (3) as the members are ordered.
    /// </summary>
    eAchievementStatus_None = 0,      // 无意义
    eAchievementStatus_Progress = 1,  // 进度中
    eAchievementStatus_Complete = 2,  // 完成
    eAchievementStatus_Gainprize = 3, // 已经领取
}

#endregion
#region 缓存读取
/// <summary>
/// Byte-backed with implicit values None = 0 through Other = 4.
/// </summary>
public enum SingleGuideType:byte
{
    None,
    Talk,
    Click,
    Mark,
    Other,
}
#endregion


/// <summary>
/// Byte-backed; values 1 to 15 are explicit, which keeps them fixed if members are reordered.
/// </summary>
public enum eActivityType:byte
{
    eActivityType_None = 0,                                      //无
    eActivityType_LinQuTiLi = 1,                                //领取每日体力
    eActivityType_Singnin = 2,                                              //补签
    eActivityType_ZhaoCaiJingBao = 3,                                      //招财进宝
    eActivityType_QiFuJiangHun = 4,                               //祈福将魂
    eActivityType_JiTianFanLi = 5,                               //即天返利
    eActivityType_LianDengSongLi = 6,                            //连登送利
    eActivityType_ChongJiYouLi = 7,                            //冲级有礼
    eActivityType_XianShiZhaoMu = 8,                             //限时招募数据
    eActivityType_BattleActivity_DoubleExp = 9,           //战场双倍经验
    eActivityType_BattleActivity_DoubleMoney = 10,		//战场双倍金钱
    eActivityType_BattleActivity_DropUp = 11,             //战场掉落增强
    eActivityType_ActivityBattle = 12,                    //活动关卡

    eActivityType_XianShiWuPing = 13,                             //限时物品
    eActivityType_QiTianDengLu = 14,                               //七天登录物品
    eActivityType_LeiJiChongZhi = 15,                            //累计充值活动

    /// <summary>
    /// Implicitly 16, one past the last activity, so it can size a table indexed by activity type.
    /// </summary>
    eActivityType_Max,
};




/// <summary>
/// No explicit values, so the first member is 0 and success is not 0: RC_ACTIVITYPRIZE_SUCCESS is
/// 3, and a result must be compared with the member, not with zero.
/// </summary>
public enum eACTIVITY_RESULTCODE
{
    RC_ACTIVITYPRIZE_NOGOODSPRIZE,         //没有物品奖励
    RC_ACTIVITYPRIZE_FAILE,         //领取体力失败
    RC_ACTIVITYPRIZE_GETFAILE,         //领取体力失败
    RC_ACTIVITYPRIZE_SUCCESS,         //领取体力成功
    RC_ACTIVITY_DATA_NOEXIT,        //没有数据
    RC_ACTIVITY_GOODSMATERIAL_FAILURE,        //设置物品材料数据
    RC_ACTIVITY_SIGNIN_GIVE_FAILURE,       //设置签到数据出错
    RC_ACTIVITY_LINQUTILI_GIVE_FAILURE,     //领取体力数据出错
    RC_ACTIVITY_ZHAOCAIJINGBAO_GIVE_FAILURE,
    RC_ACTIVITY_QIFUJIANGHUN_GIVE_FAILURE,
    RC_ACTIVITY_JITIANFANLI_GIVE_FAILURE,
    RC_ACTIVITY_LIANDENGSONGLI_GIVE_FAILURE,
    RC_ACTIVITY_CHONGJIYOULI_GIVE_FAILURE,
    RC_ACTIVITY_XIANGSHIWUPING_GIVE_FAILURE,
    RC_ACTIVITY_QITIANDENGLU_GIVE_FAILURE,
    RC_ACTIVITY_LEIJICHONGZHI_GIVE_FAILURE,
};

/// <summary>
/// SUCCESS is 0 and ERROR is 1 here, the reverse of the activity codes, where success is not the
/// first member.
/// </summary>
public enum eBALANCE_RESULTCODE
{
    RC_BALANCE_MINLOADSRV_SUCCESS,
    RC_BALANCE_MINLOADSRV_ERROR,
}



/// <summary>
/// Byte-backed; BoutLimit is set to 1 and the rest follow as 2 to 7, matching the numbers in their
/// comments.
/// </summary>
public enum eBattleStarType : byte
{
    eBattleStarType_None,
    eBattleStarType_BoutLimit =1 ,//1限定回合
    eBattleStarType_WeaknessAttackCount,//2克制次数
    eBattleStarType_SlayFreeCount,//3免杀次数
    eBattleStarType_CampLimit,//4阵营限制
    eBattleStarType_ArmLimit,//5兵种限制
    eBattleStarType_AttackType,//6攻击类型
    eBattleStarType_HPLimit,//7HP
    /// <summary>
    /// Implicitly 8, one past the last condition type.
    /// </summary>
    eBattleStarType_Max
}

/// <summary>
/// Every member takes its value from position, starting with RC_ENTER_BATTLE_FAILED at 0 and
/// RC_ENTER_BATTLE_SUCCESS at 1, so adding a code anywhere but the end shifts all later numbers.
/// </summary>
public enum eBATTLE_RESULTCODE
{
    RC_ENTER_BATTLE_FAILED,                             //进入房间失败
    RC_ENTER_BATTLE_SUCCESS,                            //进入房间成功
    RC_BATTLESCENE_ENTERROOM_NEED_SUCCESS,              //开启战斗场景需要先进入成功房间后
    RC_BATTLESCENE_SCENEINFO_PARSER_FAILED,             //开始战斗解析战斗场景数据失败
    RC_BATTLESCENE_ENERGY_FAILED,                       //体力不足
	RC_BATTLESCENE_MATERIAL_FAILED,                       //物品材料不足
    RC_BATTLESCENE_CHECKBIOGRAPHY_FAILED,               //检查英雄武将
    RC_BATTLESCENE_CHECK_ACTIVITYTYPE_FAILED,           //检查活动模式

    RC_BATTLESCENE_SCENETYPE_ERROR,                     //战斗场景类型和关卡类型不匹配

    RC_CANENTERROOM_CARDMANAGER_NULL,                   //进入房间检查卡牌数据中拿不到数据
    RC_CANENTERROOM_GET_CARDSLOTCONTAINER_FAILED,       //进入房间检查卡牌中获取槽位出错
    RC_CANENTERROOM_PLAYERBATTLEARRAY_ERROR,            //进入房间战斗阵容有误

    RC_BATTLESCENE_CANENTERROOM_SUCCESS,                //进入房间检查成功
    RC_BATTLESCENE_SELECTREINFORCEMENT_FAILED,          //进入房间检查增援失败

    RC_OVER_BATTLE_FAILED,                              //结算战斗失败
    RC_OVER_BATTLE_CARDBIOGRAPHY_FAILED,                //更新战纪武将失败
    RC_OVER_BATTLE_SUCCESS,                             //结算战斗成功
    RC_OVER_BATTLE_STATE_ERROR,                         //结算战斗过程战斗结果错误
    RC_OVER_BATTLE_SAVE_BATTLESENCE_ERROR,              //结算战斗过程中更新战斗场景数据出错
    RC_OVER_BATTLE_CHECKBIOGRAPHYSCENE_ERROR,           //结算战斗过程检查战纪战场数据出错
    RC_OVER_BATTLE_CARDMANAGER_NULL,                    //结算战斗数据管理器拿不到数据
    RC_OVER_BATTLE_FIND_BATTLESENCE_ERROR,              //结算战斗战斗场景数据拿取失败
    RC_OVER_BATTLE_BATTLESCENEID_ERROR,                 //结算战斗战斗场景ID错误

    /// <summary>
    /// The sweep codes carry on the implicit count after the settlement codes, so their numbers
    /// depend on how many members come before them.
    /// </summary>
    RC_BATTLESWEEP_SUCCESS,                             //战斗扫荡成功
    RC_BATTLESWEEP_FAILED,                              //战斗扫荡失败
    RC_BATTLESWEEP_POINTNOTENOUGH,                      //战斗扫荡点数不足
    RC_BATTLESWEEP_NONORMALBATTLE,                      //扫荡结算前未进行战斗或战斗未获胜
    RC_BATTLESWEEP_NEEDMATERIALS,						//物品材料不足
    RC_BATTLESWEEP_POINTFAILED,                         //战斗扫荡获取扫荡积分出错
    RC_BATTLESWEEP_DEDUCT_ENERGY_FAILED,                //扣除体力值不足

    RC_BATTLE_REVIVE_SUCCESS, //战斗复活成功
    RC_BATTLE_REVIVE_FAILE, //战斗复活失败

    RC_BATTLE_USEKITS_SUCCESS, //战斗使用道具成功
    RC_BATTLE_USEKITS_FAILE, //战斗使用道具失败

    RC_BATTLE_GUOGUANZHANJIANG_SELECTREINFORCEMENT_FAILED, //国关斩将增援失败
    RC_BATTLE_GUOGUANZHANJIANG_CARDMANAGER_FAILD, //国关斩将获取卡牌管理器失败
    RC_BATTLE_GUOGUANZHANJIANG_BATLLECOUNTNOFULL, //国关斩将卡牌不满6个
    RC_BATTLE_GUOGUANZHANJIANG_BATLLENOEXIST, //国关斩将没有选择此卡
    RC_BATTLE_GUOGUANZHANJIANG_INVALIDPOS, //国关斩将没有合法位置
    RC_BATTLE_GUOGUANZHANJIANG_LVINSUFFICIENT, //等级不足
    RC_BATTLE_GUOGUANZHANJIANG_SUCESS, //国关斩将通关成功
    RC_BATTLE_GUOGUANZHANJIANG_STEP_FAILED, //国关斩将通关进度失败
    RC_BATTLE_GUOGUANZHANJIANG_STEP_SUCESS, //国关斩将通关进度更新
    RC_BATTLE_GUOGUANZHANJIANG_BATTLE_STATE_ZERO,//结算战斗结果为0.
    RC_BATTLE_GUOGUANZHANJIANG_BATTLE_STATE_ERROR, //结算战斗战斗状态错误
    RC_BATTLE_GUOGUANZHANJIANG_BATTLE_STATE_SUCESS, //结算战斗成功
};

/// <summary>
/// Backed by int as declared, which is the default; eBuyGoodsType_Max is 6, one past
/// eBuyGoodsType_WeiMing.
/// </summary>
public enum eBuyGoodsType:int //参考：eBuyGoods_RESULTCODE
{
    eBuyGoodsType_None,
    eBuyGoodsType_Money,        //铜钱
    eBuyGoodsType_SoulPoint,    //将魂
    eBuyGoodsType_PVPPoint,     //竞技场点数
    eBuyGoodsType_FriendPoint,  //友情点数
    eBuyGoodsType_Diamond,      //钻石
    eBuyGoodsType_WeiMing,
    eBuyGoodsType_Max,          //上限
}
/// <summary>
/// 网络协议
/// </summary>
public enum eCA_CATEGORY : byte
{
    /// <summary>
    /// Category ids are byte-sized and explicit; CA_MAX is the next number after the only category.
    /// </summary>
    CA_CONNECTION = 10,
    CA_MAX = 11,
};

public enum eCA_CONNECTION_PROTOCOL : byte
{
    /// <summary>
    /// Only the first id is fixed at 0; the 29 members run 0 to 28 in declaration order, so each
    /// request is followed by its reply ids.
    /// </summary>
    CA_VERSION_VERIFY_SYN = 0,                    //版本验证请求协议
    CA_VERSION_VERIFY_ACK,                        //版本验证成功应答
    CA_VERIFY_SDK_TOKEN_SYN,                      //通过SDK服务器验证AccessToken
    CA_VERIFY_SDK_TOKEN_ACK,                      //账号服务器验证SDK AccessToken通过
    CA_VERIFY_SDK_TOKEN_NAK,                      //账号服务器验证SDK AccessToken不通过
    CA_SRP_LOGIN_SYN,                             //SRP登录请求协议
    CA_SRP_LOGIN_ACK,                             //SRP登录请求应答协议
    CA_SRP_LOGIN_NAK,                             //SRP登录请求错误协议
    CA_LOGIN_PROOF_SYN,                           //登录证实包
    CA_LOGIN_PROOF_ACK,                           //登录证实应答
    CA_LOGIN_RECONNECTION_SYN,                    //登录重连请求
    CA_LOGIN_RECONNECTION_ACK,                    //登录重连应答
    CA_LOGIN_RECONNECTION_NAK,                    //登录重连应答出错
    CA_LOGIN_RECONNECTION2_SYN,                   //玩家断网后的自动重连请求
    CA_LOGIN_RECONNECTION2_ACK,                   //玩家断网后的自动重连应答
    CA_LOGIN_SYN,                                 //账号验证通过后的登录请求
    CA_LOGIN_ACK,                                 //账号验证通过后的登录应答
    CA_GAMESERVERLIST_SYN,                        //游戏服务器列表请求
    CA_GAMESERVERLIST_ACK,                        //游戏服务器列表应答
    CA_ROLE_CREATE_SYN,                           //角色创建请求
    CA_ROLE_CREATE_ACK,                           //角色创建应答
    CA_GAMESERVER_SELECTED_SYN,                   //玩家选择服务期请求
    CA_GAMESERVER_SELECTED_ACK,                   //玩家选择服务器应答
    CA_GAMESERVER_SELECTED_NAK,                   //玩家服务器选择出错
    CA_LOGIN_GATEPING_SYN,                        //游戏服务器pingpong
    CA_LOGIN_GATEPING_ACK,                        //游戏服务器pingpong
    CA_GATE_LOGONOTHERWISE_CMD,                   //代码某玩家 检测到该玩家已经登录或有顶号（当前客户端）
    CA_LOGIN_FREEZE_ACCOUNT_CMD,                  //账号已经冻结
    /// <summary>
    /// Its value is 28 only as long as no member is added or removed above it.
    /// </summary>
    CA_GATE_PACKETID_ERROR_CMD,                   //账号验证时包错误
};
/*---------------CB协议（客户端和游戏服务器通讯）---------------*/
public enum eCB_CATEGORY : byte
{
    /// <summary>
    /// This category starts at 30, apart from the CA range at 10, with CB_MAX at 31.
    /// </summary>
    CB_CONNECTION = 30,
    CB_MAX = 31,
};

public enum eCB_CONNECTION_PROTOCOL : byte
{
    /// <summary>
    /// The only protocol in this category, fixed at 0.
    /// </summary>
    CB_GATE_MINLOAD_CMD = 0,	         //游戏网关load较低的服务器id通知客户端

};

/*---------------CG成就协议---------------*/
public enum eCG_ACHIEVEMENT_PROTOCOL : byte
{
    /// <summary>
    /// Every value is explicit from 0 to 7, pairing each request with its replies.
    /// </summary>
    CG_ACHIEVEMENT_INIT_SYN = 0,						//成就系统初始化请求命令
    CG_ACHIEVEMENT_INIT_ACK = 1,					//成就系统初始化返回命令

    CG_ACHIEVEMENT_UPDATEACHEVEMENT_STATUS_CMD = 2,		//成就状态更新命令
    CG_ACHIEVEMENT_INSERTACHEVEMENT_CMD = 3,			//增加成就命令
    CG_ACHIEVEMENT_DELETEACHEVEMENT_CMD = 4,			//删除成就命令

    CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_SYN = 5,		//领取成就奖励请求命令
    CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_ACK = 6,        //领取成就奖励返回命令
    CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_NAK = 7,        //错误
};

#region iOS
public enum GK_CollectionType
{
    /// <summary>
    /// Declared out of numeric order: FRIENDS is 0, so default(GK_CollectionType) is FRIENDS, not
    /// GLOBAL.
    /// </summary>
    GLOBAL = 1,
    FRIENDS = 0,
}

public enum GK_InviteRecipientResponse
{
    Accepted = 0,
    Declined = 1,
    Failed = 2,
    Incompatible = 3,
    UnableToConnect = 4,
    NoAnswer = 5,
}

public enum GK_MatchSendDataMode
{
    RELIABLE = 0,
    UNRELIABLE = 1,
}

public enum GK_MatchType
{
    TurnBased = 0,
    RealTime = 1,
}

public enum GK_PhotoSize
{
    GKPhotoSizeSmall = 0,
    GKPhotoSizeNormal = 1,
}

public enum GK_PlayerConnectionState
{
    Unknown = 0,
    Connected = 1,
    Disconnected = 2,
}

public enum GK_TimeSpan
{
    /// <summary>
    /// Listed in descending value, so an unset span is TODAY (0) and ALL_TIME has the largest
    /// number.
    /// </summary>
    ALL_TIME = 2,
    WEEK = 1,
    TODAY = 0,
}

public enum GK_TurnBasedMatchOutcome
{
    /// <summary>
    /// None is 0; placement outcomes First to Fourth continue at 6 to 9 after the plain outcomes.
    /// </summary>
    None = 0,
    Quit = 1,
    Won = 2,
    Lost = 3,
    Tied = 4,
    TimeExpired = 5,
    First = 6,
    Second = 7,
    Third = 8,
    Fourth = 9,
}

public enum GK_TurnBasedMatchStatus
{
    Unknown = 0,
    Open = 1,
    Ended = 2,
    Matching = 3,
}

public enum GK_TurnBasedParticipantStatus
{
    Unknown = 0,
    Invited = 1,
    Declined = 2,
    Matching = 3,
    Active = 4,
    Done = 5,
}

public enum IOSDateTimePickerMode
{
    /// <summary>
    /// Numbering starts at 1, so default(IOSDateTimePickerMode) is 0, which no member names.
    /// </summary>
    Time = 1,
    Date = 2,
    DateAndTime = 3,
    CountdownTimer = 4,
}

public enum IOSDialogResult
{
    YES = 0,
    NO = 1,
    RATED = 2,
    REMIND = 3,
    DECLINED = 4,
}

public enum IOSGalleryLoadImageFormat
{
    PNG = 0,
    JPEG = 1,
}

public enum IOSTransactionErrorCode
{
    /// <summary>
    /// Unknown, not SKErrorNone, holds 0, so an unset code reads as an unknown error; SKErrorNone
    /// is 8.
    /// </summary>
    SKErrorUnknown = 0,
    SKErrorClientInvalid = 1,
    SKErrorPaymentCancelled = 2,
    SKErrorPaymentInvalid = 3,
    SKErrorPaymentNotAllowed = 4,
    SKErrorStoreProductNotAvailable = 5,
    SKErrorPaymentNoPurchasesToRestore = 6,
    SKErrorPaymentServiceNotInitialized = 7,
    SKErrorNone = 8,
}

public enum ISN_ImageSource
{
    Library = 0,
    Album = 1,
    Camera = 2,
}

public enum InAppPurchaseState
{
    /// <summary>
    /// Purchased is 0, so an unset purchase state reads as purchased.
    /// </summary>
    Purchased = 0,
    Failed = 1,
    Deferred = 2,
    Restored = 3,
}

public enum MP_MusicPlaybackState
{
    Stopped = 0,
    Playing = 1,
    Paused = 2,
    MPMInterrupted = 3,
    SeekingForward = 4,
    SeekingBackward = 5,
}

public enum MP_MusicRepeatMode
{
    Default = 0,
    /// <summary>
    /// None is 1 here, while Default holds 0, so the unset repeat mode is Default.
    /// </summary>
    None = 1,
    One = 2,
    All = 3,
}

public enum MP_MusicShuffleMode
{
    /// <summary>
    /// As with the repeat mode, Default is 0 and Off is 1.
    /// </summary>
    Default = 0,
    Off = 1,
    Songs = 2,
    Albums = 3,
}
#endregion
