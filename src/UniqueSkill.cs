/*
 * Turns a general's unique skill into its effect when it is released. ReleaseSkill picks by skill
 * type. Projectile types build a skill object that starts its own coroutines in its constructor,
 * so the object is not stored. Other types call a static SkillSpecialType helper or build a
 * SkillBuff. CanReleaseSkill adds the player's own main-skill flag to the base checks.
 */
using UnityEngine;

/// <summary>
/// 大将独有的技能——不同的将领在子弹别上有不同的变化，所到达的碰撞处也不同
/// </summary>
public class UniqueSkill : SkillBase
{
    /// <summary>
    /// The same Player that is passed to the base as its ball, kept with its Player type for the
    /// skill classes and helpers.
    /// </summary>
    protected Player m_cPlayer;

    public UniqueSkill(Player _ball, StaticSubSkill _info)
        : base(_ball, _info)
    {
        m_cPlayer = _ball;
    }

    /// <summary>
    /// 释放技能
    /// </summary>
    public override void ReleaseSkill() 
    {
        // Projectile classes get SkillRealType.UniqueSkill, which makes Tracer aim at the enemy
        // with the least HP; MadAttack and SkillBuff are built without it.
        switch (m_sSkillInfo.m_eType)
        {
            case SkillType.UniqueSkillTracer:
                new Tracer(m_sSkillInfo, m_cPlayer, SkillRealType.UniqueSkill);
                break;
            case SkillType.UniqueSkillNormalScatter:
                new NormalScatter(m_sSkillInfo, m_cPlayer, SkillRealType.UniqueSkill);
                break;
            case SkillType.UniqueSkillGeneral:
                new General(m_sSkillInfo, m_cPlayer, SkillRealType.UniqueSkill);
                break;
            case SkillType.UniqueSkillTriggerFriendly:
                new TriggerFriendlyGeneral(m_sSkillInfo, m_cPlayer, SkillRealType.UniqueSkill);
                break;
            case SkillType.UniqueSkillRotateMoving:
                new RotateMoving(m_sSkillInfo, m_cPlayer, SkillRealType.UniqueSkill);
                break;
            case SkillType.UniqueSkillDirectivityGeneral:
                new DirectivityGeneral(m_sSkillInfo, m_cPlayer, SkillRealType.UniqueSkill);
                break;
            case SkillType.UniqueSkillDirectivityMoving:
                new DirectivityMoving(m_sSkillInfo, m_cPlayer, SkillRealType.UniqueSkill);
                break;
            case SkillType.UniqueSkillDirectivityMovingThroughing:
                new DirectivityMovingThroughing(m_sSkillInfo, m_cPlayer, SkillRealType.UniqueSkill);
                break;
            case SkillType.UniqueSkillMadAttack:
                new MadAttack(m_sSkillInfo, m_cPlayer);
                break;
            // Four buff types share one SkillBuff, which gets the whole skill info, its type
            // included.
            case SkillType.UniqueSkillAttackBuff:
            case SkillType.UniqueSkillSpeedBuff:
            case SkillType.UniqueSkillCriticalBuff:
            case SkillType.UniqueSkillHpRoundChange:
                new SkillBuff(m_sSkillInfo, m_cPlayer);
                break;
            case SkillType.UniqueSkillMovingSpeedChange:
                SkillSpecialType.ChangeMovingSpeed(m_sSkillInfo, m_cPlayer);
                break;
            case SkillType.UniqueSkillMovingTimeChange:
                SkillSpecialType.ChangeMovingTime(m_sSkillInfo, m_cPlayer);
                break;
            case SkillType.UniqueSkillHpChangeImmediately:
                SkillSpecialType.HPChangeImmediately(m_sSkillInfo, m_cPlayer);
                break;
            case SkillType.UniqueSkillIncreaseBossWeaknessNum:
                // This helper gets only the skill info, while ChangeAttackType and ChickenBlood
                // get only the player.
                SkillSpecialType.IncreaseBossWeaknessNum(m_sSkillInfo);
                break;
            case SkillType.UniqueSkillAttackTypeChange:
                SkillSpecialType.ChangeAttackType(m_cPlayer);
                break;
            case SkillType.UniqueSkillCDChange:
                SkillSpecialType.ChangeSkillCD(m_sSkillInfo, m_cPlayer);
                break;
            case SkillType.UniqueSkillChickenBlood:
                SkillSpecialType.ChickenBlood(m_cPlayer);
                break;
            case SkillType.UniqueSkillAttackedAttackAgain:
                SkillSpecialType.LockedAttackEnemy(m_sSkillInfo, m_cPlayer);
                break;
            case SkillType.UniqueSkillInvisible:
                SkillSpecialType.ChangeCanBeAttacked(m_sSkillInfo, m_cPlayer);
                break;
            // Any other type releases nothing.
            default:
                break;
        }
    }

    /// <summary>
    /// 能否释放技能
    /// </summary>
    public override bool CanReleaseSkill(SkillTriggerType trigger)
    {
        // Both the base checks for this trigger and the player's RealeaseMainSkill flag must hold;
        // because && short-circuits, the flag is read only when the base checks pass.
        return base.CanReleaseSkill(trigger) && m_cPlayer.RealeaseMainSkill;
    }
}
