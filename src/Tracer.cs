/*
 * Fires a set number of homing shots at the lowest-HP target and moves them until each one hits or
 * leaves the battle area. The constructor starts two coroutines on the caster's UI manager.
 * ShotObjects adds an effect object and its ObjMover to two index-matched lists every 0.4 s, and
 * MoveObjects advances and checks those lists each frame. ShotObjects sets m_bShotOver to tell
 * MoveObjects that no more shots will come.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// 追踪弹——即会跟随目标运动
/// </summary>
public class Tracer : AttackTypeSkill
{
	/// <summary>
	/// Number of shots, taken from arg1 of the sub-skill.
	/// </summary>
	protected uint m_dwRound;
	
	/// <summary>
	/// Index i of m_lstEffObjs and index i of m_lstCurves belong to the same shot, so the two are
	/// always removed together.
	/// </summary>
	protected List<GameObject> m_lstEffObjs = new List<GameObject>();
	protected List<ObjMover> m_lstCurves = new List<ObjMover>();

    public Tracer(StaticSubSkill _info, BallBase _ball, SkillRealType _type):base(_info,_ball,_type)
    {
		m_dwRound = System.Convert.ToUInt32(m_sStaticInfo.arg1);
		m_cBall.m_uIManager.StartCoroutine(ShotObjects());
		m_cBall.m_uIManager.StartCoroutine(MoveObjects());
	}
	
    /// <summary>
    /// 发射追踪弹
    /// </summary>
    protected override IEnumerator ShotObjects() 
	{
        // Without an effect id nothing is fired and shooting is marked as over at once.
        if (m_sStaticInfo.m_dwSkillEffect == 0)
        {
            m_bShotOver = true;
            yield break;
        }

        GameObject prefab = CoreStaticDataManager.instance.GetResourcesGameObjectById(m_sStaticInfo.m_dwSkillEffect);
        // The prefab's polygon shape is stored in m_arrPolys for the later hit checks.
        m_arrPolys = prefab.GetComponent<SkillPolygonBase>().GetPolygons();

        for (int i = 0; i < m_dwRound; i++)
		{
            Transform target = null;
            List<BallBase> targets = null;
            // Assist and unique skills aim at the enemy with the least HP, NPC skills at the
            // player with the least HP, and other types get no target.
            if (m_eType == SkillRealType.AssistSkill || m_eType == SkillRealType.UniqueSkill)
            {
                targets = GameManagerBase.s_instance.GetHPLeastEnemyBall();
            }
            else if (m_eType == SkillRealType.NPCSkill)
            {
                targets = GameManagerBase.s_instance.GetHPLeastPlayerBall();
            }
            else
            {
                targets = new List<BallBase>();
            }

            if (targets.Count > 0)
            {
                target = targets[0].m_Trans;
            }

            // Without a target, the shot aims at a point 3 units above the caster.
            Vector3 targetPos = (target != null) ? target.position : (m_cBall.m_Trans.position + new Vector3(0, 3, 0));

            SkillShotObjects.ShotTracerObjects(m_lstEffObjs, m_lstCurves, m_cBall.m_Trans.position, targetPos, m_sStaticInfo.m_dwSkillEffect);

			yield return new WaitForSeconds(0.4f);//发射间隔时间是0.4秒

            yield return new WaitForEndOfFrame();
        }
		
		m_bShotOver = true;
    }
	
	/// <summary>
	/// 追踪移动
	/// </summary>	
	protected virtual IEnumerator MoveObjects()
	{
		// OnSceneCount stays raised for as long as this loop runs, so code waiting for it to reach
		// 0 waits for every shot to finish.
		EffectAutoBase.OnSceneCount++;
		while(!m_bShotOver || m_lstEffObjs.Count > 0)//没有发送完或者移动列表里面有物体
		{
			yield return new WaitForEndOfFrame();

            // Objects destroyed elsewhere compare equal to null in Unity and are dropped, with
            // their curve, before anything moves.
            for (int i = m_lstEffObjs.Count - 1; i >= 0; i--)
            {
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
				// A hit switches the object off and drops it; otherwise only a shot that has
				// reached its end point outside the battle area is removed, after an optional
				// impact effect.
				if (CheckAndAttack(m_lstEffObjs[i].transform.position))
				{
					SkillShotObjects.SetEffectObjOff(m_lstEffObjs[i]);
					
					m_lstEffObjs.RemoveAt(i);
					m_lstCurves.RemoveAt(i);
					continue;
				}
				else if (m_lstCurves[i].OverTarget)//移动到终点的时候
				{
					if (SkillMoveObjects.AffterMoveCheckOutBattleArea(m_lstEffObjs[i].transform.position))//如果跳出战斗区域
                    {
                        if (m_sStaticInfo.m_dwSkillUnderAttEffect != 0)
                        {
                            SkillShotObjects.LoadEffectObj(m_sStaticInfo.m_dwSkillUnderAttEffect, m_lstEffObjs[i].transform.position, Vector3.zero);
                        }
						SkillShotObjects.SetEffectObjOff(m_lstEffObjs[i]);
						
						m_lstEffObjs.RemoveAt(i);
						m_lstCurves.RemoveAt(i);
						continue;
					}
				}
			}
        }
		EffectAutoBase.OnSceneCount--;
	}
}
