// Stand-in for the game server (stubs/GameServer): the PVE battle answers (main 83) and the new
// account's steps. Helper list (83,7)->(83,8); enter battle (83,20)->(80,8) energy, (83,21) (refused
// for an unknown or locked level, or too little energy); over battle (83,26)->(83,27), and on a win
// the level record (80,16) and the drop (83,31); revive (83,22)->(83,23) for the diamonds the
// client's Formula asks; use kits (83,24)->(83,25) taking one kit from the bag (81,31 when the stack
// is gone); sweep (83,28)->(83,29) drop or (83,30) for a level not cleared with all stars. A new
// account plays the show battle with no role yet; role creation (10,19)->(10,20) refuses an empty
// or over-long name (over 12 width units, the client's own measure) and takes a good one with no
// guide step done yet, then the char-info pushes and (89,14) follow as for an existing account; a
// guide battle won gives its drop but no level record. Guide steps done (89,9)->(89,10) are kept.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class GateConnection
    {
        /// <summary>Width units a nickname may take (the client's CreateNickName limit).</summary>
        private const int c_iNickNameWidth = 12;

        partial void HandleBattle(int iKey, List<byte> lstBody, ref bool bHandled)
        {
            if (bHandled)
            {
                return;
            }
            PlayerState player = m_player;
            bHandled = true;
            switch (iKey)
            {
                case (83 << 8) | 7:
                    Send(83, 8, player.Helpers());
                    break;
                case (83 << 8) | 20:
                    {
                        MSG_CG_BATTLE_ENTERBATTLE_SYN msg = new MSG_CG_BATTLE_ENTERBATTLE_SYN(lstBody);
                        StaticBattleScene scene;
                        if (!CoreStaticDataManager.instance.m_dicBattleScenes.TryGetValue(msg.m_wBattleSceneID, out scene) || !player.CanEnter(scene))
                        {
                            Send(83, 21, Result((int)eBATTLE_RESULTCODE.RC_ENTER_BATTLE_FAILED));
                            break;
                        }
                        if (player.m_wCurrEnergy < scene.m_energyCost)
                        {
                            Send(83, 21, Result((int)eBATTLE_RESULTCODE.RC_BATTLESCENE_ENERGY_FAILED));
                            break;
                        }
                        player.m_wCurrEnergy -= scene.m_energyCost;
                        player.m_wCurrentBattle = scene.m_id;
                        player.m_bWithHelper = msg.m_reinforcementIndex < player.m_lstHelpers.Count;
                        player.m_sReviveTimes = 0;
                        MSG_CG_CHARINFO_CHANGEENERGY_CMD energy = PlayerState.Blank<MSG_CG_CHARINFO_CHANGEENERGY_CMD>();
                        energy.m_wEnergy = scene.m_energyCost;
                        energy.m_tChangeTime = player.EnergySeconds();
                        Send(80, 8, energy.GetBytes());
                        Send(83, 21, Result((int)eBATTLE_RESULTCODE.RC_ENTER_BATTLE_SUCCESS));
                        break;
                    }
                case (83 << 8) | 26:
                    {
                        MSG_CG_BATTLE_OVERBATTLE_SYN msg = new MSG_CG_BATTLE_OVERBATTLE_SYN(lstBody);
                        if (msg.m_wBattleSceneID != player.m_wCurrentBattle)
                        {
                            Send(83, 27, Result((int)eBATTLE_RESULTCODE.RC_OVER_BATTLE_BATTLESCENEID_ERROR));
                            break;
                        }
                        player.m_wCurrentBattle = 0;
                        Send(83, 27, Result((int)eBATTLE_RESULTCODE.RC_OVER_BATTLE_SUCCESS));
                        StaticBattleScene scene = CoreStaticDataManager.instance.m_dicBattleScenes[msg.m_wBattleSceneID];
                        if (msg.m_bComplete == OverBattleType.eOverBattleType_None)
                        {
                            break;
                        }
                        if (scene.m_battleType != BattleSceneType.NoviceBattle)
                        {
                            MSG_CG_CHARINFO_CHANGEBATTLESTATE_CMD state = PlayerState.Blank<MSG_CG_CHARINFO_CHANGEBATTLESTATE_CMD>();
                            state.m_battleSceneState = player.RecordBattle(scene.m_id, msg.m_bComplete);
                            Send(80, 16, state.GetBytes());
                        }
                        MSG_CG_BATTLE_BATTLESCENEDROP_CMD drop = PlayerState.Blank<MSG_CG_BATTLE_BATTLESCENEDROP_CMD>();
                        drop.m_sDropInfoParket = player.Drop(scene, player.m_bWithHelper);
                        Send(83, 31, drop.GetBytes());
                        break;
                    }
                case (83 << 8) | 22:
                    {
                        MSG_CG_BATTLE_GAMEREVIVE_ACK ack = PlayerState.Blank<MSG_CG_BATTLE_GAMEREVIVE_ACK>();
                        uint dwPrice = LuaFormulae.instance.ResurrectionDiamond((short)(player.m_sReviveTimes + 1));
                        if (player.m_wCurrentBattle == 0 || player.m_dwDiamond < dwPrice)
                        {
                            ack.m_iResultCode = (int)eBATTLE_RESULTCODE.RC_BATTLE_REVIVE_FAILE;
                            Send(83, 23, ack.GetBytes());
                            break;
                        }
                        player.m_dwDiamond -= dwPrice;
                        player.m_sReviveTimes++;
                        MSG_CG_CHARINFO_CHANGEDIAMOND_CMD diamond = PlayerState.Blank<MSG_CG_CHARINFO_CHANGEDIAMOND_CMD>();
                        diamond.m_dwDiamond = dwPrice;
                        Send(80, 9, diamond.GetBytes());
                        ack.m_iResultCode = (int)eBATTLE_RESULTCODE.RC_BATTLE_REVIVE_SUCCESS;
                        ack.m_sTimes = player.m_sReviveTimes;
                        Send(83, 23, ack.GetBytes());
                        break;
                    }
                case (83 << 8) | 24:
                    {
                        MSG_CG_BATTLE_GAMEUSEKITS_SYN msg = new MSG_CG_BATTLE_GAMEUSEKITS_SYN(lstBody);
                        ITEMSLOTEX item = player.m_lstItems.Find(one => one.m_ItemPos == msg.m_wTargetPos);
                        StaticItemInfo info;
                        if (player.m_wCurrentBattle == 0 || item == null || !CoreStaticDataManager.instance.m_dicItems.TryGetValue(item.m_Stream.ItemPart.dwCode, out info) || info.m_itemType != ItemType.eItemType_Armssymbol)
                        {
                            Send(83, 25, Result((int)eBATTLE_RESULTCODE.RC_BATTLE_USEKITS_FAILE));
                            break;
                        }
                        Send(83, 25, Result((int)eBATTLE_RESULTCODE.RC_BATTLE_USEKITS_SUCCESS));
                        if (--item.m_Stream.ItemPart.wDura == 0)
                        {
                            player.m_lstItems.Remove(item);
                        }
                        SendItemCount(item);
                        break;
                    }
                case (83 << 8) | 28:
                    {
                        MSG_CG_BATTLE_BATTLESWEEP_SYN msg = new MSG_CG_BATTLE_BATTLESWEEP_SYN(lstBody);
                        BattleScheduleForPacket state = player.BattleState(msg.m_wBattleSceneID);
                        StaticBattleScene scene;
                        if (state == null || state.m_bState != OverBattleType.eOverBattleType_AllStar || !CoreStaticDataManager.instance.m_dicBattleScenes.TryGetValue(msg.m_wBattleSceneID, out scene)
                            || player.m_wCurrEnergy < scene.m_energyCost || player.m_byBattleSweepCurrentCount == 0)
                        {
                            Send(83, 30, Result((int)eBATTLE_RESULTCODE.RC_BATTLESWEEP_FAILED));
                            break;
                        }
                        player.m_wCurrEnergy -= scene.m_energyCost;
                        player.m_byBattleSweepCurrentCount--;
                        MSG_CG_CHARINFO_CHANGEENERGY_CMD energy = PlayerState.Blank<MSG_CG_CHARINFO_CHANGEENERGY_CMD>();
                        energy.m_wEnergy = scene.m_energyCost;
                        energy.m_tChangeTime = player.EnergySeconds();
                        Send(80, 8, energy.GetBytes());
                        MSG_CG_BATTLE_BATTLESWEEP_ACK ack = PlayerState.Blank<MSG_CG_BATTLE_BATTLESWEEP_ACK>();
                        ack.m_sDropInfoParket = player.Drop(scene, false);
                        Send(83, 29, ack.GetBytes());
                        break;
                    }
                case (10 << 8) | 19:
                    {
                        MSG_CA_ROLE_CREATE_SYN msg = new MSG_CA_ROLE_CREATE_SYN(lstBody);
                        string szName = msg.m_szNickName.TrimEnd('\0').Trim();
                        if (!player.m_bNewAccount)
                        {
                            Send(10, 20, Result((int)eCREATEROLE_RESULTCODE.RC_ROLE_CREATE_CHAR_EXIST));
                            break;
                        }
                        if (szName.Length == 0 || NameWidth(szName) > c_iNickNameWidth)
                        {
                            Send(10, 20, Result((int)eCREATEROLE_RESULTCODE.RC_ROLE_CREATE_NICKNAME_LENGTH_ERROR));
                            break;
                        }
                        player.m_bNewAccount = false;
                        player.m_szNickName = szName;
                        player.m_lNoviceStep = 0;
                        Send(10, 20, Result(0));
                        Send(80, 0, player.BaseInfo());
                        Send(80, 2, player.CardInfo());
                        Send(80, 3, player.ItemInfo());
                        Send(80, 4, player.BattleStates());
                        Send(80, 1, PlayerState.Blank<MSG_CG_CHARINFO_PRIZE_PACKET_CMD>().GetBytes());
                        Send(89, 14, PlayerState.Blank<MSG_CG_OTHER_PLAYERINITOVER_CMD>().GetBytes());
                        break;
                    }
                case (89 << 8) | 9:
                    player.m_lNoviceStep = new MSG_CG_OTHER_NOVICESTEP_SYN(lstBody).m_lNoviceStep;
                    Send(89, 10, PlayerState.Blank<MSG_CG_OTHER_NOVICESTEP_ACK>().GetBytes());
                    break;
                default:
                    bHandled = false;
                    break;
            }
        }

        /// <summary>Width of a name as the client measures it: 1 for ASCII, 2 for anything else.</summary>
        private static int NameWidth(string szName)
        {
            int iWidth = 0;
            foreach (char c in szName)
            {
                iWidth += c < 128 ? 1 : 2;
            }
            return iWidth;
        }
    }
}
