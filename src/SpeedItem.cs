/*
 * Item that, after the shared popup pause, resets the current player's remaining move time to the
 * full amount and sets m_fResetMovement to 1.5. Disposal runs base cleanup, then lowers the non-HP
 * item counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpeedItem : GameItem
{
    public SpeedItem()
    {
        m_eItemType = GameItemType.Speed;
        ShowItem("ItemIcons/img_ma");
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
            Resources.Load<GameObject>("Balls/ItemInfo/SuDuTiSheng"));
        info.transform.localPosition = GameManagerBase.s_instance.NowPlayer.m_Trans.position * 170;

        yield return new WaitForSeconds(0.5f);
        yield return new WaitForEndOfFrame();

        GameObject.Destroy(info);

        GameManagerBase.s_instance.m_bIsPauseMoving = false;

        // This happens only after movement is unpaused, so the refill is not spent during the
        // popup.
        GameManagerBase.s_instance.NowPlayer.m_iPlayerMoveTimeLeft = GameManagerBase.s_instance.NowPlayer.PlayerMoveFullTime;

        GameManagerBase.s_instance.NowPlayer.m_fResetMovement = 1.5f;
    }
}
