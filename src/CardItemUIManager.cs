/*
 * Holds stateless helpers that write card, item, lineup and team-summary data into named widgets
 * of a passed UIItemManager. It is reached through a lazily created singleton and keeps no state
 * of its own between calls. Most values are localized through Localization.Get or looked up in
 * CoreStaticDataManager tables. SetLineConten adds a main card to a list of cards, sums combat, HP
 * and per-arm attack, and packs the nonzero arm types into the first arm rows.
 */
using UnityEngine;
using System.Collections.Generic;


public class CardItemUIManager 
{
    private const uint DIAMOND_REWARD_ITEM_CODE = 100001;
    private const uint MONEY_REWARD_ITEM_CODE = 100002;
    private const uint ENERGY_REWARD_ITEM_CODE = 100003;
    private const uint SOULPOINT_REWARD_ITEM_CODE = 100004;
    private const uint PVPPOINT_REWARD_ITEM_CODE = 100005;
    private const uint FRIENDPOINT_REWARD_ITEM_CODE = 100006;

    public CardItemUIManager()
    { }

    private static CardItemUIManager m_instance = null;
    public static CardItemUIManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new CardItemUIManager();
            }
            return m_instance;
        }
    }
    /// <summary>
    /// The level label reads "current/max", for example "12/60". Only the Through attack type gets
    /// img_through, and every other type gets img_eject.
    /// </summary>
    public void SetCardBagCard(PlayerSingleCard card, UIItemManager _ui)
    {
        _ui["label_CardName"] = Localization.Get(card.m_szCardName);
        _ui["label_CardLv"] = string.Format("{0}/{1}", card.m_cardLv, card.m_cardMaxLv) ;
        _ui["label_CardZhandouli"] = card.m_AllCombat.ToString();

        if (card.m_eCardAttackType == CardAttackType.eCardAttackType_Through)
        {
            _ui["sprite_AttackType"] = "img_through";
        }
        else
        {
            _ui["sprite_AttackType"] = "img_eject";
        }


    }

    /// <summary>
    /// Reads row lineUp of PlayerBattleArray, where each entry is a card slot resolved through
    /// GetPlayerSingleCard, and fills HeadIcon0 upward with one icon per column. The helper card
    /// always goes to HeadIcon3, so three columns fill icons 0 to 3 with no gap.
    /// </summary>
    public void SetCardLine(ushort lineUp, PlayerSingleCard helpCard, UIItemManager _ui)
    {
        for (int i = 0; i < CoreDataManager.instance.PlayerBattleArray.GetLength(1); i++)
        {
            PlayerSingleCard player = CoreDataManager.instance.GetPlayerSingleCard( CoreDataManager.instance.PlayerBattleArray[lineUp, i]);

            player.SetIcon(_ui["HeadIcon" + i] as UIItemManager);
        }
        helpCard.SetIcon(_ui["HeadIcon" + 3] as UIItemManager);
    }

    public void SetItemBagItem(PlayerSingleItem item,UIItemManager _ui)
    {
        _ui["label_itemName"] = Localization.Get(item.m_itemName);
        _ui["label_itemContent"] = Localization.Get(item.m_description);
    }

    /// <summary>
    /// The unique skill supplies the name and the cooldown text, for example cooldown 3 becomes
    /// "3CD". The assist skill supplies the description and the icon texture, and both IDs must
    /// exist in m_dicSkills.
    /// </summary>
    public void SetPVELineUp(UIItemManager _ui, PlayerSingleCard m_pPlayer)
    {


        _ui ["sprite_AttackType"] = m_pPlayer.m_eCardAttackType == CardAttackType.eCardAttackType_Through ? "img_through" : "img_eject";
        _ui ["label_MainSkillName"] = Localization.Get(CoreStaticDataManager.instance.m_dicSkills[m_pPlayer.m_dwUniqueSkillID].m_szName);
        _ui ["label_SkillCD"] = CoreStaticDataManager.instance.m_dicSkills[m_pPlayer.m_dwUniqueSkillID].m_bySkillCD + "CD";
        _ui ["label_HelpSkillContent"] = Localization.Get(CoreStaticDataManager.instance.m_dicSkills[m_pPlayer.m_dwAssistSkillID].m_szDescription);
        _ui ["sprite2d_HelpIcon"] = CoreStaticDataManager.instance.GetResourceTextureById(CoreStaticDataManager.instance.m_dicSkills[m_pPlayer.m_dwAssistSkillID].m_dwTextureID);
    }


	/// <summary>
	/// mainPlayer may be null. In that case the captain skill label is emptied and no main card is
	/// counted in the totals, while every card in m_lstPlayers is always counted.
	/// </summary>
	public void SetLineConten(UIItemManager _ui,PlayerSingleCard mainPlayer, List<PlayerSingleCard> m_lstPlayers)
	{
        //显示队伍总数值和兵种信息

        List<PlayerSingleCard> totalCards = new List<PlayerSingleCard>();
        if (mainPlayer == null)
        {
            _ui["label_MainCardSkill"] = string.Empty;
        }
        else
        {
            _ui["label_MainCardSkill"] = Localization.Get(CoreStaticDataManager.instance.m_dicSkills[mainPlayer.m_dwCaptainSkillID].m_szDescription);
			totalCards.Add (mainPlayer);
        }

       
        for (int i = 0; i < m_lstPlayers.Count; i++)
        {
			totalCards.Add( m_lstPlayers[i]);
        }


        uint lineAllCombat = 0;
        uint lineAllHp = 0;

        uint arrowAttack = 0;
        uint cavalryAttack = 0;
        uint infantryAttack = 0;
        uint schemerAttack = 0;
        uint planAttack = 0;

		// Totals are accumulated as uint. Each card's m_AllAttack goes to the bucket of its arm
		// type, and a type with no matching case adds only to combat and HP.
		for (int i = 0; i < totalCards.Count; i++)
		{

			lineAllCombat += totalCards[i].m_AllCombat;
			lineAllHp     += totalCards[i].m_AllHp;

            switch (totalCards[i].m_eArmType)
            {
                case ArmType.eArmyType_Cavalry:
                    cavalryAttack += totalCards[i].m_AllAttack;
                    break;
                case ArmType.eArmType_Arrow:
                    arrowAttack += totalCards[i].m_AllAttack;
                    break;
                case ArmType.eArmyType_Infantry:
                    infantryAttack += totalCards[i].m_AllAttack;
                    break;
                case ArmType.eArmyType_Plan:
                    planAttack += totalCards[i].m_AllAttack;
                    break;
                case ArmType.eArmyType_Schemer:
                    schemerAttack += totalCards[i].m_AllAttack;
                    break;
            }

		}

        // index packs the shown arm rows with no gaps, in the fixed order cavalry, infantry,
        // arrow, plan and schemer, and skips zero totals. With only infantry 500 and schemer 200,
        // obj_Arms0 shows infantry, obj_Arms1 shows the trick icon, and rows 2 and 3 are hidden.
        int index = 0;
        if (cavalryAttack != 0)
        {
            GameObject armObj = _ui["obj_Arms" + index] as GameObject;

            armObj.SetActive(true);
            UILabel attackLabel = armObj.transform.FindChild("label_attackNum").GetComponent<UILabel>();
            attackLabel.text = cavalryAttack.ToString();
            UISprite armSprite = armObj.transform.FindChild("sprite_arm").GetComponent<UISprite>();
            armSprite.spriteName = "icon_cavalry";
            ++index;

        }
        if (infantryAttack != 0)
        {
            GameObject armObj = _ui["obj_Arms" + index] as GameObject;

            armObj.SetActive(true);
            UILabel attackLabel = armObj.transform.FindChild("label_attackNum").GetComponent<UILabel>();
            attackLabel.text = infantryAttack.ToString();
            UISprite armSprite = armObj.transform.FindChild("sprite_arm").GetComponent<UISprite>();
            armSprite.spriteName = "icon_infantry";
            ++index;
        }
        if (arrowAttack != 0)
        {
            GameObject armObj = _ui["obj_Arms" + index] as GameObject;

            armObj.SetActive(true);
            UILabel attackLabel = armObj.transform.FindChild("label_attackNum").GetComponent<UILabel>();
            attackLabel.text = arrowAttack.ToString();
            UISprite armSprite = armObj.transform.FindChild("sprite_arm").GetComponent<UISprite>();
            armSprite.spriteName = "icon_bow";
            ++index;
        }
        if (planAttack != 0)
        {
            GameObject armObj = _ui["obj_Arms" + index] as GameObject;

            armObj.SetActive(true);
            UILabel attackLabel = armObj.transform.FindChild("label_attackNum").GetComponent<UILabel>();
            attackLabel.text = planAttack.ToString();
            UISprite armSprite = armObj.transform.FindChild("sprite_arm").GetComponent<UISprite>();
            armSprite.spriteName = "icon_strategy";
            ++index;
        }
        if (schemerAttack != 0)
        {
            GameObject armObj = _ui["obj_Arms" + index] as GameObject;

            armObj.SetActive(true);
            UILabel attackLabel = armObj.transform.FindChild("label_attackNum").GetComponent<UILabel>();
            attackLabel.text = schemerAttack.ToString();
            UISprite armSprite = armObj.transform.FindChild("sprite_arm").GetComponent<UISprite>();
            armSprite.spriteName = "icon_trick";
            ++index;
        }

        // Hides the unused rows from index up to obj_Arms3, which clears rows left active by an
        // earlier call.
        for (int i = index; i < 4; i++)
        {
            GameObject otherArmObj = _ui["obj_Arms" + i] as GameObject;

            otherArmObj.SetActive(false);
        }
        _ui["label_Attack"] = lineAllCombat;
        _ui["label_Hp"] = lineAllHp;
	}

    /// <summary>
    /// Maps an arm type to its icon sprite, and any type not listed returns "icon_bow".
    /// </summary>
    public string GetArmType(ArmType m_eArmType)
    {
        switch (m_eArmType)
        {
            case ArmType.eArmType_Arrow:
                return "icon_bow";
            case ArmType.eArmyType_Cavalry:
                return "icon_cavalry";
            case ArmType.eArmyType_Infantry:
                return "icon_infantry";
            case ArmType.eArmyType_Schemer:
                return "icon_trick";
            case ArmType.eArmyType_Plan:
                return "icon_strategy";
        }
        return "icon_bow";
    }
	/// <summary>
	/// Maps an arm type to a coloured ball sprite, and a type not listed returns "icon_bow".
	/// </summary>
	public string GetArmTypeByLight (ArmType m_eArmType)
	{
		switch (m_eArmType)
		{
		case ArmType.eArmType_Arrow:
			return "img_ball_blue";
		case ArmType.eArmyType_Cavalry:
			return "img_ball_red";
		case ArmType.eArmyType_Infantry:
			return "img_ball_green";
		case ArmType.eArmyType_Schemer:
			return "img_ball_purple";
		case ArmType.eArmyType_Plan:
			return "img_ball_yellow";
		}
		return "icon_bow";
	}
}
