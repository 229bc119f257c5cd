/*
 * Item whose effect coroutine pauses movement, shows a popup at the current player's position for
 * half a second, then resumes movement and attaches a particle effect to the current player along
 * with a new ATTACK-type buff in that player's buff list. DisposeItem runs the base cleanup, then
 * lowers the manager's counter of active non-HP items.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class AttackItem : GameItem
{
    public AttackItem()
    {
        m_eItemType = GameItemType.Attack;
        ShowItem("ItemIcons/img_jian");
    }

    public override void DisposeItem()
    {
        base.DisposeItem();

        // CDItem and SpeedItem decrement this same counter, while HPItem uses a separate one.
        GameManagerBase.s_instance.m_dwActivedOtherItemCount--;
    }

    public override IEnumerator ShowItemEffect()
    {
        // Movement stays paused only while the popup is shown; the buff is added after movement
        // resumes.
        GameManagerBase.s_instance.m_bIsPauseMoving = true;

        GameObject info = NGUITools.AddChild(GameManagerBase.s_instance.m_objUIEffectParent, 
            Resources.Load<GameObject>("Balls/ItemInfo/GongJiTiSheng"));
        info.transform.localPosition = GameManagerBase.s_instance.NowPlayer.m_Trans.position * 170;

        yield return new WaitForSeconds(0.5f);
        yield return new WaitForEndOfFrame();

        GameObject.Destroy(info);

        GameManagerBase.s_instance.m_bIsPauseMoving = false;

        {
            GameObject t_goEffect = GameObject.Instantiate(
                            Resources.Load<GameObject>("Effect/Skills/eff_act_049"),
                            GameManagerBase.s_instance.NowPlayer.m_Trans.position + new Vector3(-0.35f, -0.35f),
                            Quaternion.identity) as GameObject;

            // The offset is applied in world space before parenting, and the parent link then
            // makes the effect follow the player.
            t_goEffect.transform.parent = GameManagerBase.s_instance.NowPlayer.m_Trans;

            // A new Guid for each use gives each buff its own id, so two pickups add two separate
            // list entries.
            Buff bf1 = new Buff(Guid.NewGuid(), 1, t_goEffect, 5000, SkillValueType.Percent);
            bf1.m_eType = BUFFTYEP.ATTACK;

            GameManagerBase.s_instance.NowPlayer.m_lstBuff.Add(bf1);
        }
    }
}
