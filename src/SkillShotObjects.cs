/*
 * Spawns pooled skill-shot effect objects and arranges them as rings, delayed spirals, fans or
 * paired curved shots. Every spawn goes through LoadEffectObj, which plays the effect ID's sound
 * when it has one and then takes the object from the effect pool. The arranging methods that take
 * two lists add each object and its mover to them in the same order, so each index pairs an object
 * with its mover. ShotCoilScatterObjects is an iterator, so it only spawns while its enumerator is
 * being advanced, such as by a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class SkillShotObjects
{
    #region "物件使用方式"

    /// <summary>
    /// 顯示物件
    /// </summary>
    public static void SetEffectObjOn(GameObject go)
    {
        // Turns on emission of a legacy particle emitter, if the object has one, before the object
        // is activated.
        ParticleEmitter pe = go.particleEmitter;
        if (pe)
        {
            pe.emit = true;
        }
        go.SetActive(true);
    }

    /// <summary>
    /// 關閉物件
    /// </summary>
    public static void SetEffectObjOff(GameObject go)
    {
        ParticleSystem ps = go.particleSystem;
        if (ps)
        {
            // Passing true also stops child particle systems, and Clear removes particles already
            // alive, so none are left over when the object is shown again.
            ps.Stop(true);
            ps.Clear();
        }

        Animation anim = go.animation;
        if (anim)
        {
            anim.Stop();
        }

        go.SetActive(false);
    }

    /// <summary>
    /// 召喚物件
    /// </summary>
    public static GameObject LoadEffectObj(uint effectID, Vector3 pos, Vector3 angle)
    {
        // An ID of zero returns null without playing a sound or touching the pool.
        if (effectID == 0) return null;
        //音效檢查
        if (CoreStaticDataManager.instance.CheckAudioSource(effectID))
        {
            SoundManager.instance.PlaySound(effectID);
        }

        return SkillEffectPoolManager.instance.ShowEffectObject(effectID, pos, angle);
    }

    #endregion


    #region "物件排列方式"

    public static void ShotNormalScatterObjects(List<GameObject> lstObjs, List<ObjMover> lstCurves, Transform trans, uint effectID, uint num, uint round)
    {
        // Spaces the objects evenly around a full circle; for example, num 4 gives rotations of 0,
        // 90, 180 and 270 degrees.
        float angle = 360.0f / num;
        for (int i = 0; i < num; i++)
        {
            GameObject obj = SkillShotObjects.LoadEffectObj(effectID, trans.position, new Vector3(0, 0, angle * i));
            NormalMover normalMover = new NormalMover(obj.transform, 0.1f);

            lstObjs.Add(obj);
            lstCurves.Add(normalMover);
        }
    }

    public static IEnumerator ShotCoilScatterObjects(List<GameObject> lstObjs, List<ObjMover> lstCurves, Transform trans, uint effectID, uint num, uint round)
    {
        float angle = 360.0f / num;
        for (int i = 0; i < round; ++i)
        {
            // Integer division and remainder shift each lap by one step; with num 4, spawns 0 to 3
            // get 0 to 270 degrees, spawn 4 gets 90 and spawn 5 gets 180.
            GameObject obj = SkillShotObjects.LoadEffectObj(effectID, trans.position, new Vector3(0, 0, angle * (i / num + i % num)));
            NormalMover normalMover = new NormalMover(obj.transform, 0.1f);

            lstObjs.Add(obj);
            lstCurves.Add(normalMover);

            // Waits 0.05 seconds between spawns, so round sets the count of objects, not the count
            // of laps.
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// 扇形排列的物件
    /// </summary>
    /// <param name="centerPos">軌道中心位置</param>
    /// <param name="angel">顯示角度</param>
    /// <param name="effectID">顯示物件ID</param>
    /// <param name="num">物件個數</param>
    public static List<GameObject> ShotDirectingObjects(Vector3 centerPos, float angel, uint effectID, uint num)
    {
        List<GameObject> list = new List<GameObject>();

        // Raises the start angle by half the fan in whole 30-degree steps, using integer division.
        // With num 3, the angles are +30, 0 and -30 around the aim. With num 4, they are +30, 0,
        // -30 and -60.
        angel += (((num - 1) / 2) * 30.0f);

        for (int i = 0; i < num; i++)
        {
            GameObject obj = SkillShotObjects.LoadEffectObj(effectID, centerPos, new Vector3(0, 0, angel - (i * 30.0f)));

            list.Add(obj);
        }

        return list;
    }
    /// <summary>
    /// 扇形排列的物件 移動版
    /// </summary>
    public static void ShotDirectingObjects(List<GameObject> lstObjs, List<ObjMover> lstCurves, Vector3 centerPos, float angel, uint effectID, uint num)
    {
        angel += (((num - 1) / 2) * 30.0f);

        for (int i = 0; i < num; i++)
        {
            GameObject obj = SkillShotObjects.LoadEffectObj(effectID, centerPos, new Vector3(0, 0, angel - (i * 30.0f)));

            NormalMover normalMover = new NormalMover(obj.transform, 0.075f);

            lstObjs.Add(obj);
            lstCurves.Add(normalMover);
        }
    }
    #endregion


    #region "物件發射軌道方式"

    /// <summary>
    /// 曲線發射 (傳入陣列)
    /// </summary>
    /// <param name="centerPos">發射中心位置</param>
    /// <param name="targetPos">目標位置</param>
    /// <param name="effectID">顯示物件ID</param>
    public static void ShotTracerObjects(List<GameObject> lstObjs, List<ObjMover> lstCurves, Vector3 centerPos, Vector3 targetPos, uint effectID)
    {
        //取得物件施放角度
        float angel = (PrisatiaSystem.CalculateAngle(centerPos, targetPos)) * Mathf.Rad2Deg;

        // Vector3 values convert to Vector2 here, so z is ignored in the distance.
        float distance = Vector2.Distance(centerPos, targetPos);

        // Sets how far the curve's control point sits from the start; distance 4 gives 2, and any
        // distance up to 3 gives 1.5.
        float moveDis = distance > 3.0f ? distance * 0.5f : 1.5f;
        // With distance 2, flightTime is 0.6. Under 1.5 it stays at 0.45.
        float flightTime = distance < 1.5f ? 0.45f : distance * 0.3f;

        GameObject effObj01 = SkillShotObjects.LoadEffectObj(effectID, centerPos, Vector3.zero);
        // The two control points sit 110 degrees to either side of the aim angle, so the two
        // objects bow out on opposite sides and both end at targetPos.
        Vector2 control01 = new Vector2(centerPos.x, centerPos.y) + PrisatiaSystem.CalculateForce((angel - 110.0f) * Mathf.Deg2Rad) * moveDis;
        Bezier bezier01 = new Bezier(centerPos, control01, targetPos, flightTime);
        lstObjs.Add(effObj01);
        lstCurves.Add(bezier01);

        GameObject effObj02 = SkillShotObjects.LoadEffectObj(effectID, centerPos, Vector3.zero);
        Vector2 control02 = new Vector2(centerPos.x, centerPos.y) + PrisatiaSystem.CalculateForce((angel + 110.0f) * Mathf.Deg2Rad) * moveDis;
        Bezier bezier02 = new Bezier(centerPos, control02, targetPos, flightTime);
        lstObjs.Add(effObj02);
        lstCurves.Add(bezier02);
    }

    #endregion
}
