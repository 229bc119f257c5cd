/*
 * Runs the live PVP battle clock each frame while the scene UI exists and isn't paused. It counts
 * up to 99 seconds, shows the seconds left and ends the battle at the limit. It also slides each
 * unit's attack-order icon, picks which unit's scheduled attack to play through MoveATPlayer, and
 * offers an item every 14 seconds.
 */
using UnityEngine;

public class PVPTimeCtrl : MonoBehaviour
{
    public float time;
    void Awake()
    {
        time = 0.0f;
    }
    void Update()
    {
        if (PVPSceneUIManager.instance != null && !PVPSceneUIManager.instance.IsPause)
        {
            time += Time.deltaTime;
            PVPSceneUIManager.instance.runTime = time;
            // At 99 the clock is held, 0 is shown and the battle ends; the return skips the icons
            // and attacks for this frame.
            if (time >= 99.0f)
            {
                time = 99.0f;
                PVPSceneUIManager.instance.ui["GameTime"] = 0;
                PVPSceneUIManager.instance.OverBattle();
                return;
            }
            // Whole seconds left, e.g. time 37.4 shows floor(61.6) = 61.
            PVPSceneUIManager.instance.ui["GameTime"] = Mathf.FloorToInt(99.0f - time);

            for (int i = 0; i < RecordPVPManager.instance.m_lstPVPPlayers.Count; i++)
            {
                // The per-frame step, speed × deltaTime, is itself taken modulo 680, so a step of
                // 700 would move the icon 20; icons are matched to units by list index.
                PVPSceneUIManager.instance.m_lstPVPATIconPlayerTrs[i].localPosition += new Vector3((RecordPVPManager.instance.m_lstPVPPlayers[i].speed) * Time.deltaTime % 680.0f, 0.0f);
            }

            for (int i = 0; i < RecordPVPManager.instance.m_lstPVPEnemys.Count; i++)
            {
                PVPSceneUIManager.instance.m_lstPVPATIconEnemyTrs[i].localPosition += new Vector3((RecordPVPManager.instance.m_lstPVPEnemys[i].speed) * Time.deltaTime % 680.0f, 0.0f);
            }

            int index = -1;
            int type = -1;//1玩家2怪
            float curTime = 200.0f;
            for (int i = 0; i < RecordPVPManager.instance.m_lstPVPPlayers.Count; i++)
            {
                if (!RecordPVPManager.instance.m_lstPVPPlayers[i].IsLive)
                {
                    continue;
                }
                float temp = (RecordPVPManager.instance.m_lstPVPPlayers[i].time * (RecordPVPManager.instance.m_lstPVPPlayers[i].attackIndex + 1));
                // A living unit's attack is due at time × (attackIndex + 1); of the units already
                // past that point, the one with the smallest lag wins, and enemies replace players
                // only on a strictly smaller lag.
                if (time > temp && curTime > time - temp)
                {
                    index = i;
                    type = 1;
                    curTime = time - temp;
                }
            }
            for (int i = 0; i < RecordPVPManager.instance.m_lstPVPEnemys.Count; i++)
            {
                if (!RecordPVPManager.instance.m_lstPVPEnemys[i].IsLive)
                {
                    continue;
                }
                float temp = (RecordPVPManager.instance.m_lstPVPEnemys[i].time * (RecordPVPManager.instance.m_lstPVPEnemys[i].attackIndex + 1));
                if (time > temp && curTime > time - temp)
                {
                    index = i;
                    type = 2;
                    curTime = time - temp;
                }
            }
            if (index != -1 && type != -1)
            {
                PVPSceneUIManager.instance.MoveATPlayer(type, index);
            }

            // At time 30 itemsDue is 2 and slot 1 is checked; below 14 nothing is offered.
            int itemsDue = Mathf.FloorToInt(time / 14.0f);
            if (itemsDue != 0 && !PVPSceneUIManager.instance.isUsedItem[itemsDue - 1])
            {
                PVPSceneUIManager.instance.ShowItem();
            }
        }
    }
}
