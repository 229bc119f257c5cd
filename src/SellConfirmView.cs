/*
 * Asks the player to confirm selling one card and shows the money and soul the sale yields.
 * ShowUp(pCard) stores the card. Init computes both amounts through LuaFormulae from the card's
 * star type, level and intensify value. The Sell button hides the popup and sends CardSell with
 * the card's slot.
 */
using UnityEngine;

public class SellConfirmView : PopUpTypeUIViewBase
{
    UIItemManager m_uiManager;
    GameObject m_objHeadParent;
    UIItemManager m_uiHeadIcon;
    PlayerSingleCard m_pCard;

    public SellConfirmView()
    {
        UIInstance();
    }
    private static SellConfirmView m_instance = null;
    public static SellConfirmView instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SellConfirmView();
            }
            return m_instance;
        }
    }

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Card/SellConfirm"));
        NGUITools.AdjustDepth(m_objSelf, 250);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        m_objHeadParent = m_uiManager["obj_headParent"] as GameObject;
        // One icon is created here and reused for every card shown.
        GameObject _obj = NGUITools.AddChild(m_objHeadParent, Resources.Load<GameObject>("Other/GameIcon"));
        m_uiHeadIcon = _obj.GetComponent<UIItemManager>();

        m_uiManager["onclick_CloseBtn"] = new EventDelegate(OnCloseBtn);
        m_uiManager["onclick_SellBtn"] = new EventDelegate(OnSellBtn);
    }
    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }
    public void ShowUp(PlayerSingleCard pCard)
    {
        m_pCard = pCard;
        ShowUp();
    }
    public override void Hide()
    {
        base.Hide();
    }

    void Init()
    {
        uint moneyPoint = LuaFormulae.instance.CalcCardSalePrice((byte)m_pCard.m_eStarType, m_pCard.m_cardLv, m_pCard.m_byIntensify);
        // Soul yield depends on star type and intensify only, not on level.
        uint soulPoint = LuaFormulae.instance.CalcCardSaleSoul((byte)m_pCard.m_eStarType, m_pCard.m_byIntensify);
        m_uiManager["label_MoneyPoint"] = moneyPoint.ToString();
        m_uiManager["label_SoulPoint"] = soulPoint.ToString();
        // The special soul is shown only when its code is nonzero and its count is positive; the
        // background grows from 550 to 710 to make room for the icon.
        if (m_pCard.m_dwSpecialSoulCode != 0 && m_pCard.m_wSpecialSoulNum > 0)
        {
            m_objHeadParent.SetActive(true);
            PlayerSingleItem pItem = new PlayerSingleItem(m_pCard.m_dwSpecialSoulCode, m_pCard.m_wSpecialSoulNum);
            pItem.SetIcon(m_uiHeadIcon);
            m_uiManager["height_bg"] = 710;
        }
        else
        {
            m_objHeadParent.SetActive(false);
            m_uiManager["height_bg"] = 550;
        }
    }
    void OnCloseBtn()
    {
        Hide();
    }
    void OnSellBtn()
    {
        Hide();
        CardManager.inatance.CardSell(m_pCard.m_slot);
    }
}
