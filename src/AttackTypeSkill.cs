/*
 * Base for skill attacks. A subclass fills m_arrPolys with collision polygons, runs ShotObjects as
 * a coroutine, and calls CheckAndAttack at each effect position. CheckAndAttack finds the balls
 * that are hit, then deals damage, shows hud numbers, hit effects and camera shake. Damage comes
 * from m_dwAttack, which is either an absolute value or a ten-thousandths fraction of the ball's
 * Attack. The skill type decides whether enemies or players are tested and, for unique skills,
 * records the hit targets on the player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class AttackTypeSkill
{
    protected StaticSubSkill m_sStaticInfo;
    protected BallBase m_cBall;
    protected SkillRealType m_eType;
    protected Polygon2[] m_arrPolys;
    /// <summary>
    /// Set by a subclass once shooting has ended; DirectivityMoving reads it to know when its move
    /// loop may stop.
    /// </summary>
    protected bool m_bShotOver;

    public AttackTypeSkill(StaticSubSkill _info, BallBase _ball, SkillRealType _type)
    {
        m_sStaticInfo = _info;
        m_cBall = _ball;
        m_eType = _type;
    }

    /// <summary>
    /// Recomputed on every read, so a change to the ball's Attack shows up in later hits.
    /// </summary>
    protected uint m_dwAttack
    {
        get
        {
            if (m_sStaticInfo.m_eValueType == SkillValueType.Absolutely)
            {
                return (uint)m_sStaticInfo.m_dwValue;
            }
            else if (m_sStaticInfo.m_eValueType == SkillValueType.Percent)
            {
                // Percent values are in ten-thousandths: m_dwValue 2500 with Attack 400 gives 400
                // * 0.25 = 100; the cast truncates any fraction.
                return (uint)(m_cBall.Attack * (m_sStaticInfo.m_dwValue * 0.0001f));
            }
            else
            {
                // Any other value type deals 0 damage.
                return 0;
            }
        }
    }

    protected abstract IEnumerator ShotObjects();

    protected virtual bool CheckAndAttack(Vector3 centerPos)
    {
        //检测碰撞列表
        List<BallBase> lstTemp;
        if (m_eType == SkillRealType.AssistSkill)
        {
            // Assist and unique skills test against enemies; NPC skills test against players.
            lstTemp = SkillMoveObjects.CheckCollideEnemy(m_arrPolys, centerPos);
        }
        else if (m_eType == SkillRealType.UniqueSkill)
        {
            lstTemp = SkillMoveObjects.CheckCollideEnemy(m_arrPolys, centerPos);
            // Treats a unique skill's ball as a Player; each hit ball is added to
            // m_lstLastSkillTargets only once, so repeated hits across calls do not duplicate it.
            Player player = m_cBall as Player;
            for (int i = 0; i < lstTemp.Count; i++)
            {
                if (!player.m_lstLastSkillTargets.Contains(lstTemp[i]))
                {
                    player.m_lstLastSkillTargets.Add(lstTemp[i]);
                }
            }
        }
        else if (m_eType == SkillRealType.NPCSkill)
        {
            lstTemp = SkillMoveObjects.CheckCollidePlayer(m_arrPolys, centerPos);
        }
        else
        {
            // Any other type hits nothing, and the method returns false.
            lstTemp = new List<BallBase>();
        }

        //发起攻击
        for (int i = 0; i < lstTemp.Count; i++)
        {
            // Read fresh for each target, so a doubling for one enemy does not carry over to the
            // next.
            uint attackTemp = m_dwAttack;
            //只有target为Enmey的时候，有可能会暴击
            if (lstTemp[i] is Enemy)
            {
                Enemy enemy = lstTemp[i] as Enemy;
                // Only the first polygon that touches a weak point counts, so damage doubles at
                // most once: 100 becomes 200, never 400.
                for (int j = 0; j < m_arrPolys.Length; j++)
                {
                    Vector3 pos = enemy.CheckAttackWeakness(centerPos, m_arrPolys[j]);
                    // A return of Vector3.zero from CheckAttackWeakness is taken to mean no weak
                    // point was hit.
                    if (pos != Vector3.zero)
                    {
                        attackTemp *= 2;
                        break;
                    }
                }
            }
            lstTemp[i].UnderAttack(m_cBall, attackTemp);
            // The hud shows the value from GetAttackValue rather than attackTemp; players get
            // white labels, all other targets black.
            uint _value = lstTemp[i].GetAttackValue(m_cBall, attackTemp);
            GameManagerBase.s_instance.SetNormalHudLabel(lstTemp[i], _value,
                lstTemp[i] is Player ? HudTextColor.White : HudTextColor.Black);

            ShowSkillCollidePoint(lstTemp[i], centerPos);

            // Shake is requested once per hit target, so several targets shake the camera several
            // times in one call.
            if (m_sStaticInfo.m_eCameraType == SkillUnderAttackCameraType.SHAKE)
            {
                GameManagerBase.s_instance.SkillUnderAttackCameraShakeEffect();
            }
        }
        // Tells the caller whether anything was hit; DirectivityMoving destroys a projectile when
        // this is true.
        return lstTemp.Count > 0;
    }

    /// <summary>
    /// Looks for a crossing between any skill polygon edge and any target polygon edge, with both
    /// placed in world space by adding their centre positions. The under-attack effect is spawned
    /// at the first crossing found, and the method then stops. Nothing is shown when no edges cross
    /// or when the effect id is 0.
    /// </summary>
    protected void ShowSkillCollidePoint(BallBase target, Vector2 centerPos)
    {
        for (int i = 0; i < m_arrPolys.Length; i++)
        {
            for (int j = 0; j < m_arrPolys[i].Points.Length; j++)
            {
                Vector2 beginSkillPoint = new Vector2(
                    m_arrPolys[i].Points[j].x + centerPos.x,
                    m_arrPolys[i].Points[j].y + centerPos.y
                    );
                // Each edge runs from a point back along its Edges vector, so the end point is
                // point minus edge.
                Vector2 endSkillPoint = new Vector2(
                    m_arrPolys[i].Points[j].x + centerPos.x - m_arrPolys[i].Edges[j].x,
                    m_arrPolys[i].Points[j].y + centerPos.y - m_arrPolys[i].Edges[j].y
                    );

                for (int k = 0; k < target.m_Polygon.Points.Length; k++)
                {
                    Vector2 tempBegionSkillPoint = new Vector2(
                    target.m_Polygon.Points[k].x + target.m_Trans.position.x,
                    target.m_Polygon.Points[k].y + target.m_Trans.position.y
                    );
                    Vector2 tempEndSkillPoint = new Vector2(
                        target.m_Polygon.Points[k].x + target.m_Trans.position.x - target.m_Polygon.Edges[k].x,
                        target.m_Polygon.Points[k].y + target.m_Trans.position.y - target.m_Polygon.Edges[k].y
                        );

                    Vector2 point;
                    int result = PrisatiaSystem.CalculateLineCrossPoint(beginSkillPoint, endSkillPoint,
                        tempBegionSkillPoint, tempEndSkillPoint, out point);
                    if (result == 1 && m_sStaticInfo.m_dwSkillUnderAttEffect != 0)
                    {
                        SkillShotObjects.LoadEffectObj(m_sStaticInfo.m_dwSkillUnderAttEffect, point, Vector3.zero);
                        return;
                    }
                }
            }
        }
    }
}
