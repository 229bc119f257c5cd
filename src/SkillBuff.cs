/*
 * Applies a buff from a player's skill as soon as it is constructed. The constructor parses arg1
 * as the target kind and arg2 as the duration, makes a fresh Guid, and calls AttachBuff.
 * AttachBuff collects the target balls: the last friendly or enemy collided with, the last skill
 * targets, the player itself, or every player in the game manager. Each target receives a Buff
 * record carrying that Guid, plus effect objects parented to it. The Guid check skips any ball
 * that already holds this exact buff.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 技能的buff，不带位置参数，
public class SkillBuff {
    //buff的ID，由System.Guid产生
    protected Guid m_buffID;

    //技能信息
    protected StaticSubSkill m_sStaticInfo;
    //施加技能的角色
    protected Player m_cPlayer;
    //施加目标
    protected SkillTargetType m_eTarget;
    //被动技能持续
    protected uint m_dwLastTime;

    public SkillBuff(StaticSubSkill _info, Player _ball) {
        m_sStaticInfo = _info;
        m_cPlayer = _ball;
        m_eTarget = (SkillTargetType)Enum.Parse(typeof(SkillTargetType), m_sStaticInfo.arg1);
        m_dwLastTime = System.Convert.ToUInt32(m_sStaticInfo.arg2);
        // The id is created before AttachBuff runs, so every SkillBuff instance has its own id,
        // and CheckExistBuff matches only buffs this instance has already attached.
        m_buffID = Guid.NewGuid();
        AttachBuff();
    }

    /// <summary>
    /// 附加buff，生成物体
    /// </summary>
    public void AttachBuff() {

        List<BallBase> tTargets = new List<BallBase>();
        //确定对象
        if (m_eTarget == SkillTargetType.TARGET) {
            //策划想把特殊效果也做在这个这里
            switch (m_sStaticInfo.m_eTrigger) {
                case SkillTriggerType.ImpactFriendly:
                case SkillTriggerType.FirstImpactFriendly:
                    if (m_cPlayer.m_cLastFriendly != null) {
                        // A return of -1 from CheckExistBuff means the ball has no buff with this
                        // id.
                        int tIdx = m_cPlayer.m_cLastFriendly.CheckExistBuff(m_buffID);
                        //buff不存在
                        if (tIdx == -1) {
                            tTargets.Add(m_cPlayer.m_cLastFriendly);
                        }
                    }
                    break;
                case SkillTriggerType.ImpactEnemy:
                case SkillTriggerType.FirstImpactEnemy:
                    if (m_cPlayer.m_cLastEnemy != null) {
                        int tIdx = m_cPlayer.m_cLastEnemy.CheckExistBuff(m_buffID);
                        if (tIdx == -1) {
                            tTargets.Add(m_cPlayer.m_cLastEnemy);
                        }
                    }
                    break;
                case SkillTriggerType.SkillTrigger:
                    // SkillTrigger uses the targets recorded by unique-skill hits and skips null
                    // entries.
                    for (int i = 0; i < m_cPlayer.m_lstLastSkillTargets.Count; i++) {
                        if (m_cPlayer.m_lstLastSkillTargets[i] != null) {
                            int tIdx = m_cPlayer.m_lstLastSkillTargets[i].CheckExistBuff(m_buffID);
                            if (tIdx == -1) {
                                tTargets.Add(m_cPlayer.m_lstLastSkillTargets[i]);
                            }
                        }
                    }
                    break;
            }

        }
        else if (m_eTarget == SkillTargetType.SELF) {
            int tIdx = m_cPlayer.CheckExistBuff(m_buffID);
            if (tIdx == -1) {
                tTargets.Add(m_cPlayer);
            }
        }
        else if (m_eTarget == SkillTargetType.ALL) {
            // ALL covers every entry in the game manager's player list.
            for (int i = 0; i < GameManagerBase.s_instance.m_lstPlayers.Count; i++) {
                int tIdx = GameManagerBase.s_instance.m_lstPlayers[i].CheckExistBuff(m_buffID);
                if (tIdx == -1) {
                    tTargets.Add(GameManagerBase.s_instance.m_lstPlayers[i]);
                }
            }
        }
        //附加特效
        for (int i = 0; i < tTargets.Count; i++) {
            // Without a configured effect id, a target gets neither the effect nor the Buff
            // record.
            if (m_sStaticInfo.m_dwSkillEffect == 0) {
                continue;
            }
            GameObject go = SkillShotObjects.LoadEffectObj(m_sStaticInfo.m_dwSkillEffect,
                tTargets[i].m_Trans.position, Vector3.zero);
            go.transform.parent = tTargets[i].m_Trans;
            // The Buff carries this skill's id, duration, value and value type. Its type and any
            // extra effect are set below by skill type; other skill types leave m_eType unset
            // here.
            Buff buff = new Buff(m_buffID, m_dwLastTime, null, m_sStaticInfo.m_dwValue, m_sStaticInfo.m_eValueType);
            switch (m_sStaticInfo.m_eType) {
                case SkillType.UniqueSkillAttackBuff:
                    buff.m_eType = BUFFTYEP.ATTACK;
                    // Attack and speed buffs add a second effect loaded from Resources, placed
                    // slightly below and to the left of the target and parented to it so that it
                    // follows.
                    buff.m_objEffect = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Effect/Skills/eff_act_049")
                        , tTargets[i].m_Trans.position + new Vector3(-0.35f, -0.35f), Quaternion.identity) as GameObject;
                    buff.m_objEffect.transform.parent = tTargets[i].m_Trans;
                    break;
                case SkillType.UniqueSkillSpeedBuff:
                    buff.m_eType = BUFFTYEP.SPEED;
                    buff.m_objEffect = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Effect/Skills/eff_act_050")
                        , tTargets[i].m_Trans.position + new Vector3(-0.3f, -0.35f), Quaternion.identity) as GameObject;
                    buff.m_objEffect.transform.parent = tTargets[i].m_Trans;
                    break;
                case SkillType.UniqueSkillHpRoundChange:
                    buff.m_eType = BUFFTYEP.HP;
                    break;
                case SkillType.UniqueSkillCriticalBuff:
                    buff.m_eType = BUFFTYEP.CRITICAL;
                    break;
            }
            // The record is added to the target's own buff list, which is where CheckExistBuff
            // looks for the id.
            tTargets[i].m_lstBuff.Add(buff);
        }
    }

}
