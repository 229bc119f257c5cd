/*
 * Pools effect GameObjects for reuse through a lazily created singleton. Skill effects are keyed
 * by numeric id and must be registered first. InitPlayer adds the effects of every player's assist
 * and unique skills, and InitEnemy adds those of the enemies on scene while dropping enemy entries
 * no longer needed. Scene effects are keyed by the SceneEffect enum and loaded from Resources on
 * first request. ShowEffectObject reuses a pooled instance or instantiates a new one, and
 * DisposeAllLoadedEffects destroys pooled instances and empties both pools.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillEffectPoolManager
{
    public enum SceneEffect:uint
    {
        eff_act_003 = 0, eff_act_004 = 1, eff_act_005 = 2, eff_act_006 = 3, eff_act_014 = 4, eff_act_015 = 5, eff_act_020 = 6, 
        eff_act_030 = 7, eff_act_031 = 8,  eff_act_032 = 9,  eff_act_034 = 10, eff_act_035 = 11, eff_act_041 = 12,  eff_sk_131 = 13, 
        eff_sk_134 = 14, eff_sk_140 = 15,  eff_sk_152 = 16, eff_sk_153 = 17, eff_sk_154 = 18, eff_sk_155 = 19, 
        JinengYinDao_Zhandou_L = 20, JinengYinDao_Zhandou_S = 21,
    }

    /// <summary>
    /// One pool entry: the prefab for an effect id, the instances kept for reuse, and whether the
    /// entry was registered for enemies.
    /// </summary>
    private class SkillEffectRefection
    {
        public List<EffectAutoBase> m_lstOnSceneObjs = new List<EffectAutoBase>();
        public bool m_bIsEnemy;
        public uint m_dwEffectID;
        public GameObject m_objPrefab;

        public SkillEffectRefection(uint effectID, bool isEnemy)
        {
            this.m_dwEffectID = effectID;
            m_bIsEnemy = isEnemy;
            // Skill effects get their prefab from CoreStaticDataManager by id.
            this.m_objPrefab = CoreStaticDataManager.instance.GetResourcesGameObjectById(this.m_dwEffectID);
        }

        public SkillEffectRefection(SceneEffect effectID)
        {
            this.m_dwEffectID = (uint)effectID;
            // Scene effects load by the enum member's name under Effect/Skills, so renaming a
            // member needs a matching resource; m_bIsEnemy stays false.
            this.m_objPrefab = Resources.Load<GameObject>("Effect/Skills/" + effectID.ToString());
        }
    }

    /// <summary>
    /// Skill effect entries; CheckListContains keeps them to one entry per id.
    /// </summary>
    List<SkillEffectRefection> m_lstSkillEffects = new List<SkillEffectRefection>();

    /// <summary>
    /// Scene effect entries, added on demand by ShowEffectObject(SceneEffect).
    /// </summary>
    List<SkillEffectRefection> m_lstSceneEffects = new List<SkillEffectRefection>();

    private static SkillEffectPoolManager m_instance = null;
    /// <summary>
    /// Created on first access; nothing here replaces or clears it afterwards.
    /// </summary>
    public static SkillEffectPoolManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SkillEffectPoolManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Player entries are only ever added. Ids already present, from either side, are skipped, so
    /// an id first registered for an enemy stays marked as an enemy entry.
    /// </summary>
    public void InitPlayer()
    {
        List<uint> arrPlayerEffect = GetPlayerAllEffects();
        for (int i = 0; i < arrPlayerEffect.Count; i++)
        {
            if (!CheckListContains(arrPlayerEffect[i]))
            {
                m_lstSkillEffects.Add(new SkillEffectRefection(arrPlayerEffect[i], false));
            }
        }
    }

    // add effect when placement new NPC on the stage;
    // destroy not used effect in order to reserve the push stage memory
    public void InitEnemy()
    {
        List<uint> arrEnemyEffect = GetOnSceneEnemyAllEffects();
        // Enemy entries whose id no current enemy uses have their pooled instances destroyed at
        // once and are removed; player entries are never dropped here. Iterating backwards keeps
        // RemoveAt from skipping entries.
        for (int i = m_lstSkillEffects.Count - 1; i >= 0; i--)
        {
            if (m_lstSkillEffects[i].m_bIsEnemy && !arrEnemyEffect.Contains(m_lstSkillEffects[i].m_dwEffectID))
            {
                for (int j = 0; j < m_lstSkillEffects[i].m_lstOnSceneObjs.Count; j++)
                {
                    Object.DestroyImmediate(m_lstSkillEffects[i].m_lstOnSceneObjs[j].m_obj);
                }
                m_lstSkillEffects.RemoveAt(i);
            }
        }
        // Runs after the removals, so prefabs no longer referenced by the pool can be unloaded.
        Resources.UnloadUnusedAssets();

        // An id shared with a player entry is already present and keeps its player flag.
        for (int i = 0; i < arrEnemyEffect.Count; i++)
        {
            if (!CheckListContains(arrEnemyEffect[i]))
            {
                m_lstSkillEffects.Add(new SkillEffectRefection(arrEnemyEffect[i], true));
            }
        }
    }

    public GameObject ShowEffectObject(SceneEffect effectID, Vector3 pos, Vector3 angel)
    {
        // Linear search; the first matching entry wins.
        int get_index = -1;
        for (int i = 0; i < m_lstSceneEffects.Count; i++)
        {
            if (m_lstSceneEffects[i].m_dwEffectID == (uint)effectID)
            {
                get_index = i;
                break;
            }
        }

        // The first request for an effect loads its prefab and creates the entry.
        if (get_index == -1)
        {
            m_lstSceneEffects.Add(new SkillEffectRefection(effectID));
            get_index = m_lstSceneEffects.Count - 1;
        }

        // Instances are checked in list order, and the first usable one is returned. Entries whose
        // component or object was destroyed are skipped but not removed.
        for (int i = 0; i < m_lstSceneEffects[get_index].m_lstOnSceneObjs.Count; i++)
        {
            // for make sure this loop is work when destroy gameobject
            if (!m_lstSceneEffects[get_index].m_lstOnSceneObjs[i] || !m_lstSceneEffects[get_index].m_lstOnSceneObjs[i].m_obj)
                continue;
            // An active instance is reused only if it sits within 0.05 units of pos; it is then
            // replayed where it is, with no move or rotation. Active instances farther away are
            // passed over.
            if (m_lstSceneEffects[get_index].m_lstOnSceneObjs[i].m_bActive)
            {
                // if is nearby last time position (max deviation value is 0.05f), just play it
                if (Vector2.Distance(m_lstSceneEffects[get_index].m_lstOnSceneObjs[i].m_trans.position, pos) <= 0.05f)
                {
                    var sysTemp = m_lstSceneEffects[get_index].m_lstOnSceneObjs[i].particleSystem;
                    if (sysTemp)
                    { sysTemp.Play(true); }
                    var aniTemp = m_lstSceneEffects[get_index].m_lstOnSceneObjs[i].animation;
                    if (aniTemp)
                    { aniTemp.Play(); }
                    return m_lstSceneEffects[get_index].m_lstOnSceneObjs[i].m_obj;
                }
            }
            else
            {
                // The first inactive instance found is marked active, moved, rotated, switched on
                // and replayed.
                m_lstSceneEffects[get_index].m_lstOnSceneObjs[i].m_bActive = true;
                m_lstSceneEffects[get_index].m_lstOnSceneObjs[i].m_trans.position = pos;
                m_lstSceneEffects[get_index].m_lstOnSceneObjs[i].m_trans.eulerAngles = angel;
                m_lstSceneEffects[get_index].m_lstOnSceneObjs[i].m_obj.SetActive(true);
                var sysTemp = m_lstSceneEffects[get_index].m_lstOnSceneObjs[i].particleSystem;
                if (sysTemp)
                { sysTemp.Play(true); }
                var aniTemp = m_lstSceneEffects[get_index].m_lstOnSceneObjs[i].animation;
                if (aniTemp)
                { aniTemp.Play(); }
                return m_lstSceneEffects[get_index].m_lstOnSceneObjs[i].m_obj;
            }
        }
        // With no reusable instance, a new one is made, but only EffectAutoHide instances go into
        // the pool; other instances are returned untracked.
        GameObject objEffect = Object.Instantiate(m_lstSceneEffects[get_index].m_objPrefab, pos, Quaternion.Euler(angel)) as GameObject;
        EffectAutoBase scr = objEffect.GetComponent<EffectAutoBase>();
        if (scr is EffectAutoHide) m_lstSceneEffects[get_index].m_lstOnSceneObjs.Add(scr);
        return objEffect;
    }

    public GameObject ShowEffectObject(uint effectID, Vector3 pos, Vector3 angel)
    {
        int get_index = -1;
        for (int i = 0; i < m_lstSkillEffects.Count; i++)
        {
            if (m_lstSkillEffects[i].m_dwEffectID == effectID)
            {
                get_index = i;
                break;
            }
        }
        // The id must already have been registered by InitPlayer or InitEnemy.
        UnityAssert.Assert(get_index != -1, "Get some big error with Effect pool Script!");

        for (int i = 0; i < m_lstSkillEffects[get_index].m_lstOnSceneObjs.Count; i++)
        {
            // for make sure this loop is work when destroy gameobject
            if (!m_lstSkillEffects[get_index].m_lstOnSceneObjs[i] || !m_lstSkillEffects[get_index].m_lstOnSceneObjs[i].m_obj)
                continue;
            // Unlike the scene version, active instances are never reused here, whatever their
            // position.
            if (!m_lstSkillEffects[get_index].m_lstOnSceneObjs[i].m_bActive)
            {
                m_lstSkillEffects[get_index].m_lstOnSceneObjs[i].m_bActive = true;
                m_lstSkillEffects[get_index].m_lstOnSceneObjs[i].m_trans.position = pos;
                m_lstSkillEffects[get_index].m_lstOnSceneObjs[i].m_trans.eulerAngles = angel;
                m_lstSkillEffects[get_index].m_lstOnSceneObjs[i].m_obj.SetActive(true);
                var sysTemp = m_lstSkillEffects[get_index].m_lstOnSceneObjs[i].particleSystem;
                if (sysTemp)
                    sysTemp.Play(true);
                var aniTemp = m_lstSkillEffects[get_index].m_lstOnSceneObjs[i].animation;
                if (aniTemp)
                    aniTemp.Play();
                return m_lstSkillEffects[get_index].m_lstOnSceneObjs[i].m_obj;
            }
        }
        GameObject objEffect = Object.Instantiate(m_lstSkillEffects[get_index].m_objPrefab, pos, Quaternion.Euler(angel)) as GameObject;
        EffectAutoBase scr = objEffect.GetComponent<EffectAutoBase>();
        // New instances are pooled when they are EffectAutoHide or their time is 0 or less. When
        // the component is not EffectAutoHide, time is read, so the prefab needs an EffectAutoBase
        // component.
        if (scr is EffectAutoHide || scr.time <= 0)
        {
            m_lstSkillEffects[get_index].m_lstOnSceneObjs.Add(scr);
        }
        return objEffect;
    }

    /// <summary>
    /// Uses Destroy, which takes effect at the end of the frame, unlike the DestroyImmediate in
    /// InitEnemy. Only pooled instances are destroyed; untracked ones stay in the scene.
    /// </summary>
    public void DisposeAllLoadedEffects()
    {
        for (int i = 0; i < m_lstSkillEffects.Count; i++)
        {
            for (int j = 0; j < m_lstSkillEffects[i].m_lstOnSceneObjs.Count; j++)
            {
                Object.Destroy(m_lstSkillEffects[i].m_lstOnSceneObjs[j].m_obj);
            }
        }
        m_lstSkillEffects.Clear();

        for (int i = 0; i < m_lstSceneEffects.Count; i++)
        {
            for (int j = 0; j < m_lstSceneEffects[i].m_lstOnSceneObjs.Count; j++)
            {
                Object.Destroy(m_lstSceneEffects[i].m_lstOnSceneObjs[j].m_obj);
            }
        }
        m_lstSceneEffects.Clear();
    }

    /// <summary>
    /// Checks skill entries only, not scene entries.
    /// </summary>
    private bool CheckListContains(uint effID)
    {
        for (int i = 0; i < m_lstSkillEffects.Count; i++)
        {
            if (m_lstSkillEffects[i].m_dwEffectID == effID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Collects the distinct nonzero skill and under-attack effect ids of each player's assist and
    /// unique skill; the dictionary indexer throws if a skill id is missing.
    /// </summary>
    private List<uint> GetPlayerAllEffects()
    {
        List<uint> resultIDs = new List<uint>();
        for (int i = 0; i < GameManagerBase.s_instance.m_lstPlayers.Count; i++)
        {
            Player player = GameManagerBase.s_instance.m_lstPlayers[i];
            StaticSkill info = CoreStaticDataManager.instance.m_dicSkills[player.m_playerCard.m_dwAssistSkillID];
            for (int j = 0; j < info.m_cSubSkills.Length; j++)
            {
                // Contains on a List is a linear scan, which keeps each id once in the result.
                if (info.m_cSubSkills[j].m_dwSkillEffect != 0 && !resultIDs.Contains(info.m_cSubSkills[j].m_dwSkillEffect))
                    resultIDs.Add(info.m_cSubSkills[j].m_dwSkillEffect);
                if (info.m_cSubSkills[j].m_dwSkillUnderAttEffect != 0 && !resultIDs.Contains(info.m_cSubSkills[j].m_dwSkillUnderAttEffect))
                    resultIDs.Add(info.m_cSubSkills[j].m_dwSkillUnderAttEffect);
            }
            StaticSkill info2 = CoreStaticDataManager.instance.m_dicSkills[player.m_playerCard.m_dwUniqueSkillID];
            for (int j = 0; j < info2.m_cSubSkills.Length; j++)
            {
                if (info2.m_cSubSkills[j].m_dwSkillEffect != 0 && !resultIDs.Contains(info2.m_cSubSkills[j].m_dwSkillEffect))
                    resultIDs.Add(info2.m_cSubSkills[j].m_dwSkillEffect);
                if (info2.m_cSubSkills[j].m_dwSkillUnderAttEffect != 0 && !resultIDs.Contains(info2.m_cSubSkills[j].m_dwSkillUnderAttEffect))
                    resultIDs.Add(info2.m_cSubSkills[j].m_dwSkillUnderAttEffect);
            }
        }
        return resultIDs;
    }

    /// <summary>
    /// Same collection as for players, but over every skill id of each enemy on scene.
    /// </summary>
    private List<uint> GetOnSceneEnemyAllEffects()
    {
        List<uint> resultIDs = new List<uint>();
        for (int i = 0; i < GameManagerBase.s_instance.m_lstEnemies.Count; i++)
        {
            Enemy enemy = GameManagerBase.s_instance.m_lstEnemies[i];
            for (int j = 0; j < enemy.m_npcInfo.m_arrSkillID.Length; j++)
            {
                // Skill ids of 0 are skipped without a lookup.
                if (enemy.m_npcInfo.m_arrSkillID[j] == 0) continue;
                StaticSkill info = CoreStaticDataManager.instance.m_dicSkills[enemy.m_npcInfo.m_arrSkillID[j]];
                for (int k = 0; k < info.m_cSubSkills.Length; k++)
                {
                    if (info.m_cSubSkills[k].m_dwSkillEffect != 0 && !resultIDs.Contains(info.m_cSubSkills[k].m_dwSkillEffect))
                        resultIDs.Add(info.m_cSubSkills[k].m_dwSkillEffect);
                    if (info.m_cSubSkills[k].m_dwSkillUnderAttEffect != 0 && !resultIDs.Contains(info.m_cSubSkills[k].m_dwSkillUnderAttEffect))
                        resultIDs.Add(info.m_cSubSkills[k].m_dwSkillUnderAttEffect);
                }
            }
        }
        return resultIDs;
    }
}
