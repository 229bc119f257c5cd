/*
 * Simulates a whole PVP battle at once from the two rosters and returns whether the player side
 * won. Init fills the live lists and the temp lists, draws seven random items and runs
 * SkipAlgorithm. That loop picks the next unit to attack by its timing, applies any item due, adds
 * rage power and deals damage through PlayerHit or EenemyHit. When every facing pair has a dead
 * member it drops the dead and re-pairs the survivors. The simulation changes the units themselves
 * and removes them from the live lists, so ReStart must be called before running the same battle
 * again.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class RecordPVPManager
{
    #region 变量

    #endregion
    #region 属性
    #region 记录列表
    /// <summary>
    /// Live rosters: unit i on one side always fights unit i on the other, and the simulation
    /// raises attackIndex, changes HP and removes dead units here.
    /// </summary>
    public List<PVPScenePlayer> m_lstPVPPlayers = new List<PVPScenePlayer>();
    public List<PVPScenePlayer> m_lstPVPEnemys = new List<PVPScenePlayer>();

    //增加临时列表、方便快速开始游戏进度
    public List<PVPScenePlayer> m_lstTempPlayers = new List<PVPScenePlayer>();
    /// <summary>
    /// Same unit objects as the starting rosters, never removed from, so ReStart can rebuild the
    /// live lists in their first order.
    /// </summary>
    public List<PVPScenePlayer> m_lstTempEnemy = new List<PVPScenePlayer>();

    //战斗增加技
    public List<byte> items = new List<byte>();
    #endregion

    //攻击怒气
    public int m_dwPlayerPower;
    //防守怒气
    public int m_dwEnemyPower;
    //使用物品
    public int itemsIndex = 0;

    #endregion
    #region 事件

    #endregion
    #region RecordPVPManager实例
    private static RecordPVPManager m_instance = null;
    /// <summary>
    /// Created lazily on first access; PVPTimeCtrl reads its rosters every frame.
    /// </summary>
    public static RecordPVPManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new RecordPVPManager();
            }
            return m_instance;
        }
    }
    #endregion
    #region 初始化

    /// <summary>
    /// Resets power, the item cursor and all four lists. It adds one player unit per column of row
    /// line in PlayerBattleArray and copies the given enemies, then returns the simulated result.
    /// </summary>
    public bool Init(byte line, List<PVPScenePlayer> enemyPlayer)
    {
        m_dwPlayerPower = 0;
        m_dwEnemyPower = 0;
        itemsIndex = 0;
        m_lstPVPPlayers.Clear();
        m_lstPVPEnemys.Clear();
        m_lstTempEnemy.Clear();
        m_lstTempPlayers.Clear();
        items.Clear();

        for (int i = 0; i < CoreDataManager.instance.PlayerBattleArray.GetLength(1); ++i)
        {
            PVPScenePlayer temp = new PVPScenePlayer(CoreDataManager.instance.GetPlayerSingleCard(CoreDataManager.instance.PlayerBattleArray[line, i]));
            m_lstPVPPlayers.Add(temp);
            m_lstTempPlayers.Add(temp);
        }

        for (int i = 0; i < enemyPlayer.Count; i++)
        {
            m_lstPVPEnemys.Add(enemyPlayer[i]);
            m_lstTempEnemy.Add(enemyPlayer[i]);
        }

        for (int i = 0; i < 7; i++)
        {
            // Random.Range with int arguments excludes the upper bound, so each of the 7 slots
            // holds type 1, 2 or 3.
            items.Add((byte)UnityEngine.Random.Range(1, 4));
        }

        // The run leaves units with raised attackIndex and changed HP, and dead ones removed from
        // the live lists.
        return SkipAlgorithm();

    }

    //重新开始时调用
    public void ReStart()
    {
        m_dwPlayerPower = 0;
        m_dwEnemyPower = 0;
        itemsIndex = 0;
        m_lstPVPPlayers.Clear();
        m_lstPVPEnemys.Clear();

        // Calls each unit's own ReStart and re-adds it, so units removed by SkipChangePos come
        // back at their starting index; items are kept, so a rerun meets the same items.
        for (int i = 0; i < m_lstTempPlayers.Count; i++)
        {
            m_lstTempPlayers[i].ReStart();
            m_lstPVPPlayers.Add(m_lstTempPlayers[i]);
        }

        for (int i = 0; i < m_lstTempEnemy.Count; i++)
        {
            m_lstTempEnemy[i].ReStart();
            m_lstPVPEnemys.Add(m_lstTempEnemy[i]);
        }
    }
    #endregion
    #region 核心算法
    /// <summary>
    /// 模拟算法展开流程
    /// </summary>
    /// <returns></returns>
    public bool SkipAlgorithm()
    {
        // Event-driven simulation: each loop finds the earliest next attack time across all living
        // units and resolves it.
        bool isBattle = true;
        while (isBattle)
        {
            int index = 0;
            //1玩家   2敌人
            int type = 1;
            // 200 means no attack found; if no living unit has a slot under 200 it stays there and
            // the timeout below ends the loop.
            float nextTime = 200.0f;
            bool addPower = false;
            bool subTime = false;
            bool addHp = false;
            for (int i = 0; i < m_lstPVPPlayers.Count; i++)
            {
                if (!m_lstPVPPlayers[i].IsLive)
                {
                    continue;
                }
                // Attack times are multiples of the unit's time up to 200; the one after its
                // attackIndex attacks so far is that unit's next action. Of units due at the same
                // moment the one found first acts in this step, the others in the next ones.
                for (int j = 0; j < Mathf.FloorToInt(200.0f / m_lstPVPPlayers[i].time); j++)
                {
                    float time = m_lstPVPPlayers[i].time * j;
                    // The first multiple past attackIndex is time × (attackIndex + 1); e.g. time
                    // 12 gives 16 slots (j 0..15), so attackIndex 2 yields 36 and from attackIndex
                    // 14 on the unit has no next attack.
                    if (j > m_lstPVPPlayers[i].attackIndex)
                    {
                        float previousNextTime = nextTime;
                        nextTime = Mathf.Min(nextTime, time);
                        if (nextTime != previousNextTime)
                        {
                            index = i;
                            type = 1;
                        }

                        break;
                    }
                }
            }

            for (int i = 0; i < m_lstPVPEnemys.Count; i++)
            {
                if (!m_lstPVPEnemys[i].IsLive)
                {
                    continue;
                }
                for (int j = 0; j < Mathf.FloorToInt(200.0f / m_lstPVPEnemys[i].time); j++)
                {
                    float time = m_lstPVPEnemys[i].time * j;
                    if (j > m_lstPVPEnemys[i].attackIndex)
                    {
                        float previousNextTime = nextTime;
                        nextTime = Mathf.Min(nextTime, time);
                        if (nextTime != previousNextTime)
                        {
                            index = i;
                            type = 2;
                        }
                        break;
                    }
                }
            }

            // The battle is capped at 99 seconds; a next attack past that ends it with false
            // whatever the HP on each side.
            if (nextTime > 99.0f)
            {
                isBattle = false;
                return false;
            }
            byte itemType = 0;
            // The test reads itemsIndex, which grows as items are taken, so every slot whose time
            // itemsIndex × 14 lies before nextTime is used up. With itemsIndex 0 and nextTime 30,
            // items 0, 1 and 2 are taken and only item 2's type acts this step.
            for (int i = itemsIndex; i < 7; i++)
            {
                if (nextTime > itemsIndex * 14)
                {
                    itemType = items[itemsIndex];
                    itemsIndex++;
                }
            }

            // Type 1 gives this attack 1.5× damage, type 2 doubles the power it earns and type 3
            // calls AddHp on the attacker; 0 means no item.
            switch (itemType)
            {
                case 1:
                    addPower = true;
                    break;
                case 2:
                    subTime = true;
                    break;
                case 3:
                    addHp = true;
                    break;
            }

            //玩家攻击
            if (type == 1)
            {
                // Power stays in 0..100; e.g. 80 plus a GetPower of 15 doubled by type 2 is 110,
                // held at 100, which sets off the full-side attack.
                m_dwPlayerPower = Mathf.Clamp(m_dwPlayerPower + m_lstPVPPlayers[index].GetPower() * (subTime ? 2 : 1), 0, 100);
                m_lstPVPPlayers[index].attackIndex++;
                if (addHp)
                {
                    m_lstPVPPlayers[index].AddHp();
                }

                // At exactly 100 every living player unit hits the enemy at its own index, with
                // the 1.5× bonus for the acting unit only, and power drops to 0; otherwise only
                // the acting unit hits.
                if (m_dwPlayerPower == 100)
                {
                    for (int i = 0; i < m_lstPVPPlayers.Count; i++)
                    {
                        if (!m_lstPVPPlayers[i].IsLive)
                        {
                            continue;
                        }
                        PlayerHit(i, addPower && index == i);
                    }
                    m_dwPlayerPower = 0;
                }
                else
                {
                    PlayerHit(index, addPower);
                }
            }
            //防守攻击
            else
            {
                // Mirrors the player branch with the enemy side's own power counter.
                m_dwEnemyPower = Mathf.Clamp(m_dwEnemyPower + m_lstPVPEnemys[index].GetPower() * (subTime ? 2 : 1), 0, 100);
                m_lstPVPEnemys[index].attackIndex++;

                if (addHp)
                {
                    m_lstPVPEnemys[index].AddHp();
                }

                if (m_dwEnemyPower == 100)
                {
                    for (int i = 0; i < m_lstPVPEnemys.Count; i++)
                    {
                        if (!m_lstPVPEnemys[i].IsLive)
                        {
                            continue;
                        }
                        EenemyHit(i, addPower && index == i);
                    }
                    m_dwEnemyPower = 0;
                }
                else
                {
                    EenemyHit(index, addPower);
                }
            }

            // Only after a step in which every shared index has a dead unit on at least one side
            // are the dead removed and the survivors re-paired.
            if (CheckChangePos())
            {
                Debug.LogWarning("  ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~   ");
                isBattle = SkipChangePos();
                // Players are tested first, so if both sides empty at once the result is false;
                // true only when enemies are gone and players remain.
                if (m_lstPVPPlayers.Count == 0)
                {
                    Debug.LogWarning("no time false false false");
                    return false;
                }

                if (m_lstPVPEnemys.Count == 0)
                {
                    Debug.LogWarning("no time true   true   ture");
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Damage starts from m_AllAttack and is floored after each factor in this order: crit, counter
    /// 1.3×, item 1.5×, then the defender's block. E.g. attack 1000 with a crit stat below the
    /// minimum (1.5×) and the item gives 1500, then 2250. An attacker with no enemy at its index
    /// deals nothing.
    /// </summary>
    public void PlayerHit(int index, bool isBuff)
    {
        if (index >= m_lstPVPEnemys.Count)
        {
            return;
        }
        int damage = (int)(m_lstPVPPlayers[index].m_PvpPlayer.m_AllAttack);
        //暴击效果
        if (m_lstPVPPlayers[index].IsCrit)
        {
            float cirtical = CriticalValue(m_lstPVPPlayers[index].m_PvpPlayer.m_AllCriticalValue);
            damage = Mathf.FloorToInt(damage * cirtical);
        }

        //士兵属性克制
        if (CheckPlayerArm(index))
        {
            damage = Mathf.FloorToInt(damage * 1.3f);
        }

        //增加特殊物品伤害

        if (isBuff)
        {
            damage = Mathf.FloorToInt(damage * 1.5f);
        }

        //格挡效果
        if (m_lstPVPEnemys[index].IsBlock)
        {
            float bolck = BlockValue(m_lstPVPEnemys[index].m_PvpPlayer.m_AllBlockValue);
            damage = Mathf.FloorToInt(damage * (1.0f - bolck));
        }

        // The log is written only for a living target, but SubHp is called either way.
        if (m_lstPVPEnemys[index].IsLive)
        {
            Debug.LogWarning("player  index  " + index + "      attack    " + damage);
        }
        m_lstPVPEnemys[index].SubHp((uint)damage);
    }

    /// <summary>
    /// Same order of factors as PlayerHit with the roles swapped.
    /// </summary>
    public void EenemyHit(int index, bool isBuff)
    {
        if (index >= m_lstPVPPlayers.Count)
        {
            return;
        }
        int damage = (int)m_lstPVPEnemys[index].m_PvpPlayer.m_AllAttack;
        //暴击效果
        if (m_lstPVPEnemys[index].IsCrit)
        {
            float cirtical = CriticalValue(m_lstPVPEnemys[index].m_PvpPlayer.m_AllCriticalValue);
            damage = Mathf.FloorToInt(damage * cirtical);
        }

        if (CheckEnemyArm(index))
        {
            damage = Mathf.FloorToInt(damage * 1.3f);
        }

        if (isBuff)
        {
            damage = Mathf.FloorToInt(damage * 1.5f);
        }

        //格挡效果
        if (m_lstPVPPlayers[index].IsBlock)
        {
            float bolck = BlockValue(m_lstPVPPlayers[index].m_PvpPlayer.m_AllBlockValue);
            damage = Mathf.FloorToInt(damage * (1.0f - bolck));
        }

        m_lstPVPPlayers[index].SubHp((uint)damage);
    }

    //暴击效果
    public float CriticalValue(int m_dwCriticalValue)
    {
        // Stats outside the range give fixed multipliers 1.5 and 4.0; inside it the stat is scaled
        // by 0.0001, so 25000 gives about 2.5×.
        int temp = m_dwCriticalValue;
        if (temp < CONST_DATA.MIN_CRITICAL_VALUE)
        {
            return 1.5f;
        }
        else if (temp > CONST_DATA.MAX_CRITICAL_VALUE)
        {
            return 4.0f;
        }
        return temp * 0.0001f;
    }

    //格挡效果
    public float BlockValue(int m_dwBlockValue)
    {
        // Returns the share of damage removed: about 0.15 below the minimum, about 0.8 above the
        // maximum, otherwise stat × 0.0001, so 3000 removes about 30%.
        int temp = m_dwBlockValue;
        if (temp < CONST_DATA.MIN_BLOCKVALUE)
        {
            return 0.14999999f;
        }
        else if (temp > CONST_DATA.MAX_BLOCKVALUE)
        {
            return 0.79999995f;
        }
        return temp * 0.0001f;
    }
    #endregion
    #region 其他算法变种
    //判断当前所有武将是否全部死亡
    private bool CheckChangePos()
    {
        // Only indexes both sides have are checked; e.g. 3 players against 2 enemies test indexes
        // 0 and 1, and with one list empty 0 equals 0 and it returns true.
        int maxIndex = Mathf.Min(m_lstPVPEnemys.Count, m_lstPVPPlayers.Count);
        int num = 0;
        for (int i = 0; i < maxIndex; i++)
        {
            if (!m_lstPVPEnemys[i].IsLive || !m_lstPVPPlayers[i].IsLive)
            {
                num++;
            }
        }

        if (maxIndex == num)
        {
            return true;
        }

        return false;
    }

    //模拟算法，判断哪一方先锋死亡后，按照开始的位置进行位置的判断，
    public bool SkipChangePos()
    {
        int i1 = 0;
        //当前集中没有的情况下不删除时逻辑不会中断
        while (i1 < m_lstPVPPlayers.Count)
        {
            if (!m_lstPVPPlayers[i1].IsLive)
            {
                m_lstPVPPlayers.RemoveAt(i1);
            }
            else
            {
                i1++;
            }
        }

        int j1 = 0;
        while (j1 < m_lstPVPEnemys.Count)
        {
            if (!m_lstPVPEnemys[j1].IsLive)
            {
                m_lstPVPEnemys.RemoveAt(j1);
            }
            else
            {
                j1++;
            }
        }

        // False means a side is empty; the caller tells which by looking at the list counts.
        if (m_lstPVPPlayers.Count == 0)
        {
            Debug.LogWarning("false  false   false");
            return false;
        }

        if (m_lstPVPEnemys.Count == 0)
        {
            Debug.LogWarning("true   true   ture");
            return false;
        }
        return true;
    }

    public bool CheckEnemyArm(int index)
    {
        // Counters: cavalry beats infantry, infantry beats eArmType_Arrow, eArmType_Arrow beats
        // cavalry, and Plan and Schemer beat each other; only the pair at the same index is
        // compared.
        if (index < m_lstPVPPlayers.Count)
        {
            if (m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Cavalry && m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Infantry)
            {
                return true;
            }

            else if (m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Infantry && m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmType_Arrow)
            {
                return true;
            }

            else if (m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmType_Arrow && m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Cavalry)
            {
                return true;
            }

            else if (m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Plan && m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Schemer)
            {
                return true;
            }

            else if (m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Schemer && m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Plan)
            {
                return true;
            }
        }
        return false;
    }

    public bool CheckPlayerArm(int index)
    {
        // Same table seen from the player side, with the bounds test on the enemy list.
        if (index < m_lstPVPEnemys.Count)
        {
            if (m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Cavalry && m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Infantry)
            {
                return true;
            }

            else if (m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Infantry && m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmType_Arrow)
            {
                return true;
            }

            else if (m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmType_Arrow && m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Cavalry)
            {
                return true;
            }

            else if (m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Plan && m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Schemer)
            {
                return true;
            }

            else if (m_lstPVPPlayers[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Schemer && m_lstPVPEnemys[index].m_PvpPlayer.m_eArmType == ArmType.eArmyType_Plan)
            {
                return true;
            }
        }
        return false;
    }
    #endregion
    #region 消息

    private void PvpOverBattle(bool bWin)
    {
        // The reply handler is hooked only if sending worked; it stores the new PVP point total
        // and then unhooks itself, so it runs once.
        if (PVPManager.instance.SendPVPOverBattle(bWin))
        {
            SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)MSG_PVP.MSG_PVP, (byte)MSG_PVP.MPPVP_OVERBATTLE_ACK)] = delegate(object sender, EventArgs e)
            {
                PVPOverBattleAck packet = e as PVPOverBattleAck;
                uint old = CoreDataManager.instance.PVPPoint;
                CoreDataManager.instance.PVPPoint = packet.m_sGiveItemPacket_PVP.m_dwPVPPoint;
                old = CoreDataManager.instance.PVPPoint - old;
                SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)MSG_PVP.MSG_PVP, (byte)MSG_PVP.MPPVP_OVERBATTLE_ACK)] = null;
            };
        }
    }

    #endregion
}
