/*
 * Item that cuts main-skill cooldown by 3, clamped at zero, when its effect coroutine runs after
 * the popup pause. It starts as SingleCD, which affects only the current player. On the round its
 * live count equals 5, it swaps its icon and becomes TotalCD, which applies the same cut to every
 * player in the manager's list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CDItem : GameItem
{
    public CDItem()
    {
        m_eItemType = GameItemType.SingleCD;
        ShowItem("ItemIcons/img_jiu1");
    }

    public override void DisposeItem()
    {
        base.DisposeItem();

        GameManagerBase.s_instance.m_dwActivedOtherItemCount--;
    }

    public override IEnumerator ShowItemEffect()
    {
        GameManagerBase.s_instance.m_bIsPauseMoving = true;

        GameObject info = NGUITools.AddChild(GameManagerBase.s_instance.m_objUIEffectParent,
            Resources.Load<GameObject>("Balls/ItemInfo/LengQueSuoDuan"));
        info.transform.localPosition = GameManagerBase.s_instance.NowPlayer.m_Trans.position * 170;

        yield return new WaitForSeconds(0.5f);
        yield return new WaitForEndOfFrame();

        GameObject.Destroy(info);

        GameManagerBase.s_instance.m_bIsPauseMoving = false;

        // The branch is chosen by the type at effect time, so an item upgraded in RoundChange uses
        // the all-players path. For example, a cooldown of 5 becomes 2, and a cooldown of 2
        // becomes 0 instead of going below zero.
        if (m_eItemType == GameItemType.SingleCD)
        {
            if (GameManagerBase.s_instance.NowPlayer.MainSKillCDNow < 3)
            {
                GameManagerBase.s_instance.NowPlayer.MainSKillCDNow = 0;
            }
            else
            {
                GameManagerBase.s_instance.NowPlayer.MainSKillCDNow -= 3;
            }
        }
        else if (m_eItemType == GameItemType.TotalCD)
        {
            for (int i = 0; i < GameManagerBase.s_instance.m_lstPlayers.Count; i++)
            {
                if (GameManagerBase.s_instance.m_lstPlayers[i].MainSKillCDNow < 3)
                {
                    GameManagerBase.s_instance.m_lstPlayers[i].MainSKillCDNow = 0;
                }
                else
                {
                    GameManagerBase.s_instance.m_lstPlayers[i].MainSKillCDNow -= 3;
                }
            }
        }
    }

    public override void RoundChange()
    {
        base.RoundChange();

        // An equality test fires only on that one value, so the upgrade happens once. The old icon
        // object is destroyed before ShowItem is called with the new one.
        if (m_dwLiveRound == 5)
        {
            Object.Destroy(m_objItem);
            m_eItemType = GameItemType.TotalCD;
            ShowItem("ItemIcons/img_jiu2");
        }
    }
}
