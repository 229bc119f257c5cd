/*
 * Defines the shared state and combat rules of a battle unit. Buff-adjusted stats are computed on
 * each read by scanning m_lstBuff; stored base values are in ten-thousandths, so 10000 means 100%
 * or 1.0x. UnderAttack runs incoming damage through GetAttackValue (army restraint, then a block
 * roll) and then applies it to m_life, respecting a locked floor. Hit animations and damage-label
 * tweens run as coroutines hosted by the UI manager. Init must run before any stat, buff or
 * animation member is used, because it creates the buff and skill lists and caches the transform
 * and Animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public abstract class BallBase
{
    /// <summary>
    /// Host for coroutines and the source of named UI entries (such as "Trans" and "BallAnimate")
    /// read through its indexer.
    /// </summary>
    protected UIItemManager m_cUIManager;

    public ArmType m_eArmyType;
    public Camp m_eCamp;
    public CardSex m_eSex;
    public CardAttackType m_eAttackType = CardAttackType.eCardAttackType_Catapult;



    protected uint m_dwAttack;
    protected uint m_dwHp;
    protected uint m_dwSpeed;

    protected uint m_dwCritical;
    /// <summary>
    /// Critical damage multiplier in ten-thousandths: 15000 gives 1.5x before buffs.
    /// </summary>
    protected uint m_dwCriticalValue = 15000;

    protected uint m_dwBlock;
    protected uint m_dwBlockValue;

    public MaxAndNow m_life;
    /// <summary>
    /// Floor that UnderAttack keeps Life at or above; 0 disables the floor.
    /// </summary>
    public uint m_dwLockedLife = 0;

    public bool m_bCanBeAttacked = true;

    public bool CanAttackAll = false;//是否可攻击所有目标

    /// <summary>
    /// Null until Init runs; every buff-adjusted stat getter iterates it.
    /// </summary>
    public List<Buff> m_lstBuff;
    protected List<SkillBase> m_activedSkills;

    protected Transform m_trans;
    protected GameObject m_objGo;
    protected Polygon2 m_polygon;

    protected GameObject m_objFubin;

    public Polygon2 m_Polygon { get { return m_polygon; } }
    public Transform m_Trans { get { return m_trans; } }
    public GameObject m_ObjGo { get { return m_objGo; } }
    public uint Hp { get {return m_dwHp;} }
    public UIItemManager m_uIManager { get { return m_cUIManager; } }


    public BallBase(UIItemManager _pUIManager) 

    {
        m_cUIManager = _pUIManager;
    }


    protected bool m_bJustShowUp = true;
    /// <summary>
    /// Set while the ChangeAnimationState coroutine is running, so a new hit can stop the pending
    /// return to idle first.
    /// </summary>
    public bool m_bShowingUnderAttack = false;
    protected bool m_bChangingLabel = false;
    protected IEnumerator m_ieChangeAnimationState;
    protected IEnumerator m_ieChangeDamegeLabel;

    //每个回合的总伤害
    protected uint m_dwRoundSufferDamage = 0;
    public uint m_dwBallSize;



    protected Animation m_animatBall;

    public Transform m_transAnimat;
    /// <summary>
    /// LifeMax of 0 gives a float division by zero, which yields NaN or Infinity rather than an
    /// exception.
    /// </summary>
    public virtual float LifePercent
    {
        get
        {
            return (float)Life / (float)LifeMax;
        }
    }
    public virtual BallAnimateState BallAnimate
    {
        set
        {
            // Resets the animated child's offset and scale so each clip starts from a neutral
            // pose.
            m_transAnimat.localPosition = Vector3.zero;
            m_transAnimat.localScale = Vector3.one;
            if (value == BallAnimateState.Idel)
            {
                m_animatBall.Play("DaiJi");
            }
            else if (value == BallAnimateState.UnderAttack)
            {
                // A second hit during the hit clip stops the pending coroutine, so the earlier
                // timer cannot switch back to idle too soon.
                if (m_bShowingUnderAttack)
                {
                    m_cUIManager.StopCoroutine(m_ieChangeAnimationState);
                    m_ieChangeAnimationState = null;
                }
                m_ieChangeAnimationState = ChangeAnimationState();
                m_cUIManager.StartCoroutine(m_ieChangeAnimationState);
                m_animatBall.Play("ShouJi");
            }
        }
    }


    public virtual bool CanBeAttacked
    {
        get { return m_bCanBeAttacked; }
        // Passing false spawns an effect parented to this ball's transform; passing true destroys
        // that effect if one exists.
        set
        {
            m_bCanBeAttacked = value;
            if (!value)
            {
                m_objFubin = Object.Instantiate(Resources.Load<GameObject>("Effect/Skills/eff_sk_148"), m_trans.position, Quaternion.identity) as GameObject;
                m_objFubin.transform.parent = m_trans;
            }

            else if (m_objFubin)
            {
                GameObject.Destroy(m_objFubin);
                m_objFubin = null;
            }
        }
    }

    public virtual uint Life
    {
        get { return m_life.now; }
        set
        {
            m_life.now = value;
        }
    }

    public virtual uint LifeMax
    {
        get { return m_life.max; }
    }
    public virtual uint RoundSufferDamage
    {
        get { return m_dwRoundSufferDamage; }
        set
        {
            m_dwRoundSufferDamage = value;
        }
    }
    /// <summary>
    /// Sums ATTACK buffs: Percent values in ten-thousandths and Absolutely values as flat points.
    /// For example, base 1000 with a 2000 percent buff and a 50 flat buff gives 1000 * 1.2 + 50 =
    /// 1250. A negative total clamps to 0.
    /// </summary>
    public virtual uint Attack
    {
        get
        {
            int addratio = 0;
            int addvalue = 0;
            for (int i = 0; i < m_lstBuff.Count; ++i)
            {
                if (m_lstBuff[i].m_eType == BUFFTYEP.ATTACK)
                {
                    if (m_lstBuff[i].m_eValueType == SkillValueType.Percent)
                    {
                        addratio += m_lstBuff[i].m_dwBuffValue;
                    }
                    else if (m_lstBuff[i].m_eValueType == SkillValueType.Absolutely)
                    {
                        addvalue += m_lstBuff[i].m_dwBuffValue;
                    }
                }
            }

            int result = (int)((float)m_dwAttack * (1.0f + addratio * 0.0001f) + addvalue);
            if (result < 0)
            {
                return 0;
            }
            return (uint)result;
        }
    }
    /// <summary>
    /// Works like Attack but for SPEED buffs, then scales by 0.01. For example, 300 with a 5000
    /// percent buff gives 450, then 4.5 if within limits. Below MIN_SPEED returns 0, and above
    /// MAX_SPEED returns 699.99.
    /// </summary>
    public virtual float Speed
    {
        get
        {
            int addratio = 0;
            int addvalue = 0;
            for (int i = 0; i < m_lstBuff.Count; ++i)
            {
                if (m_lstBuff[i].m_eType == BUFFTYEP.SPEED)
                {
                    if (m_lstBuff[i].m_eValueType == SkillValueType.Percent)
                    {
                        addratio += m_lstBuff[i].m_dwBuffValue;
                    }
                    else if (m_lstBuff[i].m_eValueType == SkillValueType.Absolutely)
                    {
                        addvalue += m_lstBuff[i].m_dwBuffValue;
                    }
                }
            }
            int result = (int)((float)m_dwSpeed * (1.0f + addratio * 0.0001f) + addvalue);
            if (result < CONST_DATA.MIN_SPEED)
            {
                return 0f;
            }
            return result > CONST_DATA.MAX_SPEED ? 699.99f : result * 0.01f;
        }
    }
    /// <summary>
    /// Rolls a fresh random check on every read, so two reads in one hit can disagree. The chance
    /// is base plus CRITICAL buffs in ten-thousandths: 2500 gives 25%. The chance clamps to 0 or 1
    /// outside the MIN/MAX bounds.
    /// </summary>
    public virtual bool Critical
    {
        get
        {
            int result = (int)m_dwCritical;
            for (int i = 0; i < m_lstBuff.Count; ++i)
            {
                if (m_lstBuff[i].m_eType == BUFFTYEP.CRITICAL)
                {
                    result += (int)m_lstBuff[i].m_dwBuffValue;
                }
            }

            float percent;
            if (result < CONST_DATA.MIN_CRITICAL)
            {
                percent = 0f;
            }
            else if (result > CONST_DATA.MAX_CRITICAL)
            {
                percent = 1f;
            }
            else
            {
                percent = result * 0.0001f;
            }

            if (Random.value < percent)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Returns the multiplier base plus CRITICALVALUE buffs divided by 10000, so 15000 gives 1.5.
    /// Out-of-range totals fall back to 1.5 or 4.
    /// </summary>
    public virtual float CriticalValue
    {
        get
        {
            int result = (int)m_dwCriticalValue;
            for (int i = 0; i < m_lstBuff.Count; ++i)
            {
                if (m_lstBuff[i].m_eType == BUFFTYEP.CRITICALVALUE)
                {
                    result += (int)m_lstBuff[i].m_dwBuffValue;
                }
            }
            if (result < CONST_DATA.MIN_CRITICAL_VALUE)
                return 1.5f;
            if (result > CONST_DATA.MAX_CRITICAL_VALUE)
                return 4f;
            return result * 0.0001f;
        }
    }
    /// <summary>
    /// Same roll as Critical but using BLOCK buffs; each read is a new random draw.
    /// </summary>
    public virtual bool Block
    {
        get
        {
            int result = (int)m_dwBlock;
            for (int i = 0; i < m_lstBuff.Count; ++i)
            {
                if (m_lstBuff[i].m_eType == BUFFTYEP.BLOCK)
                {
                    result += (int)m_lstBuff[i].m_dwBuffValue;
                }
            }

            float percent;
            if (result < CONST_DATA.MIN_BLOCK)
            {
                percent = 0f;
            }
            else if (result > CONST_DATA.MAX_BLOCK)
            {
                percent = 1f;
            }
            else
            {
                percent = result * 0.0001f;
            }

            if (Random.value < percent)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Fraction of damage removed on a successful block. For example, 3000 gives 0.3. Totals
    /// outside the bounds return about 0.15 or about 0.8.
    /// </summary>
    public virtual float BlockValue
    {
        get
        {
            int result = (int)m_dwBlockValue;
            for (int i = 0; i < m_lstBuff.Count; ++i)
            {
                if (m_lstBuff[i].m_eType == BUFFTYEP.CRITICALVALUE)
                {
                    result += (int)m_lstBuff[i].m_dwBuffValue;
                }
            }

            if (result < CONST_DATA.MIN_BLOCKVALUE)
                return 0.14999999f;
            if (result > CONST_DATA.MAX_BLOCKVALUE)
                return 0.79999995f;
            return result * 0.0001f;
        }
    }

    public virtual void Init()
    {
        // Both UI lookups must resolve, or the casts and .transform accesses below fail.
        m_trans = m_cUIManager["Trans"] as Transform;
        m_objGo = m_trans.gameObject;

        m_animatBall = (Animation)m_uIManager["BallAnimate"];
        m_transAnimat = m_animatBall.transform;

        m_lstBuff = new List<Buff>();
        m_activedSkills = new List<SkillBase>();
    }


    protected IEnumerator ChangeAnimationState()
    {
        m_bShowingUnderAttack = true;
        // Holds the hit clip for 0.16 s plus the end of frame, then switches back through the
        // BallAnimate setter.
        yield return new WaitForSeconds(0.16f);
        yield return new WaitForEndOfFrame();
        BallAnimate = BallAnimateState.Idel;
        m_bShowingUnderAttack = false;
    }

    /// <summary>
    /// Applies reductions in order. First, 65% when CheckArmyRestrain(this, source) is true. Then,
    /// if the block roll succeeds, multiplies by (1 - BlockValue) with a minimum of 1. Example:
    /// 1000 becomes 650, and a 0.3 block then gives 455.
    /// </summary>
    public virtual uint GetAttackValue(BallBase source, uint att)
    {
        if (source != null && CheckArmyRestrain(this, source))
        {
            att = (uint)((float)att * 0.65f);
        }

        if (CheckBlock())
        {
            att = (uint)((float)att * (1.0f - BlockValue));
            att = (uint)(att == 0 ? 1 : att);
        }

        return att;
    }
    /// <summary>
    /// 收到伤害
    /// </summary>
    /// <param name="att"></param>
    /// <returns>是否死亡</returns>
    public virtual bool UnderAttack(BallBase source, uint att)
    {
        // A dead ball returns false here, so a kill is reported only once.
        if (Life == 0)//防止被打死亡的东东被二次点
        {
            return false;
        }

        att = GetAttackValue(source, att);

        // With a lock, a hit can never take Life below the lock. For example, Life 500, lock 100
        // and att 450 leaves Life at 100, so the method cannot return true.
        if (m_dwLockedLife > 0)
        {
            if (Life < att)
            {
                Life = m_dwLockedLife;
            }
            else if (Life - att < m_dwLockedLife)
            {
                Life = m_dwLockedLife;
            }
            else
            {
                Life -= att;
            }
        }
        else
        {
            // Compared before subtracting because Life is unsigned and would wrap around below
            // zero.
            if (Life < att)
            {
                Life = 0;
            }
            else
            {
                Life -= att;
            }
        }

        return Life == 0;
    }
    //				骑兵	步兵	弓兵	策划	谋士
    //骑兵	30	65	30	30	30
    //步兵	30	30	65	30	30
    //弓兵	65	30	30	30	30
    //策划	30	30	30	30	65
    //谋士	30	30	30	65	30
    public static bool CheckArmyRestrain(BallBase source, BallBase target)
    {
        if (source.m_eArmyType == ArmType.eArmyType_Cavalry && target.m_eArmyType == ArmType.eArmyType_Infantry)//骑兵打步兵
        {
            return true;
        }
        if (source.m_eArmyType == ArmType.eArmyType_Infantry && target.m_eArmyType == ArmType.eArmType_Arrow)//步兵打弓兵
        {
            return true;
        }
        if (source.m_eArmyType == ArmType.eArmType_Arrow && target.m_eArmyType == ArmType.eArmyType_Cavalry)//弓兵打骑兵
        {
            return true;
        }
        if (source.m_eArmyType == ArmType.eArmyType_Plan && target.m_eArmyType == ArmType.eArmyType_Schemer)//策划打谋士
        {
            return true;
        }
        if (source.m_eArmyType == ArmType.eArmyType_Schemer && target.m_eArmyType == ArmType.eArmyType_Plan)//谋士打策划
        {
            return true;
        }
        return false;
    }


    protected virtual bool CheckBlock()
    {
        return Block;
    }


    /// <summary>
    /// Tweens the label toward the current m_dwRoundSufferDamage, read again each frame. t grows
    /// 6.67 per second, so Lerp (which clamps t to 1) arrives in about 0.15 s, and the loop ends
    /// once t passes 1.1.
    /// </summary>
    protected virtual IEnumerator SetDamegeLabel(uint startValue, uint endValue)
    {
        m_bChangingLabel = true;
        float startTime = Time.time;
        float t = 0;
        do
        {
            yield return new WaitForEndOfFrame();
            m_uIManager["SufferDamageLabel"] = ((uint)Mathf.Lerp(startValue, m_dwRoundSufferDamage, t)).ToString();
            t = (Time.time - startTime) * 6.67f;

        } while (t <= 1.1f);
        m_bChangingLabel = false;
    }

    public virtual void RoundChange()
    {
        // Iterates backwards so RemoveAt does not skip the next buff. A buff is dropped, and its
        // effect destroyed, when its counter reaches 0 after the decrement.
        for (int i = m_lstBuff.Count - 1; i >= 0; --i)
        {
            Buff b = m_lstBuff[i];
            if (--b.m_dwTimeLeft == 0)
            {
                if (m_lstBuff[i].m_objEffect)
                {
                    GameObject.Destroy(m_lstBuff[i].m_objEffect);
                }

                m_lstBuff.RemoveAt(i);
            }
        }
    }
    /// <summary>
    /// Applies every HP buff in list order. Percent values are ten-thousandths of LifeMax: LifeMax
    /// 2000 with -500 gives -100. A heal shows green; a loss shows green on an Enemy and red
    /// otherwise. The result is clamped to 0..LifeMax.
    /// </summary>
    public virtual void HPRoundBuff()
    {
        for (int i = 0; i < m_lstBuff.Count; ++i)
        {
            if (m_lstBuff[i].m_eType == BUFFTYEP.HP)
            {
                int life = (int)Life;
                int value = 0;
                if (m_lstBuff[i].m_eValueType == SkillValueType.Absolutely)
                {
                    value = (int)m_lstBuff[i].m_dwBuffValue;
                }
                else if (m_lstBuff[i].m_eValueType == SkillValueType.Percent)
                {
                    value = (int)((float)LifeMax * (m_lstBuff[i].m_dwBuffValue * 0.0001f));
                }
                if (value < 0)
                {
                    GameManagerBase.s_instance.SetNormalHudLabel(this, (uint)-(value), (this is Enemy) ? HudTextColor.Green : HudTextColor.Red);
                }
                else
                {
                    GameManagerBase.s_instance.SetNormalHudLabel(this, (uint)value, HudTextColor.Green);
                }
                life += value;

                if (life < 0)
                {
                    Life = 0;
                }
                else if (life > LifeMax)
                {
                    Life = LifeMax;
                }
                else
                {
                    Life = (uint)life;
                }
            }
        }
    }


    /// <summary>
    /// Asks each active skill, in list order, whether it fires for this trigger.
    /// </summary>
    public virtual void RealeaseSkill(SkillTriggerType trigger)
    {
        for (int i = 0; i < m_activedSkills.Count; ++i)
        {
            if (m_activedSkills[i].CanReleaseSkill(trigger))
            {
                m_activedSkills[i].ReleaseSkill();
            }
        }
    }

    /// <summary>
    /// Returns the index of the first buff with this id, or -1 when there is none.
    /// </summary>
    public virtual int CheckExistBuff(System.Guid _id)
    {
        for (int i = 0; i < m_lstBuff.Count; ++i)
        {
            if (m_lstBuff[i].m_Id == _id)
            {
                return i;
            }
        }
        return -1;
    }
    //跳舞的时候检查是否攻击敌国弱点
    public virtual Vector3 CheckAttackWeakness(Vector3 pos, Polygon2 polygon)
    {
        // Returns zero by default; only overrides produce a result.
        return Vector3.zero;
    }
    protected GameObject InstanceEffect(string effectPath, Vector3 pos)
    {
        GameObject go = Object.Instantiate(Resources.Load<GameObject>(effectPath), pos, Quaternion.identity) as GameObject;
        return go;
    }

    /// <summary>
    /// Places the 2D position on the z = 0 plane.
    /// </summary>
    protected GameObject InstanceEffect(string effectPath, Vector2 pos)
    {
        return InstanceEffect(effectPath, new Vector3(pos.x, pos.y, 0));
    }
}
