/*
 * Fills the NGUI card detail panel for one player card: icon, name, level, skills, assist power,
 * attack type and card type. The constructor creates the icon object once. Init can then be called
 * for each card shown, and it writes the values through the UIItemManager string indexer.
 */
using UnityEngine;

public class InGameCardDetailView
{
    private GameObject cardObj;
    private UIItemManager m_uiManager;

    public InGameCardDetailView(UIItemManager _ui)
	{
        m_uiManager = _ui;
        cardObj = NGUITools.AddChild(m_uiManager["SingleCardIconParent"] as GameObject, Resources.Load<GameObject>("Other/GameIcon"));
        // Raises the icon's widget depth by 250 so it is drawn over the panel's lower-depth
        // widgets.
        NGUITools.AdjustDepth(cardObj, 250);
	}

    public void Init(PlayerSingleCard pCard)
    {
        pCard.SetIcon(cardObj.GetComponent<UIItemManager>());
        m_uiManager["CardNameLabel"] = Localization.Get(pCard.m_szCardName);
        m_uiManager["CardLvLabel"] = "LV" + pCard.m_cardLv + "/" + Localization.Get("10034") + pCard.m_cardMaxLv;
        // The main and assist skills, and the passive skill when one is set, are looked up by id
        // in the static skill table.
        StaticSkill ss = CoreStaticDataManager.instance.m_dicSkills[pCard.m_dwUniqueSkillID];
        m_uiManager["MainSkillDescription"] = Localization.Get(ss.m_szDescription);
        m_uiManager["MainSkillCDLabel"] = ss.m_bySkillCD;

        // A passive skill id of 0 means the card has none, so a localized placeholder is shown
        // instead.
        if (pCard.m_dwPassivitySkillID != 0)
        {
            StaticSkill ss1 = CoreStaticDataManager.instance.m_dicSkills[pCard.m_dwPassivitySkillID];
            m_uiManager["CardPSkillLabel"] = Localization.Get(ss1.m_szName);
        }
        else
        {
            m_uiManager["CardPSkillLabel"] = Localization.Get("ui_generals_view_nopassiveskill");
        }

        StaticSkill ss2 = CoreStaticDataManager.instance.m_dicSkills[pCard.m_dwAssistSkillID];
        m_uiManager["FriendlySkillDescription"] = Localization.Get(ss2.m_szDescription);
        m_uiManager["FriendlySkillIcon"] = CoreStaticDataManager.instance.GetResourceTextureById(ss2.m_dwTextureID);

        uint att = 0;
        // Assist power comes from the first sub-skill. An absolute value is used as it is; any
        // other value is read per ten thousand of the card's total attack, so 2500 with an attack
        // of 8000 gives 2000.
        if (ss2.m_cSubSkills[0].m_eValueType == SkillValueType.Absolutely)
        {
            att = (uint)ss2.m_cSubSkills[0].m_dwValue;
        }
        else
        {
            att = (uint)(ss2.m_cSubSkills[0].m_dwValue / 10000f * pCard.m_AllAttack);
        }

        // Large values are shortened with integer division, which truncates: 2000 shows as "2K"
        // and 1999999 as "1M".
        if (att >= 1000000)
        {
            m_uiManager["FriendlyPower"] = string.Format("{0}M", att / 1000000);
        }
        else if (att >= 1000)
        {
            m_uiManager["FriendlyPower"] = string.Format("{0}K", att / 1000);
        }
        else
        {
            m_uiManager["FriendlyPower"] = att.ToString();
        }
        // Attack types other than these two leave the sprite unchanged.
        if (pCard.m_eCardAttackType == CardAttackType.eCardAttackType_Catapult)
        {
            m_uiManager["BallAttackTypeSprite"] = "img_eject";
        }
        else if (pCard.m_eCardAttackType == CardAttackType.eCardAttackType_Through)
        {
            m_uiManager["BallAttackTypeSprite"] = "img_through";
        }
        m_uiManager["CardXXLabel"] = GetCardType(pCard.m_eCardType);
    }

    public string GetCardType(CardType cardType)
    {
        // None, Max and any unlisted value give an empty label.
        switch (cardType)
        {
            case CardType.eCardType_None:
            case CardType.eCardType_Max: return string.Empty;
            case CardType.eCardType_Attack: return Localization.Get("ui_generals_view_menggong");
            case CardType.eCardType_Speed: return Localization.Get("ui_generals_view_suzhan");
            case CardType.eCardType_Normal: return Localization.Get("ui_generals_view_pinghengxing");
            case CardType.eCardType_Schemer: return Localization.Get("ui_generals_view_moulue");
            default: return string.Empty;
        }
    }
}
