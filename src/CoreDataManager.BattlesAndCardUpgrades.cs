/*
 * Part of CoreDataManager that handles the server's battle, sweep, card and item replies and
 * builds the chapter and level lists shown to the player. Most handlers follow one path. They
 * parse the CacheMessage buffer into a typed message and update player state through other
 * CoreDataManager members. They then raise the SocketMessageEvent listener keyed by
 * MakeWord(category, code) and call MessageManager.s_instance.DisposeTimer. The NAK handlers sort
 * server result codes into generic UnknowError reports or localized WarnManager popups.
 * GetChapters and GetLevels join the player's battle records with the CoreStaticDataManager
 * tables, so the battle list must be filled, as InitPlayerBattleSceneState does, before they are
 * called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// 玩家数据
/// </summary>
public partial class CoreDataManager
{
    /// <summary>
    /// 重置战斗次数的应答
    /// </summary>
    void On_MSG_CG_BATTLE_GAMEUSEKITS_ACK(CacheMessage _msg)
    {
        // The listener key packs the message category and the reply code into one ushort; the ACK
        // and NAK handlers below build their keys the same way.
        ushort msgId = SocketMessageConverter.MakeWord(
            (byte)eCG_MSGCATAGORY.CG_CATAGORY_BATTLE,
            (byte)eCG_BATTLE.CG_BATTLE_GAMEUSEKITS_ACK);

        MSG_CG_BATTLE_GAMEUSEKITS_ACK msg = new MSG_CG_BATTLE_GAMEUSEKITS_ACK(_msg.msgBuffer);

        // The same key is raised for both outcomes, and listeners tell them apart by the sender:
        // this on success, null on failure.
        switch ((eBATTLE_RESULTCODE)msg.m_iResultCode)
        {
            case eBATTLE_RESULTCODE.RC_BATTLE_USEKITS_SUCCESS:
                if (SocketMessageEvent.instance[msgId] != null)
                    SocketMessageEvent.instance[msgId](this, null);
                break;
            case eBATTLE_RESULTCODE.RC_BATTLE_USEKITS_FAILE:
                if (SocketMessageEvent.instance[msgId] != null)
                    SocketMessageEvent.instance[msgId](null, null);
                break;
            // Any other result code raises no event; the timer is still disposed below.
            default:
                break;
        }
        // Disposed after any listener has run, whichever branch was taken.
        MessageManager.s_instance.DisposeTimer();
    }
    /// <summary>
    /// 初始化玩家战斗列表
    /// </summary>
    public void InitPlayerBattleSceneState(BattleScheduleForPacket[] states)
    {
        // Copies the received array into a new list and replaces the previous list entirely.
        m_arrBattleSceneList = new List<BattleScheduleForPacket>(states);
    }

    /// <summary>
    /// 初始化助阵信息
    /// </summary>
    public void InitReinforcemenInfo(Reinforcement[] reinforcementArr)
    {
        // Appends to reinforcementList without clearing it, so each call adds to entries already
        // there.
        for (int i = 0; i < reinforcementArr.Length; i++)
        {
            reinforcementList.Add(new SingleReinforcement(reinforcementArr[i]));
        }
    }
    
    /// <summary>
    /// Fills reinforcementList with LEIJICHONGZHI distinct random robots from the static robot
    /// table.
    /// </summary>
    public void InitRobotReinforcemenInfo()
    {

        List<ushort> reinforcementCodeArr = new List<ushort>();
        for (int i = 0; i < LEIJICHONGZHI; i++)
        {
            // The int overload of Random.Range excludes its upper bound, so codes fall in 1..1999.
            // The retry loop below draws again until the code is not already chosen, which keeps
            // the codes unique.
            ushort code = (ushort)UnityEngine.Random.Range(1, 2000);
            while (reinforcementCodeArr.Contains(code)) code = (ushort)UnityEngine.Random.Range(1, 2000);
            reinforcementCodeArr.Add(code);
        }

        for (int i = 0; i < reinforcementCodeArr.Count; i++)
        {
            // Each code is used as a key into m_dicRobots, so a code with no entry there makes the
            // Dictionary indexer throw KeyNotFoundException.
            reinforcementList.Add(new SingleReinforcement(CoreStaticDataManager.instance.m_dicRobots[reinforcementCodeArr[i]]));
        }
    }

    /// <summary>
    /// 获得章节信息
    /// </summary>
    public List<StaticChapter> GetChapters()
    {
        List<StaticChapter> chapterList = new List<StaticChapter>();
        // With no battle records other than activity battles, the player gets only the chapter
        // whose key comes first in m_dicChapters' enumeration order.
        if (!m_arrBattleSceneList.Exists(obj => CoreStaticDataManager.instance.m_dicBattleScenes[obj.m_wBattleID].m_battleType != BattleSceneType.ActivityBattle))
        {
            chapterList.Add(CoreStaticDataManager.instance.m_dicChapters[CoreStaticDataManager.instance.m_dicChapters.Keys.First()]);
        }
        else
        {
            // Holds the id of the last non-activity battle in list order; the loop overwrites it
            // on each qualifying record.
            ushort endBattleId = 0;
            for (int i = 0; i < m_arrBattleSceneList.Count; i++)
            {
                if (CoreStaticDataManager.instance.m_dicBattleScenes[m_arrBattleSceneList[i].m_wBattleID].m_battleType
                    == BattleSceneType.ActivityBattle) continue;
                endBattleId = m_arrBattleSceneList[i].m_wBattleID;
                // Adds each chapter at most once, however many of the player's battles fall in it.
                if (!chapterList.Exists(obj => obj.m_id == CoreStaticDataManager.instance.m_dicBattleScenes[m_arrBattleSceneList[i].m_wBattleID].m_chapterId))
                {
                    chapterList.Add(CoreStaticDataManager.instance.m_dicChapters[(ushort)CoreStaticDataManager.instance.m_dicBattleScenes[m_arrBattleSceneList[i].m_wBattleID].m_chapterId]);
                }
            }
            // Reads the next battle after the last one the player has played. If that battle lies
            // in a chapter not yet listed, that chapter is added too, which exposes the next
            // chapter. For example, records in chapters 1 and 2 with the last record's next battle
            // in chapter 3 give chapters 1, 2 and 3.
            ushort next = CoreStaticDataManager.instance.m_dicBattleScenes[endBattleId].m_nextBattleId;
            // A next id of 0 means there is no following battle, and nothing is added.
            if (next != 0
                && !chapterList.Exists(obj => obj.m_id == CoreStaticDataManager.instance.m_dicBattleScenes[next].m_chapterId))
            {
                chapterList.Add(CoreStaticDataManager.instance.m_dicChapters[(ushort)CoreStaticDataManager.instance.m_dicBattleScenes[next].m_chapterId]);
            }
        }
        // Both branches add at least one chapter, which this assertion checks.
        UnityAssert.Assert(chapterList.Count > 0, "章节获取失败，爱谁谁～～～");
        // Sorts by chapter id in descending order, so the highest chapter comes first; the example
        // above yields 3, 2, 1.
        chapterList.Sort((StaticChapter x, StaticChapter y)=>
        {
            return y.m_id.CompareTo(x.m_id);
        });
        return chapterList;
    }

    /// <summary>
    /// 获得关卡信息
    /// 0-1 章节下关卡
    /// 0-2 关卡列表；关卡类型；章节编好
    /// </summary>
    public List<BattleScheduleForPacket> GetLevels(BattleSceneType battleType, ushort ChapterID)
    {
        // A battleType other than the two handled cases falls through the switch and returns this
        // list empty.
        List<BattleScheduleForPacket> levelList = new List<BattleScheduleForPacket>();
        switch (battleType)
        {
            case BattleSceneType.NormalBattle:
                // The static battles of the chapter, indexed in the order
                // GetBattleScenesByChapterId returns them.
                List<StaticBattleScene> battles = CoreStaticDataManager.instance.GetBattleScenesByChapterId(ChapterID);
                for (int i = 0; i < battles.Count; i++)
                {
                    var battleScheduleForPacket = instance.PlayerBattleSceneList.Find(obj => obj.m_wBattleID == battles[i].m_id);
                    // Lists the player's own record for each battle they have one for, and skips
                    // SourceBattle scenes.
                    if (battleScheduleForPacket != null && battles[i].m_battleType!= BattleSceneType.SourceBattle)
                    {
                        levelList.Add(battleScheduleForPacket);
                    }
                }

                //玩家一个也没打完;只显示第一关
                if (levelList.Count == 0)
                {
                    // With no records in the chapter, only the chapter's first battle is shown,
                    // with state None. This assumes the chapter has at least one battle.
                    levelList.Add(new BattleScheduleForPacket(battles.First().m_id, OverBattleType.eOverBattleType_None));
                }
                else if (levelList.Count < battles.Count)
                {
                    // The battle at index levelList.Count is the one right after the played ones;
                    // it is added as unplayed so the player can open it. Example: five battles and
                    // records for the first two give two records plus battles[2] with state None.
                    var battleScheduleForPacket = instance.PlayerBattleSceneList.Find(obj => obj.m_wBattleID == battles[levelList.Count].m_id);
                    if (battleScheduleForPacket == null)
                    {
                        levelList.Add(new BattleScheduleForPacket(battles[levelList.Count].m_id, OverBattleType.eOverBattleType_None));
                    }
                }

                // Descending battle id, so the newest reachable level is listed first.
                levelList.Sort((BattleScheduleForPacket x, BattleScheduleForPacket y)=> {
                    return y.m_wBattleID.CompareTo(x.m_wBattleID);
                });
                break;
            case BattleSceneType.ActivityBattle:
                List<StaticBattleScene> battles2 = CoreStaticDataManager.instance.GetBattleScenesByChapterId(ChapterID);

                // Walks the activity battles from last to first, so the result runs in the reverse
                // of the static order.
                for (int i = battles2.Count-1; i >= 0; i--)
                {
                    if (instance.PlayerBattleSceneList.Exists(obj => obj.m_wBattleID == battles2[i].m_id))
                    {
                        // Adds one new entry for every record with this battle id and copies its
                        // state; two matching records would give two entries.
                        for (int j = 0; j < instance.PlayerBattleSceneList.Count; j++)
                        {
                            if (instance.PlayerBattleSceneList[j].m_wBattleID == battles2[i].m_id)
                            {
                                levelList.Add(new BattleScheduleForPacket(battles2[i].m_id, instance.PlayerBattleSceneList[j].m_bState));
                            }
                        }
                    }
                    else
                    {
                        // An activity battle the player has no record for is still listed, with
                        // state None, so all of the chapter's activity battles appear.
                        levelList.Add(new BattleScheduleForPacket(battles2[i].m_id, OverBattleType.eOverBattleType_None));
                    } 
                }
                break;            
        }
        // Entries in the NormalBattle case are the player's record objects themselves, while the
        // ActivityBattle case builds new BattleScheduleForPacket objects.
        return levelList;
    }

    /// <summary>
    /// Fills two parallel lists in which index i of the counts belongs to chapter i. Both lists are
    /// new on every call and stay empty when no activity chapter has the requested type.
    /// </summary>
    public void GetCardActivityChapter(out List<StaticChapter> m_lstChapters, out List<int> m_lstCountNums , ActivityBattleType activityBattleType)
    {
        m_lstChapters = new List<StaticChapter>();
        m_lstCountNums = new List<int>(); 
        ActivityChapter[] actChp = instance.GetActivityInstanceDungeon();
        for (int i = 0; i < actChp.Length; i++)
        {
            // The activity chapter's type is stored as an int and compared with the enum cast to
            // int.
            if (actChp[i].m_activityType == (int)activityBattleType)
            {
                m_lstChapters.Add(CoreStaticDataManager.instance.m_dicChapters[actChp[i].m_wChapter]);
                m_lstCountNums.Add(actChp[i].m_iTime);
            }
            
        }
    }

    #region 战斗扫荡

    void On_MSG_CG_BATTLE_BATTLESWEEP_NAK(CacheMessage _msg)
    {
        MSG_CG_BATTLE_BATTLESWEEP_NAK msg = new MSG_CG_BATTLE_BATTLESWEEP_NAK(_msg.msgBuffer);
        // No listener is raised on a sweep failure. The player sees either a generic error or a
        // localized warning, and unlisted codes show nothing.
        switch ((eBATTLE_RESULTCODE)msg.m_iResultCode)
        {
            case eBATTLE_RESULTCODE.RC_BATTLESWEEP_FAILED:
            case eBATTLE_RESULTCODE.RC_BATTLESWEEP_NONORMALBATTLE:
            case eBATTLE_RESULTCODE.RC_BATTLESWEEP_POINTFAILED:
            case eBATTLE_RESULTCODE.RC_BATTLESWEEP_DEDUCT_ENERGY_FAILED:
                UnknowError("eBATTLE_RESULTCODE" + ((eBATTLE_RESULTCODE)msg.m_iResultCode).ToString());
                break;
            case eBATTLE_RESULTCODE.RC_BATTLESWEEP_NEEDMATERIALS:
                WarnManager.instance.ShowUp(Localization.Get("tips_war_noap"), Localization.Get("btn_ok"), null);
                break;

            // This code shows the warning that no sweep attempts are left.
            case eBATTLE_RESULTCODE.RC_BATTLESWEEP_POINTNOTENOUGH:
                WarnManager.instance.ShowUp(Localization.Get("tips_war_quickfight_notimes"), Localization.Get("btn_ok"), null);
                break;            
        }
        // The timer is disposed on every path, including result codes the switch does not list.
        MessageManager.s_instance.DisposeTimer();

    }

    void On_MSG_CG_BATTLE_BATTLESWEEP_ACK(CacheMessage _msg)
    {
        //发送协议成功
        ushort msgId = SocketMessageConverter.MakeWord(
            (byte)eCG_MSGCATAGORY.CG_CATAGORY_BATTLE,
            (byte)eCG_BATTLE.CG_BATTLE_BATTLESWEEP_ACK);

        MSG_CG_BATTLE_BATTLESWEEP_ACK msg = new MSG_CG_BATTLE_BATTLESWEEP_ACK(_msg.msgBuffer);
        // One sweep use is spent for each successful reply.
        m_byBattleSweepCurrentCount--;

        uint addMoney = PlayerGetMoney(msg.m_sDropInfoParket.m_dwMoney);
        uint addExp = PlayerGetExp(msg.m_sDropInfoParket.m_dwExp);
        // Read right after PlayerGetExp has applied the sweep's experience.
        byte addLevel = GetLevelUpNumber();
        uint addFriendPointNum = PlayerGetFriendPoint(msg.m_sDropInfoParket.m_dwFriendPoint);
        // Cards are added only when the drop holds any. The card array is still passed below to
        // the response and analytics in either case.
        if (msg.m_sDropInfoParket.m_byCardCount > 0)
            PlayerGetCards(msg.m_sDropInfoParket.m_arrCards);

        int[]itemArr;
        // An empty array is used when there are no items, so BattleSweepResponse and the analytics
        // call always get a non-null item array.
        if (msg.m_sDropInfoParket.m_byItemCount > 0)
            itemArr = PlayerGetItem(msg.m_sDropInfoParket.m_arrItems);
        else
            itemArr = new int[0];

        // Bundles the gains, so listeners get the level, money, experience and friend-point deltas
        // and the dropped cards and items in one object.
        BattleSweepResponse _response =
            new BattleSweepResponse((byte)addLevel,addMoney, addExp,addFriendPointNum, msg.m_sDropInfoParket.m_arrCards, msg.m_sDropInfoParket.m_arrItems, itemArr);

        //添加baidu数据分析
        MyDataAnalytics.instance.BattleReward(msg.m_sDropInfoParket.m_arrCards, msg.m_sDropInfoParket.m_arrItems, itemArr);

        // Listeners run only after all the rewards above have been applied to player state.
        if (SocketMessageEvent.instance[msgId] != null)
            SocketMessageEvent.instance[msgId](this, _response);

        MessageManager.s_instance.DisposeTimer();

    }

    #endregion

    #region 抽卡相关
    /// <summary>
    /// 玩家卡牌信息
    /// </summary>
    void On_MSG_CG_CHARINFO_CARDINFO_CMD(CacheMessage _msg)
    {

        MSG_CG_CHARINFO_CARDINFO_CMD msg = new MSG_CG_CHARINFO_CARDINFO_CMD(_msg.msgBuffer);
        // A server push that replaces the card bag; it raises no event and disposes no timer.
        InitPlayerCardBag(msg.m_arrCards);
    }

    /// <summary>
    /// 卡牌招募
    /// </summary>
    void On_MSG_CG_ITEM_CARDRECRUIT_ACK(CacheMessage _msg)
    {
        ushort msgId = SocketMessageConverter.MakeWord(
          (byte)eCG_MSGCATAGORY.CG_CATAGORY_ITEM,
          (byte)eCG_ITEM.CG_ITEM_CARDRECRUIT_ACK);

        MSG_CG_ITEM_CARDRECRUIT_ACK msg = new MSG_CG_ITEM_CARDRECRUIT_ACK(_msg.msgBuffer);


        // A nonzero value is the number of seconds until the next free diamond recruit, so 3600
        // sets the free time one hour from now. Zero leaves the previous free time unchanged.
        if (msg.m_tDiamondTime != 0)
        {
            m_dtDiamondFree = System.DateTime.Now.AddSeconds(msg.m_tDiamondTime);
        }
        if (msg.m_tFriendPointTime != 0)
        {
            m_dtFriendPointFree = System.DateTime.Now.AddSeconds(msg.m_tFriendPointTime);
        }

        // The response arrays are sized from the two counts and filled below at matching indexes.
        CardRecruitResponse response = new CardRecruitResponse(msg.m_Recruit.m_byCardCount, msg.m_Recruit.m_byItemCount);

        if (msg.m_Recruit.m_byCardCount > 0)
        {
            PlayerGetCards(msg.m_Recruit.m_arrCards);
            for (int i = 0; i < msg.m_Recruit.m_byCardCount; i++)
            {
                response.cards[i] = new PlayerSingleCard(msg.m_Recruit.m_arrCards[i]);
                // The new-card flag is looked up by card code after PlayerGetCards has already
                // run.
                response.m_bNew[i] = LocalCardStateSaveManager.instance.GetState(msg.m_Recruit.m_arrCards[i].m_Stream.ItemPart.dwCode);
            }

        }
        if (msg.m_Recruit.m_byItemCount > 0)
        {
            // PlayerGetItem returns one value per item; index i is paired with item i and stored
            // in the item as a ushort.
            int[] arr = PlayerGetItem(msg.m_Recruit.m_arrItems);
            for (int i = 0; i < msg.m_Recruit.m_byItemCount; i++)
            {
                response.items[i] = new PlayerSingleItem(msg.m_Recruit.m_arrItems[i].m_Stream.ItemPart.dwCode, (ushort)arr[i]);
            }

        }

        if (SocketMessageEvent.instance[msgId] != null)
            SocketMessageEvent.instance[msgId](this, response);

        MessageManager.s_instance.DisposeTimer();
    }

    /// <summary>
    /// 卡牌招募失败的处理函数
    /// </summary>
    /// <param name="_msg"></param>
    void On_MSG_CG_ITEM_CARDRECRUIT_NAK(CacheMessage _msg)
    {
        MSG_CG_ITEM_CARDRECRUIT_NAK msg = new MSG_CG_ITEM_CARDRECRUIT_NAK(_msg.msgBuffer);
        switch ((eITEM_RESULTCODE)msg.m_iResultCode)
        {
            // This code is ignored on purpose: no popup appears, only the timer is disposed.
            case eITEM_RESULTCODE.RC_CARD_RECRUIT_FRIENDPOINT_NO_NOTHING:
                break;

            case eITEM_RESULTCODE.RC_CARD_RECRUIT_FAILED:
            case eITEM_RESULTCODE.RC_CARD_RECRUIT_DIAMOND_NOTHING_FAILED:
            case eITEM_RESULTCODE.RC_CARD_RECRUIT_DIAMOND_NO_NOTHING:
            case eITEM_RESULTCODE.RC_CARD_RECRUIT_DIAMOND_TIMEERROR:
            case eITEM_RESULTCODE.RC_CARD_RECRUIT_DEDUCT_DIAMOND_FAILED:
            case eITEM_RESULTCODE.RC_CARD_RECRUIT_FRIENDPOINT_NOTHING_FAILED:
            case eITEM_RESULTCODE.RC_CARD_RECRUIT_FRIENDPOINT_TIMEERROR:
            case eITEM_RESULTCODE.RC_CARD_RECRUIT_DEDUCT_FRIENDPOINT_FAILED:
            case eITEM_RESULTCODE.RC_CARD_RECRUIT_CARDNOEXITS:
                UnknowError("eITEM_RESULTCODE" + ((eITEM_RESULTCODE)msg.m_iResultCode).ToString());
                break;

            case eITEM_RESULTCODE.RC_CARD_RECRUIT_DIAMOND_NO_ENOUGH:
                WarnManager.instance.ShowUp(Localization.Get("118102"), Localization.Get("btn_ok"), null);
                break;

            case eITEM_RESULTCODE.RC_CARD_RECRUIT_FRIENDPOINT_NO_ENOUGH:
                WarnManager.instance.ShowUp(Localization.Get("113111"), Localization.Get("btn_ok"), null);//商店荣誉币不足
                break;
        }
        MessageManager.s_instance.DisposeTimer();
    }
    /// <summary>
    /// 卡牌出售
    /// </summary>
    void On_MSG_CG_ITEM_CARDSELL_ACK(CacheMessage _msg)
    {
        ushort msgId = SocketMessageConverter.MakeWord(
            (byte)eCG_MSGCATAGORY.CG_CATAGORY_ITEM,
            (byte)eCG_ITEM.CG_ITEM_CARDSELL_ACK);

        MSG_CG_ITEM_CARDSELL_ACK msg = new MSG_CG_ITEM_CARDSELL_ACK(_msg.msgBuffer);
        uint addMoney = PlayerGetMoney(msg.m_dwMoney);
        uint addSoulPoint = PlayerGetSoulPoint(msg.m_dwSoulPoint);

        // A serial of 0 marks an empty slot, so an item is added only when the sale also returns
        // one.
        if (msg.m_ItemSlot.m_Stream.ItemPart.ui64Serial != 0)
            PlayerGetItem(msg.m_ItemSlot);

        if (SocketMessageEvent.instance[msgId] != null)
            SocketMessageEvent.instance[msgId](this, null);

        MessageManager.s_instance.DisposeTimer();
    }

    /// <summary>
    /// Unlike the other NAK handlers, this one raises its own listener key, built from
    /// CARDSELL_NAK, after showing the error. The sell UI can therefore react to a failure as well.
    /// </summary>
    void On_MSG_CG_ITEM_CARDSELL_NAK(CacheMessage _msg)
    {
        ushort msgId = SocketMessageConverter.MakeWord(
         (byte)eCG_MSGCATAGORY.CG_CATAGORY_ITEM,
         (byte)eCG_ITEM.CG_ITEM_CARDSELL_NAK);

        MSG_CG_ITEM_CARDSELL_NAK msg = new MSG_CG_ITEM_CARDSELL_NAK(_msg.msgBuffer);
        switch ((eITEM_RESULTCODE)msg.m_iResultCode)
        {
            case eITEM_RESULTCODE.RC_CARD_SELL_INVALID:
            case eITEM_RESULTCODE.RC_CARD_SELL_FAILED:
            case eITEM_RESULTCODE.RC_CARD_SELL_SELLCARDLVFAILED:
            case eITEM_RESULTCODE.RC_CARD_SELL_INVALIDSTATE:
            case eITEM_RESULTCODE.RC_CARD_SELL_INVALIDPOS:
                UnknowError("eITEM_RESULTCODE" + ((eITEM_RESULTCODE)msg.m_iResultCode).ToString());
                break;
            case eITEM_RESULTCODE.RC_CARD_SELL_CARDNOEXITS:
                WarnManager.instance.ShowUp(Localization.Get("113113"), Localization.Get("btn_ok"), null);//不存在
                break;

            case eITEM_RESULTCODE.RC_CARD_SELL_LOCKED:
                WarnManager.instance.ShowUp(Localization.Get("113114"), Localization.Get("btn_ok"), null);//卡锁定了
                break;
        }

        // Raised for every result code, including codes the switch does not list.
        if (SocketMessageEvent.instance[msgId] != null)
            SocketMessageEvent.instance[msgId](this, null);

        MessageManager.s_instance.DisposeTimer();
    }
    /// <summary>
    /// 卡牌失去处理
    /// </summary>
    void On_MSG_CG_ITEM_CARDLOSE_CMD(CacheMessage _msg)
    {
        MSG_CG_ITEM_CARDLOSE_CMD msg = new MSG_CG_ITEM_CARDLOSE_CMD(_msg.msgBuffer);
        // A server push that removes a card; it neither raises an event nor disposes the timer.
        PlayerLoseCard(msg);
    }
    /// <summary>
    /// 卡牌吞噬
    /// </summary>
    void On_MSG_CG_ITEM_CARDDEVOUR_ACK(CacheMessage _msg)
    {
        ushort msgId = SocketMessageConverter.MakeWord(
        (byte)eCG_MSGCATAGORY.CG_CATAGORY_ITEM,
        (byte)eCG_ITEM.CG_ITEM_CARDDEVOUR_ACK);

        MSG_CG_ITEM_CARDDEVOUR_ACK msg = new MSG_CG_ITEM_CARDDEVOUR_ACK(_msg.msgBuffer);
        // The card is updated before the listener runs, so the UI reads the devoured result.
        CardChange(msg.m_cardLotex);

        if (SocketMessageEvent.instance[msgId] != null)
            SocketMessageEvent.instance[msgId](this, null);

      
        // Analytics record the card code after the state change and the listener.
        MyDataAnalytics.instance.CardDevourEvent(msg.m_cardLotex.m_Stream.ItemPart.dwCode);
        
         MessageManager.s_instance.DisposeTimer();
    }

    void On_MSG_CG_ITEM_CARDDEVOUR_NAK(CacheMessage _msg)
    {
        MSG_CG_ITEM_CARDDEVOUR_NAK msg = new MSG_CG_ITEM_CARDDEVOUR_NAK(_msg.msgBuffer);
        switch ((eITEM_RESULTCODE)msg.m_iResultCode)
        {
            case eITEM_RESULTCODE.RC_CARD_DEVOUR_INVALID:
            case eITEM_RESULTCODE.RC_CARD_DEVOUR_FAILED:
            case eITEM_RESULTCODE.RC_CARD_DEVOUR_INVALIDSTATE:
            case eITEM_RESULTCODE.RC_CARD_DEVOUR_INVALIDPOS:
            case eITEM_RESULTCODE.RC_CARD_DEVOUR_NOTME:
            case eITEM_RESULTCODE.RC_CARD_DEVOUR_NOTDEVOURCARD:
            case eITEM_RESULTCODE.RC_CARD_DEVOUR_CARDNOEXITS:
                UnknowError("eITEM_RESULTCODE" + ((eITEM_RESULTCODE)msg.m_iResultCode).ToString());//未知错误
                break;

            case eITEM_RESULTCODE.RC_CARD_DEVOUR_MONEYNOENOUGH:
                WarnManager.instance.ShowUp(Localization.Get("113103"), Localization.Get("btn_ok"), null);//金钱不够
                break;
        }
        MessageManager.s_instance.DisposeTimer();
    }
    #endregion

    #region 使用道具

    void On_MSG_CG_ITEM_USE_ACK(CacheMessage _msg)
    {
        // Unlike most handlers, the timer is disposed first, before the listener is raised.
        MessageManager.s_instance.DisposeTimer();

        ushort msgId = SocketMessageConverter.MakeWord(
        (byte)eCG_MSGCATAGORY.CG_CATAGORY_ITEM,
        (byte)eCG_ITEM.CG_ITEM_USE_ACK);

        if (SocketMessageEvent.instance[msgId] != null)
            SocketMessageEvent.instance[msgId](this, null);
    }

    void On_MSG_CG_ITEM_USE_NAK(CacheMessage _msg)
    {
        MessageManager.s_instance.DisposeTimer();

        // Any use failure shows the same message, whatever result code the server sent.
        WarnManager.instance.ShowUp(Localization.Get("114002"), Localization.Get("btn_ok"), null);

    }
    #endregion

    #region 卡牌升级

    void On_MSG_CG_ITEM_CARDRANKUP_ACK(CacheMessage _msg)
    {
        MessageManager.s_instance.DisposeTimer();

        // The timer is disposed before the message is parsed or the card is changed.
        ushort msgId = SocketMessageConverter.MakeWord(
            (byte)eCG_MSGCATAGORY.CG_CATAGORY_ITEM,
            (byte)eITEM.ITEM_CARDRANKUP_ACK);

        MSG_CG_ITEM_CARDRANKUP_ACK msg = new MSG_CG_ITEM_CARDRANKUP_ACK(_msg.msgBuffer);
        //添加baidu数据分析
        MyDataAnalytics.instance.CardRankUpEvent(msg.m_CardSlot.m_Stream.ItemPart.dwCode);
        // The card is replaced with the server's ranked-up slot before listeners are notified.
        CardChange(msg.m_CardSlot);

        if (SocketMessageEvent.instance[msgId] != null)
            SocketMessageEvent.instance[msgId](this, null);
    }

    void On_MSG_CG_ITEM_CARDRANKUP_NAK(CacheMessage _msg)
    {
        MSG_CG_ITEM_CARDRANKUP_NAK msg = new MSG_CG_ITEM_CARDRANKUP_NAK(_msg.msgBuffer);
        switch ((eITEM_RESULTCODE)msg.m_iResultCode)
        {
            case eITEM_RESULTCODE.RC_CARD_RANKUP_INVALID:
            case eITEM_RESULTCODE.RC_CARD_RANKUP_FAILED:
            case eITEM_RESULTCODE.RC_CARD_RANKUP_INVALIDSTATE:
            case eITEM_RESULTCODE.RC_CARD_RANKUP_INVALIDPOS:
            case eITEM_RESULTCODE.RC_CARD_RANKUP_SAMECARD:
            case eITEM_RESULTCODE.RC_CARD_RANKUP_NORANKUP:
            case eITEM_RESULTCODE.RC_CARD_RANKUP_DEDUCT_MONEY_FAILED:
                UnknowError("eITEM_RESULTCODE" + ((eITEM_RESULTCODE)msg.m_iResultCode).ToString());
                break;

            case eITEM_RESULTCODE.RC_CARD_RANKUP_NEEDMATERIALSNOEXITS:
                WarnManager.instance.ShowUp(Localization.Get("113104"), Localization.Get("btn_ok"), null);//道具不够
                break;

            case eITEM_RESULTCODE.RC_CARD_RANKUP_MONEYNOENOUGH:
                WarnManager.instance.ShowUp(Localization.Get("113103"), Localization.Get("btn_ok"), null);//金钱不够
                break;
            case eITEM_RESULTCODE.RC_CARD_RANKUP_LV_ERROR:
                WarnManager.instance.ShowUp(Localization.Get("btn_ok"), Localization.Get("btn_ok"), null);////升级不成功
                break;
            case eITEM_RESULTCODE.RC_CARD_RANKUP_CARDNOEXITS:
                WarnManager.instance.ShowUp(Localization.Get("113113"), Localization.Get("btn_ok"), null);//不存在
                break;
        }
        MessageManager.s_instance.DisposeTimer();
    }

    #endregion

    #region 装备洗炼
    void On_MSG_CG_ITEM_EQUIPBAPTIZE_ACK(CacheMessage _msg)
    {
        ushort msgId = SocketMessageConverter.MakeWord(
            (byte)eCG_MSGCATAGORY.CG_CATAGORY_ITEM,
            (byte)eCG_ITEM.CG_ITEM_EQUIPBAPTIZE_ACK);

        MSG_CG_ITEM_EQUIPBAPTIZE_ACK msg = new MSG_CG_ITEM_EQUIPBAPTIZE_ACK(_msg.msgBuffer);

        // The changed equipment is placed by the target card position and the equipment slot
        // position the server returns.
        ChangeCardEquip(msg.m_wTargetPos, msg.m_wEquipPos, msg.m_ItemStream);
        if (SocketMessageEvent.instance[msgId] != null)
            SocketMessageEvent.instance[msgId](this, null);

        MessageManager.s_instance.DisposeTimer();
    }

    void On_MSG_CG_ITEM_EQUIPBAPTIZE_NAK(CacheMessage _msg)
    {
        MSG_CG_ITEM_EQUIPBAPTIZE_NAK msg = new MSG_CG_ITEM_EQUIPBAPTIZE_NAK(_msg.msgBuffer);
        switch ((eITEM_RESULTCODE)msg.m_iResultCode)
        {

            case eITEM_RESULTCODE.RC_EQUIP_BAPTIZE_INVALID:
            case eITEM_RESULTCODE.RC_EQUIP_BAPTIZE_FAILED:
            case eITEM_RESULTCODE.RC_EQUIP_BAPTIZE_NOEQUIP:
            case eITEM_RESULTCODE.RC_EQUIP_BAPTIZE_INVALIDSTATE:
            case eITEM_RESULTCODE.RC_EQUIP_BAPTIZE_INVALIDPOS:
            case eITEM_RESULTCODE.RC_EQUIP_BAPTIZE_DEDUCT_SOULPOINT_FAILED:
            case eITEM_RESULTCODE.RC_EQUIP_BAPTIZE_EQUIPNOEXITS:
                UnknowError("eITEM_RESULTCODE" + ((eITEM_RESULTCODE)msg.m_iResultCode).ToString());
                break;

            case eITEM_RESULTCODE.RC_EQUIP_BAPTIZE_EQUIPBAPTIZE_LV:
                WarnManager.instance.ShowUp(Localization.Get("113109"), Localization.Get("btn_ok"), null);//请先锻造装备
                break;

            case eITEM_RESULTCODE.RC_EQUIP_BAPTIZE_CARDNOEXITS:
                WarnManager.instance.ShowUp(Localization.Get("113113"), Localization.Get("btn_ok"), null);//不存在
                break;
            case eITEM_RESULTCODE.RC_EQUIP_BAPTIZE_SOULPOINTNOENOUGH:
                WarnManager.instance.ShowUp(Localization.Get("113104"), Localization.Get("btn_ok"), null);//魂魄点不够
                break;
        }
        MessageManager.s_instance.DisposeTimer();
    }
    #endregion

    #region 卡牌进化
    void On_MSG_CG_ITEM_CARDEVOLVE_CMD(CacheMessage _msg)
    {

        MSG_CG_ITEM_CARDEVOLVE_CMD msg = new MSG_CG_ITEM_CARDEVOLVE_CMD(_msg.msgBuffer);
        // A server push that applies the evolved card slot; it raises no event and disposes no
        // timer.
        CardChange(msg.m_CardSlot);
    }

    /// <summary>
    /// 卡牌进化
    /// </summary>
    void On_MSG_CG_ITEM_ARMSSYMBOLCOMPOSITE_ACK(CacheMessage _msg)
    {
        ushort msgId = SocketMessageConverter.MakeWord(
                (byte)eCG_MSGCATAGORY.CG_CATAGORY_ITEM,
                (byte)eCG_ITEM.CG_ITEM_ARMSSYMBOLCOMPOSITE_ACK);

        MSG_CG_ITEM_ARMSSYMBOLCOMPOSITE_ACK msg = new MSG_CG_ITEM_ARMSSYMBOLCOMPOSITE_ACK(_msg.msgBuffer);
       
        // The composite reply changes an item slot, not a card, so ItemChange is used here.
        ItemChange(msg.m_ItemSlotex);
        if (SocketMessageEvent.instance[msgId] != null)
            SocketMessageEvent.instance[msgId](this, null);
        MessageManager.s_instance.DisposeTimer();
    }

    /// <summary>
    /// 卡牌进化的错误
    /// </summary>
    void On_MSG_CG_ITEM_ARMSSYMBOLCOMPOSITE_NAK(CacheMessage _msg)
    {
        MSG_CG_ITEM_ARMSSYMBOLCOMPOSITE_NAK msg = new MSG_CG_ITEM_ARMSSYMBOLCOMPOSITE_NAK(_msg.msgBuffer);
        switch ((eITEM_RESULTCODE)msg.m_iResultCode)
        {
            case eITEM_RESULTCODE.RC_ARMSSYMBOL_COMPOSITE_INVALID:
            case eITEM_RESULTCODE.RC_ARMSSYMBOL_COMPOSITE_FAILED:
            case eITEM_RESULTCODE.RC_ARMSSYMBOL_COMPOSITE_INVALIDSTATE:
            case eITEM_RESULTCODE.RC_ARMSSYMBOL_COMPOSITE_INVALIDPOS:
            case eITEM_RESULTCODE.RC_ARMSSYMBOL_COMPOSITE_NOCOMPOSITE:
            case eITEM_RESULTCODE.RC_ARMSSYMBOL_COMPOSITE_NEEDMATERIALSINCONFORMITY:
            case eITEM_RESULTCODE.RC_ARMSSYMBOL_ITEM_NOEXITS:
                UnknowError("eITEM_RESULTCODE" + ((eITEM_RESULTCODE)msg.m_iResultCode).ToString());
                break;

            case eITEM_RESULTCODE.RC_ARMSSYMBOL_COMPOSITE_NEEDMATERIALSNOEXITS:
                WarnManager.instance.ShowUp(Localization.Get("113102"), Localization.Get("btn_ok"), null);//材料不足
                break;

            case eITEM_RESULTCODE.RC_ARMSSYMBOL_COMPOSITE_NUM:
                WarnManager.instance.ShowUp(Localization.Get("114001"), Localization.Get("btn_ok"), null);////材料数
                break;
        }

        MessageManager.s_instance.DisposeTimer();
    }

    /// <summary>
    /// Every listed evolve failure goes to UnknowError, and the player sees no localized popup for
    /// any of them.
    /// </summary>
    void On_MSG_CG_ITEM_CARDEVOLVE_NAK(CacheMessage _msg)
    {
        MSG_CG_ITEM_CARDEVOLVE_NAK msg = new MSG_CG_ITEM_CARDEVOLVE_NAK(_msg.msgBuffer);
        switch ((eITEM_RESULTCODE)msg.m_iResultCode)
        {

            case eITEM_RESULTCODE.RC_CARD_BIOGRAPHY_INVALID:
            case eITEM_RESULTCODE.RC_CARD_BIOGRAPHY_FAILED:
            case eITEM_RESULTCODE.RC_CARD_BIOGRAPHY_INVALIDSTATE:
            case eITEM_RESULTCODE.RC_CARD_BIOGRAPHY_INVALIDPOS:
            case eITEM_RESULTCODE.RC_CARD_BIOGRAPHY_EVOLVE_MAT_NOEXITS:
            case eITEM_RESULTCODE.RC_CARD_BIOGRAPHY_EVOLVE_MAT_NO_ENOUGH:
            case eITEM_RESULTCODE.RC_CARD_BIOGRAPHY_NONEWPOS:
            case eITEM_RESULTCODE.RC_CARD_BIOGRAPHY_CARD_NOEXITS:
                UnknowError("eITEM_RESULTCODE" + ((eITEM_RESULTCODE)msg.m_iResultCode).ToString());
                break;
        }

        MessageManager.s_instance.DisposeTimer();
    }

    #endregion

    #region 卡牌强化
    void On_MSG_CG_ITEM_CARDINTENSIFY_ACK(CacheMessage _msg)
    {
        ushort msgId = SocketMessageConverter.MakeWord(
           (byte)eCG_MSGCATAGORY.CG_CATAGORY_ITEM,
            (byte)eCG_ITEM.CG_ITEM_CARDINTENSIFY_ACK);

        MSG_CG_ITEM_CARDINTENSIFY_ACK msg = new MSG_CG_ITEM_CARDINTENSIFY_ACK(_msg.msgBuffer);

        // The strengthened card is applied first, then listeners run, then analytics record its
        // code, and only then is the timer disposed.
        CardChange(msg.m_CardSlot);
        if (SocketMessageEvent.instance[msgId] != null)
            SocketMessageEvent.instance[msgId](this, null);

        //添加baidu数据分析
        MyDataAnalytics.instance.CardIntensifyEvent(msg.m_CardSlot.m_Stream.ItemPart.dwCode);
        
        MessageManager.s_instance.DisposeTimer();
    }
    #endregion
}
