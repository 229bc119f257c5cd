// Stand-in for the game server (stubs/GameServer): the player's PVE state. The level records
// (m_lstBattleStates) decide which levels may be entered: the first level of the first chapter,
// activity and guide levels always, any other once a level whose next level it is has been won. A
// battle entered costs the scene's energy; a win keeps its best stars and gives a drop from here:
// money and exp by the scene's energy, friend points when a helper came along, and one of each item
// in m_arrDropItems into the bag. The helpers are the other players listed in m_lstHelpers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>Item codes (ItemInfo) a won battle or a sweep drops, one of each.</summary>
        public static readonly uint[] s_arrDropItems = { 300001 };
        /// <summary>Money and exp a won battle gives per energy point the scene costs.</summary>
        public const uint c_dwDropMoneyPerEnergy = 100;
        public const uint c_dwDropExpPerEnergy = 200;
        /// <summary>Friend points a helper brings.</summary>
        public const uint c_dwHelperFriendPoint = 10;

        /// <summary>The other players offered as helpers: { char id, nick, card code, card exp }.</summary>
        public List<object[]> m_lstHelpers = new List<object[]>
        {
            new object[] { 100101u, "Helper1", 1004u, 19990u },
            new object[] { 100102u, "Helper2", 1005u, 9990u },
        };
        /// <summary>The scene entered and not yet over (0 = none), and whether a helper came.</summary>
        public ushort m_wCurrentBattle;
        public bool m_bWithHelper;
        /// <summary>Sweeps left today (of the 10 a day).</summary>
        public byte m_byBattleSweepCurrentCount = 10;
        /// <summary>Paid revives in the current battle.</summary>
        public short m_sReviveTimes;

        /// <summary>The record of a level, or null.</summary>
        public BattleScheduleForPacket BattleState(ushort wBattleID)
        {
            return m_lstBattleStates.Find(one => one.m_wBattleID == wBattleID);
        }

        /// <summary>
        /// True when the level may be entered: recorded, or the first level of the first chapter,
        /// or one that is not a chapter level, or the next level of one that was won.
        /// </summary>
        public bool CanEnter(StaticBattleScene scene)
        {
            if (scene.m_battleType != BattleSceneType.NormalBattle || BattleState(scene.m_id) != null)
            {
                return true;
            }
            foreach (StaticBattleScene other in CoreStaticDataManager.instance.m_dicBattleScenes.Values)
            {
                if (other.m_nextBattleId == scene.m_id)
                {
                    BattleScheduleForPacket state = BattleState(other.m_id);
                    return state != null && state.m_bState != OverBattleType.eOverBattleType_None;
                }
            }
            return scene.m_chapterId == CoreStaticDataManager.instance.m_dicChapters.Keys.Min();
        }

        /// <summary>Keeps the better of the level's record and this result; returns the record.</summary>
        public BattleScheduleForPacket RecordBattle(ushort wBattleID, OverBattleType eState)
        {
            BattleScheduleForPacket state = BattleState(wBattleID);
            if (state == null)
            {
                state = new BattleScheduleForPacket(wBattleID, eState);
                m_lstBattleStates.Add(state);
            }
            else if (eState > state.m_bState)
            {
                state.m_bState = eState;
            }
            return state;
        }

        /// <summary>
        /// The drop of a won battle or a sweep of the scene, put into the player's state: the packet
        /// carries the new totals and the changed bag slots.
        /// </summary>
        public sGiveItemPacket_Drop Drop(StaticBattleScene scene, bool bWithHelper)
        {
            m_dwMoney += c_dwDropMoneyPerEnergy * scene.m_energyCost;
            m_dwExp += c_dwDropExpPerEnergy * scene.m_energyCost;
            // Each level gained adds its row's energy to the max and to the energy, as the client
            // counts it (PlayerLevelUpDataInit raises the max and keeps the time to full).
            for (int iLevel = m_byLevel + 1; iLevel <= CoreStaticDataManager.instance.GetPlayerLevelByExp(m_dwExp); iLevel++)
            {
                m_wMaxEnergy += (ushort)CoreStaticDataManager.instance.m_dicPlayerExp[(byte)iLevel].m_dwEnergy;
                m_wCurrEnergy += (ushort)CoreStaticDataManager.instance.m_dicPlayerExp[(byte)iLevel].m_dwEnergy;
            }
            m_byLevel = Math.Max(m_byLevel, CoreStaticDataManager.instance.GetPlayerLevelByExp(m_dwExp));
            if (bWithHelper)
            {
                m_dwFriendPoint += c_dwHelperFriendPoint;
            }
            sGiveItemPacket_Drop drop = new sGiveItemPacket_Drop();
            drop.m_dwMoney = m_dwMoney;
            drop.m_dwExp = m_dwExp;
            drop.m_dwFriendPoint = m_dwFriendPoint;
            drop.m_arrCards = new CARDSLOTEX[0];
            drop.m_arrItems = new ITEMSLOTEX[s_arrDropItems.Length];
            for (int i = 0; i < s_arrDropItems.Length; i++)
            {
                drop.m_arrItems[i] = AddItem(s_arrDropItems[i], 1);
            }
            drop.m_byItemCount = (byte)drop.m_arrItems.Length;
            return drop;
        }

        /// <summary>Adds to the stack of the item, or a new stack at the first free position; returns the slot.</summary>
        public ITEMSLOTEX AddItem(uint dwCode, ushort wCount)
        {
            ITEMSLOTEX item = m_lstItems.Find(one => one.m_Stream.ItemPart.dwCode == dwCode);
            if (item == null)
            {
                item = Blank<ITEMSLOTEX>();
                ushort wPos = 0;
                while (m_lstItems.Exists(one => one.m_ItemPos == wPos))
                {
                    wPos++;
                }
                item.m_ItemPos = wPos;
                item.m_Stream.ItemPart.ui64Serial = m_lNextSerial++;
                item.m_Stream.ItemPart.dwCode = dwCode;
                m_lstItems.Add(item);
            }
            item.m_Stream.ItemPart.wDura += wCount;
            return item;
        }

        /// <summary>
        /// (87,5) the battle activities: each activity of the Activity script that names a chapter,
        /// with the chapter's levels (up to the six slots), none played yet.
        /// </summary>
        public byte[] BattleActivities()
        {
            MSG_CG_ACTIVITY_INIT_ACTIVITY_BATTLE_CMD cmd = Blank<MSG_CG_ACTIVITY_INIT_ACTIVITY_BATTLE_CMD>();
            List<sActivityBattle_ForClient> lstActivities = new List<sActivityBattle_ForClient>();
            foreach (GameActivity activity in LuaFormulae.instance.GetAllActivitiesData().Values.Where(one => one.m_wChapter != 0))
            {
                sActivityBattle_ForClient one = Blank<sActivityBattle_ForClient>();
                one.m_wActivityID = activity.m_wID;
                List<ushort> lstLevels = CoreStaticDataManager.instance.m_dicBattleScenes.Values.Where(scene => scene.m_chapterId == activity.m_wChapter).Select(scene => scene.m_id).ToList();
                one.m_arrBattles = new sActivityBattle[6];
                for (int i = 0; i < one.m_arrBattles.Length; i++)
                {
                    one.m_arrBattles[i] = Blank<sActivityBattle>();
                    one.m_arrBattles[i].m_wActivityBattleID = i < lstLevels.Count ? lstLevels[i] : (ushort)0;
                }
                lstActivities.Add(one);
            }
            cmd.m_arrActivityDatas = lstActivities.ToArray();
            cmd.m_byCount = (byte)lstActivities.Count;
            return cmd.GetBytes();
        }

        /// <summary>The end times of the battle activities for (87,3): three days from now.</summary>
        public IEnumerable<sActivityData_ForClient> BattleActivityTimes()
        {
            foreach (GameActivity activity in LuaFormulae.instance.GetAllActivitiesData().Values.Where(one => one.m_wChapter != 0))
            {
                sActivityData_ForClient time = Blank<sActivityData_ForClient>();
                time.m_wActivityID = activity.m_wID;
                time.m_dwSecond = 3 * 24 * 3600;
                yield return time;
            }
        }

        /// <summary>(83,8) the helpers: each with the card it lends.</summary>
        public byte[] Helpers()
        {
            MSG_CG_BATTLE_REINFORCEMENTSLIST_ACK ack = Blank<MSG_CG_BATTLE_REINFORCEMENTSLIST_ACK>();
            ack.m_arrReinforcements = new Reinforcement[m_lstHelpers.Count];
            for (int i = 0; i < m_lstHelpers.Count; i++)
            {
                Reinforcement one = new Reinforcement();
                one.m_dwCharID = (uint)m_lstHelpers[i][0];
                one.m_dwReinforcementNumber = (uint)(i + 1);
                one.m_szNickName = Pad((string)m_lstHelpers[i][1], CONST_DATA.MAX_NICKNAME);
                one.m_CardStream = new CARDSTREAMEX();
                one.m_CardStream.ItemPart.ui64Serial = 900000 + i;
                one.m_CardStream.ItemPart.dwCode = (uint)m_lstHelpers[i][2];
                one.m_CardStream.OptionPart.m_dwCardExp = (uint)m_lstHelpers[i][3];
                ack.m_arrReinforcements[i] = one;
            }
            ack.m_byCount = (byte)ack.m_arrReinforcements.Length;
            return ack.GetBytes();
        }
    }
}
