/*
 * Item that heals the current player by a share of LifeMax: 10% for SmallHP, 40% for MidHP and 70%
 * for LargeHp. The tier rises on the rounds the live count equals 3 and 6, and each rise also
 * swaps the icon. The effect coroutine pauses movement, shows a tier-specific popup, animates Life
 * toward the capped target, then refreshes the HP bar value and unpauses. Disposal lowers the
 * manager's HP item counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HPItem : GameItem
{
    public HPItem()
    {
        m_eItemType = GameItemType.SmallHP;
        ShowItem("ItemIcons/img_tao1");
    }

    public override void DisposeItem()
    {
        base.DisposeItem();

        GameManagerBase.s_instance.m_dwActivedHpItemCount--;
    }

    public override IEnumerator ShowItemEffect()
    {
        GameManagerBase.s_instance.m_bIsPauseMoving = true;

        string path = string.Empty;

        if (m_eItemType == GameItemType.SmallHP)
        {
            path = "Balls/ItemInfo/HP_HuiFu";
        }
        else if (m_eItemType == GameItemType.MidHP)
        {
            path = "Balls/ItemInfo/HP_DaHuiFu";
        }
        else if (m_eItemType == GameItemType.LargeHp)
        {
            path = "Balls/ItemInfo/HP_ChaoHuiFu";
        }

        GameObject info = NGUITools.AddChild(GameManagerBase.s_instance.m_objUIEffectParent,
            Resources.Load<GameObject>(path));
        info.transform.localPosition = GameManagerBase.s_instance.NowPlayer.m_Trans.position * 170f;

        // Example: LifeMax 1000, Life 800, MidHP gives tPlus 400 and tHp 1200, which is capped to
        // a finalHp of 1000. The green label still shows 400, the full tPlus, not the capped gain.
        int tHp = (int)GameManagerBase.s_instance.NowPlayer.Life;
        int tPlus = 0;

        if (m_eItemType == GameItemType.SmallHP)
        {
            tPlus = (int)(GameManagerBase.s_instance.NowPlayer.LifeMax * 0.1f);
        }
        else if (m_eItemType == GameItemType.MidHP)
        {
            tPlus = (int)(GameManagerBase.s_instance.NowPlayer.LifeMax * 0.4f);
        }
        else if (m_eItemType == GameItemType.LargeHp)
        {
            tPlus = (int)(GameManagerBase.s_instance.NowPlayer.LifeMax * 0.7f);
        }

        GameManagerBase.s_instance.SetNormalHudLabel(GameManagerBase.s_instance.NowPlayer, (uint)(tPlus), HudTextColor.Green);

        tHp += tPlus;

        float finalHp;
        if (tHp > GameManagerBase.s_instance.NowPlayer.LifeMax)
        {
            finalHp = GameManagerBase.s_instance.NowPlayer.LifeMax;
        }
        else
        {
            finalHp = tHp;
        }

        float tStartTime = Time.time;
        float tf = 0;
        float tStart = GameManagerBase.s_instance.NowPlayer.Life;

        // The first pass writes tStart because tf starts at 0. Mathf.Lerp clamps tf to 1, so any
        // frames with tf between 1 and 1.1 keep writing finalHp.
        do
        {
            GameManagerBase.s_instance.NowPlayer.Life = (uint)Mathf.RoundToInt(Mathf.Lerp(tStart, finalHp, tf));
            // tf reaches 1 after half a second; after the loop Life is set exactly to finalHp,
            // even if a slow frame skips the pass at tf >= 1.
            tf = (Time.time - tStartTime) * 2f;
            yield return new WaitForEndOfFrame();
        } while (tf < 1.1f);
        GameManagerBase.s_instance.NowPlayer.Life = (uint)Mathf.RoundToInt(finalHp);
        GameObject.Destroy(info);

        // This is set only after the last Life write, so the bar reads the finished value, not a
        // midway one.
        GameManagerBase.s_instance.m_uiManager["PlayerHpBackAmount"] = GameManagerBase.s_instance.NowPlayer.LifePercent;
        GameManagerBase.s_instance.m_bIsPauseMoving = false;
    }

    public override void RoundChange()
    {
        base.RoundChange();
        
        // The checks run after base.RoundChange and fire only on the exact values 3 and 6. The
        // second check replaces the MidHP icon with the LargeHp one.
        if (m_dwLiveRound == 3)
        {
            Object.Destroy(m_objItem);
            m_eItemType = GameItemType.MidHP;
            ShowItem("ItemIcons/img_tao2");
        }
        else if (m_dwLiveRound == 6)
        {
            Object.Destroy(m_objItem);
            m_eItemType = GameItemType.LargeHp;
            ShowItem("ItemIcons/img_tao3");
        }
    }
}
