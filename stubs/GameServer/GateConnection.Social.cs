// Stand-in for the game server (stubs/GameServer): the answers of the friends, mail, task,
// achievement and activity jobs (main 82, 84, 86, 87, 91), each from the request and the player's
// state (PlayerState.Social.cs): the loading chain gets the real lists, a prize or attachment is
// given once, a friend found by user number accepts at once and appears in the list, and a refused
// request gets the client's failure code.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class GateConnection
    {
        partial void HandleSocial(int iKey, List<byte> lstBody, ref bool bHandled)
        {
            if (bHandled)
            {
                return;
            }
            PlayerState player = m_player;
            byte[] arrBody = lstBody.ToArray();
            bHandled = true;
            switch (iKey)
            {
                // Friends.
                case (82 << 8) | 10:
                    {
                        MSG_CG_FRIEND_FRIENDLIST_ACK ack = PlayerState.Blank<MSG_CG_FRIEND_FRIENDLIST_ACK>();
                        ack.m_arrFriendInfos = player.m_lstFriends.ToArray();
                        ack.m_byCount = (byte)ack.m_arrFriendInfos.Length;
                        Send(82, 11, ack.GetBytes());
                        break;
                    }
                case (82 << 8) | 12:
                    {
                        MSG_CG_FRIEND_APPLYFRIENDLIST_ACK ack = PlayerState.Blank<MSG_CG_FRIEND_APPLYFRIENDLIST_ACK>();
                        ack.m_arrApplyFriendInfos = player.m_lstApplications.ToArray();
                        ack.m_byCount = (byte)ack.m_arrApplyFriendInfos.Length;
                        Send(82, 13, ack.GetBytes());
                        break;
                    }
                case (82 << 8) | 0:
                    {
                        // The player of that user number accepts at once: the friend is pushed, then
                        // the add is answered.
                        uint dwUserNumber = BitConverter.ToUInt32(arrBody, 0);
                        int iOther = -1;
                        for (int i = 0; i < PlayerState.s_arrOtherPlayers.GetLength(0); i++)
                        {
                            if ((uint)PlayerState.s_arrOtherPlayers[i, 0] == dwUserNumber)
                            {
                                iOther = i;
                            }
                        }
                        eFRIEND_RESULTCODE eResult = eFRIEND_RESULTCODE.RC_FRIEND_ADD_SUCCESS;
                        if (iOther < 0)
                        {
                            eResult = eFRIEND_RESULTCODE.RC_FRIEND_ADD_USERNUMBER_NOEXIST;
                        }
                        else if (player.m_lstFriends.Exists(one => one.m_dwFriendUserNumber == dwUserNumber))
                        {
                            eResult = eFRIEND_RESULTCODE.RC_FRIEND_ADD_APPLY_ALREADY_FRIENDS;
                        }
                        else
                        {
                            AddFriend(player, PlayerState.OtherPlayer(iOther));
                        }
                        Send(82, 1, Result((int)eResult));
                        break;
                    }
                case (82 << 8) | 2:
                    {
                        uint dwApplyID = BitConverter.ToUInt32(arrBody, 0);
                        ApplyFriendInfo apply = player.m_lstApplications.Find(one => one.m_dwApplyID == dwApplyID);
                        eFRIEND_RESULTCODE eResult = eFRIEND_RESULTCODE.RC_FRIEND_ADD_CONFIRM_SUCCESS;
                        if (apply == null)
                        {
                            eResult = eFRIEND_RESULTCODE.RC_FRIEND_ADD_CONFIRM_APPLY_NOEXIST;
                        }
                        else if (player.m_lstFriends.Count >= CONST_DATA.MAX_FRIEND_COUNT)
                        {
                            eResult = eFRIEND_RESULTCODE.RC_FRIEND_ADD_CONFIRM_FRIENDS_TOOMATCH;
                        }
                        else
                        {
                            for (int i = 0; i < PlayerState.s_arrOtherPlayers.GetLength(0); i++)
                            {
                                if ((uint)PlayerState.s_arrOtherPlayers[i, 1] == apply.m_dwApplyCharID)
                                {
                                    AddFriend(player, PlayerState.OtherPlayer(i));
                                }
                            }
                        }
                        MSG_CG_FRIEND_CONFIRMATIONFRIENDADD_ACK ack = PlayerState.Blank<MSG_CG_FRIEND_CONFIRMATIONFRIENDADD_ACK>();
                        ack.m_dwApplyID = dwApplyID;
                        ack.m_dwResultCode = (uint)eResult;
                        Send(82, 3, ack.GetBytes());
                        break;
                    }
                case (82 << 8) | 14:
                    {
                        uint dwApplyID = BitConverter.ToUInt32(arrBody, 0);
                        int iRemoved = player.m_lstApplications.RemoveAll(one => one.m_dwApplyID == dwApplyID);
                        MSG_CG_FRIEND_REFUSEONEAPPLYFRIEND_ACK ack = PlayerState.Blank<MSG_CG_FRIEND_REFUSEONEAPPLYFRIEND_ACK>();
                        ack.m_dwApplyID = dwApplyID;
                        ack.m_dwResult = (uint)(iRemoved > 0 ? eFRIEND_RESULTCODE.RC_FRIEND_REFUSE_ONE_APPLY_FRIEND_SUCCESS : eFRIEND_RESULTCODE.RC_FRIEND_REFUSE_ONE_APPLY_FRIEND_NOEXIST);
                        Send(82, 15, ack.GetBytes());
                        break;
                    }
                case (82 << 8) | 16:
                    {
                        player.m_lstApplications.Clear();
                        MSG_CG_FRIEND_REFUSEALLAPPLYFRIEND_ACK ack = PlayerState.Blank<MSG_CG_FRIEND_REFUSEALLAPPLYFRIEND_ACK>();
                        ack.m_dwResult = (uint)eFRIEND_RESULTCODE.RC_FRIEND_REFUSE_ALL_APPLY_FRIEND_SUCCESS;
                        Send(82, 17, ack.GetBytes());
                        break;
                    }
                case (82 << 8) | 6:
                    {
                        uint dwCharID = BitConverter.ToUInt32(arrBody, 0);
                        if (player.m_lstFriends.RemoveAll(one => one.m_dwFriendCharID == dwCharID) == 0)
                        {
                            Send(82, 9, Result((int)eFRIEND_RESULTCODE.RC_FRIEND_DEL_FRIENDINFO_NOEXIST));
                            break;
                        }
                        Send(82, 7, BitConverter.GetBytes(dwCharID));
                        break;
                    }
                // Mail.
                case (86 << 8) | 0:
                    {
                        MSG_CG_MAIL_TITLELIST_QUERY_ACK ack = PlayerState.Blank<MSG_CG_MAIL_TITLELIST_QUERY_ACK>();
                        ack.m_arrMailTitles = player.m_lstMails.ConvertAll(one => new MailTitle(one.m_sMailDetailInfo.m_dwMailID, one.m_sMailDetailInfo.m_szTitle, one.m_sMailDetailInfo.m_bReadFlag)).ToArray();
                        ack.m_byCount = (byte)ack.m_arrMailTitles.Length;
                        Send(86, 1, ack.GetBytes());
                        break;
                    }
                case (86 << 8) | 2:
                    {
                        uint dwMailID = BitConverter.ToUInt32(arrBody, 0);
                        MSG_CG_MAIL_OPENONEMAIL_ACK mail = player.m_lstMails.Find(one => one.m_sMailDetailInfo.m_dwMailID == dwMailID);
                        if (mail == null)
                        {
                            Send(86, 10, Result((int)eMAIL_RESULTCDOE.RC_DELETE_ONE_MAIL_CHAR_NOEXIST));
                            break;
                        }
                        mail.m_sMailDetailInfo.m_bReadFlag = true;
                        Send(86, 3, mail.GetBytes());
                        break;
                    }
                case (86 << 8) | 6:
                    {
                        // The attachments are given once; a second take gives nothing.
                        uint dwMailID = BitConverter.ToUInt32(arrBody, 0);
                        MSG_CG_MAIL_OPENONEMAIL_ACK mail = player.m_lstMails.Find(one => one.m_sMailDetailInfo.m_dwMailID == dwMailID);
                        List<CARDSLOTEX> lstCards = new List<CARDSLOTEX>();
                        List<ITEMSLOTEX> lstItems = new List<ITEMSLOTEX>();
                        bool bGive = mail != null && !mail.m_sMailDetailInfo.m_bGetPrize;
                        if (bGive)
                        {
                            GoodsReward reward = new GoodsReward();
                            reward.m_dwDiamond = mail.m_dwDiamond;
                            reward.m_dwMoney = mail.m_dwMoney;
                            reward.m_dwFriendPoint = mail.m_dwFriendPoint;
                            reward.m_dwPVPPoint = mail.m_dwPVPPoint;
                            reward.m_dwSoulPoint = mail.m_dwSoulPoint;
                            reward.m_lstCards.AddRange(mail.m_arrCards);
                            reward.m_lstItems.AddRange(mail.m_arrItems);
                            player.Give(reward, lstCards, lstItems);
                            mail.m_sMailDetailInfo.m_bGetPrize = true;
                        }
                        MSG_CG_MAIL_GIVEPRIZE_ACK ack = PlayerState.Blank<MSG_CG_MAIL_GIVEPRIZE_ACK>();
                        ack.m_dwMailID = dwMailID;
                        ack.m_bGive = bGive;
                        player.Totals(ack.m_sGiveMailForPacket, lstCards, lstItems);
                        ack.m_sGiveMailForPacket.m_dwPVPPoint = player.m_dwPVPPoint;
                        Send(86, 7, ack.GetBytes());
                        break;
                    }
                case (86 << 8) | 8:
                    {
                        uint dwMailID = BitConverter.ToUInt32(arrBody, 0);
                        if (player.m_lstMails.RemoveAll(one => one.m_sMailDetailInfo.m_dwMailID == dwMailID) == 0)
                        {
                            Send(86, 10, Result((int)eMAIL_RESULTCDOE.RC_DELETE_ONE_MAIL_CHAR_FAILED));
                            break;
                        }
                        Send(86, 9, BitConverter.GetBytes(dwMailID));
                        break;
                    }
                case (86 << 8) | 11:
                    player.m_lstMails.Clear();
                    Send(86, 12, Result((int)eMAIL_RESULTCDOE.RC_DELETE_ALL_MAIL_SUCCESS));
                    break;
                // Tasks.
                case (84 << 8) | 0:
                    {
                        MSG_CG_TASK_INITTASKINFO_ACK ack = PlayerState.Blank<MSG_CG_TASK_INITTASKINFO_ACK>();
                        ack.m_arrTaskInfos = player.m_lstTasks.ToArray();
                        ack.m_byCount = (byte)ack.m_arrTaskInfos.Length;
                        Send(84, 1, ack.GetBytes());
                        break;
                    }
                case (84 << 8) | 3:
                    {
                        ushort wTaskID = BitConverter.ToUInt16(arrBody, 0);
                        STaskInfo task = player.m_lstTasks.Find(one => one.m_wTaskID == wTaskID);
                        StaticTaskDataInfo info = LuaFormulae.instance.GetTask().Find(one => one.m_wTaskID == wTaskID);
                        if (task == null || info == null || task.m_byTaskStatus != eTaskStatus.eTaskStatus_Complete)
                        {
                            Send(84, 5, Result((int)(task == null ? eTASKPRIZE_RESULTCODE.RC_TASKPRIZE_NOEXIST : eTASKPRIZE_RESULTCODE.RC_TASKPRIZE_NOGAINPRIZE)));
                            break;
                        }
                        task.m_byTaskStatus = eTaskStatus.eTaskStatus_Gainprize;
                        MSG_CG_TASK_UPDATETASK_CMD update = PlayerState.Blank<MSG_CG_TASK_UPDATETASK_CMD>();
                        update.m_wTaskID = wTaskID;
                        update.m_byTaskStatus = task.m_byTaskStatus;
                        update.m_byTaskProgressVal = task.m_byTaskProgressVal;
                        Send(84, 2, update.GetBytes());
                        List<CARDSLOTEX> lstCards = new List<CARDSLOTEX>();
                        List<ITEMSLOTEX> lstItems = new List<ITEMSLOTEX>();
                        player.Give(info.m_lstGoods, lstCards, lstItems);
                        MSG_CG_TASK_GIVETASKPRIZE_ACK ack = PlayerState.Blank<MSG_CG_TASK_GIVETASKPRIZE_ACK>();
                        player.Totals(ack.m_sGiveTaskPrizeForPacket, lstCards, lstItems);
                        ack.m_sGiveTaskPrizeForPacket.m_dwExp = player.m_dwExp;
                        Send(84, 4, ack.GetBytes());
                        break;
                    }
                // Achievements.
                case (91 << 8) | 0:
                    {
                        MSG_CG_ACHIEVEMENT_INIT_ACK ack = PlayerState.Blank<MSG_CG_ACHIEVEMENT_INIT_ACK>();
                        ack.m_arrAchievements = player.m_lstAchievements.ToArray();
                        ack.m_byCount = (byte)ack.m_arrAchievements.Length;
                        Send(91, 1, ack.GetBytes());
                        break;
                    }
                case (91 << 8) | 5:
                    {
                        ushort wID = BitConverter.ToUInt16(arrBody, 0);
                        SAchievement achievement = player.m_lstAchievements.Find(one => one.m_wAchievementID == wID);
                        StaticAchDataInfo info = LuaFormulae.instance.GetAchievement().Find(one => one.m_wID == wID);
                        if (achievement == null || info == null || achievement.m_byAchievementStatus != eAchievementStatus.eAchievementStatus_Complete)
                        {
                            Send(91, 7, Result((int)eTASKPRIZE_RESULTCODE.RC_TASKPRIZE_NOGAINPRIZE));
                            break;
                        }
                        achievement.m_byAchievementStatus = eAchievementStatus.eAchievementStatus_Gainprize;
                        MSG_CG_ACHIEVEMENT_UPDATEACHEVEMENT_STATUS_CMD update = PlayerState.Blank<MSG_CG_ACHIEVEMENT_UPDATEACHEVEMENT_STATUS_CMD>();
                        update.m_sAchievement = achievement;
                        Send(91, 2, update.GetBytes());
                        List<CARDSLOTEX> lstCards = new List<CARDSLOTEX>();
                        List<ITEMSLOTEX> lstItems = new List<ITEMSLOTEX>();
                        player.Give(info.m_lstGoods, lstCards, lstItems);
                        MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_ACK ack = PlayerState.Blank<MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_ACK>();
                        player.Totals(ack.m_sGiveItemPacket_Achievement, lstCards, lstItems);
                        ack.m_sGiveItemPacket_Achievement.m_dwPVPPoint = player.m_dwPVPPoint;
                        Send(91, 6, ack.GetBytes());
                        break;
                    }
                // Activities.
                case (87 << 8) | 2:
                    {
                        // The end times of the limited-time activities: three days from now.
                        MSG_CG_ACTIVITY_INIT_ACTIVITY_ACK ack = PlayerState.Blank<MSG_CG_ACTIVITY_INIT_ACTIVITY_ACK>();
                        List<sActivityData_ForClient> lstTimes = new List<sActivityData_ForClient>();
                        foreach (ushort wID in player.Activities().Keys)
                        {
                            if (TimeLimited((eActivityType)LuaFormulae.instance.GetAllActivitiesData()[wID].m_byType))
                            {
                                sActivityData_ForClient time = PlayerState.Blank<sActivityData_ForClient>();
                                time.m_wActivityID = wID;
                                time.m_dwSecond = 3 * 24 * 3600;
                                lstTimes.Add(time);
                            }
                        }
                        lstTimes.AddRange(player.BattleActivityTimes());
                        ack.m_arrActivityDatas = lstTimes.ToArray();
                        ack.m_byCount = (byte)lstTimes.Count;
                        Send(87, 3, ack.GetBytes());
                        break;
                    }
                case (87 << 8) | 14:
                    {
                        // Today's energy, once: the energy goods of the activity, then its count
                        // set to 0.
                        sActivityNoBattle_ForClient activity = Activity(player, eActivityType.eActivityType_LinQuTiLi);
                        if (activity == null || activity.m_iParam <= 0)
                        {
                            Send(87, 34, Result((int)eACTIVITY_RESULTCODE.RC_ACTIVITY_LINQUTILI_GIVE_FAILURE));
                            break;
                        }
                        ushort wEnergy = 0;
                        foreach (sGoodsBuyPack pack in activity.m_arrActivityRewards)
                        {
                            if (pack.m_wGoodsID != 0)
                            {
                                wEnergy += PlayerState.Goods(pack.m_wGoodsID).m_reward.m_wEnergy;
                            }
                        }
                        player.m_wCurrEnergy += wEnergy;
                        activity.m_iParam = 0;
                        MSG_CG_CHARINFO_CHANGEENERGY_CMD energy = PlayerState.Blank<MSG_CG_CHARINFO_CHANGEENERGY_CMD>();
                        energy.m_bAdd = true;
                        energy.m_wEnergy = wEnergy;
                        energy.m_tChangeTime = player.EnergySeconds();
                        Send(80, 8, energy.GetBytes());
                        SendActivityParam(activity);
                        Send(87, 15, new byte[0]);
                        break;
                    }
                case (87 << 8) | 16:
                case (87 << 8) | 18:
                case (87 << 8) | 20:
                case (87 << 8) | 24:
                case (87 << 8) | 28:
                case (87 << 8) | 30:
                case (87 << 8) | 32:
                    TakeActivityGoods(player, iKey & 0xFF, BitConverter.ToUInt16(arrBody, 0));
                    break;
                case (87 << 8) | 35:
                    {
                        // A VIP or first-recharge prize, once: given at once (87,40), then answered.
                        ushort wPrizeID = BitConverter.ToUInt16(arrBody, 0);
                        StaticPrizeInfo prize = PlayerState.Prize(wPrizeID);
                        eGAME_GAIN_PRIZE_RESULTCODE eResult = eGAME_GAIN_PRIZE_RESULTCODE.RC_CDKEY_SUCCESS;
                        if (prize == null)
                        {
                            eResult = eGAME_GAIN_PRIZE_RESULTCODE.RC_GAME_GAIN_PRIZE_FAILED;
                        }
                        else if (player.m_lstTakenPrizes.Contains(wPrizeID))
                        {
                            eResult = eGAME_GAIN_PRIZE_RESULTCODE.RC_GAME_GAIN_PRIZE_EXIST;
                        }
                        else if (prize.m_byPrizeType == (byte)ePrizeType.ePrizeType_VIP && player.m_byVIP < prize.arg)
                        {
                            eResult = eGAME_GAIN_PRIZE_RESULTCODE.RC_GAME_GAIN_PRIZE_VIP_UNABLE;
                        }
                        else if (prize.m_byPrizeType == (byte)ePrizeType.ePrizeType_FirstRecharge && player.m_dwRMB == 0)
                        {
                            eResult = eGAME_GAIN_PRIZE_RESULTCODE.RC_GAME_GAIN_PRIZE_CHECK_FAILED;
                        }
                        if (eResult != eGAME_GAIN_PRIZE_RESULTCODE.RC_CDKEY_SUCCESS)
                        {
                            Send(87, 37, Result((int)eResult));
                            break;
                        }
                        player.m_lstTakenPrizes.Add(wPrizeID);
                        List<CARDSLOTEX> lstCards = new List<CARDSLOTEX>();
                        List<ITEMSLOTEX> lstItems = new List<ITEMSLOTEX>();
                        player.Give(prize.m_lstGoods, lstCards, lstItems);
                        MSG_CG_ACTIVITY_IMMEDIATELYPRIZEPACK_CMD give = PlayerState.Blank<MSG_CG_ACTIVITY_IMMEDIATELYPRIZEPACK_CMD>();
                        player.Totals(give.m_sGiveItemPacket_Immediately, lstCards, lstItems);
                        give.m_sGiveItemPacket_Immediately.m_dwPVPPoint = player.m_dwPVPPoint;
                        Send(87, 40, give.GetBytes());
                        Send(87, 36, BitConverter.GetBytes(wPrizeID));
                        break;
                    }
                default:
                    bHandled = false;
                    break;
            }
        }

        private void AddFriend(PlayerState player, FriendInfo friend)
        {
            player.m_lstApplications.RemoveAll(one => one.m_dwApplyCharID == friend.m_dwFriendCharID);
            player.m_lstFriends.Add(friend);
            MSG_CG_FRIEND_FRIENDINFOADD_CMD cmd = PlayerState.Blank<MSG_CG_FRIEND_FRIENDINFOADD_CMD>();
            cmd.m_sFriendInfo = friend;
            Send(82, 4, cmd.GetBytes());
        }

        private static bool TimeLimited(eActivityType eType)
        {
            return eType == eActivityType.eActivityType_LeiJiChongZhi || eType == eActivityType.eActivityType_LianDengSongLi || eType == eActivityType.eActivityType_XianShiWuPing;
        }

        private static sActivityNoBattle_ForClient Activity(PlayerState player, eActivityType eType)
        {
            foreach (sActivityNoBattle_ForClient one in player.Activities().Values)
            {
                if ((eActivityType)LuaFormulae.instance.GetAllActivitiesData()[one.m_wActivityID].m_byType == eType)
                {
                    return one;
                }
            }
            return null;
        }

        internal void SendActivityParam(sActivityNoBattle_ForClient activity)
        {
            MSG_CG_ACTIVITY_UPDATE_NOBATTLE_CONDITION_CMD update = PlayerState.Blank<MSG_CG_ACTIVITY_UPDATE_NOBATTLE_CONDITION_CMD>();
            update.m_wActivityID = activity.m_wActivityID;
            update.m_iParam = activity.m_iParam;
            Send(87, 9, update.GetBytes());
        }

        /// <summary>
        /// One goods of a day, draw or exchange activity (request sub = its ACK sub - 1). Sign-in
        /// takes today's goods only; the logins and recharges any reached day's goods not yet taken;
        /// the fortune and prayer draws the next draw's goods while draws are left (the VIP level
        /// adds draws), paid in diamonds; the limited exchange goods while its count is left and the
        /// cost items are in the bag, which are taken.
        /// </summary>
        private void TakeActivityGoods(PlayerState player, int iSub, ushort wGoodsID)
        {
            eActivityType eType;
            eACTIVITY_RESULTCODE eFailure;
            switch (iSub)
            {
                case 16: eType = eActivityType.eActivityType_Singnin; eFailure = eACTIVITY_RESULTCODE.RC_ACTIVITY_SIGNIN_GIVE_FAILURE; break;
                case 18: eType = eActivityType.eActivityType_ZhaoCaiJingBao; eFailure = eACTIVITY_RESULTCODE.RC_ACTIVITY_ZHAOCAIJINGBAO_GIVE_FAILURE; break;
                case 20: eType = eActivityType.eActivityType_QiFuJiangHun; eFailure = eACTIVITY_RESULTCODE.RC_ACTIVITY_QIFUJIANGHUN_GIVE_FAILURE; break;
                case 24: eType = eActivityType.eActivityType_LianDengSongLi; eFailure = eACTIVITY_RESULTCODE.RC_ACTIVITY_LIANDENGSONGLI_GIVE_FAILURE; break;
                case 28: eType = eActivityType.eActivityType_XianShiWuPing; eFailure = eACTIVITY_RESULTCODE.RC_ACTIVITY_XIANGSHIWUPING_GIVE_FAILURE; break;
                case 30: eType = eActivityType.eActivityType_QiTianDengLu; eFailure = eACTIVITY_RESULTCODE.RC_ACTIVITY_QITIANDENGLU_GIVE_FAILURE; break;
                default: eType = eActivityType.eActivityType_LeiJiChongZhi; eFailure = eACTIVITY_RESULTCODE.RC_ACTIVITY_LEIJICHONGZHI_GIVE_FAILURE; break;
            }
            sActivityNoBattle_ForClient activity = Activity(player, eType);
            int iIndex = activity == null ? -1 : Array.FindIndex(activity.m_arrActivityRewards, pack => pack.m_wGoodsID == wGoodsID && pack.m_wGoodsID != 0);
            if (eType == eActivityType.eActivityType_ZhaoCaiJingBao || eType == eActivityType.eActivityType_QiFuJiangHun)
            {
                // The nth draw takes the nth goods (the same goods may stand for several draws).
                iIndex = activity.m_iParam - 1;
            }
            bool bOk = iIndex >= 0 && iIndex < 31 && activity.m_arrActivityRewards[iIndex].m_wGoodsID == wGoodsID;
            StaticMarketInfo goods = bOk ? PlayerState.Goods(wGoodsID) : null;
            if (bOk)
            {
                int iDraws = LuaFormulae.instance.GetAllActivitiesData()[activity.m_wActivityID].m_iParamLimit;
                switch (eType)
                {
                    case eActivityType.eActivityType_Singnin:
                        bOk = iIndex == activity.m_iParam - 1 && activity.m_arrActivityRewards[iIndex].m_byBuyCount < goods.m_byOnlyBuy;
                        break;
                    case eActivityType.eActivityType_ZhaoCaiJingBao:
                        bOk = iIndex < iDraws + CoreStaticDataManager.instance.m_playerVip[player.m_byVIP].m_byZhaoCaiJinBaoTimes && player.m_dwDiamond >= goods.m_cost.m_dwDiamond;
                        break;
                    case eActivityType.eActivityType_QiFuJiangHun:
                        bOk = iIndex < iDraws + CoreStaticDataManager.instance.m_playerVip[player.m_byVIP].m_byQiFuJiangHunTimes && player.m_dwDiamond >= goods.m_cost.m_dwDiamond;
                        break;
                    case eActivityType.eActivityType_XianShiWuPing:
                        bOk = activity.m_arrActivityRewards[iIndex].m_byBuyCount < goods.m_byOnlyBuy
                            && goods.m_cost.m_lstItems.TrueForAll(cost => player.m_lstItems.Exists(item => item.m_Stream.ItemPart.dwCode == cost.m_dwId && item.m_Stream.ItemPart.wDura >= cost.m_wNum));
                        break;
                    default:
                        bOk = iIndex <= activity.m_iParam - 1 && activity.m_arrActivityRewards[iIndex].m_byBuyCount < goods.m_byOnlyBuy;
                        break;
                }
            }
            if (!bOk)
            {
                Send(87, 34, Result((int)eFailure));
                return;
            }
            if (goods.m_cost.m_dwDiamond > 0)
            {
                player.m_dwDiamond -= goods.m_cost.m_dwDiamond;
                MSG_CG_CHARINFO_CHANGEDIAMOND_CMD diamond = PlayerState.Blank<MSG_CG_CHARINFO_CHANGEDIAMOND_CMD>();
                diamond.m_dwDiamond = goods.m_cost.m_dwDiamond;
                Send(80, 9, diamond.GetBytes());
            }
            foreach (LuaGiveItem cost in goods.m_cost.m_lstItems)
            {
                TakeItem(player, cost.m_dwId, cost.m_wNum);
            }
            activity.m_arrActivityRewards[iIndex].m_byBuyCount++;
            if (eType == eActivityType.eActivityType_ZhaoCaiJingBao || eType == eActivityType.eActivityType_QiFuJiangHun)
            {
                activity.m_iParam++;
                SendActivityParam(activity);
            }
            List<CARDSLOTEX> lstCards = new List<CARDSLOTEX>();
            List<ITEMSLOTEX> lstItems = new List<ITEMSLOTEX>();
            player.Give(goods.m_reward, lstCards, lstItems);
            MSG_CG_ACTIVITY_PLAYERSIGNIN_ACK ack = PlayerState.Blank<MSG_CG_ACTIVITY_PLAYERSIGNIN_ACK>();
            ack.m_wActivityID = activity.m_wActivityID;
            ack.m_arrPacks = activity.m_arrActivityRewards;
            player.Totals(ack.m_giveItemPacket, lstCards, lstItems);
            ack.m_giveItemPacket.m_dwPVPPoint = player.m_dwPVPPoint;
            ack.m_giveItemPacket.m_byVip = player.m_byVIP;
            Send(87, (byte)(iSub + 1), ack.GetBytes());
        }
    }
}
