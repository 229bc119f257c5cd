/*
 * Spawns arg1 effect objects at the caster's position, one every 0.1 s, and runs the inherited
 * CheckAndAttack on each at its spawn point. The objects are not tracked or moved afterwards, so
 * each one gets exactly one hit check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 召唤一个新对象
public class General : AttackTypeSkill {
    //进度参数
    protected uint m_dwRound;
    public General(StaticSubSkill _info, BallBase _ball, SkillRealType _type)
        : base(_info, _ball, _type) {
        //进度参数
        m_dwRound = System.Convert.ToUInt32(m_sStaticInfo.arg1);
        //开始对象
        m_cBall.m_uIManager.StartCoroutine(ShotObjects());
    }
    
    protected override IEnumerator ShotObjects() {
        if (m_sStaticInfo.m_dwSkillEffect == 0) {
            yield break;
        }
        // 获取预置体包含的检测多边形，用于移动的碰撞检测
        GameObject prefab = CoreStaticDataManager.instance.GetResourcesGameObjectById(m_sStaticInfo.m_dwSkillEffect);
        m_arrPolys = (prefab.GetComponent("SkillPolygonBase") as SkillPolygonBase).GetPolygons();

        for (int i = 0; i < m_dwRound; i++) {
            // Each spawn uses angle 0 and count 1, and every returned object is damage-checked
            // immediately.
            List<GameObject> effobj = SkillShotObjects.ShotDirectingObjects(m_cBall.m_Trans.position, 0, m_sStaticInfo.m_dwSkillEffect, 1);
            for (int j = 0; j < effobj.Count; j++) {
                CheckAndAttack(effobj[j].transform.position);
            }
            yield return new WaitForSeconds(0.1f);
        }

    }
}
