/*
 * Loads six Lua scripts into separate Lua states and exposes their global functions as typed C#
 * calls for card, equipment, economy and table-data values. Each script comes from AssetsManager
 * when it reports the file present, otherwise from the copy under Resources/Lua, so a downloaded
 * script replaces the built-in one name by name. Formula methods fetch a named function, call it
 * and convert its first return value. Table methods clear a shared collection, run a Lua init
 * function and return that collection, which the code here fills only through the matching Set or
 * Add method.
 */
using System;
using UnityEngine;
using LuaInterface;
using System.Collections.Generic;

//计算角色血量与公式计算
public class LuaFormulae
{
    /// <summary>
    /// Separate states keep each script's globals apart: the formula methods look only in m_lua, so
    /// a function defined in another script is not visible to them.
    /// </summary>
    LuaState m_lua = new LuaState();
    LuaState m_luaStore = new LuaState();
    LuaState m_luaActivity = new LuaState();
    LuaState m_luaTask = new LuaState();
    LuaState m_luaAchievement = new LuaState();
    LuaState m_luaPrize = new LuaState();

    /// <summary>
    /// Keyed by goods ID and filled by SetInitAllGoodsData while InitAllGoodsData runs; callers
    /// receive this same object, so the next InitAllGoodsData call clears what they hold.
    /// </summary>
    Dictionary<ushort, StaticMarketInfo> m_dicInitAllGoodsData = new Dictionary<ushort, StaticMarketInfo>();
    /// <summary>
    /// Keyed by m_wID; a repeated ID makes SetAllActivities throw.
    /// </summary>
    Dictionary<ushort, GameActivity> m_lstAllActivities = new Dictionary<ushort, GameActivity>();
    /// <summary>
    /// The lists keep insertion order and accept repeats, unlike the keyed dictionaries.
    /// </summary>
    List<StaticTaskDataInfo> m_Task = new List<StaticTaskDataInfo>();
    List<StaticAchDataInfo> m_lstAchievements = new List<StaticAchDataInfo>();
    /// <summary>
    /// Keyed by m_wPrizeID and filled by AddPrizeData during InitAllPrizeData.
    /// </summary>
    Dictionary<ushort, StaticPrizeInfo> m_lstPrizes = new Dictionary<ushort, StaticPrizeInfo>();

	/// <summary>
	/// Each of the six scripts is checked and loaded on its own, so one state can run a downloaded
	/// script while another runs the built-in copy. DoString executes the whole script, so its
	/// global functions exist before any method here looks them up.
	/// </summary>
	public LuaFormulae()
	{
        //load default lua module first
        if (AssetsManager.s_instance.CheckFileExist("Formula"))
        {
            m_lua.DoString(AssetsManager.s_instance.LoadTxt("Formula"));
        }
        else
        {
            // Resources.Load returns null when the asset is absent, and reading .text then throws;
            // since m_instance is assigned only after construction finishes, the next read of
            // instance tries again.
            m_lua.DoString(Resources.Load<TextAsset>("Lua/Formula").text);
        }
        if (AssetsManager.s_instance.CheckFileExist("Store"))
        {
            m_luaStore.DoString(AssetsManager.s_instance.LoadTxt("Store"));
        }
        else
        {
            m_luaStore.DoString(Resources.Load<TextAsset>("Lua/Store").text);
        }

        if (AssetsManager.s_instance.CheckFileExist("Activity"))
        {
            m_luaActivity.DoString(AssetsManager.s_instance.LoadTxt("Activity"));
        }
        else
        {
            m_luaActivity.DoString(Resources.Load<TextAsset>("Lua/Activity").text);
        }

        if (AssetsManager.s_instance.CheckFileExist("TaskData"))
        {
            m_luaTask.DoString(AssetsManager.s_instance.LoadTxt("TaskData"));
        }
        else
        {
            m_luaTask.DoString(Resources.Load<TextAsset>("Lua/TaskData").text);
        }

        if (AssetsManager.s_instance.CheckFileExist("Achievement"))
        {
            m_luaAchievement.DoString(AssetsManager.s_instance.LoadTxt("Achievement"));
        }
        else
        {
            m_luaAchievement.DoString(Resources.Load<TextAsset>("Lua/Achievement").text);
        }

        if (AssetsManager.s_instance.CheckFileExist("Prize"))
        {
            m_luaPrize.DoString(AssetsManager.s_instance.LoadTxt("Prize"));
        }
        else
        {
            m_luaPrize.DoString(Resources.Load<TextAsset>("Lua/Prize").text);
        }
	}

