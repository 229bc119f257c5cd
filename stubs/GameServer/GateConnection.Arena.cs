// Stand-in for the game server (stubs/GameServer): the arena answers. PVP (main 88): the enemy list
// (88,0)->(88,1) is 20 ranks of the ladder around the player's; choose enemy (88,3)->(88,4) (refused
// with (88,5) when no attempts are left); the fight's result (88,11)->(88,12) takes an attempt, adds
// the points and on a win over a higher rank swaps the places; buy an attempt (88,8)->(80,9)+(88,9)
// (refused with (88,10) while attempts are left, past the VIP allowance or short of diamonds); the
// ranking (88,14)->(88,15) is the top 50; over battle (88,6)->(88,7). GuoGuanZhanJiang (main 83): the
// helpers (83,10)->(83,11) are the robots ranked just above the player; enter (83,13)->(83,14) takes an attempt
// (refused when none is left or a helper is not one offered); each stage (83,15)->(83,16); the end
// (83,17)->(83,18)+(80,x) money and exp+(83,19) drop; the ranking (89,5)->(89,6) is the robots'
// layers with the player's best among them. The GuoGuanZhanJiang shop buy (85,9) is not answered: no view sends it.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class GateConnection
    {
        partial void HandleArena(int iKey, List<byte> lstBody, ref bool bHandled)
        {
            PlayerState player = m_player;
            if (bHandled)
            {
                return;
            }
            bHandled = true;
            switch (iKey)
            {
                case (88 << 8) | 0:
                    Send(88, 1, PVPQueryList(player));
                    break;
                case (88 << 8) | 3:
                    {
                        MSG_CG_PVP_CHOOSEENEMY_SYN msg = new MSG_CG_PVP_CHOOSEENEMY_SYN(lstBody);
                        if (player.m_byPVPTodayLeftCount == 0)
                        {
                            Send(88, 5, Result((int)ePVP_CHOOSEENEMY_RESULTCODE.RC_DB_CLEINT_ChooseEnemy_PVPCountLess));
                            break;
                        }
                        if (msg.m_dwPosIndex == 0 || msg.m_dwPosIndex > player.PVPLastRanking || msg.m_dwPosIndex == player.m_wPVPRanking)
                        {
                            Send(88, 5, Result((int)ePVP_CHOOSEENEMY_RESULTCODE.RC_DB_CLEINT_ChooseEnemy_FAILED));
                            break;
                        }
                        // Only the ranks of the player's list, and of those above the player the
                        // nine nearest (the client's own rule), can be challenged.
                        if (msg.m_dwPosIndex < PVPFirstListed(player) || (player.m_wPVPRanking != 0 && player.m_wPVPRanking - msg.m_dwPosIndex >= 10))
                        {
                            Send(88, 5, Result((int)ePVP_CHOOSEENEMY_RESULTCODE.RC_DB_CLEINT_ChooseEnemy_Your_Ranking_LOW));
                            break;
                        }
                        player.m_wPVPEnemyRanking = msg.m_dwPosIndex;
                        MSG_CG_PVP_CHOOSEENEMY_ACK ack = PlayerState.Blank<MSG_CG_PVP_CHOOSEENEMY_ACK>();
                        ack.m_dwPosIndex = msg.m_dwPosIndex;
                        // The table's own robot of the rank is filled in by the client; a robot
                        // moved there by the player's wins is sent.
                        ushort wRobot = player.PVPRobotAt(msg.m_dwPosIndex);
                        ack.m_bIsHave = wRobot != msg.m_dwPosIndex;
                        if (ack.m_bIsHave)
                        {
                            ack.m_sPlayerPVPBattleArray.m_arrPlayerPVPBattleArray = PlayerState.RobotCards(CoreStaticDataManager.instance.m_dicRobots[wRobot]);
                        }
                        Send(88, 4, ack.GetBytes());
                        break;
                    }
                case (88 << 8) | 11:
                    {
                        MSG_CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_SYN msg = new MSG_CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_SYN(lstBody);
                        if (player.m_byPVPTodayLeftCount == 0 || player.m_wPVPEnemyRanking == 0)
                        {
                            Send(88, 13, Result((int)ePVP_CHANGE_PLAYER_PVP_BATTLEARRAY_RESULTCODE.RC_DB_CLEINT_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_FAILED));
                            break;
                        }
                        player.m_byPVPTodayLeftCount--;
                        player.m_dwPVPPoint += msg.m_bWin ? PlayerState.c_dwPVPWinPoint : PlayerState.c_dwPVPLosePoint;
                        ushort wEnemy = player.m_wPVPEnemyRanking;
                        player.m_wPVPEnemyRanking = 0;
                        if (msg.m_bWin && (player.m_wPVPRanking == 0 || wEnemy < player.m_wPVPRanking))
                        {
                            // The beaten robot takes the player's old place (out of the ladder
                            // when the player had none).
                            ushort wRobot = player.PVPRobotAt(wEnemy);
                            player.m_dicPVPMovedRobots.Remove(wEnemy);
                            if (player.m_wPVPRanking != 0)
                            {
                                player.m_dicPVPMovedRobots[player.m_wPVPRanking] = wRobot;
                            }
                            player.m_wPVPRanking = wEnemy;
                        }
                        MSG_CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_ACK ack = PlayerState.Blank<MSG_CG_PVP_CHANGE_PLAYER_PVP_BATTLEARRAY_ACK>();
                        ack.m_byLeftCount = player.m_byPVPTodayLeftCount;
                        ack.m_sGiveItemPacket_PVP.m_dwPVPPoint = player.m_dwPVPPoint;
                        Send(88, 12, ack.GetBytes());
                        break;
                    }
                case (88 << 8) | 6:
                    {
                        MSG_CG_PVP_OVERBATTLE_ACK ack = PlayerState.Blank<MSG_CG_PVP_OVERBATTLE_ACK>();
                        ack.m_sGiveItemPacket_PVP.m_dwPVPPoint = player.m_dwPVPPoint;
                        Send(88, 7, ack.GetBytes());
                        break;
                    }
                case (88 << 8) | 8:
                    {
                        uint dwPrice = LuaFormulae.instance.PVPTimesDepend(player.m_byPVPTodayBuyCount);
                        ePVP_BUY_COUNT_RESULTCODE eResult = ePVP_BUY_COUNT_RESULTCODE.RC_DB_CLEINT_PVPBuyCount_SUCCESS;
                        if (player.m_byPVPTodayLeftCount > 0)
                        {
                            eResult = ePVP_BUY_COUNT_RESULTCODE.RC_DB_CLEINT_PVPBuyCount_PVPCountMore;
                        }
                        else if (player.m_byPVPTodayBuyCount >= CoreStaticDataManager.instance.m_playerVip[player.m_byVIP].m_byCanBuyPVPTimes)
                        {
                            eResult = ePVP_BUY_COUNT_RESULTCODE.RC_DB_CLEINT_PVPBuyCount_MAX;
                        }
                        else if (player.m_dwDiamond < dwPrice)
                        {
                            eResult = ePVP_BUY_COUNT_RESULTCODE.RC_DB_CLEINT_PVPBuyCount_DiamondLess;
                        }
                        if (eResult != ePVP_BUY_COUNT_RESULTCODE.RC_DB_CLEINT_PVPBuyCount_SUCCESS)
                        {
                            Send(88, 10, Result((int)eResult));
                            break;
                        }
                        player.m_dwDiamond -= dwPrice;
                        player.m_byPVPTodayBuyCount++;
                        player.m_byPVPTodayLeftCount++;
                        MSG_CG_CHARINFO_CHANGEDIAMOND_CMD diamond = PlayerState.Blank<MSG_CG_CHARINFO_CHANGEDIAMOND_CMD>();
                        diamond.m_dwDiamond = dwPrice;
                        Send(80, 9, diamond.GetBytes());
                        MSG_CG_PVP_BUYCOUNT_ACK ack = PlayerState.Blank<MSG_CG_PVP_BUYCOUNT_ACK>();
                        ack.m_byBuyCount = player.m_byPVPTodayBuyCount;
                        ack.m_byLeftPVPCount = player.m_byPVPTodayLeftCount;
                        Send(88, 9, ack.GetBytes());
                        break;
                    }
                case (88 << 8) | 14:
                    Send(88, 15, PVPRanking(player));
                    break;
                case (83 << 8) | 10:
                    Send(83, 11, GGZJHelpers(player));
                    break;
                case (83 << 8) | 13:
                    {
                        MSG_CG_BATTLE_ENTERGUOGUANZHANJIANGBATTLE_SYN msg = new MSG_CG_BATTLE_ENTERGUOGUANZHANJIANGBATTLE_SYN(lstBody);
                        eBATTLE_RESULTCODE eResult = eBATTLE_RESULTCODE.RC_BATTLE_GUOGUANZHANJIANG_SUCESS;
                        StaticBattleScene scene;
                        if (player.m_byGuoGuanZhanJiangCount >= player.GuoGuanZhanJiangTimes)
                        {
                            eResult = eBATTLE_RESULTCODE.RC_BATTLE_GUOGUANZHANJIANG_BATLLECOUNTNOFULL;
                        }
                        else if (!CoreStaticDataManager.instance.m_dicBattleScenes.TryGetValue(msg.m_wBattleSceneID, out scene) || scene.m_battleType != BattleSceneType.GuoGuanZhanJiangBattle)
                        {
                            eResult = eBATTLE_RESULTCODE.RC_BATTLE_GUOGUANZHANJIANG_BATLLENOEXIST;
                        }
                        else if (msg.m_byBattleArrayIndex >= 5)
                        {
                            eResult = eBATTLE_RESULTCODE.RC_BATTLE_GUOGUANZHANJIANG_INVALIDPOS;
                        }
                        else
                        {
                            foreach (byte byHelper in new byte[] { msg.m_bySelectReinforcements1, msg.m_bySelectReinforcements2, msg.m_bySelectReinforcements3 })
                            {
                                if (byHelper != 0xff && byHelper >= player.m_lstGGZJHelpers.Count)
                                {
                                    eResult = eBATTLE_RESULTCODE.RC_BATTLE_GUOGUANZHANJIANG_SELECTREINFORCEMENT_FAILED;
                                }
                            }
                        }
                        if (eResult == eBATTLE_RESULTCODE.RC_BATTLE_GUOGUANZHANJIANG_SUCESS)
                        {
                            player.m_byGuoGuanZhanJiangCount++;
                            player.m_wGuoGuanZhanJiangScene = msg.m_wBattleSceneID;
                        }
                        Send(83, 14, Result((int)eResult));
                        break;
                    }
                case (83 << 8) | 15:
                    {
                        MSG_CG_BATTLE_GUOGUANZHANJIANGBATTLESTEP_SYN msg = new MSG_CG_BATTLE_GUOGUANZHANJIANGBATTLESTEP_SYN(lstBody);
                        bool bOk = player.m_wGuoGuanZhanJiangScene != 0 && msg.m_wBattleSceneID == player.m_wGuoGuanZhanJiangScene;
                        if (bOk)
                        {
                            m_server.Log(string.Format("arena: GuoGuanZhanJiang stage {0} cleared, round {1}", msg.m_byLayer, msg.m_wRound));
                        }
                        Send(83, 16, Result((int)(bOk ? eBATTLE_RESULTCODE.RC_BATTLE_GUOGUANZHANJIANG_STEP_SUCESS : eBATTLE_RESULTCODE.RC_BATTLE_GUOGUANZHANJIANG_STEP_FAILED)));
                        break;
                    }
                case (83 << 8) | 17:
                    {
                        MSG_CG_BATTLE_OVERGUOGUANZHANJIANGBATTLE_SYN msg = new MSG_CG_BATTLE_OVERGUOGUANZHANJIANGBATTLE_SYN(lstBody);
                        if (player.m_wGuoGuanZhanJiangScene == 0 || msg.m_wBattleSceneID != player.m_wGuoGuanZhanJiangScene)
                        {
                            Send(83, 18, Result((int)eBATTLE_RESULTCODE.RC_BATTLE_GUOGUANZHANJIANG_BATTLE_STATE_ERROR));
                            break;
                        }
                        player.m_wGuoGuanZhanJiangScene = 0;
                        player.m_byGuoGuanZhanJiangLayer = msg.m_byLayer;
                        player.m_byAllGuoGuanZhanJiangLayer = Math.Max(player.m_byAllGuoGuanZhanJiangLayer, msg.m_byLayer);
                        if (msg.m_byLayer == 0)
                        {
                            // Nothing cleared: the client goes back to the menu with no drop.
                            Send(83, 18, Result((int)eBATTLE_RESULTCODE.RC_BATTLE_GUOGUANZHANJIANG_BATTLE_STATE_ZERO));
                            break;
                        }
                        player.m_wGuoGuanZhanJiangRound = msg.m_wRound;
                        player.m_dwMoney += PlayerState.c_dwGGZJMoneyPerLayer * msg.m_byLayer;
                        player.m_dwExp += PlayerState.c_dwGGZJExpPerLayer * msg.m_byLayer;
                        Send(83, 18, Result((int)eBATTLE_RESULTCODE.RC_BATTLE_GUOGUANZHANJIANG_BATTLE_STATE_SUCESS));
                        MSG_CG_BATTLE_GUOGUANZHANJIANGDROP_CMD drop = PlayerState.Blank<MSG_CG_BATTLE_GUOGUANZHANJIANGDROP_CMD>();
                        drop.m_byLayer = msg.m_byLayer;
                        drop.m_wRound = msg.m_wRound;
                        drop.m_BuyGuoGuanZhanJiangPacket.m_dwMoney = player.m_dwMoney;
                        drop.m_BuyGuoGuanZhanJiangPacket.m_dwExp = player.m_dwExp;
                        Send(83, 19, drop.GetBytes());
                        break;
                    }
                case (89 << 8) | 5:
                    Send(89, 6, GGZJRanking(player));
                    break;
                default:
                    bHandled = false;
                    break;
            }
        }

        /// <summary>The first of the 20 ranks listed: from 10 above the player's, or the last 20 for an unranked player.</summary>
        private static int PVPFirstListed(PlayerState player)
        {
            return Math.Max(1, player.m_wPVPRanking == 0 ? player.PVPLastRanking - 19 : Math.Min(player.m_wPVPRanking - 10, player.PVPLastRanking - 19));
        }

        /// <summary>(88,1): the player's rank and 20 ranks around it, the player among them.</summary>
        private static byte[] PVPQueryList(PlayerState player)
        {
            MSG_CG_PVP_QUERYLIST_ACK ack = PlayerState.Blank<MSG_CG_PVP_QUERYLIST_ACK>();
            int iFirst = PVPFirstListed(player);
            List<sPVPPlayerInfo> lstInfos = new List<sPVPPlayerInfo>();
            for (int i = 0; i < 20; i++)
            {
                ushort wRank = (ushort)(iFirst + i);
                ack.m_wTwentyRanking[i] = wRank;
                ushort wRobot = player.PVPRobotAt(wRank);
                if (wRobot == wRank)
                {
                    continue;
                }
                // The player, or a robot that is not at its table rank: the client would take the
                // table's robot, so it is sent.
                sPVPPlayerInfo info = PlayerState.Blank<sPVPPlayerInfo>();
                info.m_dwRanking = wRank;
                if (wRobot == 0)
                {
                    info.m_szName = PlayerState.Pad(player.m_szNickName, CONST_DATA.MAX_NICKNAME);
                    info.m_dwIcon = player.m_lstCards[0].m_Stream.ItemPart.dwCode;
                    info.m_dwAttack = player.PVPAttack();
                    info.m_dwCharID = player.m_dwCharID;
                }
                else
                {
                    StaticRobot robot = CoreStaticDataManager.instance.m_dicRobots[wRobot];
                    info.m_szName = PlayerState.Pad(robot.m_desRobotName, CONST_DATA.MAX_NICKNAME);
                    info.m_dwIcon = robot.m_dwCard1ID;
                    info.m_dwAttack = new PVPPlayerInfo(robot).m_dwAttack;
                }
                lstInfos.Add(info);
            }
            ack.m_dwYourRanking = player.m_wPVPRanking;
            ack.m_byCount = (byte)lstInfos.Count;
            ack.m_sPVPPlayerInfo = lstInfos.ToArray();
            return ack.GetBytes();
        }

        /// <summary>(88,15): the player's rank and the moved robots and player among the top 50 (the client fills the rest from its robot table).</summary>
        private static byte[] PVPRanking(PlayerState player)
        {
            MSG_CG_PVP_PVP_RANKING_ACK ack = PlayerState.Blank<MSG_CG_PVP_PVP_RANKING_ACK>();
            List<sPVPRankingInfo> lstInfos = new List<sPVPRankingInfo>();
            for (ushort wRank = 1; wRank <= 50; wRank++)
            {
                ushort wRobot = player.PVPRobotAt(wRank);
                if (wRobot == wRank)
                {
                    continue;
                }
                sPVPRankingInfo info = PlayerState.Blank<sPVPRankingInfo>();
                info.m_wPVPRanking = wRank;
                if (wRobot == 0)
                {
                    info.m_dwCharID = player.m_dwCharID;
                    info.m_szNickName = PlayerState.Pad(player.m_szNickName, CONST_DATA.MAX_NICKNAME);
                    info.m_byLevel = player.m_byLevel;
                    info.m_CardStream = player.m_lstCards[0].m_Stream;
                    info.m_dwFighting = player.PVPAttack();
                }
                else
                {
                    StaticRobot robot = CoreStaticDataManager.instance.m_dicRobots[wRobot];
                    info.m_szNickName = PlayerState.Pad(robot.m_desRobotName, CONST_DATA.MAX_NICKNAME);
                    info.m_byLevel = robot.m_byRobotLevel;
                    info.m_CardStream = PlayerState.RobotCards(robot)[0];
                    info.m_dwFighting = new PVPRankingInfo(robot).m_dwFighting;
                }
                lstInfos.Add(info);
            }
            ack.m_dwYourRanking = player.m_wPVPRanking;
            ack.m_byCount = (byte)lstInfos.Count;
            ack.m_sPVPRankingInfo = lstInfos.ToArray();
            return ack.GetBytes();
        }

        /// <summary>(83,11): the robots ranked just above the player on the PvP ladder, as helpers.</summary>
        private static byte[] GGZJHelpers(PlayerState player)
        {
            player.m_lstGGZJHelpers.Clear();
            int iBase = player.m_wPVPRanking == 0 ? player.PVPLastRanking + 1 : player.m_wPVPRanking;
            for (int i = 1; i <= PlayerState.c_iGGZJHelperCount; i++)
            {
                player.m_lstGGZJHelpers.Add(player.PVPRobotAt((ushort)(iBase - i >= 1 ? iBase - i : iBase + i)));
            }
            MSG_CG_BATTLE_WEIWANGREINFORCEMENTS_ACK ack = PlayerState.Blank<MSG_CG_BATTLE_WEIWANGREINFORCEMENTS_ACK>();
            ack.m_arrWeiWangReinforcements = new WeiWangReinforcement[player.m_lstGGZJHelpers.Count];
            for (int i = 0; i < player.m_lstGGZJHelpers.Count; i++)
            {
                StaticRobot robot = CoreStaticDataManager.instance.m_dicRobots[player.m_lstGGZJHelpers[i]];
                WeiWangReinforcement one = PlayerState.Blank<WeiWangReinforcement>();
                one.m_szNickName = PlayerState.Pad(robot.m_desRobotName, CONST_DATA.MAX_NICKNAME);
                one.m_CardStream = PlayerState.RobotCards(robot)[0];
                ack.m_arrWeiWangReinforcements[i] = one;
            }
            ack.m_byCount = (byte)ack.m_arrWeiWangReinforcements.Length;
            return ack.GetBytes();
        }

        /// <summary>(89,6): the GuoGuanZhanJiang ranking, best layer first: the player (once a layer is reached) among robots whose layers fall with their table rank.</summary>
        private static byte[] GGZJRanking(PlayerState player)
        {
            List<RANKINGLIST> lstRanking = new List<RANKINGLIST>();
            for (ushort wRobot = 1; wRobot <= 10; wRobot++)
            {
                StaticRobot robot = CoreStaticDataManager.instance.m_dicRobots[wRobot];
                RANKINGLIST one = PlayerState.Blank<RANKINGLIST>();
                one.m_szName = PlayerState.Pad(robot.m_desRobotName, CONST_DATA.MAX_NICKNAME);
                one.m_stream = PlayerState.RobotCards(robot)[0];
                one.m_byLayer = (byte)(11 - wRobot);
                one.m_wRound = (ushort)(10 * (11 - wRobot));
                lstRanking.Add(one);
            }
            if (player.m_byAllGuoGuanZhanJiangLayer > 0)
            {
                RANKINGLIST me = PlayerState.Blank<RANKINGLIST>();
                me.m_szName = PlayerState.Pad(player.m_szNickName, CONST_DATA.MAX_NICKNAME);
                me.m_stream = player.m_lstCards[0].m_Stream;
                me.m_byLayer = player.m_byAllGuoGuanZhanJiangLayer;
                me.m_wRound = player.m_wGuoGuanZhanJiangRound;
                me.m_byVip = player.m_byVIP;
                lstRanking.Add(me);
                lstRanking.Sort((a, b) => b.m_byLayer != a.m_byLayer ? b.m_byLayer.CompareTo(a.m_byLayer) : a.m_wRound.CompareTo(b.m_wRound));
            }
            MSG_CG_OTHER_RANKINGLIST_ACK ack = PlayerState.Blank<MSG_CG_OTHER_RANKINGLIST_ACK>();
            ack.m_arrRankingList = lstRanking.ToArray();
            ack.m_byCount = (byte)lstRanking.Count;
            return ack.GetBytes();
        }
    }
}
