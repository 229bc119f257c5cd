using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 孢子簇技能，继承自阔散技能
/// </summary>
public class CoilScatter : NormalScatter
{
    public CoilScatter(StaticSubSkill _info, BallBase _ball, SkillRealType _type)
        : base(_info, _ball, _type) { }

    protected override IEnumerator ShotObjects()
    {
        // Zero means no effect is configured, so nothing is loaded or fired and shooting is over
        // at once.
        if (m_sStaticInfo.m_dwSkillEffect == 0)
        {
            m_bShotOver = true;
            yield break;
        }

        GameObject prefab = (GameObject)CoreStaticDataManager.instance.GetResourcesGameObjectById(m_sStaticInfo.m_dwSkillEffect);
        m_arrPolys = prefab.GetComponent<SkillPolygonBase>().GetPolygons();

        // Waiting on the firing coroutine keeps m_bShotOver false until every ring and round has
        // fired.
        yield return (m_cBall.m_uIManager.StartCoroutine(SkillShotObjects.ShotCoilScatterObjects(m_lstEffObjs, m_lstCurves, m_cBall.m_Trans, m_sStaticInfo.m_dwSkillEffect, m_dwCircleNum, m_dwRound)));//启动射击技能物件过程

        m_bShotOver = true;
    }
}
