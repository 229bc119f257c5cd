/*
 * Abstract base for a skill entry: it holds the owning ball and the static skill data, reports
 * whether a given trigger matches the configured one, and leaves ReleaseSkill to subclasses such
 * as NPCSkill.
 */
using UnityEngine;

/// <summary>
/// 技能不具备一场战斗的技能触发进度参数
public abstract class SkillBase : object {
    protected BallBase m_cBall;

    protected StaticSubSkill m_sSkillInfo;

    public SkillBase(BallBase _ball, StaticSubSkill _info) {
        m_cBall = _ball;
        m_sSkillInfo = _info;
    }

    /// <summary>
    /// 能否触发
    /// </summary>
    /// <returns></returns>
    public virtual bool CanReleaseSkill(SkillTriggerType trigger) {
        return m_sSkillInfo.m_eTrigger == trigger;
    }

    /// <summary>
    /// 释放具体技能
    /// </summary>
    public abstract void ReleaseSkill();
}
