/*
 * Releases an assist sub-skill for a player. ReleaseSkill clears the player's m_bFriendlyShot flag
 * and constructs the attack object that matches the sub-skill type, tagged as AssistSkill.
 * CanReleaseSkill adds that flag as a condition on top of the base check.
 */
using UnityEngine;

public class AssistSkill : SkillBase
{
    protected Player m_cPlayer;

    public AssistSkill(Player _ball, StaticSubSkill _info)
        : base(_ball, _info)
    {
        m_cPlayer = _ball;
    }

    public override void ReleaseSkill()
    {
        // Cleared before the attack is built, so CanReleaseSkill returns false until something
        // sets the flag again; each release uses up one friendly shot.
        m_cPlayer.m_bFriendlyShot = false;
        // Types not listed here create nothing, but the flag is still cleared.
        switch (m_sSkillInfo.m_eType)
        {
            case SkillType.AssistSkillTracer:
                // The attack objects are not stored here; their constructors start their own work
                // (DirectivityMoving, for one, starts coroutines on the ball's m_uIManager).
                new Tracer(m_sSkillInfo, m_cPlayer, SkillRealType.AssistSkill);
                break;
            case SkillType.AssistSkillNormalScatter:
                new NormalScatter(m_sSkillInfo, m_cPlayer, SkillRealType.AssistSkill);
                break;
            case SkillType.AssistSkillGeneral:
                new General(m_sSkillInfo, m_cPlayer, SkillRealType.AssistSkill);
                break;
            case SkillType.AssistSkillDirectivityMoving:
                new DirectivityMoving(m_sSkillInfo, m_cPlayer, SkillRealType.AssistSkill);
                break;
            case SkillType.AssistSkillTriggerFriendly:
                new TriggerFriendlyGeneral(m_sSkillInfo, m_cPlayer, SkillRealType.AssistSkill);
                break;
        }
    }

    public override bool CanReleaseSkill(SkillTriggerType trigger)
    {
        return base.CanReleaseSkill(trigger) && m_cPlayer.m_bFriendlyShot;
    }
}
