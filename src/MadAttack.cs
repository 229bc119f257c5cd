/*
 * Repeatedly strikes the player's last collided enemy as a unique skill, with no projectiles or
 * collision tests. A single coroutine places an effect halfway between the player and that enemy.
 * It then deals m_dwAttack up to arg1 times, in bursts of at most ten hits 0.15 s apart, and
 * finally destroys the effect. It stops early once the enemy, its UI manager or that manager's
 * game object is gone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 狂攻，技能检测目标
public class MadAttack : AttackTypeSkill {
    // 发射的圈数
    protected uint m_dwRound;
    // 施加技能的对象，主角
    protected Player m_cPlayer;

    public MadAttack(StaticSubSkill _info, Player _ball)
        : base(_info, _ball, SkillRealType.UniqueSkill) {
            //进度参数
            m_dwRound = System.Convert.ToUInt32(m_sStaticInfo.arg1);
            m_cPlayer = _ball;
        //开始对象
        m_cPlayer.m_uIManager.StartCoroutine(ShotObjects());
    }

    protected override IEnumerator ShotObjects() {
        EffectAutoBase.OnSceneCount++;
        GameObject tGo = null;
        //若存在目标
        if (m_cPlayer.m_cLastEnemy != null) {
            tGo = Object.Instantiate(CoreStaticDataManager.instance.
                GetResourcesGameObjectById(m_sStaticInfo.m_dwSkillEffect)
                , (m_cPlayer.m_Trans.position + m_cPlayer.m_cLastEnemy.m_Trans.position) / 2, Quaternion.identity) as GameObject;
        }
        int tIdx = 0;
        // The post-increment test counts each hit and ends a burst when the total is reached. For
        // example, 25 rounds give bursts of 10, 10 and 5 hits.
        while (tIdx < m_dwRound) {
            for (int i = 0; i < 10; i++) {
                if (tIdx++ >= m_dwRound) {
                    break;
                }
                //若目标存在
                if (m_cPlayer.m_cLastEnemy != null && m_cPlayer.m_cLastEnemy.m_uIManager != null
                    && (m_cPlayer.m_cLastEnemy.m_uIManager.gameObject != null)) {
                    //攻击
                    m_cPlayer.m_cLastEnemy.UnderAttack(m_cPlayer, m_dwAttack);
                    uint att = m_cPlayer.m_cLastEnemy.GetAttackValue(m_cBall, m_dwAttack);
                    GameManagerBase.s_instance.SetNormalHudLabel(m_cPlayer.m_cLastEnemy, att, HudTextColor.White);
                }
                else {
                    // Setting tIdx to the round count ends the outer loop after the current wait,
                    // so a vanished target gets no further hits.
                    tIdx = (int)m_dwRound;
                    break;
                }
            }
            yield return new WaitForSeconds(0.15f);
        }
        //攻击结束
        if (tGo != null) {
            Object.Destroy(tGo);
        }
        EffectAutoBase.OnSceneCount--;
    }
}
