/*
 * Fires moving projectiles in rounds and drives them until none remain. Every 0.1 s, ShotObjects
 * picks an aim angle and has SkillShotObjects add m_dwNum effect objects, with matching ObjMover
 * entries, to m_lstEffObjs and m_lstCurves. MoveObjects runs alongside it: each frame it moves the
 * objects, attacks at their positions, and removes those that hit something or leave the battle
 * area. The two lists stay index-aligned, and m_bShotOver tells MoveObjects that no more objects
 * will be added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Can be set as straight line, trace and other objMover
/// </summary>
public class DirectivityMoving : AttackTypeSkill
{
    protected uint m_dwNum;
    protected uint m_dwRound;

    protected List<GameObject> m_lstEffObjs = new List<GameObject>();
    protected List<ObjMover> m_lstCurves = new List<ObjMover>();

    public DirectivityMoving(StaticSubSkill _info, BallBase _ball, SkillRealType _type)
        : base(_info, _ball, _type)
    {
        // arg1 is the number of projectiles per round; arg2 is the number of rounds.
        m_dwNum = System.Convert.ToUInt32(m_sStaticInfo.arg1);
        m_dwRound = System.Convert.ToUInt32(m_sStaticInfo.arg2);

        m_cBall.m_uIManager.StartCoroutine(ShotObjects());
        // MoveObjects starts in the same frame; because it checks m_bShotOver, it keeps running
        // while the list is still empty between rounds.
        m_cBall.m_uIManager.StartCoroutine(MoveObjects());
    }

    protected override IEnumerator ShotObjects()
    {
        if (m_sStaticInfo.m_dwSkillEffect == 0)
        {
            // Marking the shot as over lets MoveObjects exit straight away with an empty list.
            m_bShotOver = true;
            yield break;
        }
        GameObject prefab = CoreStaticDataManager.instance.GetResourcesGameObjectById(m_sStaticInfo.m_dwSkillEffect);
        m_arrPolys = prefab.GetComponent<SkillPolygonBase>().GetPolygons();

        for (int i = 0; i < m_dwRound; i++)
        {
            // The angle is recomputed every round, so assist and NPC shots follow their current
            // target and unique shots follow the current movement; no 45-degree snapping is
            // applied here.
            float angel = 90;
            if (m_eType == SkillRealType.AssistSkill)
            {
                List<BallBase> lstTargets = GameManagerBase.s_instance.GetHPLeastEnemyBall();
                // With no target found, the default of 90 degrees is kept.
                if (lstTargets.Count > 0)
                    angel = PrisatiaSystem.CalculateAngle(m_cBall.m_Trans.position,
                        lstTargets[0].m_Trans.position) * Mathf.Rad2Deg;
            }
            else if (m_eType == SkillRealType.UniqueSkill)
            {
                Player player = m_cBall as Player;
                angel = PrisatiaSystem.CalculateAngle(player.Movement) * Mathf.Rad2Deg;
            }
            else if (m_eType == SkillRealType.NPCSkill)
            {
                List<BallBase> lstTargets = GameManagerBase.s_instance.GetHPLeastPlayerBall();
                if (lstTargets.Count > 0)
                    angel = PrisatiaSystem.CalculateAngle(m_cBall.m_Trans.position,
                        lstTargets[0].m_Trans.position) * Mathf.Rad2Deg;
            }
            SkillShotObjects.ShotDirectingObjects(m_lstEffObjs, m_lstCurves, m_cBall.m_Trans.position, angel, 
                m_sStaticInfo.m_dwSkillEffect, m_dwNum);
            yield return new WaitForSeconds(0.1f);
        }
        m_bShotOver = true;
    }

    protected virtual IEnumerator MoveObjects()
    {
        // OnSceneCount is raised for as long as this loop runs and lowered when it ends.
        EffectAutoBase.OnSceneCount++;
        // Keeps going while shooting continues or any projectile remains.
        while (!m_bShotOver || m_lstEffObjs.Count > 0)
        {
            yield return new WaitForEndOfFrame();
            // Iterating backwards lets RemoveAt run without skipping entries.
            for (int i = m_lstEffObjs.Count - 1; i >= 0; i--)
            {
                // A Unity object destroyed elsewhere compares equal to null; removing the same
                // index from both lists keeps them aligned.
                if (m_lstEffObjs[i] == null)
                {
                    m_lstEffObjs.RemoveAt(i);
                    m_lstCurves.RemoveAt(i);
                    continue;
                }
                SkillMoveObjects.MoveObject(m_lstEffObjs[i], m_lstCurves[i]);
            }
            for (int i = m_lstEffObjs.Count - 1; i >= 0; i--)
            {
                // A hit destroys the projectile outright. One that has left the area shows the
                // under-attack effect, if one is set, and is handed to SetEffectObjOff instead of
                // being destroyed.
                if (CheckAndAttack(m_lstEffObjs[i].transform.position))
                {
                    Object.Destroy(m_lstEffObjs[i]);
                    m_lstEffObjs.RemoveAt(i);
                    m_lstCurves.RemoveAt(i);
                }
                else if (SkillMoveObjects.AffterMoveCheckOutBattleArea(m_lstEffObjs[i].transform.position))
                {
                    if (m_sStaticInfo.m_dwSkillUnderAttEffect != 0)
                    {
                        SkillShotObjects.LoadEffectObj(m_sStaticInfo.m_dwSkillUnderAttEffect,
                            m_lstEffObjs[i].transform.position, Vector3.zero);
                    }
                    SkillShotObjects.SetEffectObjOff(m_lstEffObjs[i]);
                    m_lstEffObjs.RemoveAt(i);
                    m_lstCurves.RemoveAt(i);
                }
            }
        }
        EffectAutoBase.OnSceneCount--;
    }
}
