/*
 * Wraps one card for a PvP fight, holding its current and maximum HP, a live flag, and crit and
 * block outcomes rolled in advance. Both constructors scale the card's HP by ten and roll 200 crit
 * and 200 block results from the card's ratios. IsCrit and IsBlock then read these in order
 * through their indexes. Init and ReStart rewind the indexes and restore full HP, so the same
 * rolls replay.
 */
using UnityEngine;
using System.Collections.Generic;
public  class PVPScenePlayer    
{
    public PlayerSingleCard m_PvpPlayer;
    /// <summary>
    /// Floor of 20% of max HP, the amount AddHp restores; for a max of 1000 it is 200.
    /// </summary>
    public uint Percent20;
    public uint m_dwMaxHp;
    /// <summary>
    /// 200000 divided by the card's speed: a speed of 1000 gives 200.
    /// </summary>
    public float time;
    private List<bool> m_lstIsCrit = new List<bool>();
    private List<bool> m_lstIsBlock = new List<bool>();
    /// <summary>
    /// Number of crit and block results rolled up front, and so the number of reads IsCrit or
    /// IsBlock allow before a reset.
    /// </summary>
    private int round = 200;
    private bool m_bIsLive = true;
    public int critIndex;
    public int blockIndex;
    public  float speed;
    public int attackIndex;
    public PVPScenePlayer(PlayerSingleCard player)
    {

        m_PvpPlayer = player;
        // HP is multiplied by ten on the card object itself, and the result becomes the max.
        m_PvpPlayer.m_AllHp *=10;
        m_dwMaxHp = player.m_AllHp;
        Percent20 = (uint)Mathf.FloorToInt(m_dwMaxHp * 0.2f);
        time = (200000f / m_PvpPlayer.m_AllSpeed);
        for (int i = 0; i < round; i++)
        {
            m_lstIsCrit.Add(IsCriticalFunc(m_PvpPlayer.m_AllCriticalRatio));
        }
        for (int i = 0; i < round; i++)
        {
            m_lstIsBlock.Add(IsBlockFunc(m_PvpPlayer.m_AllBlockRatio));
        }
        // Speed scaled so that 200000 maps to 680: a speed of 1000 gives 3.4.
        speed = (float)m_PvpPlayer.m_AllSpeed / 200000f * 680f;
        attackIndex = 0;
    }
    
    public PVPScenePlayer(CARDSLOTEX cardSlotex)
    {
        m_PvpPlayer = new PlayerSingleCard(cardSlotex);
        m_PvpPlayer.m_AllHp *=10;
        m_dwMaxHp = m_PvpPlayer.m_AllHp;
        Percent20 =(uint) Mathf.FloorToInt(m_dwMaxHp * 0.2f);
        time = (200000f / m_PvpPlayer.m_AllSpeed);
        for (int i = 0; i < round; i++)
        {
            m_lstIsCrit.Add(IsCriticalFunc(m_PvpPlayer.m_AllCriticalRatio));
        }
        for (int i = 0; i < round; i++)
        {
            m_lstIsBlock.Add(IsBlockFunc(m_PvpPlayer.m_AllBlockRatio));
        }
        speed = (float)m_PvpPlayer.m_AllSpeed / 200000f * 680f;
        attackIndex = 0;
    }

    /// <summary>
    /// Rewinds the three indexes and restores full HP; unlike ReStart it leaves the live flag
    /// unchanged.
    /// </summary>
    public void Init()
    {
        critIndex = 0;
        blockIndex = 0;
        attackIndex = 0;
        m_PvpPlayer.m_AllHp = m_dwMaxHp;
    }
    /// <summary>
    /// Each read returns the next pre-rolled result and advances the index, so reading it twice
    /// uses up two rounds; the 201st read without a reset goes past the list.
    /// </summary>
    public bool IsCrit
    {
        get 
        {
            var b = m_lstIsCrit[critIndex];
            critIndex++;
            return b;
        }
    }
    public bool IsBlock
    {
        get 
        { 
            var b = m_lstIsBlock[blockIndex];
            blockIndex ++;
            return b;
        }
    }

    /// <summary>
    /// Restores Percent20 but never beyond max: with max 1000, HP 900 plus 200 is capped at 1000.
    /// </summary>
    public void AddHp()
    {
        m_PvpPlayer.m_AllHp = (uint)Mathf.Min(Percent20 + m_PvpPlayer.m_AllHp, m_dwMaxHp);
    }

    /// <summary>
    /// A hit equal to or above the remaining HP sets HP to 0 and marks the card dead; HP 300 hit
    /// for 300 dies, and any smaller hit leaves it alive.
    /// </summary>
    public void SubHp(uint attack)
    {
        if (attack >= m_PvpPlayer.m_AllHp)
        {
            m_bIsLive = false;
            m_PvpPlayer.m_AllHp = 0;
        }
        else
        {
            m_bIsLive = true;
            m_PvpPlayer.m_AllHp = m_PvpPlayer.m_AllHp - attack;
        }
    }

    public bool IsLive
    {
        get
        {
            return m_bIsLive;
        }
    }

    /// <summary>
    /// Plan and Schemer arm types give 15, and every other type gives 5.
    /// </summary>
    public int GetPower()
    {
        switch (m_PvpPlayer.m_eArmType)
        {
            case ArmType.eArmyType_Cavalry:
            case ArmType.eArmyType_Infantry:
            case ArmType.eArmType_Arrow:
                return 5;

            case ArmType.eArmyType_Plan:
            case ArmType.eArmyType_Schemer:
                return 15;

            default:
                return 5;
        }

    }

    public float HPPercent
    {
        get
        {
            return (float)m_PvpPlayer.m_AllHp / m_dwMaxHp;
        }
    }
    /// <summary>
    /// Ratios below MIN_CRITICAL never crit, ratios above MAX_CRITICAL give a chance of 1, and
    /// ratios between use 1/10000 units: 2500 gives a 25% chance.
    /// </summary>
    public bool IsCriticalFunc(int m_dwCritical)
    {
        float percent = 0;
        int p = m_dwCritical;
        if (p < CONST_DATA.MIN_CRITICAL)
        {
            percent = 0;
        }
        else if (p > CONST_DATA.MAX_CRITICAL)
        {
            percent = 1;
        }
        else
        {
            percent = p * 0.0001f;
        }
        if (UnityEngine.Random.value < percent)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Same scaling as IsCriticalFunc with the block limits: a ratio of 1500 inside the range
    /// blocks with a 15% chance.
    /// </summary>
    public bool IsBlockFunc(int m_dwBlock)
    {
        float percent = 0;
        int p = m_dwBlock;
        if (p < CONST_DATA.MIN_BLOCK)
        {
            percent = 0;
        }
        else if (p > CONST_DATA.MAX_BLOCK)
        {
            percent = 1;
        }
        else
        {
            percent = p * 0.0001f;
        }
        if (UnityEngine.Random.value < percent)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Full reset for a replay: live again, full HP, and all indexes back to the first pre-rolled
    /// result.
    /// </summary>
    public void ReStart()
    {
        m_bIsLive = true;
        m_PvpPlayer.m_AllHp = m_dwMaxHp;
        critIndex = 0;
        blockIndex = 0;
        attackIndex = 0;
    }
}
