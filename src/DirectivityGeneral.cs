/*
 * Fires a directed skill effect from the ball's position m_dwRound times, 0.1 s apart. Each round
 * rotates the prefab's polygons to the aim angle, spawns one effect object, and attacks at that
 * object's position. The aim is 90 degrees by default and is chosen once, before the first round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DirectivityGeneral : AttackTypeSkill
{
    protected uint m_dwRound;

    public DirectivityGeneral(StaticSubSkill _info, BallBase _ball, SkillRealType _type)
        : base(_info, _ball, _type)
    {
        // arg1 is the round count; Convert.ToUInt32 throws when it cannot be converted to an
        // unsigned value.
        m_dwRound = System.Convert.ToUInt32(m_sStaticInfo.arg1);
        m_cBall.m_uIManager.StartCoroutine(ShotObjects());
    }

    protected override IEnumerator ShotObjects()
    {
        // With no effect id, nothing is fired.
        if (m_sStaticInfo.m_dwSkillEffect == 0) yield break;
        GameObject prefab = CoreStaticDataManager.instance.GetResourcesGameObjectById(m_sStaticInfo.m_dwSkillEffect);
        Polygon2[] basePolygons = prefab.GetComponent<SkillPolygonBase>().GetPolygons();

        float angel = 90;
        if (m_eType == SkillRealType.UniqueSkill)
        {
            Player player = m_cBall as Player;
            // Unique skills aim along the player's movement; CalculateAngle returns radians, hence
            // the Rad2Deg conversion.
            angel = PrisatiaSystem.CalculateAngle(player.Movement) * Mathf.Rad2Deg;
        }
        else if (m_eType == SkillRealType.NPCSkill)
        {
            List<BallBase> lstTargets = GameManagerBase.s_instance.GetHPLeastPlayerBall();
            // NPC skills aim at the first ball from GetHPLeastPlayerBall, snapped to a multiple of
            // 45 degrees: 100 degrees gives 45 * round(2.22) = 90.
            if (lstTargets.Count > 0)
                angel = 45 * Mathf.RoundToInt((float)(PrisatiaSystem.CalculateAngle(m_cBall.m_Trans.position, 
                    lstTargets[0].m_Trans.position) * Mathf.Rad2Deg) / 45);
        }

        for (int i = 0; i < m_dwRound; i++)
        {
            // The polygons are rebuilt from basePolygons every round, though the angle stays the
            // same across rounds.
            m_arrPolys = new Polygon2[basePolygons.Length];
            for (int j = 0; j < m_arrPolys.Length; j++)
			{
                m_arrPolys[j] = SkillMoveObjects.RotatePolygon2(basePolygons[j], angel);
			}

            List<GameObject> objs = SkillShotObjects.ShotDirectingObjects(m_cBall.m_Trans.position, angel, 
                m_sStaticInfo.m_dwSkillEffect, 1);
            for (int j = 0; j < objs.Count; j++)
            {
                CheckAndAttack(objs[j].transform.position);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
}
