/*
 * Runs a piercing projectile skill as two coroutines started on the caster's UI manager.
 * ShotObjects spawns arg1 rounds of one directed projectile each, 0.1 s apart. MoveObjects
 * advances every live projectile each frame and checks it for hits until shooting is over and no
 * projectile remains. The two coroutines share the index-aligned m_lstEffObjs and m_lstCurves
 * lists and the m_bShotOver flag, which tells MoveObjects when it may stop. A hit does not remove
 * a projectile; only leaving the battle area does, and m_lstAttacking keeps each ball from being
 * damaged more than once per cast.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 方向性移动穿透，技能施放人朝着一个方向移动，中途沿途发射物体，若物体到达对方位置就穿过去
/// 继续飞行并对后面造成伤害，直至无法命中
/// 不涉及非Polygon2数据
public class DirectivityMovingThroughing : AttackTypeSkill {
    // 发射的圈数
    protected uint m_dwRound;
    // 特效物体
    protected List<GameObject> m_lstEffObjs = new List<GameObject>();
    // 运动曲线
    protected List<ObjMover> m_lstCurves = new List<ObjMover>();
    // 记录单次技能攻击过的玩家，防止多次攻击
    protected List<BallBase> m_lstAttacking = new List<BallBase>();


    /// <summary>
    /// arg1 is parsed as the round count, and Convert.ToUInt32 throws on a non-numeric or negative
    /// string. Both coroutines start at once, so MoveObjects can loop before the first shot exists;
    /// its loop condition keeps it alive while m_bShotOver is false.
    /// </summary>
    public DirectivityMovingThroughing(StaticSubSkill _info, BallBase _ball, SkillRealType _type)
        : base(_info, _ball, _type) {
        //进度参数
        m_dwRound = System.Convert.ToUInt32(m_sStaticInfo.arg1);
        //开始对象
        m_cBall.m_uIManager.StartCoroutine(ShotObjects());
        //开始移动
        m_cBall.m_uIManager.StartCoroutine(MoveObjects());
    }

    protected override IEnumerator ShotObjects() {
        // An effect id of 0 spawns nothing, but m_bShotOver is still set so that MoveObjects,
        // finding no objects, leaves its loop.
        if (m_sStaticInfo.m_dwSkillEffect == 0) {
            m_bShotOver = true;
            yield break;
        }
        // 获取预置体包含的检测多边形，用于移动的碰撞检测
        GameObject prefab = CoreStaticDataManager.instance.GetResourcesGameObjectById(m_sStaticInfo.m_dwSkillEffect);
        // The prefab's polygons become the collision shape that CheckAndAttack uses for every
        // projectile of this cast.
        m_arrPolys = (prefab.GetComponent("SkillPolygonBase") as SkillPolygonBase).GetPolygons();

        for (int i = 0; i < m_dwRound; i++) {
            // The default direction of 90 degrees stays in force for AssistSkill and for an NPC
            // when no target comes back.
            float angel = 90;

            //特殊情况，朝移动方向发射
            if (m_eType == SkillRealType.UniqueSkill) {
                Player p = m_cBall as Player;
                // Player casts fire along the player's current movement vector; CalculateAngle
                // gives radians, which are converted to degrees here.
                angel = PrisatiaSystem.CalculateAngle(p.Movement) * Mathf.Rad2Deg;
            }
            //角色发射
            else if (m_eType == SkillRealType.NPCSkill) {

                // NPC casts aim at the first ball returned by GetHPLeastPlayerBall.
                List<BallBase> targets = GameManagerBase.s_instance.GetHPLeastPlayerBall();
                // The aim is snapped to the nearest multiple of 45 degrees. For example, 100
                // degrees gives 100/45 ≈ 2.22, which rounds to 2, so the shot goes at 90.
                if (targets.Count > 0) {
                    //方向调整为45度的倍数
                    angel = 45 * Mathf.RoundToInt(PrisatiaSystem.CalculateAngle(m_cBall.m_Trans.position, targets[0].m_Trans.position) * Mathf.Rad2Deg / 45);
                }
            }
            // The shared lists are passed in so the spawned projectile and its mover join what
            // MoveObjects drives.
            SkillShotObjects.ShotDirectingObjects(m_lstEffObjs, m_lstCurves, m_cBall.m_Trans.position, angel, m_sStaticInfo.m_dwSkillEffect, 1);
            yield return new WaitForSeconds(0.1f);
        }
        //结束产生
        m_bShotOver = true;
    }

    //移动的时候，仍然需要改变曲率
    protected virtual IEnumerator MoveObjects() {
        // OnSceneCount stays raised for this coroutine's lifetime and is lowered when the loop
        // ends.
        EffectAutoBase.OnSceneCount++;
        // Looping until shooting has finished and the list is empty keeps late-spawned projectiles
        // moving.
        while (m_bShotOver == false || m_lstEffObjs.Count > 0) {
            //等待一帧，以为该帧已经碰到对方，并计算伤害，再检测结果
            yield return new WaitForEndOfFrame();

            //设置物体位置
            for (int i = m_lstEffObjs.Count - 1; i >= 0; i--) {
                // A projectile destroyed elsewhere compares equal to null under Unity's equality.
                // Its mover is removed at the same index to keep the two lists aligned, and
                // walking backwards keeps RemoveAt from skipping entries.
                if (m_lstEffObjs[i] == null) {
                    m_lstEffObjs.RemoveAt(i);
                    m_lstCurves.RemoveAt(i);
                    continue;
                }
                //移动物体
                SkillMoveObjects.MoveObject(m_lstEffObjs[i], m_lstCurves[i]);
            }

            //物体移动后处理，是否碰撞或出界
            for (int i = m_lstEffObjs.Count - 1; i >= 0; i--) {
                // Damage is dealt without removing the projectile, so it passes through and can
                // hit later balls; m_lstAttacking stops repeat hits.
                CheckAndAttack(m_lstEffObjs[i].transform.position);
                //射击范围检测
                if (SkillMoveObjects.AffterMoveCheckOutBattleArea(m_lstEffObjs[i].transform.position)) {
                    // Leaving the battle area is the only way a projectile is destroyed and
                    // removed in this loop.
                    Object.Destroy(m_lstEffObjs[i]);
                    m_lstEffObjs.RemoveAt(i);
                    m_lstCurves.RemoveAt(i);
                }
            }
        }
        EffectAutoBase.OnSceneCount--;
    }

    /// <summary>
    /// Picks candidate balls by skill type, drops those already hit this cast, then deals damage
    /// and shows feedback. It returns true when at least one new target was hit.
    /// </summary>
    protected override bool CheckAndAttack(Vector3 centerPos) {
        List<BallBase> attacktarget = new List<BallBase>();

        // AssistSkill and UniqueSkill both test against enemies, NPCSkill tests against attackable
        // players, and any other type hits nothing.
        if (m_eType == SkillRealType.AssistSkill) {
            //攻击角色
            attacktarget = SkillMoveObjects.CheckCollideEnemy(m_arrPolys, centerPos);
        }
        else if (m_eType == SkillRealType.UniqueSkill) {
            //攻击敌人
            attacktarget = SkillMoveObjects.CheckCollideEnemy(m_arrPolys, centerPos);
            // Unique-skill hits are also recorded, without duplicates, in the player's
            // m_lstLastSkillTargets, which SkillBuff's SkillTrigger case reads to pick buff
            // targets.
            Player p = m_cBall as Player;
            for (int i = 0; i < attacktarget.Count; i++) {
                if (!p.m_lstLastSkillTargets.Contains(attacktarget[i]))
                    p.m_lstLastSkillTargets.Add(attacktarget[i]);
            }
        }
        else if (m_eType == SkillRealType.NPCSkill) {
            //NPC就攻击角色
            attacktarget = SkillMoveObjects.CheckCollidePlayer(m_arrPolys, centerPos);
        }
        else {
            attacktarget = new List<BallBase>();
        }

        //去除已攻击的
        for (int i = attacktarget.Count - 1; i >= 0; i--) {
            // The backward walk removes balls already hit and adds new ones to m_lstAttacking in a
            // single pass. If the same ball appears twice in one result, the later copy is kept
            // and the earlier one dropped.
            if (m_lstAttacking.Contains(attacktarget[i])) {
                attacktarget.RemoveAt(i);
            }
            else {
                m_lstAttacking.Add(attacktarget[i]);
            }
        }

        for (int i = 0; i < attacktarget.Count; i++) {
            //本来的技能伤害
            uint attackValue = m_dwAttack;
            if (attacktarget[i] is Enemy) {
                Enemy temp = attacktarget[i] as Enemy;
                // If any skill polygon reaches an enemy weak point, meaning CheckAttackWeakness
                // returns a non-zero point, the damage doubles once. An attack of 50 becomes 100
                // however many polygons match.
                for (int j = 0; j < m_arrPolys.Length; j++) {
                    Vector3 tpoint = temp.CheckAttackWeakness(centerPos, m_arrPolys[j]);
                    if (tpoint != Vector3.zero) {
                        attackValue *= 2;
                        break;
                    }
                }
            }
            attacktarget[i].UnderAttack(m_cBall, attackValue);
            // UnderAttack applies the damage, and GetAttackValue supplies the amount shown on the
            // HUD label: red for players, white otherwise.
            uint tDecreaseHp = attacktarget[i].GetAttackValue(m_cBall, attackValue);
            GameManagerBase.s_instance.SetNormalHudLabel(attacktarget[i], tDecreaseHp, attacktarget[i] is Player ? HudTextColor.Red : HudTextColor.White);
            ShowSkillCollidePoint(attacktarget[i], centerPos);
            // The camera shake runs once per damaged target, so a single check that hits several
            // balls shakes several times.
            if (m_sStaticInfo.m_eCameraType == SkillUnderAttackCameraType.SHAKE) {
                GameManagerBase.s_instance.SkillUnderAttackCameraShakeEffect();
            }
        }
        return attacktarget.Count > 0;
    }
}
