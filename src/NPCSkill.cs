/*
 * Wraps one enemy skill entry and turns a release into a concrete skill. ReleaseSkill first resets
 * the cooldown to its maximum and shows it, then switches on the skill type. Projectile types
 * construct an AttackTypeSkill subclass whose constructor starts its own coroutines, while special
 * types start a SkillSpecialType coroutine on the game manager's UI manager. CanReleaseSkill adds
 * a cooldown gate on top of SkillBase's trigger match.
 */
using UnityEngine;

/// <summary>
/// NPC技能，对应几个技能
/// </summary>
public class NPCSkill : SkillBase {
    protected Enemy m_cEnemy;

    /// <summary>
    /// Cooldown pair: now is set to max on each release, and CanReleaseSkill requires now to be 0
    /// unless the trigger is Immediately.
    /// </summary>
    protected MaxAndNow m_skillCd;
    public NPCSkill(Enemy _ball, StaticSubSkill _info, MaxAndNow _cd) : base(_ball, _info) {
        m_cEnemy = _ball;
        m_skillCd = _cd;
    }

    public override void ReleaseSkill() {
        // 触发一个新技能
        m_skillCd.now = m_skillCd.max;
        //显示技能的冷却
        m_cEnemy.ShowSkillCD();
        // The constructed skill objects are not stored; each one runs through the coroutines its
        // constructor starts on the enemy's UI manager. A type not listed here does nothing,
        // although the cooldown has already been reset.
        switch (m_sSkillInfo.m_eType) {
            case SkillType.EnemySkillTracer:
                new Tracer(m_sSkillInfo, m_cEnemy, SkillRealType.NPCSkill);
                break;
            case SkillType.EnemySkillNormalScatter:
                new NormalScatter(m_sSkillInfo, m_cEnemy, SkillRealType.NPCSkill);
                break;
            case SkillType.EnemySkillCoilScatter:
                new CoilScatter(m_sSkillInfo, m_cEnemy, SkillRealType.NPCSkill);
                break;
            case SkillType.EnemySkillGeneral:
                new General(m_sSkillInfo, m_cEnemy, SkillRealType.NPCSkill);
                break;
            case SkillType.EnemySkillRotateMoving:
                new RotateMoving(m_sSkillInfo, m_cEnemy, SkillRealType.NPCSkill);
                break;
            case SkillType.EnemySkillDirectivityGeneral:
                new DirectivityGeneral(m_sSkillInfo, m_cEnemy, SkillRealType.NPCSkill);
                break;
            case SkillType.EnemySkillDirectivityMoving:
                new DirectivityMoving(m_sSkillInfo, m_cEnemy, SkillRealType.NPCSkill);
                break;
            case SkillType.EnemySkillDirectivityMovingThroughing:
                new DirectivityMovingThroughing(m_sSkillInfo, m_cEnemy, SkillRealType.NPCSkill);
                break;
            case SkillType.EnemySkillSummonJuMaZhuang:
                // Special skills start on the game manager's UI manager rather than the enemy's.
                GameManagerBase.s_instance.m_uiManager.StartCoroutine(SkillSpecialType.JuMaZhuangObjects(m_sSkillInfo, m_cEnemy));
                break;
            case SkillType.EnemySkillSummonShield:
                GameManagerBase.s_instance.m_uiManager.StartCoroutine(SkillSpecialType.ShieldObjects(m_sSkillInfo, m_cEnemy));
                break;
            case SkillType.EnemySkillSummonWeiShe:
                GameManagerBase.s_instance.m_uiManager.StartCoroutine(SkillSpecialType.WeiSheSkill(m_sSkillInfo, m_cEnemy));
                break;
            case SkillType.EnemySkillSummonFireWall:
                GameManagerBase.s_instance.m_uiManager.StartCoroutine(SkillSpecialType.FireWallSkill(m_sSkillInfo, m_cEnemy));
                break;
            case SkillType.EnemySkillReflection:
                GameManagerBase.s_instance.m_uiManager.StartCoroutine(SkillSpecialType.JinjiSkill(m_sSkillInfo, m_cEnemy));
                break;
            case SkillType.EnemySkillSummonFireArea:
                GameManagerBase.s_instance.m_uiManager.StartCoroutine(SkillSpecialType.FireArea(m_sSkillInfo, m_cEnemy));
                break;
            case SkillType.EnemySkillSummonEarthArea:
                GameManagerBase.s_instance.m_uiManager.StartCoroutine(SkillSpecialType.EarthArea(m_sSkillInfo, m_cEnemy));
                break;
            case SkillType.EnemySkillSummonPoisonrea:
                GameManagerBase.s_instance.m_uiManager.StartCoroutine(SkillSpecialType.PoisonArea(m_sSkillInfo, m_cEnemy));
                break;
        }
    }

    /// <summary>
    /// For example, with a matching trigger and now at 3, the result is false unless the skill's
    /// trigger is Immediately, which ignores the cooldown.
    /// </summary>
    public override bool CanReleaseSkill(SkillTriggerType trigger) {
        //重写触发条件判断,常规技能仍有cd限制
        return base.CanReleaseSkill(trigger) && (m_skillCd.now == 0 || m_sSkillInfo.m_eTrigger == SkillTriggerType.Immediately);
    }
}
