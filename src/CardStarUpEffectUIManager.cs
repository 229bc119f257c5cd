/*
 * Plays a star-up result screen that shows the card's current main texture beside the texture of
 * the card it becomes, and returns to the card detail view when dismissed. ShowUp(card) must set
 * m_cPlayerCard before Init reads it. Every ShowUp builds a fresh panel from the StarUpEffect
 * resource, and Hide destroys it instead of deactivating it, so each showing starts from a new
 * instance.
 */
using UnityEngine;

public class CardStarUpEffectUIManager : UIViewBase
{
    private UIItemManager m_uiManager;

    public PlayerSingleCard m_cPlayerCard;

    private static CardStarUpEffectUIManager m_instance = null;
    public static CardStarUpEffectUIManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new CardStarUpEffectUIManager();
            }
            return m_instance;
        }
    }

    protected override void UIInstance()
    {
        base.UIInstance();
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Effect/UI/StarUpEffect"));
        NGUITools.AdjustDepth(m_objSelf, 350);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        m_uiManager["StarUpBack"] = new EventDelegate(StarUpEffectBack);
    }

    private void Init()
    {
        m_uiManager["Character"] = CoreStaticDataManager.instance.GetResourceTextureById(CoreStaticDataManager.instance.m_dicCards[m_cPlayerCard.m_ID].m_dwMainTextureID);
        m_uiManager["Character2"] = CoreStaticDataManager.instance.GetResourceTextureById(CoreStaticDataManager.instance.m_dicCards[m_cPlayerCard.m_dwNextId].m_dwMainTextureID);
    }

    public void ShowUp(PlayerSingleCard m_cPlayer)
    {
        m_cPlayerCard = m_cPlayer;
        ShowUp();
    }

    public override void ShowUp()
    {
        UIInstance();
        Init();
    }


    public override void Hide()
    {
        Object.Destroy(m_objSelf);
    }

    public void StarUpEffectBack()
    {
        Hide();
        // Looks the card up again by its slot, so the detail view gets whatever CoreDataManager
        // now holds for that slot instead of the object passed to ShowUp.
        PlayerSingleCard cp = CoreDataManager.instance.GetPlayerSingleCard(m_cPlayerCard.m_slot);
        CardDetailUIViewManager.instance.ShowUp(cp,false);
    }

}
