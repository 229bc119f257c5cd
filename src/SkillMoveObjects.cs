/*
 * Static helpers shared by the skill classes: rotating a collision polygon, placing a projectile
 * at its mover's next point, testing whether a point has left the battle area, and testing skill
 * polygons against players or enemies. The collision tests reduce every candidate to its Polygon2
 * and compare it with each skill polygon at the offset between the two centers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// 技能物体移动的各种规则和碰撞检测
//有关多边形旋转，以顺时针旋转为正
/// </summary>
public static class SkillMoveObjects {
    public static void RotateObject(GameObject go) {
    }

    /// <summary>
    /// 通过角度值与rotate，获取旋转后的数据
    /// </summary>
    /// <param name="targetPolygon"></param>
    /// <param name="angel">自恃逆时针转过的角度，旋转中心在本地坐标系原点</param>
    /// <returns></returns>
    public static Polygon2 RotatePolygon2(Polygon2 targetPolygon, float angel) {
        // Each point is turned into an angle and a length around the local origin; the angle is
        // shifted by angel degrees, and the point is rebuilt at the same length, which yields a
        // new Polygon2.
        Vector2[] tPoints = targetPolygon.Points;
        Vector2[] tPoints1 = new Vector2[tPoints.Length];
        for (int i = 0; i < tPoints.Length; i++) {
            float tAngle = PrisatiaSystem.CalculateAngle(tPoints[i]);
            float tMagnitude = tPoints[i].magnitude;
            Vector2 tPoint = PrisatiaSystem.CalculateForce((tAngle * Mathf.Rad2Deg + angel) * Mathf.Deg2Rad) * tMagnitude;
            tPoints1[i] = tPoint;
        }
        return new Polygon2(tPoints1);
    }

    /// <summary>
    /// 移动物体
    /// </summary>
    public static void MoveObject(GameObject go, ObjMover bezier) {
        // The mover's GetMovement supplies the position; the skill coroutines call this once per
        // frame for each live projectile.
        go.transform.position = bezier.GetMovement();
    }

    /// <summary>
    /// 检测射击物体是否出界，用于设置特效消失
    /// </summary>
    /// <param name="centerPos"></param>
    /// <returns></returns>
    public static bool AffterMoveCheckOutBattleArea(Vector3 centerPos) {
        //物体毁灭范围
        if (centerPos.x < -2.8f || centerPos.x > 2.8f || centerPos.y > 4.4f || centerPos.y < -2.6f) {
            // A point counts as out when x lies outside [-2.8, 2.8] or y outside [-2.6, 4.4];
            // points exactly on a bound are still inside.
            return true;
        }
        return false;
    }

    /// <summary>
    /// 碰撞检测，通过多边形旋转，将物体运动简化为多边形继续碰撞武器
    /// </summary>
    /// <param name="triggers"></param>
    /// <param name="centerPos">generalObject*中的triggerObj的中心坐标</param>
    /// <returns></returns>
    public static List<BallBase> CheckCollidePlayer(Polygon2[] triggers, Vector3 centerPos) {
        List<BallBase> tList = new List<BallBase>();
        for (int i = 0; i < GameManagerBase.s_instance.m_lstPlayers.Count; i++) {
            // Only players whose CanBeAttacked is true become candidates before the general
            // overload runs the test.
            if (GameManagerBase.s_instance.m_lstPlayers[i].CanBeAttacked)
                tList.Add(GameManagerBase.s_instance.m_lstPlayers[i]);
        }
        return CheckCollideEnemy(triggers, centerPos, tList);
    }

    /// <summary>
    /// 碰撞检测，通过多边形旋转，将物体运动简化为多边形继续碰撞武器
    /// </summary>
    /// <param name="triggers"></param>
    /// <param name="centerPos">generalObject*中的triggerObj的中心坐标</param>
    /// <returns></returns>
    public static List<BallBase> CheckCollideEnemy(Polygon2[] triggers, Vector3 centerPos) {
        // Enemies are copied into a new BallBase list so that the shared overload can test them.
        return CheckCollideEnemy(triggers, centerPos,
            GameManagerBase.s_instance.m_lstEnemies.ConvertAll<BallBase>(new Converter<Enemy, BallBase>(x => x)));
    }

    public static List<BallBase> CheckCollideEnemy(Polygon2[] triggers, Vector3 centerPos, List<BallBase> balls) {
        List<BallBase> tList = new List<BallBase>();
        for (int i = 0; i < balls.Count; i++) {
            for (int j = 0; j < triggers.Length; j++) {
                //规定物体的碰撞为Polygon2数组*中的triggerObj
                if (triggers[j].CheckIntersect(balls[i].m_Polygon, centerPos - balls[i].m_Trans.position)) {
                    // A ball is added once per matching polygon, so two overlapping polygons list
                    // it twice; the CheckAndAttack methods shown drop the repeat through their
                    // already-hit lists.
                    tList.Add(balls[i]);
                }
            }
        }
        return tList;
    }
}
