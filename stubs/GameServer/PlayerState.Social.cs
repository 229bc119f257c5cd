// Stand-in for the game server (stubs/GameServer): the player's social state. The other players of
// the server (found by user number), the player's friends and the applications to be friends; the
// mails with their attachments; task and achievement progress; the daily and limited-time
// activities (the records of the client's Activity script, their day or draw counts and goods
// taken) and the prizes taken. Rewards are the client's store goods (Store script), given here and
// written into the reward packets as the new totals the client expects.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>The other players: user number, character id, name, level, VIP and head card.</summary>
        public static readonly object[,] s_arrOtherPlayers =
        {
            { 10000001u, 100101u, "ZhaoYun", (byte)20, (byte)1, 1001u },
            { 10000002u, 100102u, "GuanYu", (byte)18, (byte)0, 1002u },
            { 10000003u, 100103u, "ZhangFei", (byte)15, (byte)2, 1003u },
            { 10000004u, 100104u, "MaChao", (byte)12, (byte)0, 1004u },
            { 10000005u, 100105u, "HuangZhong", (byte)25, (byte)3, 1005u },
        };

        public List<FriendInfo> m_lstFriends = new List<FriendInfo> { OtherPlayer(0), OtherPlayer(1) };
        public List<ApplyFriendInfo> m_lstApplications = new List<ApplyFriendInfo> { Application(2), Application(3) };
        public List<MSG_CG_MAIL_OPENONEMAIL_ACK> m_lstMails = new List<MSG_CG_MAIL_OPENONEMAIL_ACK>
        {
            Mail(1, "Welcome", "A gift for the new lord.", 100, 2000, 0, new uint[0], new uint[] { 300003, 2 }),
            Mail(2, "Arena reward", "Your place in the arena.", 0, 0, 50, new uint[] { 1004 }, new uint[0]),
            Mail(3, "Notice", "The server was updated.", 0, 0, 0, new uint[0], new uint[0]),
        };
        public List<STaskInfo> m_lstTasks = new List<STaskInfo> { Task(1, eTaskStatus.eTaskStatus_Complete, 1), Task(2, eTaskStatus.eTaskStatus_Progress, 0) };
        public List<SAchievement> m_lstAchievements = new List<SAchievement> { Achievement(1, eAchievementStatus.eAchievementStatus_Complete, 1), Achievement(2, eAchievementStatus.eAchievementStatus_Progress, 2) };
        public List<ushort> m_lstTakenPrizes = new List<ushort>();
        /// <summary>The recharge (hundredths, as m_dwRMB) each tier of the cumulative recharge needs (the server's table).</summary>
        public static readonly uint[] s_arrRechargeTiers = { 600, 3000, 9800 };
        private Dictionary<ushort, sActivityNoBattle_ForClient> m_dicActivities;
        private static Dictionary<ushort, StaticMarketInfo> s_dicGoods;
        private static Dictionary<ushort, StaticPrizeInfo> s_dicPrizes;

        public static FriendInfo OtherPlayer(int i)
        {
            FriendInfo info = Blank<FriendInfo>();
            info.m_dwFriendUserNumber = (uint)s_arrOtherPlayers[i, 0];
            info.m_dwFriendCharID = (uint)s_arrOtherPlayers[i, 1];
            info.m_szFriendNickName = Pad((string)s_arrOtherPlayers[i, 2], CONST_DATA.MAX_NICKNAME);
            info.m_byLv = (byte)s_arrOtherPlayers[i, 3];
            info.m_byVIP = (byte)s_arrOtherPlayers[i, 4];
            info.m_GeneralStream = new CARDSTREAMEX();
            info.m_GeneralStream.ItemPart.ui64Serial = 900000 + i;
            info.m_GeneralStream.ItemPart.dwCode = (uint)s_arrOtherPlayers[i, 5];
            // Last seen two hours ago (Unix seconds).
            info.m_tEndTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 2 * 3600;
            return info;
        }

        private static ApplyFriendInfo Application(int i)
        {
            FriendInfo other = OtherPlayer(i);
            ApplyFriendInfo info = Blank<ApplyFriendInfo>();
            info.m_dwApplyID = (uint)(i + 1);
            info.m_dwApplyCharID = other.m_dwFriendCharID;
            info.m_szApplyNickName = other.m_szFriendNickName;
            info.m_GeneralStream = other.m_GeneralStream;
            info.m_byLv = other.m_byLv;
            info.m_byVIP = other.m_byVIP;
            return info;
        }

        /// <summary>A mail: currencies, card ids (one each) and item id/count pairs attached.</summary>
        private static MSG_CG_MAIL_OPENONEMAIL_ACK Mail(uint dwID, string szTitle, string szContent, uint dwDiamond, uint dwMoney, uint dwSoulPoint, uint[] arrCards, uint[] arrItems)
        {
            MSG_CG_MAIL_OPENONEMAIL_ACK mail = Blank<MSG_CG_MAIL_OPENONEMAIL_ACK>();
            mail.m_sMailDetailInfo.m_dwMailID = dwID;
            mail.m_sMailDetailInfo.m_szTitle = Pad(szTitle, CONST_DATA.MAX_MAIL_TITLE_LEN);
            mail.m_sMailDetailInfo.m_szContent = Pad(szContent, CONST_DATA.MAX_MAIL_CONTENT_LEN);
            mail.m_sMailDetailInfo.m_bGetPrize = dwDiamond + dwMoney + dwSoulPoint + arrCards.Length + arrItems.Length == 0;
            mail.m_dwDiamond = dwDiamond;
            mail.m_dwMoney = dwMoney;
            mail.m_dwSoulPoint = dwSoulPoint;
            mail.m_arrCards = Array.ConvertAll(arrCards, dwCard => new LuaGiveItem { m_dwId = dwCard, m_wNum = 1 });
            mail.m_arrItems = new LuaGiveItem[arrItems.Length / 2];
            for (int i = 0; i < mail.m_arrItems.Length; i++)
            {
                mail.m_arrItems[i] = new LuaGiveItem { m_dwId = arrItems[2 * i], m_wNum = (ushort)arrItems[2 * i + 1] };
            }
            mail.m_byCardCount = (byte)mail.m_arrCards.Length;
            mail.m_byItemCount = (byte)mail.m_arrItems.Length;
            return mail;
        }

        private static STaskInfo Task(ushort wID, eTaskStatus eStatus, byte byProgress)
        {
            STaskInfo task = Blank<STaskInfo>();
            task.m_wTaskID = wID;
            task.m_byTaskStatus = eStatus;
            task.m_byTaskProgressVal = byProgress;
            return task;
        }

        private static SAchievement Achievement(ushort wID, eAchievementStatus eStatus, uint dwProgress)
        {
            SAchievement achievement = Blank<SAchievement>();
            achievement.m_wAchievementID = wID;
            achievement.m_byAchievementStatus = eStatus;
            achievement.m_byAchievementProgressVal = dwProgress;
            return achievement;
        }

        public static StaticMarketInfo Goods(ushort wGoodsID)
        {
            if (s_dicGoods == null)
            {
                s_dicGoods = LuaFormulae.instance.InitAllGoodsData();
            }
            return s_dicGoods[wGoodsID];
        }

        public static StaticPrizeInfo Prize(ushort wPrizeID)
        {
            if (s_dicPrizes == null)
            {
                s_dicPrizes = LuaFormulae.instance.InitAllPrizeData();
            }
            StaticPrizeInfo prize;
            return s_dicPrizes.TryGetValue(wPrizeID, out prize) ? prize : null;
        }

        /// <summary>Whether the activity is the cumulative recharge.</summary>
        public static bool IsRecharge(sActivityNoBattle_ForClient activity)
        {
            return (eActivityType)LuaFormulae.instance.GetAllActivitiesData()[activity.m_wActivityID].m_byType == eActivityType.eActivityType_LeiJiChongZhi;
        }

        /// <summary>
        /// The daily and limited-time activity records, built at first use from the login push
        /// (every activity of the Activity script, goods not yet taken) and set to the account's
        /// progress: sign-in on its first day, two days of the seven-day login and of the
        /// limited-time logins reached; the cumulative recharge's tiers are those its recharge reaches.
        /// </summary>
        public Dictionary<ushort, sActivityNoBattle_ForClient> Activities()
        {
            if (m_dicActivities == null)
            {
                m_dicActivities = new Dictionary<ushort, sActivityNoBattle_ForClient>();
                Dictionary<ushort, GameActivity> dicStatic = LuaFormulae.instance.GetAllActivitiesData();
                foreach (sActivityNoBattle_ForClient one in new MSG_CG_ACTIVITY_INIT_ACTIVITY_NOBATTLE_CMD(new List<byte>(NoBattleActivities())).m_arrActivityDatas)
                {
                    switch ((eActivityType)dicStatic[one.m_wActivityID].m_byType)
                    {
                        case eActivityType.eActivityType_QiTianDengLu:
                        case eActivityType.eActivityType_LianDengSongLi:
                            one.m_iParam = 2;
                            break;
                    }
                    m_dicActivities.Add(one.m_wActivityID, one);
                }
            }
            foreach (sActivityNoBattle_ForClient one in m_dicActivities.Values)
            {
                if (IsRecharge(one))
                {
                    one.m_iParam = Array.FindAll(s_arrRechargeTiers, dwTier => m_dwRMB >= dwTier).Length;
                }
            }
            return m_dicActivities;
        }

        /// <summary>(87,4) INIT_NOBATTLE: the activity records as they stand.</summary>
        public byte[] ActivityRecords()
        {
            MSG_CG_ACTIVITY_INIT_ACTIVITY_NOBATTLE_CMD cmd = Blank<MSG_CG_ACTIVITY_INIT_ACTIVITY_NOBATTLE_CMD>();
            cmd.m_arrActivityDatas = new List<sActivityNoBattle_ForClient>(Activities().Values).ToArray();
            cmd.m_byCount = (byte)cmd.m_arrActivityDatas.Length;
            return cmd.GetBytes();
        }

        /// <summary>(80,1) PRIZE_PACKET: the prizes taken.</summary>
        public byte[] TakenPrizes()
        {
            MSG_CG_CHARINFO_PRIZE_PACKET_CMD cmd = Blank<MSG_CG_CHARINFO_PRIZE_PACKET_CMD>();
            cmd.m_arrPrizeIDs = m_lstTakenPrizes.ToArray();
            cmd.m_byCount = (ushort)cmd.m_arrPrizeIDs.Length;
            return cmd.GetBytes();
        }

        /// <summary>
        /// Gives a reward: currencies and energy added, each card into a new bag position, each
        /// item onto its stack (or a new one). The cards and stacks that changed are collected.
        /// </summary>
        public void Give(GoodsReward reward, List<CARDSLOTEX> lstCards, List<ITEMSLOTEX> lstItems)
        {
            m_dwDiamond += reward.m_dwDiamond;
            m_dwMoney += reward.m_dwMoney;
            m_dwFriendPoint += reward.m_dwFriendPoint;
            m_dwPVPPoint += reward.m_dwPVPPoint;
            m_dwSoulPoint += reward.m_dwSoulPoint;
            m_wCurrEnergy += reward.m_wEnergy;
            foreach (LuaGiveItem give in reward.m_lstCards)
            {
                for (int n = 0; n < give.m_wNum; n++)
                {
                    CARDSLOTEX card = new CARDSLOTEX();
                    card.m_ItemPos = (ushort)(m_lstCards.Count == 0 ? 0 : m_lstCards[m_lstCards.Count - 1].m_ItemPos + 1);
                    card.m_Stream.ItemPart.ui64Serial = m_lNextSerial++;
                    card.m_Stream.ItemPart.dwCode = give.m_dwId;
                    m_lstCards.Add(card);
                    lstCards.Add(card);
                }
            }
            foreach (LuaGiveItem give in reward.m_lstItems)
            {
                ITEMSLOTEX item = m_lstItems.Find(one => one.m_Stream.ItemPart.dwCode == give.m_dwId);
                if (item == null)
                {
                    item = Blank<ITEMSLOTEX>();
                    item.m_ItemPos = (ushort)(m_lstItems.Count == 0 ? 0 : m_lstItems[m_lstItems.Count - 1].m_ItemPos + 1);
                    item.m_Stream.ItemPart.ui64Serial = m_lNextSerial++;
                    item.m_Stream.ItemPart.dwCode = give.m_dwId;
                    m_lstItems.Add(item);
                }
                item.m_Stream.ItemPart.wDura += give.m_wNum;
                lstItems.Add(item);
            }
        }

        /// <summary>Gives every goods' reward.</summary>
        public void Give(IEnumerable<ushort> goods, List<CARDSLOTEX> lstCards, List<ITEMSLOTEX> lstItems)
        {
            foreach (ushort wGoodsID in goods)
            {
                Give(Goods(wGoodsID).m_reward, lstCards, lstItems);
            }
        }

        /// <summary>
        /// Writes the new totals and the changed cards and stacks into one of the client's reward
        /// packets (they share these field names; PVP points and exp are set by the caller where the
        /// packet has them).
        /// </summary>
        public void Totals(dynamic give, List<CARDSLOTEX> lstCards, List<ITEMSLOTEX> lstItems)
        {
            give.m_byCardCount = (byte)lstCards.Count;
            give.m_byItemCount = (byte)lstItems.Count;
            give.m_dwDiamond = m_dwDiamond;
            give.m_dwMoney = m_dwMoney;
            give.m_dwFriendPoint = m_dwFriendPoint;
            give.m_dwSoulPoint = m_dwSoulPoint;
            give.m_arrCards = lstCards.ToArray();
            give.m_arrItems = lstItems.ToArray();
        }
    }
}
