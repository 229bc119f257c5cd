/*
 * Sweeps the skill's collision polygons around the caster instead of flying them. For each of arg2
 * rounds, ShotObjects spawns one effect object and then waits for MoveObjects to finish.
 * MoveObjects rotates the prefab polygons each frame and tests hits at the caster's position, over
 * 0.26 s for a 120-degree sector or 0.43 s for a 240-degree one. Each sweep keeps its own list of
 * balls already hit, so a target is damaged once per sweep but can be hit again in the next round.
 * Its own CheckAndAttack and ShowSkillCollidePoint overloads take the rotated polygons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 旋转移动，技能之心者和角色以一个方向作为起始角度，旋转，120或240度
/// 涉及非Polygon2数据的时候
/// </summary>
public class RotateMoving : AttackTypeSkill {
    //旋转角度
    protected SectorType m_eSector;

    //进度参数
    protected uint m_dwRound;

    // 特效物体
    protected List<GameObject> m_lstEffObjs = new List<GameObject>();
    
    public RotateMoving(StaticSubSkill _info, BallBase _ball, SkillRealType _type)
        : base(_info, _ball, _type) {
            // arg1 must name a SectorType member, since Enum.Parse throws otherwise; arg2 is the
            // round count.
            m_eSector = (SectorType)System.Enum.Parse(typeof(SectorType), m_sStaticInfo.arg1);
            m_dwRound = System.Convert.ToUInt32(m_sStaticInfo.arg2);
        
        //开始对象
        m_cBall.m_uIManager.StartCoroutine(ShotObjects());
    }

    protected override IEnumerator ShotObjects() {
        if (m_sStaticInfo.m_dwSkillEffect == 0) {
            yield break;
        }
        // OnSceneCount is raised only after the zero-effect check, so that early exit leaves it
        // unchanged.
        EffectAutoBase.OnSceneCount++;
        // 获取预置体包含的检测多边形，用于移动的碰撞检测
        GameObject prefab = CoreStaticDataManager.instance.GetResourcesGameObjectById(m_sStaticInfo.m_dwSkillEffect);
        m_arrPolys = (prefab.GetComponent("SkillPolygonBase") as SkillPolygonBase).GetPolygons();

        // The starting direction is 90 degrees by default, the player's movement angle for unique
        // skills, and 270 for NPCs.
        float angel = 90;

        //特殊情况，朝移动方向发射
        if (m_eType == SkillRealType.UniqueSkill) {
            Player p = m_cBall as Player;
            angel = PrisatiaSystem.CalculateAngle(p.Movement) * Mathf.Rad2Deg;
        }
        //角色发射
        else if (m_eType == SkillRealType.NPCSkill) {
            angel = 270;
        }

        for (int i = 0; i < m_dwRound; i++) {
            //生成物体
            List<GameObject> objs = SkillShotObjects.ShotDirectingObjects(m_cBall.m_Trans.position, angel, m_sStaticInfo.m_dwSkillEffect, 1);
            m_lstEffObjs.AddRange(objs);

            // Yielding on the nested coroutine makes each round wait until its sweep is done. The
            // start angle is offset by 60 for Deg120 and by 120 otherwise; for example, an NPC's
            // 270 becomes 330 for a 120-degree sweep.
            yield return m_cBall.m_uIManager.StartCoroutine(MoveObjects(angel + ((m_eSector == SectorType.Deg120) ? 60 : 120)));
        }
        //结束产生
        m_bShotOver = true;
        EffectAutoBase.OnSceneCount--;
    }

    /// <summary>
    /// 移动物体，检测结果
    /// </summary>
    /// <returns></returns>
    protected IEnumerator MoveObjects(float startAngel) {
        List<BallBase>  m_lstAttacking = new List<BallBase>();
        // Angles above 360 are wrapped once, so a start of 390 becomes 30.
        startAngel = startAngel > 360 ? startAngel - 360 : startAngel;

        float tStartTime = Time.time;
        float tf = 0.0f;
        float speed = 0;
        // Speed is 120/0.26 ≈ 461.5 for Deg120 or 240/0.43 ≈ 558.1 for Deg240. Any other sector
        // ends the sweep before a single hit test.
        if (m_eSector == SectorType.Deg120) {
            speed = (120) / 0.26f;
        }
        else if (m_eSector == SectorType.Deg240) {
            speed = (240) / 0.43f;
        }
        else {
            yield break;
        }
        do {
            float tangel = startAngel - speed * tf;

            // Each frame the polygons are rotated afresh from the prefab shapes by the current
            // angle, not by accumulating earlier rotations.
            Polygon2[] tPolys = new Polygon2[m_arrPolys.Length];
            for (int i = 0; i < m_arrPolys.Length; i++) {
                tPolys[i] = SkillMoveObjects.RotatePolygon2(m_arrPolys[i], tangel);
            }

            // Hits are tested at the caster's current position, so the sweep follows the caster if
            // it moves.
            CheckAndAttack(m_cBall.m_Trans.position, tPolys, m_lstAttacking);

            // tf is the elapsed fraction of the sweep duration. The do-while always tests once at
            // tf = 0, then continues until tf reaches 1.1, which is about 0.286 s for Deg120 or
            // 0.473 s for Deg240.
            tf = (Time.time - tStartTime) / ((m_eSector == SectorType.Deg120) ? 0.26f : 0.43f);

            yield return new WaitForEndOfFrame();
        } //角度全部显示出来的时间
        while (tf < 1.1f);
    }

    /// <summary>
    /// 含参数的攻击检测混合判断
    /// </summary>
    /// <param name="centerPos"></param>
    /// <param name="polys"></param>
    /// <param name="m_lstAttacking"></param>
    protected void CheckAndAttack(Vector3 centerPos, Polygon2[] polys, List<BallBase> m_lstAttacking) {
        // Applies the same selection, deduplication and damage rules as the projectile skills, but
        // against the given rotated polygons and the caller's per-sweep hit list. It returns
        // nothing and never shakes the camera.
        List<BallBase> attacktarget = new List<BallBase>();
        
        if (m_eType == SkillRealType.AssistSkill) {
            //攻击角色
            attacktarget = SkillMoveObjects.CheckCollideEnemy(polys, centerPos);
        }
        else if (m_eType == SkillRealType.UniqueSkill) {
            //攻击敌人
            attacktarget = SkillMoveObjects.CheckCollideEnemy(polys, centerPos);
            Player p = m_cBall as Player;
            for (int i = 0; i < attacktarget.Count; i++) {
                if (!p.m_lstLastSkillTargets.Contains(attacktarget[i]))
                    p.m_lstLastSkillTargets.Add(attacktarget[i]);
            }
        }
        else if (m_eType == SkillRealType.NPCSkill) {
            //NPC就攻击角色
            attacktarget = SkillMoveObjects.CheckCollidePlayer(polys, centerPos);
        }
        else {
            attacktarget = new List<BallBase>();
        }
        //去除已攻击的
        for (int i = attacktarget.Count - 1; i >= 0; i--) {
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
            // One matching weak point doubles the damage, for example 40 to 80, and the polygon
            // loop stops there.
            if (attacktarget[i] is Enemy) {
                Enemy temp = attacktarget[i] as Enemy;
                for (int j = 0; j < polys.Length; j++) {
                    Vector3 tpoint = temp.CheckAttackWeakness(centerPos, polys[j]);
                    if (tpoint != Vector3.zero) {
                        attackValue *= 2;
                        break;
                    }
                }
            }
            attacktarget[i].UnderAttack(m_cBall, attackValue);
            uint tDecreaseHp = attacktarget[i].GetAttackValue(m_cBall, attackValue);
            GameManagerBase.s_instance.SetNormalHudLabel(attacktarget[i], tDecreaseHp, attacktarget[i] is Player ? HudTextColor.Red : HudTextColor.White);
            ShowSkillCollidePoint(attacktarget[i], centerPos, polys);
        }
    }

    /// <summary>
    /// 只显示第一个碰撞点
    /// </summary>
    /// <param name="target"></param>
    /// <param name="centerPos"></param>
    /// <param name="polies"></param>
    protected void ShowSkillCollidePoint(BallBase target, Vector2 centerPos, Polygon2[] polies) {
        // Tests each edge of every skill polygon, offset to centerPos, against each edge of the
        // target's polygon, offset to its position; an edge runs from a point back along its Edges
        // vector. The first crossing, where the result is 1, spawns the under-attack effect there
        // and returns. With no effect configured, nothing is shown.
        for (int i = 0; i < polies.Length; i++) {
            for (int j = 0; j < polies[i].Points.Length; j++) {
                var enemyPoint1 = new Vector2(polies[i].Points[j].x + centerPos.x, polies[i].Points[j].y + centerPos.y);
                var enemyPoint2 = new Vector2(polies[i].Points[j].x + centerPos.x - polies[i].Edges[j].x, polies[i].Points[j].y + centerPos.y - polies[i].Edges[j].y);
                for (int k = 0; k < target.m_Polygon.Points.Length; k++) {
                    var selfPoint1 = new Vector2(target.m_Polygon.Points[k].x + target.m_Trans.position.x, target.m_Polygon.Points[k].y + target.m_Trans.position.y);
                    var selfPoint2 = new Vector2(target.m_Polygon.Points[k].x + target.m_Trans.position.x - target.m_Polygon.Edges[k].x, target.m_Polygon.Points[k].y + target.m_Trans.position.y - target.m_Polygon.Edges[k].y);

                    Vector2 point;
                    int ret = PrisatiaSystem.CalculateLineCrossPoint(enemyPoint1, enemyPoint2, selfPoint1, selfPoint2, out point);
                    if (ret == 1 && m_sStaticInfo.m_dwSkillUnderAttEffect != 0) {
                        SkillShotObjects.LoadEffectObj(
                            m_sStaticInfo.m_dwSkillUnderAttEffect, point, Vector3.zero);
                        return;
                    }
                }
            }
        }
    }
}
