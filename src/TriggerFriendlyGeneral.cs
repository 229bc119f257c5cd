/*
 * Fires a sub-skill m_dwRound times, 0.1 s apart. Each shot hits enemies at its spawn position
 * and, for assist skills, makes each player it touches release its friendly-shot skill. The
 * constructor starts ShotObjects on the caster's UI manager, and nothing else keeps the instance.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// 碰到友军触发出消弹——五雷正法
/// </summary>
public class TriggerFriendlyGeneral : AttackTypeSkill
{
	protected uint m_dwRound;

    public TriggerFriendlyGeneral(StaticSubSkill _info, BallBase _ball, SkillRealType _type):base(_info,_ball,_type)
    {
		m_dwRound = System.Convert.ToUInt32(m_sStaticInfo.arg1);
		m_cBall.m_uIManager.StartCoroutine(ShotObjects());
	}
	
    /// <summary>
    /// 发射一般弹
    /// </summary>
    protected override IEnumerator ShotObjects() 
	{
        // With no effect id nothing is fired; unlike in Tracer, m_bShotOver is not set here.
        if (m_sStaticInfo.m_dwSkillEffect == 0)
        {
            yield break;
        }

        GameObject prefab = CoreStaticDataManager.instance.GetResourcesGameObjectById(m_sStaticInfo.m_dwSkillEffect);
        m_arrPolys = prefab.GetComponent<SkillPolygonBase>().GetPolygons();

        for (int i = 0; i < m_dwRound; i++)
		{
            // Each round spawns objects at the caster at angle 0 and checks them once, where they
            // start; this class does not move them.
            List<GameObject> objs = SkillShotObjects.ShotDirectingObjects(m_cBall.m_Trans.position, 0.0f, m_sStaticInfo.m_dwSkillEffect, 1);

            for (int j = 0; j < objs.Count; j++)
            {
                CheckAndAttack(objs[j].transform.position);
                CheckAndFriendly(objs[j].transform.position);
            }

			yield return new WaitForSeconds(0.1f);
		}
    }

    /// <summary>
    /// 碰到友军时触发新技能
    /// </summary>
    protected bool CheckAndFriendly(Vector3 centerPos)
    {
        List<BallBase> tBalls;
        // Only assist skills look for touched players; for any other type the list is empty and
        // the method returns false.
        if (m_eType == SkillRealType.AssistSkill)
        {
            tBalls = SkillMoveObjects.CheckCollidePlayer(m_arrPolys, centerPos);
        }
        else
        {
            tBalls = new List<BallBase>();
        }

        for (int i = 0; i < tBalls.Count; i++)
        {
            Player tPlayer = tBalls[i] as Player;
            // Each touched player releases its skill for the FriendlyShot trigger.
            tPlayer.RealeaseSkill(SkillTriggerType.FriendlyShot);
        }

        return tBalls.Count > 0;
    }

}
