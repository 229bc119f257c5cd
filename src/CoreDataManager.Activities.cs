/*
 * Keeps the client's copy of server-driven activities and handles the battle-flow replies, as part
 * of CoreDataManager. Server messages arrive in the On_MSG_* handlers, which parse the buffer and
 * pass the payload to insert, delete, reset or update helpers. These helpers keep three stores in
 * step: m_dicActivityEndTime holds local end times, m_dicActivityBattle and m_dicActivityNoBattle
 * hold the raw server records, and m_dicNoBattleActivity holds display objects keyed by the slot
 * number from GetNoBattleActivityCustomID. After a no-battle change, the main page's two reward
 * badges are recomputed through CheckNormalActivity and CheckTimeActivity. The battle handlers
 * stop the pending message timer, apply rewards and raise SocketMessageEvent callbacks looked up
 * by ids built with MakeWord.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class CoreDataManager
{
    private void On_MSG_CG_ACTIVITY_INSERT_ACTIVITY_NOBATTLE_CMD(CacheMessage _msg)
    {
        // The handlers for the insert, delete and reset messages each build the typed message from
        // the raw buffer, then hand only its payload to the matching private helper.
        MSG_CG_ACTIVITY_INSERT_ACTIVITY_NOBATTLE_CMD response = new MSG_CG_ACTIVITY_INSERT_ACTIVITY_NOBATTLE_CMD(_msg.msgBuffer);
        InsertNoBattleActivity(response.m_sActivity);
    }
    private void On_MSG_CG_ACTIVITY_INSERT_ACTIVITY_BATTLE_CMD(CacheMessage _msg)
    {
        MSG_CG_ACTIVITY_INSERT_ACTIVITY_BATTLE_CMD response = new MSG_CG_ACTIVITY_INSERT_ACTIVITY_BATTLE_CMD(_msg.msgBuffer);
        InsertBattleActivity(response.m_sActivity);
    }
    private void On_MSG_CG_ACTIVITY_DELETE_ACTIVITY_CMD(CacheMessage _msg)
    {
        MSG_CG_ACTIVITY_DELETE_ACTIVITY_CMD response = new MSG_CG_ACTIVITY_DELETE_ACTIVITY_CMD(_msg.msgBuffer);
        DeleteActivity(response.m_wActivityID);
    }
    private void On_MSG_CG_ACTIVITY_RESET_BATTLE_CONDITION_CMD(CacheMessage _msg)
    {
        MSG_CG_ACTIVITY_RESET_BATTLE_CONDITION_CMD response = new MSG_CG_ACTIVITY_RESET_BATTLE_CONDITION_CMD(_msg.msgBuffer);
        ResetBattleActivity(response.m_sActivity);
    }

    //! 活动奖励立即发放
    private void On_MSG_CG_ACTIVITY_IMMEDIATELYPRIZEPACK_CMD(CacheMessage _msg)
    {
        MSG_CG_ACTIVITY_IMMEDIATELYPRIZEPACK_CMD response = new MSG_CG_ACTIVITY_IMMEDIATELYPRIZEPACK_CMD(_msg.msgBuffer);
        // Each PlayerGet* call here receives the packet amount, and its UInt32 return value is
        // what the reward window shows for that resource.
        UInt32 diamond = PlayerGetDiamond(response.m_sGiveItemPacket_Immediately.m_dwDiamond);
        UInt32 money = PlayerGetMoney(response.m_sGiveItemPacket_Immediately.m_dwMoney);
        UInt32 friendPoint = PlayerGetFriendPoint(response.m_sGiveItemPacket_Immediately.m_dwFriendPoint);
        UInt32 soulPoint = PlayerGetSoulPoint(response.m_sGiveItemPacket_Immediately.m_dwSoulPoint);
        UInt32 pvpPoint = PlayerGetPVPPoint(response.m_sGiveItemPacket_Immediately.m_dwPVPPoint);
        //! 加Card
        if (response.m_sGiveItemPacket_Immediately.m_byCardCount > 0)
        {
            // Cards are added only when the count byte is positive, but the card array is still
            // passed to the reward window whatever the count.
            PlayerGetCards(response.m_sGiveItemPacket_Immediately.m_arrCards);
        }
        //! 加Item
        int[] itemIndex;
        if (response.m_sGiveItemPacket_Immediately.m_byItemCount > 0)
        {
            itemIndex = PlayerGetItem(response.m_sGiveItemPacket_Immediately.m_arrItems);
        }
        else
        {
            // An empty array, not null, keeps the reward response's item-index argument usable
            // when the packet carries no items.
            itemIndex = new int[0];
        }

        if (diamond > 0)
        {
            // Only a positive diamond amount is reported to the reward-tracking call under the
            // "Prize" label.
            TDGAVirtualCurrency.OnReward(diamond, "Prize");
        }

        PrizeGetPriceResponse prizeResponse = new PrizeGetPriceResponse(money, diamond, pvpPoint, soulPoint, friendPoint,
            response.m_sGiveItemPacket_Immediately.m_arrCards, response.m_sGiveItemPacket_Immediately.m_arrItems, itemIndex);
        // The reward window is shown after every currency, card and item above has been applied.
        RewardUIViewManager.instance.ShowUp(prizeResponse);
    }

    private void On_MSG_CG_ACTIVITY_RESET_NOBATTLE_CONDITION_CMD(CacheMessage _msg)
    {
        MSG_CG_ACTIVITY_RESET_NOBATTLE_CONDITION_CMD response = new MSG_CG_ACTIVITY_RESET_NOBATTLE_CONDITION_CMD(_msg.msgBuffer);
        ResetNoBattleActivity(response.m_sActivity);
    }

    //! 初始化活动时间
    private void InitActivityEndTime(sActivityData_ForClient[] _endTimes)
    {
        // Clearing first makes this a full replacement, so an activity missing from the new list
        // loses its end time.
        m_dicActivityEndTime.Clear();
        for (int i = 0; i < _endTimes.Length; i++)
        {
            // The server sends remaining seconds, not an end time. They become an absolute local
            // time here, so 3600 seconds received at 10:00 is stored as 11:00 by the device clock.
            m_dicActivityEndTime.Add(_endTimes[i].m_wActivityID, DateTime.Now.AddSeconds(_endTimes[i].m_dwSecond));
        }
    }

    /// <summary>
    /// Builds one chapter entry per battle activity from the static activity table. Each battle
    /// activity id must also have an end-time entry, or the dictionary lookup throws.
    /// </summary>
    public ActivityChapter[] GetActivityInstanceDungeon()
    {
        List<ActivityChapter> chapters = new List<ActivityChapter>();
        for (int i = 0; i < m_dicActivityBattle.Count; ++i)
        {
            var activity = CoreStaticDataManager.instance.m_dicAllActivities[m_dicActivityBattle.Keys.ElementAt(i)];
            ActivityChapter newChapter = new ActivityChapter();
            newChapter.m_wChapter = activity.m_wChapter;
            newChapter.m_activityType = activity.m_szActivityActivityBattle;
            // The remaining time is computed from the stored end time. An end time 90 seconds in
            // the past gives -90, which the branch below clamps to 0.
            int time = (int)(m_dicActivityEndTime[activity.m_wID] - DateTime.Now).TotalSeconds;
            newChapter.m_iTime = time;
            if (time < 0)
            {
                newChapter.m_iTime = 0;
            }
            chapters.Add(newChapter);
        }

        return chapters.ToArray();
    }

    //! 获取活动剩余次数
    public int GetActivityBattleTimeLeft(ushort id)
    {
        for (int i = 0; i < m_dicActivityBattle.Count; ++i)
        {
            for (int j = 0; j < m_dicActivityBattle.Values.ElementAt(i).m_arrBattles.Length; ++j)
            {
                if (m_dicActivityBattle.Values.ElementAt(i).m_arrBattles[j].m_wActivityBattleID == id)
                {
                    // The VIP bonus is indexed by m_byVIP, so the VIP table must hold an entry for
                    // the current level.
                    return CoreStaticDataManager.instance.m_dicAllActivities[m_dicActivityBattle.Values.ElementAt(i).m_wActivityID].m_iParamLimit + CoreStaticDataManager.instance.m_playerVip[m_byVIP].m_byFuBenBattleTimes
                        - m_dicActivityBattle.Values.ElementAt(i).m_arrBattles[j].m_iParam;
                }
            }
        }

        return 0;
    }

    //! 获取限时招募活动的ID
    public ushort GetLimitRecruit()
    {
        for (int i = 0; i < m_dicActivityEndTime.Count; ++i)
        {
            if (CoreStaticDataManager.instance.m_dicAllActivities[m_dicActivityEndTime.Keys.ElementAt(i)].m_byType == (byte)eActivityType.eActivityType_XianShiZhaoMu)
            {
                return CoreStaticDataManager.instance.m_dicAllActivities[m_dicActivityEndTime.Keys.ElementAt(i)].m_wID;
            }
        }

        return 0;
    }

    //! 初始化招募相关的活动信息
    private void InitNoBattleActivity(sActivityNoBattle_ForClient[] _activitys)
    {
        // Clearing and re-adding replaces the raw records, but slots already in
        // m_dicNoBattleActivity are only overwritten, not removed.
        m_dicActivityNoBattle.Clear();
        for (int i = 0; i < _activitys.Length; i++)
        {
            m_dicActivityNoBattle.Add(_activitys[i].m_wActivityID, _activitys[i]);
            // The display object must be built after the raw record is added, because
            // AddGameNoBattleActivity reads that record by id.
            AddGameNoBattleActivity(_activitys[i].m_wActivityID);
        }

        // The badges are computed once after the whole list is loaded, not after each activity.
        MainPageUIViewManager.instance.SetNormalActivityPoint(CheckNormalActivity());
        MainPageUIViewManager.instance.SetTimeActivityPoint(CheckTimeActivity());
    }

    //! 初始化副本相关的活动信息
    private void InitBattleActivity(sActivityBattle_ForClient[] _activitys)
    {
        // A full replacement of the battle records. No display objects or badges depend on these
        // records.
        m_dicActivityBattle.Clear();
        for (int i = 0; i < _activitys.Length; i++)
        {
            m_dicActivityBattle.Add(_activitys[i].m_wActivityID, _activitys[i]);
        }
    }

    //! 更新不需要战斗的活动
    private void UpdateNoBattleActivity(MSG_CG_ACTIVITY_UPDATE_NOBATTLE_CONDITION_CMD _update)
    {
        // The assert only reports a missing id. The indexer on the next line would still throw for
        // an unknown id.
        UnityAssert.Assert(m_dicActivityNoBattle.ContainsKey(_update.m_wActivityID), string.Format("id : {0} activity dont contained!", _update.m_wActivityID));
        m_dicActivityNoBattle[_update.m_wActivityID].m_iParam = _update.m_iParam;

        GameActivity activity = CoreStaticDataManager.instance.GetActivityByID(_update.m_wActivityID);
        // Only activity types that map to a slot keep a display object. For those, the progress
        // value is copied so the UI and the raw record agree.
        int type = GetNoBattleActivityCustomID(activity.m_byType);
        if (type != -1)
        {
            m_dicNoBattleActivity[type].m_iParams = _update.m_iParam;
        }

        //! 是否有可领取，显示图片
        MainPageUIViewManager.instance.SetNormalActivityPoint(CheckNormalActivity());
        MainPageUIViewManager.instance.SetTimeActivityPoint(CheckTimeActivity());
    }

    /// <summary>
    /// Maps an activity type byte to the fixed slot key used in m_dicNoBattleActivity. Any type not
    /// listed returns -1, meaning it has no display object. The CheckCanGetEnergy check reads slot
    /// 1, the value returned here for LinQuTiLi.
    /// </summary>
    private int GetNoBattleActivityCustomID(byte type)
    {
        switch ((eActivityType)type)
        {
            case eActivityType.eActivityType_LinQuTiLi:
                return 1;
            case eActivityType.eActivityType_ZhaoCaiJingBao:
                return 5;
            case eActivityType.eActivityType_QiFuJiangHun:
                return 6;
            case eActivityType.eActivityType_QiTianDengLu:
                return 2;
            case eActivityType.eActivityType_Singnin:
                return 0;
            case eActivityType.eActivityType_LeiJiChongZhi:  //!< 累计充值
                return 10;
            case eActivityType.eActivityType_LianDengSongLi:  //!< 新服连登
                return 11;
            case eActivityType.eActivityType_XianShiWuPing:  //!< 限时兑换
                return 12;
        }

        return -1;
    }

    /// <summary>
    /// Builds or replaces the display object for one no-battle activity from the static table and
    /// the raw server record. Activities whose type shares a slot overwrite each other, so the last
    /// one built wins.
    /// </summary>
    private void AddGameNoBattleActivity(ushort activityID)
    {
        GameActivity activity = CoreStaticDataManager.instance.GetActivityByID(activityID);
        int type = GetNoBattleActivityCustomID(activity.m_byType);
        if (type == -1)
        {
            return;
        }
        GameNoBattleActivity gameActivity = new GameNoBattleActivity();
        gameActivity.m_id = activity.m_wID;
        gameActivity.m_szName = activity.m_szActivityName;
        gameActivity.m_szDescription_1 = activity.m_szActivityDescription1;
        gameActivity.m_szDescription_2 = activity.m_szActivityDescription2;
        gameActivity.m_szDescription_3 = activity.m_szActivityDescription3;
        gameActivity.m_eType = (eActivityType)activity.m_byType;
        gameActivity.m_iMaxCount = activity.m_iParamLimit;
        // The progress value is copied from the raw record, so the raw record must be stored
        // before this runs.
        gameActivity.m_iParams = m_dicActivityNoBattle[activityID].m_iParam;
        // One goods entry is made per configured goods id. The server's reward array must be at
        // least as long as the configured goods list, since it is indexed by the same i.
        gameActivity.m_arrGoodInfos = new SingleStoreGood[activity.activityGoodsID.Count];
        for (int i = 0; i < activity.activityGoodsID.Count; i++)
        {
            // Only the first element of each goods id entry is used as the market list key.
            gameActivity.m_arrGoodInfos[i] = new SingleStoreGood(CoreStaticDataManager.instance.m_marketList[activity.activityGoodsID[i][0]], m_dicActivityNoBattle[activityID].m_arrActivityRewards[i]);
        }
        // Replacing an existing slot keeps the call usable both for a first insert and for a
        // reset.
        if (m_dicNoBattleActivity.ContainsKey(type))
        {
            m_dicNoBattleActivity[type] = gameActivity;
        }
        else
        {
            m_dicNoBattleActivity.Add(type, gameActivity);
        }
    }

    //! 更新需要战斗的活动
    private void UpdateBattleActivity(MSG_CG_ACTIVITY_UPDATE_BATTLE_CONDITION_CMD _update)
    {
        UnityAssert.Assert(m_dicActivityBattle.ContainsKey(_update.m_wActivityID), string.Format("id : {0} activity dont contained!", _update.m_wActivityID));
        // The loop has no break, so every sub-battle with the matching id gets the new param.
        for (int i = 0; i < m_dicActivityBattle[_update.m_wActivityID].m_arrBattles.Length; i++)
        {
            if (m_dicActivityBattle[_update.m_wActivityID].m_arrBattles[i].m_wActivityBattleID == _update.m_wBattleID)
            {
                m_dicActivityBattle[_update.m_wActivityID].m_arrBattles[i].m_iParam = _update.m_iParam;
            }
        }
    }

    //! 更新活动剩余兑换次数
    private void UpdateNoBattleActivityReward(MSG_CG_ACTIVITY_UPDATE_NOBATTLE_REWARDS_CMD _update)
    {
        UnityAssert.Assert(m_dicActivityNoBattle.ContainsKey(_update.m_wActivityID), string.Format("id : {0} activity dont contained!", _update.m_wActivityID));
        // The raw record takes the server's goods array, and the loop below copies element by
        // element into the display goods. The update array must be at least as long as the display
        // goods list.
        m_dicActivityNoBattle[_update.m_wActivityID].m_arrActivityRewards = _update.m_arrGoods;
        GameActivity activity = CoreStaticDataManager.instance.GetActivityByID(_update.m_wActivityID);
        int type = GetNoBattleActivityCustomID(activity.m_byType);
        if (type != -1)
        {
            for (int i = 0; i < m_dicNoBattleActivity[type].m_arrGoodInfos.Length; i++)
            {
                m_dicNoBattleActivity[type].m_arrGoodInfos[i].m_BuyPack = _update.m_arrGoods[i];
            }
        }

        //! 是否有可领取
        MainPageUIViewManager.instance.SetNormalActivityPoint(CheckNormalActivity());
        MainPageUIViewManager.instance.SetTimeActivityPoint(CheckTimeActivity());
    }

    //! 活动开始
    private void ActivityStart(sActivityData_ForClient _activity)
    {
        // Starting an activity that already has an end time trips the assert, and Add would also
        // throw on the duplicate key.
        UnityAssert.Assert(!m_dicActivityEndTime.ContainsKey(_activity.m_wActivityID), string.Format("id : {0} activity contained!", _activity.m_wActivityID));
        m_dicActivityEndTime.Add(_activity.m_wActivityID, System.DateTime.Now.AddSeconds(_activity.m_dwSecond));
    }

    //! 活动结束
    private void ActivityClose(ushort _id)
    {
        UnityAssert.Assert(m_dicActivityEndTime.ContainsKey(_id), string.Format("id : {0} activity dont contained!", _id));
        // Removing the end time also drops the activity from GetLimitRecruit's search. The raw and
        // display records are untouched here and only go away through DeleteActivity.
        m_dicActivityEndTime.Remove(_id);

        //! 是否有可领取
        MainPageUIViewManager.instance.SetNormalActivityPoint(CheckNormalActivity());
        MainPageUIViewManager.instance.SetTimeActivityPoint(CheckTimeActivity());
    }

    //! 插入一个新活动
    private void InsertNoBattleActivity(sActivityNoBattle_ForClient _activity)
    {
        UnityAssert.Assert(!m_dicActivityNoBattle.ContainsKey(_activity.m_wActivityID), string.Format("id : {0} activity contained!", _activity.m_wActivityID));
        m_dicActivityNoBattle.Add(_activity.m_wActivityID, _activity);
        // Same order as in InitNoBattleActivity: raw record first, then the display object built
        // from it, then a badge refresh.
        AddGameNoBattleActivity(_activity.m_wActivityID);

        MainPageUIViewManager.instance.SetNormalActivityPoint(CheckNormalActivity());
        MainPageUIViewManager.instance.SetTimeActivityPoint(CheckTimeActivity());
    }

    //! 插入一个新活动
    private void InsertBattleActivity(sActivityBattle_ForClient _activity)
    {
        // Battle activities have no display object or badge, so inserting one only stores the
        // record.
        UnityAssert.Assert(!m_dicActivityBattle.ContainsKey(_activity.m_wActivityID), string.Format("id : {0} activity contained!", _activity.m_wActivityID));
        m_dicActivityBattle.Add(_activity.m_wActivityID, _activity);
    }

    //! 删除一个活动
    private void DeleteActivity(ushort _id)
    {
        UnityAssert.Assert(m_dicActivityBattle.ContainsKey(_id) || m_dicActivityNoBattle.ContainsKey(_id), string.Format("id : {0} activity dont contained!", _id));
        // Battle records are checked first. If an id were in both dictionaries, only the battle
        // record would be removed.
        if (m_dicActivityBattle.ContainsKey(_id))
        {
            m_dicActivityBattle.Remove(_id);
        }
        else if (m_dicActivityNoBattle.ContainsKey(_id))
        {
            m_dicActivityNoBattle.Remove(_id);
            // The type is read from the static table, so the id must still exist there. Removing
            // the slot also removes any other activity's display object that shared the slot.
            int type = GetNoBattleActivityCustomID(CoreStaticDataManager.instance.GetActivityByID(_id).m_byType);
            if (type != -1)
            {
                m_dicNoBattleActivity.Remove(type);
            }
        }
    }

    //! 重置需要战斗活动
    private void ResetBattleActivity(sActivityBattle_ForClient _activity)
    {
        UnityAssert.Assert(m_dicActivityBattle.ContainsKey(_activity.m_wActivityID), string.Format("id : {0} activity dont contained!", _activity.m_wActivityID));
        // The whole server record replaces the old one, including all sub-battle counters.
        m_dicActivityBattle[_activity.m_wActivityID] = _activity;
    }

    //! 重置不需要战斗活动
    private void ResetNoBattleActivity(sActivityNoBattle_ForClient _activity)
    {
        UnityAssert.Assert(m_dicActivityNoBattle.ContainsKey(_activity.m_wActivityID), string.Format("id : {0} activity dont contained!", _activity.m_wActivityID));
        m_dicActivityNoBattle[_activity.m_wActivityID] = _activity;

        // The display object is rebuilt from the replaced record so that its goods and progress
        // match the reset state.
        AddGameNoBattleActivity(_activity.m_wActivityID);
        //! 是否有可领取，显示图片
        MainPageUIViewManager.instance.SetNormalActivityPoint(CheckNormalActivity());
        MainPageUIViewManager.instance.SetTimeActivityPoint(CheckTimeActivity());
    }

    //! 检查是否有能领取的东西
    private bool CheckNormalActivity()
    {
        // The checks are ordered and short-circuit, so the badge is set as soon as any one reward
        // is claimable: sign-in, VIP, first top-up, energy, then the cumulative login.
        if (CheckCanSignin())
        {
            return true;
        }

        if (CheckCanGetVIPPrize())
        {
            return true;
        }

        if (CheckCanGetShouChongPrize())
        {
            return true;
        }

        if (CheckCanGetEnergy())
        {
            return true;
        }

        if (CheckCanLeijiDenglu())
        {
            return true;
        }

        return false;
    }

    //! 检查是否有新的活动可以领取。
    private bool CheckTimeActivity()
    {
        // Both slot checks are guarded with ContainsKey because CheckCanXinFuLianDeng and
        // CheckCanLeiJiChongZhi index the dictionary without checking.
        if (m_dicNoBattleActivity.ContainsKey(XINFULIANDENG) && CheckCanXinFuLianDeng())
        {
            return true;
        }

        if (m_dicNoBattleActivity.ContainsKey(LEIJICHONGZHI) && CheckCanLeiJiChongZhi())
        {
            return true;
        }

        return false;
    }

    #region 签到

    //! 获取签到了几天
    public int GetSignInDayIndex()
    {
        // The stored progress counts from 1, so a param of 3 gives day index 2. It throws if the
        // sign-in slot has no display object.
        return m_dicNoBattleActivity[(int)eActivityRewardSetType.eActivityRewardSetType_DayActivePrize].m_iParams - 1;
    }
    //! 检查能否签到，每日只能一次
    public bool CheckCanSignin()
    {
        // The ContainsKey test comes first, so a missing sign-in slot returns false instead of
        // throwing in GetSignInDayIndex.
        return m_dicNoBattleActivity.ContainsKey((int)eActivityRewardSetType.eActivityRewardSetType_DayActivePrize) && CheckSigninState(GetSignInDayIndex());
    }
    //! 检查状态
    public bool CheckSigninState(int index)
    {
        // A goods entry is claimable while its bought count is below its limit, for example bought
        // 0 with a limit of 1.
        return m_dicNoBattleActivity[(int)eActivityRewardSetType.eActivityRewardSetType_DayActivePrize].m_arrGoodInfos[index].m_BuyPack.m_byBuyCount <
            m_dicNoBattleActivity[(int)eActivityRewardSetType.eActivityRewardSetType_DayActivePrize].m_arrGoodInfos[index].m_byOnlyBuy;
    }
    #endregion

    #region 体力

    //! 检查是否可以领取
    public bool CheckCanGetEnergy()
    {
        // Slot 1 holds the LinQuTiLi activity, and any positive progress value counts as
        // claimable.
        return m_dicNoBattleActivity.ContainsKey(1) && m_dicNoBattleActivity[1].m_iParams > 0;
    }
    #endregion

    #region 七天连登

    //! 获取登录了几天
    public int GetLeijiDengluDayIndex()
    {
        return m_dicNoBattleActivity[(int)eActivityRewardSetType.eActivityRewardSetType_LeiJiDengLu].m_iParams - 1;
    }
    //! 检查是否有可领取的奖励
    public bool CheckCanLeijiDenglu()
    {
        if (!m_dicNoBattleActivity.ContainsKey((int)eActivityRewardSetType.eActivityRewardSetType_LeiJiDengLu))
            return false;
        // The upper bound is inclusive, so a param of 3 scans days 0, 1 and 2 for any reward not
        // yet fully claimed. A param of 0 gives bound -1, and the loop does not run.
        for (int i = 0; i <= GetLeijiDengluDayIndex(); i++)
        {
            if (CheckLeijiDengluState(i))
                return true;
        }
        return false;
    }
    //! 检查状态
    public bool CheckLeijiDengluState(int index)
    {
        return m_dicNoBattleActivity[(int)eActivityRewardSetType.eActivityRewardSetType_LeiJiDengLu].m_arrGoodInfos[index].m_BuyPack.m_byBuyCount <
            m_dicNoBattleActivity[(int)eActivityRewardSetType.eActivityRewardSetType_LeiJiDengLu].m_arrGoodInfos[index].m_byOnlyBuy;
    }
    #endregion
    #region 累计充值

    //! 获取累计充值信息
    public int GetLeiJiChongZhiDayIndex()
    {
        return m_dicNoBattleActivity[LEIJICHONGZHI].m_iParams - 1;
    }
    //! 检查是否有可领取的奖励
    public bool CheckCanLeiJiChongZhi()
    {
        // This method does not check that the slot exists, so callers must do so, as
        // CheckTimeActivity does. The scan covers indices 0 through param-1.
        for (int i = 0; i <= GetLeiJiChongZhiDayIndex(); i++)
        {
            if (CheckLeiJiChongZhiState(i))
            {
                return true;
            }
        }

        return false;
    }
    //! 检查状态
    public bool CheckLeiJiChongZhiState(int index)
    {
        return m_dicNoBattleActivity[LEIJICHONGZHI].m_arrGoodInfos[index].m_BuyPack.m_byBuyCount < m_dicNoBattleActivity[LEIJICHONGZHI].m_arrGoodInfos[index].m_byOnlyBuy;
    }
    #endregion

    #region 限时兑换
    //! 检查剩余限时兑换次数
    public int CheckXianShiDuiHuanState(int index)
    {
        // Returns the remaining exchanges as limit minus bought, for example 5 - 2 = 3. The byte
        // operands are promoted to int, so the result can go below zero.
        return m_dicNoBattleActivity[XIANSHIDUIHUAN].m_arrGoodInfos[index].m_byOnlyBuy - m_dicNoBattleActivity[XIANSHIDUIHUAN].m_arrGoodInfos[index].m_BuyPack.m_byBuyCount;
    }
    #endregion

    #region 新服连
    //! 获取新服连登信息
    public int GetXinFuLianDengDayIndex()
    {
        return m_dicNoBattleActivity[XINFULIANDENG].m_iParams - 1;
    }
    //! 检查是否有可领取的奖励
    public bool CheckCanXinFuLianDeng()
    {
        // Same inclusive scan as the cumulative top-up check, with the same need for the slot to
        // exist beforehand.
        for (int i = 0; i <= GetXinFuLianDengDayIndex(); i++)
        {
            if (CheckXinFuLianDengState(i))
            {
                return true;
            }
        }

        return false;
    }
    //! 检查状态
    public bool CheckXinFuLianDengState(int index)
    {
        return m_dicNoBattleActivity[XINFULIANDENG].m_arrGoodInfos[index].m_BuyPack.m_byBuyCount < m_dicNoBattleActivity[XINFULIANDENG].m_arrGoodInfos[index].m_byOnlyBuy;
    }
    #endregion

    #region 招财进宝

    //! 获取钻石购买可刷新的次数
    public int GetMaxZhaoCaiJinBaoCount()
    {
        // The maximum is the activity's base limit plus the VIP table's extra count for the
        // current VIP level.
        return (int)(m_dicNoBattleActivity[(int)eActivityRewardSetType.eActivityRewardSetType_ZhaoCaiJingBao].m_iMaxCount +
            CoreStaticDataManager.instance.m_playerVip[VIP].m_byZhaoCaiJinBaoTimes);
    }

    //! 获取已经刷新了的次数
    public int GetNowZhaoCaiJinBaoCount()
    {
        // The stored param counts from 1, so a param of 1 means no refresh has been used yet.
        return m_dicNoBattleActivity[(int)eActivityRewardSetType.eActivityRewardSetType_ZhaoCaiJingBao].m_iParams - 1;
    }

    //! 获取现在购买的消费
    public uint GetNowZhaoCaiJinBaoCost()
    {
        // The goods index is capped at 14: a count of 20 prices as entry 14. The goods list
        // therefore needs at least 15 entries once the count reaches 14.
        return m_dicNoBattleActivity[(int)eActivityRewardSetType.eActivityRewardSetType_ZhaoCaiJingBao].
            m_arrGoodInfos[Mathf.Min(GetNowZhaoCaiJinBaoCount(), 14)].m_cost.m_dwDiamond;
    }
    #endregion

    #region 祈福降魂

    //! 获取钻石购买可刷新的次数
    public int GetMaxQiFuJiangHunCount()
    {
        // Same form as the ZhaoCaiJingBao maximum: the base limit plus the VIP bonus for this
        // activity.
        return (int)(m_dicNoBattleActivity[(int)eActivityRewardSetType.eActivityRewardSetType_QiFuJiangHun].m_iMaxCount +
            CoreStaticDataManager.instance.m_playerVip[VIP].m_byQiFuJiangHunTimes);
    }

    //! 获取已经刷新了的次数
    public int GetNowQiFuJiangHunCount()
    {
        return m_dicNoBattleActivity[(int)eActivityRewardSetType.eActivityRewardSetType_QiFuJiangHun].m_iParams - 1;
    }

    //! 获取现在购买的消费
    public uint GetNowQiFuJiangHunCost()
    {
        // Same cap at index 14 as GetNowZhaoCaiJinBaoCost, so later refreshes keep the price of
        // entry 14.
        return m_dicNoBattleActivity[(int)eActivityRewardSetType.eActivityRewardSetType_QiFuJiangHun].
            m_arrGoodInfos[Mathf.Min(GetNowQiFuJiangHunCount(), 14)].m_cost.m_dwDiamond;
    }

    #endregion

    #region VIP

    //! 检查能否VIP等级领取奖励
    public bool CheckCanGetVIPPrize()
    {
        // Checks the prize entries below the current level: with m_byVIP 4, indices 0, 1 and 2 are
        // tested. At level 0 or 1 the loop does not run.
        for (int i = 1; i < m_byVIP; i++)
        {
            if (CheckVIPPrizeState(i - 1))
                return true;
        }
        return false;
    }
    //! 检查状态
    public bool CheckVIPPrizeState(int index)
    {
        // A VIP prize is claimable while its prize id is absent from the list of already claimed
        // prizes.
        return !m_lstGetedPrizes.Contains(CoreStaticDataManager.instance.m_arrVipPrizes[index].m_wPrizeID);
    }
    #endregion

    #region 首充

    //! 检查能否领取首充奖励
    public bool CheckCanGetShouChongPrize()
    {
        // Requires a positive RMB total, a configured first top-up prize and that prize id not yet
        // claimed. The null test keeps the id lookup from running without configuration.
        return RMB > 0 && CoreStaticDataManager.instance.m_cShouChongPrizes != null && !instance.m_lstGetedPrizes.Contains(CoreStaticDataManager.instance.m_cShouChongPrizes.m_wPrizeID);
    }
    #endregion
    #region 业务逻辑

    #region 战斗

    //! 游戏战斗章节状况 1 - 6
    #region new
    public List<BattleScheduleForPacket> PlayerBattleSceneList
    {
        get
        {
            // The list is created lazily on first access, so readers through this property never
            // get null.
            if (m_arrBattleSceneList == null)
            {
                m_arrBattleSceneList = new List<BattleScheduleForPacket>();
            }
            return m_arrBattleSceneList;
        }
    }
    #endregion
    /// <summary>
    /// Counts the chapter's static scenes that have a non-zero state in the scene list, then grades
    /// the count. With 5 scenes, 0 or 1 cleared gives 0, 2 to 4 give 1, and 5 give 2. The field is
    /// read directly, not through PlayerBattleSceneList.
    /// </summary>
    public byte GetBattleSceneNumByChapterID(ushort chapterID)
    {
        List<StaticBattleScene> sSBS = CoreStaticDataManager.instance.GetBattleScenesByChapterId(chapterID);
        int sterNum = 0;
        for(int i = 0; i < sSBS.Count; i++)
        {
            for(int j = 0; j < m_arrBattleSceneList.Count; j++)
            {
                // A state of 0 counts as not cleared, and every matching list entry adds one, so a
                // scene listed twice counts twice.
                if(m_arrBattleSceneList[j].m_wBattleID == sSBS[i].m_id && (byte)m_arrBattleSceneList[j].m_bState != 0)
                {
                    sterNum ++;
                }
            }
        }

        if (sterNum <= 1)
            return 0;
        if(sterNum > 1 && sterNum < sSBS.Count)
            return 1;

        return 2;
    }
    /// <summary>
    /// Sums the non-zero state values of the chapter's scenes, treating each state as a star count:
    /// states 3, 2 and 0 give 5. The sum is cast to byte, so totals above 255 wrap.
    /// </summary>
    public byte GetStarByChapterID(ushort chapterID)
    {
        List<StaticBattleScene> sSBS = CoreStaticDataManager.instance.GetBattleScenesByChapterId(chapterID);
        int star = 0;
        for (int i = 0; i < sSBS.Count; i++)
        {
            for (int j = 0; j < m_arrBattleSceneList.Count; j++)
            {
                if (m_arrBattleSceneList[j].m_wBattleID == sSBS[i].m_id && (byte)m_arrBattleSceneList[j].m_bState != 0)
                {
                    star += (byte)m_arrBattleSceneList[j].m_bState;
                }
            }
        }
        return (byte)(star);
    }

    private void On_MSG_CG_CHARINFO_BATTLESCENESTATEQUERY_CMD(CacheMessage _msg)
    {
        MSG_CG_CHARINFO_BATTLESCENESTATEQUERY_CMD response = new MSG_CG_CHARINFO_BATTLESCENESTATEQUERY_CMD(_msg.msgBuffer);
        // The server's scene states replace the client's scene list through
        // InitPlayerBattleSceneState.
        InitPlayerBattleSceneState(response.m_arrBattleSceneStates);
    }

    //! 伙伴支援
    private void On_MSG_CG_BATTLE_REINFORCEMENTSLIST_ACK(CacheMessage _msg)
    {
        UInt16 eventId = SocketMessageConverter.MakeWord((byte)83, (byte)8);
        MSG_CG_BATTLE_REINFORCEMENTSLIST_ACK response = new MSG_CG_BATTLE_REINFORCEMENTSLIST_ACK(_msg.msgBuffer);
        if (response.m_byCount > 0)
        {
            // The list is cleared in both branches. Server entries fill it when any arrive, and
            // robot entries fill it when the server sends none.
            reinforcementList.Clear();
            InitReinforcemenInfo(response.m_arrReinforcements);
        }
        else
        {
            reinforcementList.Clear();
            InitRobotReinforcemenInfo();
        }
        // The event fires only when a listener is registered for this id, and it carries no
        // arguments.
        if (SocketMessageEvent.instance[eventId] != null)
        {
            SocketMessageEvent.instance[eventId](this, null);
        }

        // The pending request timer is disposed only after the list and the event are handled.
        MessageManager.s_instance.DisposeTimer();
    }

    //! 依然无法获取到援助列表
    private void On_MSG_CG_BATTLE_REINFORCEMENTSLIST_NAK(CacheMessage _msg)
    {
        MSG_CG_BATTLE_REINFORCEMENTSLIST_NAK response = new MSG_CG_BATTLE_REINFORCEMENTSLIST_NAK(_msg.msgBuffer);
        eREINFORCEMENTS_RESULTCODE resCode = (eREINFORCEMENTS_RESULTCODE)response.m_iResultCode;

        #region

        // Only result code 0 is reported through UnknowError. Every other failure code only stops
        // the timer.
        if (response.m_iResultCode == 0)
        {
            UnknowError("eREINFORCEMENTS_RESULTCODE" + resCode.ToString());
        }
        #endregion
        MessageManager.s_instance.DisposeTimer();
    }

    //! 申请进入关卡
    private void On_MSG_CG_BATTLE_ENTERBATTLE_ACK(CacheMessage _msg)
    {
        MessageManager.s_instance.DisposeTimer();

        UInt16 eventId = SocketMessageConverter.MakeWord((byte)83, (byte)21);
        MSG_CG_BATTLE_ENTERBATTLE_ACK response = new MSG_CG_BATTLE_ENTERBATTLE_ACK(_msg.msgBuffer);
        #region

        // Codes in the first group are reported through UnknowError. Success raises the event with
        // no arguments, the energy failure shows a localized warning, and any other code is
        // ignored.
        switch ((eBATTLE_RESULTCODE)response.m_iResultCode)
        {
            case eBATTLE_RESULTCODE.RC_ENTER_BATTLE_FAILED:
            case eBATTLE_RESULTCODE.RC_BATTLESCENE_ENTERROOM_NEED_SUCCESS:
            case eBATTLE_RESULTCODE.RC_BATTLESCENE_SCENEINFO_PARSER_FAILED:
            case eBATTLE_RESULTCODE.RC_BATTLESCENE_CHECKBIOGRAPHY_FAILED:
            case eBATTLE_RESULTCODE.RC_BATTLESCENE_CHECK_ACTIVITYTYPE_FAILED:
            case eBATTLE_RESULTCODE.RC_BATTLESCENE_SCENETYPE_ERROR:
            case eBATTLE_RESULTCODE.RC_CANENTERROOM_CARDMANAGER_NULL:
            case eBATTLE_RESULTCODE.RC_CANENTERROOM_GET_CARDSLOTCONTAINER_FAILED:
            case eBATTLE_RESULTCODE.RC_CANENTERROOM_PLAYERBATTLEARRAY_ERROR:
            case eBATTLE_RESULTCODE.RC_BATTLESCENE_CANENTERROOM_SUCCESS:
            case eBATTLE_RESULTCODE.RC_BATTLESCENE_SELECTREINFORCEMENT_FAILED:
                {
                    UnknowError("eBATTLE_RESULTCODE" + ((eBATTLE_RESULTCODE)response.m_iResultCode).ToString());
                    break;
                }
            case eBATTLE_RESULTCODE.RC_ENTER_BATTLE_SUCCESS:
                {
                    if (SocketMessageEvent.instance[eventId] != null)
                    {
                        SocketMessageEvent.instance[eventId](this, null);
                    }
                    break;
                }

            case eBATTLE_RESULTCODE.RC_BATTLESCENE_ENERGY_FAILED:
                {

                    WarnManager.instance.ShowUp(Localization.Get("112101"), Localization.Get("btn_ok"), null);
                }
                break;
            #endregion
            default:
                break;
        }

    }

    //! 战斗结束
    private void On_MSG_CG_BATTLE_OVERBATTLE_ACK(CacheMessage _msg)
    {
        // The timer is disposed before parsing, so it is stopped even if handling below throws.
        MessageManager.s_instance.DisposeTimer();

        UInt16 eventId = SocketMessageConverter.MakeWord((byte)83, (byte)27);
        MSG_CG_BATTLE_OVERBATTLE_ACK response = new MSG_CG_BATTLE_OVERBATTLE_ACK(_msg.msgBuffer);
        #region

        // Only success notifies listeners. The listed failure codes go to UnknowError, and
        // unlisted codes do nothing.
        switch ((eBATTLE_RESULTCODE)response.m_iResultCode)
        {
            case eBATTLE_RESULTCODE.RC_OVER_BATTLE_SUCCESS:
                {
                    if (SocketMessageEvent.instance[eventId] != null)
                    {
                        SocketMessageEvent.instance[eventId](this, null);
                    }
                }
                break;
            case eBATTLE_RESULTCODE.RC_OVER_BATTLE_FAILED:
            case eBATTLE_RESULTCODE.RC_OVER_BATTLE_CARDBIOGRAPHY_FAILED:
            case eBATTLE_RESULTCODE.RC_OVER_BATTLE_STATE_ERROR:
            case eBATTLE_RESULTCODE.RC_OVER_BATTLE_SAVE_BATTLESENCE_ERROR:
            case eBATTLE_RESULTCODE.RC_OVER_BATTLE_CHECKBIOGRAPHYSCENE_ERROR:
            case eBATTLE_RESULTCODE.RC_OVER_BATTLE_CARDMANAGER_NULL:
            case eBATTLE_RESULTCODE.RC_OVER_BATTLE_FIND_BATTLESENCE_ERROR:
            case eBATTLE_RESULTCODE.RC_OVER_BATTLE_BATTLESCENEID_ERROR:
                {
                    UnknowError("eBATTLE_RESULTCODE" + ((eBATTLE_RESULTCODE)response.m_iResultCode).ToString());
                }
                break;
            default:
                break;
        }
        #endregion
    }

    //! 战斗Drop掉落的卡
    private void On_MSG_CG_BATTLE_BATTLESCENEDROP_CMD(CacheMessage _msg)
    {
        MessageManager.s_instance.DisposeTimer();

        UInt16 eventId = SocketMessageConverter.MakeWord((byte)83, (byte)31);
        MSG_CG_BATTLE_BATTLESCENEDROP_CMD response = new MSG_CG_BATTLE_BATTLESCENEDROP_CMD(_msg.msgBuffer);
        //! 掉落奖励和升级 升级次数
        UInt32 money = PlayerGetMoney(response.m_sDropInfoParket.m_dwMoney);
        UInt32 exp = PlayerGetExp(response.m_sDropInfoParket.m_dwExp);
        UInt32 friendPoint = PlayerGetFriendPoint(response.m_sDropInfoParket.m_dwFriendPoint);
        byte num = GetLevelUpNumber();
        #region 友情点

        #endregion
        //! 加Card
        if (response.m_sDropInfoParket.m_byCardCount > 0)
        {
            PlayerGetCards(response.m_sDropInfoParket.m_arrCards);
        }
        //! 加Item
        int[] itemIndex;
        if (response.m_sDropInfoParket.m_byItemCount > 0)
        {
            itemIndex = PlayerGetItem(response.m_sDropInfoParket.m_arrItems);
        }
        else
        {
            itemIndex = new int[0];
        }

        // The analytics record receives the same cards, items and indices as the drop event, after
        // the inventory has been updated.
        MyDataAnalytics.instance.BattleReward(response.m_sDropInfoParket.m_arrCards, response.m_sDropInfoParket.m_arrItems, itemIndex);
        #region
        if (SocketMessageEvent.instance[eventId] != null)
        {
            // The event is raised with a null sender and a BattleDropResponse carrying the
            // level-up count, amounts and dropped goods.
            SocketMessageEvent.instance[eventId](null, new BattleDropResponse(num, friendPoint, money, exp,
                response.m_sDropInfoParket.m_arrCards, response.m_sDropInfoParket.m_arrItems, itemIndex));
        }
        #endregion
    }

    //! 战斗复活
    private void On_MSG_CG_BATTLE_GAMEREVIVE_ACK(CacheMessage _msg)
    {
        UInt16 eventId = SocketMessageConverter.MakeWord((byte)83, (byte)23);
        MSG_CG_BATTLE_GAMEREVIVE_ACK response = new MSG_CG_BATTLE_GAMEREVIVE_ACK(_msg.msgBuffer);
        #region
        switch ((eBATTLE_RESULTCODE)response.m_iResultCode)
        {
            case eBATTLE_RESULTCODE.RC_BATTLE_REVIVE_SUCCESS:
                // A successful revive is recorded as one "GameRevive" purchase with a price of 100
                // before listeners are told.
                TDGAItem.OnPurchase("GameRevive", 1, 100);
                if (SocketMessageEvent.instance[eventId] != null)
                {
                    // Success passes this manager and the revive times, while failure below passes
                    // null for both, so listeners can tell the two apart by the sender.
                    SocketMessageEvent.instance[eventId](this, new GameReviveResponse(response.m_sTimes));
                }
                break;
            case eBATTLE_RESULTCODE.RC_BATTLE_REVIVE_FAILE:
                {
                    if (SocketMessageEvent.instance[eventId] != null)
                    {
                        SocketMessageEvent.instance[eventId](null, null);
                    }
                }
                break;
            default:
                break;
        }
        // Unlike the enter and over handlers, the timer is disposed here only after the result is
        // handled.
        MessageManager.s_instance.DisposeTimer();
        #endregion
    }

    #endregion


    #endregion
}
