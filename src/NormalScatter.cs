/*
 * Fires arg2 volleys of scattered projectiles 0.15 s apart, with arg1 passed on as the scatter
 * count, and moves them until each one hits or leaves the battle area. As in the piercing skill,
 * ShotObjects and MoveObjects run concurrently and share the index-aligned object and mover lists
 * and m_bShotOver. Here a projectile is switched off and removed on its first hit, and the
 * inherited CheckAndAttack decides what counts as a hit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 分散，技能可以通过环绕参数，设置环绕的大小
/// 不涉及非Polygon2数据
/// </summary>
public class NormalScatter : AttackTypeSkill {
    // 环绕个数
    protected uint m_dwCircleNum;
    // 发射的圈数
    protected uint m_dwRound;

    // 特效物体
    protected List<GameObject> m_lstEffObjs = new List<GameObject>();
    // 运动曲线
    protected List<ObjMover> m_lstCurves = new List<ObjMover>();


    public NormalScatter(StaticSubSkill _info, BallBase _ball, SkillRealType _type)
        : base(_info, _ball, _type) {
        //环绕参数
        m_dwCircleNum = System.Convert.ToUInt32(m_sStaticInfo.arg1);
        //进度参数
        m_dwRound = System.Convert.ToUInt32(m_sStaticInfo.arg2);
        //开始对象
        m_cBall.m_uIManager.StartCoroutine(ShotObjects());
        //开始移动
        m_cBall.m_uIManager.StartCoroutine(MoveObjects());
    }

    /// <summary>
    /// With no effect id, this logs, marks shooting over and returns.
    /// </summary>
    protected override IEnumerator ShotObjects() {
        if (m_sStaticInfo.m_dwSkillEffect == 0) {
            MyDebugger.Log("Cant find effect!");
            m_bShotOver = true;
            yield break;
        }
        // 获取预置体包含的检测多边形，用于移动的碰撞检测
        GameObject prefab = CoreStaticDataManager.instance.GetResourcesGameObjectById(m_sStaticInfo.m_dwSkillEffect);
        m_arrPolys = (prefab.GetComponent("SkillPolygonBase") as SkillPolygonBase).GetPolygons();

        for (int i = 0; i < m_dwRound; i++) {
            // Both the per-volley count and the total round count go to ShotNormalScatterObjects,
            // together with the shared lists and the caster's transform.
            SkillShotObjects.ShotNormalScatterObjects(m_lstEffObjs, m_lstCurves, m_cBall.m_Trans, m_sStaticInfo.m_dwSkillEffect, m_dwCircleNum, m_dwRound);
            yield return new WaitForSeconds(0.15f);
        }
        //结束产生
        m_bShotOver = true;
    }

    /// <summary>
    /// 移动物体，检测结果
    /// </summary>
    /// <returns></returns>
    protected virtual IEnumerator MoveObjects() {
        EffectAutoBase.OnSceneCount++;
        while (m_bShotOver == false || m_lstEffObjs.Count > 0) {
            //等待一帧，以为该帧已经碰到对方，并计算伤害，再检测结果
            yield return new WaitForEndOfFrame();

            //设置物体位置
            for (int i = m_lstEffObjs.Count - 1; i >= 0; i--) {
                // A null entry means the object was destroyed elsewhere; its paired mover is
                // dropped so the indices stay aligned.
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
                //碰撞检测
                if (CheckAndAttack(m_lstEffObjs[i].transform.position)) {
                    // A hit ends this projectile: it is switched off rather than destroyed, and
                    // both of its list entries are removed.
                    SkillShotObjects.SetEffectObjOff(m_lstEffObjs[i]);
                    m_lstEffObjs.RemoveAt(i);
                    m_lstCurves.RemoveAt(i);
                }
                //射击范围检测
                else if (SkillMoveObjects.AffterMoveCheckOutBattleArea(m_lstEffObjs[i].transform.position)) {
                    // On leaving the area, the under-attack effect is shown at the exit point when
                    // one is configured, and then the object is switched off.
                    if (m_sStaticInfo.m_dwSkillUnderAttEffect != 0) {
                        SkillShotObjects.LoadEffectObj(m_sStaticInfo.m_dwSkillUnderAttEffect, m_lstEffObjs[i].transform.position, Vector3.zero);
                    }
                    SkillShotObjects.SetEffectObjOff(m_lstEffObjs[i]);
                    m_lstEffObjs.RemoveAt(i);
                    m_lstCurves.RemoveAt(i);
                }
            }

        }
        // This decrement pairs with the increment made when the coroutine starts.
        EffectAutoBase.OnSceneCount--;
    }


    
}