    static LuaFormulae m_instance = null;
    /// <summary>
    /// The first read constructs the object and runs all six scripts; later reads return the same
    /// object.
    /// </summary>
    static public LuaFormulae instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LuaFormulae();
            }
            return m_instance;
        }
    }
    //卡牌血量计算
    public uint CalcCardBaseLvHpValue(uint baseHp, uint hpGrow, byte lv)
    {
        // GetFunction looks the function up by name on every call, and Call returns all Lua
        // results as an array, of which only the first is used. Convert.ToUInt32 rounds a
        // fractional result to the nearest integer with ties to even (12.5 gives 12, 13.5 gives
        // 14) and throws OverflowException for a negative or too large value.
        LuaFunction func = m_lua.GetFunction("CalcCardBaseLvHpValue");
        return Convert.ToUInt32(func.Call(baseHp, hpGrow, lv)[0]);
    }
    //卡牌攻击计算
    public uint CalcCardBaseLvAttackValue(uint baseAtt, uint attGrow, byte lv)
    {
        LuaFunction func = m_lua.GetFunction("CalcCardBaseLvAttackValue");
        return Convert.ToUInt32(func.Call(baseAtt, attGrow, lv)[0]);
    }
    //卡牌速度计算
    public uint CalcCardBaseLvSpeedValue(uint baseSpeed, uint speedGrow, byte lv)
    {
        LuaFunction func = m_lua.GetFunction("CalcCardBaseLvSpeedValue");
        return Convert.ToUInt32(func.Call(baseSpeed, speedGrow, lv)[0]);
    }
    //卡牌暴击率计算
    public ushort CalcCardBaseLvCritChanceValue(ushort baseCrit, ushort critGrow, byte lv)
    {
        // Convert.ToUInt16 accepts 0 to 65535; a Lua result outside that range throws
        // OverflowException instead of wrapping.
        LuaFunction func = m_lua.GetFunction("CalcCardBaseLvCritChanceValue");
        return Convert.ToUInt16(func.Call(baseCrit, critGrow, lv)[0]);
    }
    //卡牌格挡率计算
    public ushort CalcCardBaseLvBlockChanceValue(ushort baseBlock, ushort blockGrow, byte lv)
    {
        LuaFunction func = m_lua.GetFunction("CalcCardBaseLvBlockChanceValue");
        return Convert.ToUInt16(func.Call(baseBlock, blockGrow, lv)[0]);
    }

    /// <summary>
    /// Two-argument variant: Lua receives only the base value and plusLv, with no growth figure.
    /// </summary>
    public uint CalcCardBaseHpValue(uint baseHp, byte plusLv)
    {
        LuaFunction func = m_lua.GetFunction("CalcCardBaseHpValue");
        return Convert.ToUInt32(func.Call(baseHp, plusLv)[0]);
    }

    public uint CalcCardBaseAttackValue(uint baseAtt, byte plusLv)
    {
        LuaFunction func = m_lua.GetFunction("CalcCardBaseAttackValue");
        return Convert.ToUInt32(func.Call(baseAtt, plusLv)[0]);
    }

    public uint CalcCardBaseSpeedValue(uint baseSpeed, byte plusLv)
    {
        LuaFunction func = m_lua.GetFunction("CalcCardBaseSpeedValue");
        return Convert.ToUInt32(func.Call(baseSpeed, plusLv)[0]);
    }

    public ushort CalcCardBaseCritChanceValue(ushort baseCrit, byte plusLv)
    {
        LuaFunction func = m_lua.GetFunction("CalcCardBaseCritChanceValue");
        return Convert.ToUInt16(func.Call(baseCrit, plusLv)[0]);
    }

    public ushort CalcCardBaseBlockChanceValue(ushort baseBlock, byte plusLv)
    {
        LuaFunction func = m_lua.GetFunction("CalcCardBaseBlockChanceValue");
        return Convert.ToUInt16(func.Call(baseBlock, plusLv)[0]);
    }

    //卡牌血量计算
    public uint CalcCardHpValue(uint BaseHp, uint EquipHp, uint AddHp)
    {
        // Lua combines the base, equipment and added values for one stat; each stat has its own
        // function name.
        LuaFunction func = m_lua.GetFunction("CalcCardHpValue");
        return Convert.ToUInt32(func.Call(BaseHp, EquipHp, AddHp)[0]);
    }
    //卡牌攻击计算
    public uint CalcCardAttackValue(uint BaseAttack, uint EquipAttack, uint AddAttack)
    {
        LuaFunction func = m_lua.GetFunction("CalcCardAttackValue");
        return Convert.ToUInt32(func.Call(BaseAttack, EquipAttack, AddAttack)[0]);
    }
    //卡牌速度计算
    public uint CalcCardSpeedValue(uint BaseSpeed, uint EquipSpeed, uint AddSpeed)
    {
        LuaFunction func = m_lua.GetFunction("CalcCardSpeedValue");
        return Convert.ToUInt32(func.Call(BaseSpeed, EquipSpeed, AddSpeed)[0]);
    }
    //卡牌暴击率计算
    public ushort CalcCardCritChanceValue(ushort BaseCritChance, ushort EquipCritChance, ushort AddCritChance)
    {
        LuaFunction func = m_lua.GetFunction("CalcCardCritChanceValue");
        return Convert.ToUInt16(func.Call(BaseCritChance, EquipCritChance, AddCritChance)[0]);
    }
    //卡牌格挡率计算
    public ushort CalcCardBlockChanceValue(ushort BaseBlockChance, ushort EquipBlockChance, ushort AddBlockChance)
    {
        LuaFunction func = m_lua.GetFunction("CalcCardBlockChanceValue");
        return Convert.ToUInt16(func.Call(BaseBlockChance, EquipBlockChance, AddBlockChance)[0]);
    }
    //卡牌暴击伤害值
    public ushort CalcCardCritDamageValue(ushort BaseCritDamage, ushort EquipCritDamage)
    {
        LuaFunction func = m_lua.GetFunction("CalcCardCritDamageValue");
        return Convert.ToUInt16(func.Call(BaseCritDamage, EquipCritDamage)[0]);
    }
    //卡牌格挡伤害值
    public ushort CalcCardBlockScaleValue(ushort BaseBlockScale, ushort EquipBlockScale)
    {
        LuaFunction func = m_lua.GetFunction("CalcCardBlockScaleValue");
        return Convert.ToUInt16(func.Call(BaseBlockScale, EquipBlockScale)[0]);
    }
    //装备基础属性值
    public ushort CalcBaseEquipValue(ushort Lv1Equip, ushort SmeltGrow, ushort SmeltLv)
    {
        // Takes a level-1 value, smelt growth and smelt level; the result must fit a ushort or the
        // conversion throws.
        LuaFunction func = m_lua.GetFunction("CalcBaseEquipValue");
        return Convert.ToUInt16(func.Call(Lv1Equip, SmeltGrow, SmeltLv)[0]);
    }
    //装备血量计算
    public uint CalcEquipHpValue(uint BaseEquip1Hp, uint BaseEquip2Hp, uint BaseEquip3Hp)
    {
        LuaFunction func = m_lua.GetFunction("CalcEquipHpValue");
        return Convert.ToUInt32(func.Call(BaseEquip1Hp, BaseEquip2Hp, BaseEquip3Hp)[0]);
    }
    //装备攻击计算
    public uint CalcEquipAttackValue(uint BaseEquip1Attack, uint BaseEquip2Attack, uint BaseEquip3Attack)
    {
        LuaFunction func = m_lua.GetFunction("CalcEquipAttackValue");
        return Convert.ToUInt32(func.Call(BaseEquip1Attack, BaseEquip2Attack, BaseEquip3Attack)[0]);
    }
    //装备速度计算
    public uint CalcEquipSpeedValue(uint BaseEquip1Speed, uint BaseEquip2Speed, uint BaseEquip3Speed)
    {
        LuaFunction func = m_lua.GetFunction("CalcEquipSpeedValue");
        return Convert.ToUInt32(func.Call(BaseEquip1Speed, BaseEquip2Speed, BaseEquip3Speed)[0]);
    }
    //装备暴击率计算
    public uint CalcEquipCritChanceValue(uint BaseEquip1CritChance, uint BaseEquip2CritChance, uint BaseEquip3CritChance)
    {
        // Unlike the card chance methods, the equipment chance, damage and scale methods return
        // uint.
        LuaFunction func = m_lua.GetFunction("CalcEquipCritChanceValue");
        return Convert.ToUInt32(func.Call(BaseEquip1CritChance, BaseEquip2CritChance, BaseEquip3CritChance)[0]);
    }
    //装备格挡率计算
    public uint CalcEquipBlockChanceValue(uint BaseEquip1BlockChance, uint BaseEquip2BlockChance, uint BaseEquip3BlockChance)
    {
        LuaFunction func = m_lua.GetFunction("CalcEquipBlockChanceValue");
        return Convert.ToUInt32(func.Call(BaseEquip1BlockChance, BaseEquip2BlockChance, BaseEquip3BlockChance)[0]);
    }
    //装备暴击伤害值
    public uint CalcEquipCritDamageValue(uint BaseEquip1CritDamage, uint BaseEquip2CritDamage, uint BaseEquip3CritDamage)
    {
        LuaFunction func = m_lua.GetFunction("CalcEquipCritDamageValue");
        return Convert.ToUInt32(func.Call(BaseEquip1CritDamage, BaseEquip2CritDamage, BaseEquip3CritDamage)[0]);
    }
    //装备格挡伤害值
    public uint CalcEquipBlockScaleValue(uint BaseEquip1BlockScale, uint BaseEquip2BlockScale, uint BaseEquip3BlockScale)
    {
        LuaFunction func = m_lua.GetFunction("CalcEquipBlockScaleValue");
        return Convert.ToUInt32(func.Call(BaseEquip1BlockScale, BaseEquip2BlockScale, BaseEquip3BlockScale)[0]);
    }
    //战力评估计算
    public uint CalcsStrengthValue(uint CardHp, uint CardAttack, uint CardSpeed, uint CardCritChance, uint CardCritDamage, uint CardBlockChance, uint CardBlockScale)
    {
        // Passes seven stat values in this fixed order, and the Lua function reads them by
        // position.
        LuaFunction func = m_lua.GetFunction("CalcsStrengthValue");
        return Convert.ToUInt32(func.Call(CardHp, CardAttack, CardSpeed, CardCritChance, CardCritDamage, CardBlockChance, CardBlockScale)[0]);
    }
    //计算卡牌出售价格
    public uint CalcCardSalePrice(byte starType, byte lv, byte StrengthenRatioLv)
    {
        LuaFunction func = m_lua.GetFunction("CalcCardSalePrice");
        return Convert.ToUInt32(func.Call(starType, lv, StrengthenRatioLv)[0]);
    }
    //计算卡牌出售英魂数值
    public uint CalcCardSaleSoul(byte starType, byte StrengthenRatioLv)
    {
        LuaFunction func = m_lua.GetFunction("CalcCardSaleSoul");
        return Convert.ToUInt32(func.Call(starType, StrengthenRatioLv)[0]);
    }
    //计算卡牌吞噬产生经验数值
    public uint CalcCardSwallowExp(byte cardType, byte CardBeSwallowStar, byte CardSwallowType, byte CardBeSwallowType, byte lv)
    {
        // Five byte arguments go to Lua in the listed order.
        LuaFunction func = m_lua.GetFunction("CalcCardSwallowExp");
        return Convert.ToUInt32(func.Call(cardType, CardBeSwallowStar, CardSwallowType, CardBeSwallowType, lv)[0]);
    }
    //某个召唤次数需要的朋友点数
    public uint CardExpendFriend( eRecruitCardType RecruitCardType, eRecruitConsumeType RecruitConsumeType)
    {
        LuaFunction func = m_lua.GetFunction("CardExpendFriend");
        // Both enum values are cast to byte so Lua receives plain numbers.
        return Convert.ToUInt32(func.Call((byte)RecruitCardType, (byte)RecruitConsumeType)[0]);
    }
    //挑战战将每天能收到的次数
    public byte GuoGuanZhanJiangTimes()
    {
        // Lua names are case sensitive; this one begins lowercase, unlike the C# method name.
        LuaFunction func = m_lua.GetFunction("guoGuanZhanJiangTimes");
        return Convert.ToByte(func.Call()[0]);
    }
    //改变昵称需要的元宝数
    public ushort ChangeNickNameDiamond()
    {
        LuaFunction func = m_lua.GetFunction("ChangeNickNameDiamond");
        return Convert.ToUInt16(func.Call()[0]);
    }
    //升级金额计算
    public uint expendMoney(byte lv, StarType cardStar, byte materialNumber)
    {
        LuaFunction func = m_lua.GetFunction("expendMoney");
        // cardStar is passed as its Int32 value.
        return Convert.ToUInt32(func.Call(lv, (Int32)cardStar, materialNumber)[0]);
    }
    //复活计算
    public uint ResurrectionDiamond(Int16 time)
    {
        LuaFunction func = m_lua.GetFunction("ResurrectionDiamond");
        return Convert.ToUInt32(func.Call(time)[0]);
    }
    //行动力上线
    public uint StrengthMax()
    {
        // Looks up strengthMax, lowercase as in the script, not the C# spelling.
        LuaFunction func = m_lua.GetFunction("strengthMax");
        return Convert.ToUInt32(func.Call()[0]);
    }
    //每5分钟恢复的行动力
    public uint StrengthReply()
    {
        LuaFunction func = m_lua.GetFunction("strengthReply");
        return Convert.ToUInt32(func.Call()[0]);
    }
    
    //数据存储机制
    public void SetInitAllGoodsData(StaticMarketInfo info)
    {
        // Dictionary.Add throws ArgumentException on a repeated goods ID; the catch logs that ID
        // and the bare throw rethrows the same exception with its original stack trace.
        try
        {
            m_dicInitAllGoodsData.Add(info.m_wGoodsID, info);
        }
        catch
        {
            MyDebugger.Log(info.m_wGoodsID.ToString());
            throw;
        }
    }
    public Dictionary<ushort, StaticMarketInfo> InitAllGoodsData()
    {
        // Clearing first keeps goods from an earlier call out of the result; any value the Lua
        // function returns is ignored.
        m_dicInitAllGoodsData.Clear();
        LuaFunction func = m_luaStore.GetFunction("InitAllGoodsData_C");
        func.Call();
        return m_dicInitAllGoodsData;
    }
    //刷新市场每次花费的元宝数
    public uint RefreshDiamond()
    {
        LuaFunction func = m_lua.GetFunction("refreshDiamond");
        return Convert.ToUInt32(func.Call()[0]);
    }
    //击杀boss次数所花费的元宝
    public UInt32 PVPTimesDepend(byte times)
    { 
        // The Lua name carries a Lua_ prefix that the C# name lacks.
        LuaFunction func = m_lua.GetFunction("Lua_PVPTimesDepend");
        return Convert.ToUInt32(func.Call(times)[0]);
    }

    public void SetAllActivities(GameActivity activity)
    {
        // Unlike goods, a repeated ID here throws without logging it first.
        m_lstAllActivities.Add(activity.m_wID, activity);
    }

    public Dictionary<ushort, GameActivity> GetAllActivitiesData()
    {
        // Follows the same clear, call and return steps as InitAllGoodsData, using the activity
        // state.
        m_lstAllActivities.Clear();
        LuaFunction func = m_luaActivity.GetFunction("InitAllActivityAllData");
        func.Call();
        return m_lstAllActivities;
    }

    public uint backgroundPicture(int m_iParamLimit)
    {
        // Runs in the activity state, not the formula state, with the int passed straight through.
        LuaFunction func = m_luaActivity.GetFunction("backgroundPicture");
        return Convert.ToUInt32(func.Call(m_iParamLimit)[0]);
    }


    //获取每日任务
    public List<StaticTaskDataInfo> GetTask()
    {
        // Because the list is returned by reference, a caller's earlier result empties here too.
        m_Task.Clear(); //清除数据
        LuaFunction func = m_luaTask.GetFunction("InitAllClientTaskData");
        func.Call();
        return m_Task;
    }

    public void SetInitAllClientTaskData(StaticTaskDataInfo task)
    {
        // Appends with no check, so a task pushed twice appears twice.
        m_Task.Add(task);
    }
    //获取成就
    public List<StaticAchDataInfo> GetAchievement()
    {
        m_lstAchievements.Clear(); //清除数据
        // The Lua name uses lowercase ach, matching SetInitAllClientachData.
        LuaFunction func = m_luaAchievement.GetFunction("InitAllClientachData");
        func.Call();
        return m_lstAchievements;
    }
    //添加成就数据
    public void SetInitAllClientachData(StaticAchDataInfo _ach)
    {
        m_lstAchievements.Add(_ach);
    }

    public Dictionary<ushort, StaticPrizeInfo> InitAllPrizeData()
    {
        // Cleared before the call, so the returned dictionary holds only the prizes added during
        // this call.
        m_lstPrizes.Clear();
        LuaFunction func = m_luaPrize.GetFunction("InitAllPrizeData");
        func.Call();
        return m_lstPrizes;
    }

    public void AddPrizeData(StaticPrizeInfo _parize)
    {
        // A repeated m_wPrizeID makes Dictionary.Add throw ArgumentException.
        m_lstPrizes.Add(_parize.m_wPrizeID, _parize);
    }
}
