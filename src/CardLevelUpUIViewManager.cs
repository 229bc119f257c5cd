/*
 * Lets the player feed level-up items to one card and shows its level, experience and attributes.
 * UIInstance builds a fixed pool of 15 item cells once and hands them to an InfinityScroolView,
 * which calls OnScrollViewChange to bind pooled cell arrIndex to list entry realIndex as rows
 * scroll. Init reloads the card's cost, experience figures and the item list, then resizes the
 * scroll view. A cell click runs the checks in OnUseItem and sends CardDevour. Card command
 * message 4 triggers OnCardUpdated, which re-reads the card, plays feedback and runs Init again.
 */
using UnityEngine;
using System.Collections.Generic;
public class CardLevelUpUIViewManager : MainTypeUIViewBase
{
    /// <summary>
    /// Used as the number of items per scroll row (the row-count divisor in Init), and together
    /// with the next constant it sizes the pool at 5 * 3 = 15 cells.
    /// </summary>
    private const int MAX_ItemBAG_INSTANCE_ROW_COUNT = 5;
    private const int MAX_ItemBAG_INSTANCE_LINE_COUNT = 3;
    private UIItemManager m_uiManager;

    private UIItemManager m_uiAttribute;

    private UIItemManager m_uiCardHeadIcon;

    private CardAttributeUI m_cAttributeUI;
    private InfinityScroolView m_infinityScrollView;
    private UIGrid m_grid;
    private PlayerSingleCard m_pCard;

    private List<PlayerSingleItem> m_lstItems;
    private GameObject[] m_arrItemObjs;
    private UIItemManager[] m_arrItemUIs;
    private UIItemManager[] m_arrItemIconUIs;
    private UIEventTrigger[] m_arrItemETs;

    /// <summary>
    /// Cached by Init and read by OnUseItem, so the money check uses the cost shown for the current
    /// level.
    /// </summary>
    private uint m_dwNeedMoney;

    private static CardLevelUpUIViewManager m_instance = null;
    public static CardLevelUpUIViewManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new CardLevelUpUIViewManager();
            }
            return m_instance;
        }
    }
    public CardLevelUpUIViewManager()
    {
		UIInstance ();
    }
    protected override void UIInstance()
    {
        GameObject prefab = Resources.Load<GameObject>("Card/CardLevelUpPanel");
        m_objSelf = UIManager.instance.InstanceUI(prefab);

        NGUITools.AdjustDepth(m_objSelf, 100);
        
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        



        GameObject tempAttGo = NGUITools.AddChild((GameObject)m_uiManager ["obj_attributeParent"], Resources.Load<GameObject>("Card/Attribute"));
        NGUITools.AdjustDepth(tempAttGo, 100);
        m_uiAttribute = tempAttGo.GetComponent<UIItemManager>();
        m_uiManager["btn_Back"] = new EventDelegate (Back);

        m_cAttributeUI = new CardAttributeUI(m_uiAttribute);

        GameObject tempHeadIcon = NGUITools.AddChild((GameObject)m_uiManager ["obj_headParent"], Resources.Load<GameObject>("Other/GameIcon"));
        m_uiCardHeadIcon = tempHeadIcon.GetComponent<UIItemManager>();


        GameObject tempItemObj = (GameObject)m_uiManager ["obj_ItemParent"];
        m_grid = tempItemObj.GetComponent<UIGrid>();
        // The scroll view sits on the parent of the item grid, not on the grid object itself.
        m_infinityScrollView = tempItemObj.transform.parent.GetComponent<InfinityScroolView>();
        m_arrItemObjs = new GameObject[MAX_ItemBAG_INSTANCE_ROW_COUNT * MAX_ItemBAG_INSTANCE_LINE_COUNT];
        m_arrItemIconUIs = new UIItemManager[MAX_ItemBAG_INSTANCE_ROW_COUNT * MAX_ItemBAG_INSTANCE_LINE_COUNT];
        m_arrItemETs = new UIEventTrigger[MAX_ItemBAG_INSTANCE_ROW_COUNT * MAX_ItemBAG_INSTANCE_LINE_COUNT];
        m_arrItemUIs = new UIItemManager[MAX_ItemBAG_INSTANCE_ROW_COUNT * MAX_ItemBAG_INSTANCE_LINE_COUNT];
        for (int i = 0; i < MAX_ItemBAG_INSTANCE_ROW_COUNT * MAX_ItemBAG_INSTANCE_LINE_COUNT; i++)
        {
            m_arrItemObjs[i] = NGUITools.AddChild(tempItemObj,Resources.Load<GameObject>("Item/LevelUpItemIcon"));
            m_arrItemUIs[i] = m_arrItemObjs[i].GetComponent<UIItemManager>();
            // Each pooled cell gets its own GameIcon child, which OnScrollViewChange fills with
            // the bound item's icon.
            GameObject tempIconObj = NGUITools.AddChild(m_arrItemObjs[i],Resources.Load<GameObject>("Other/GameIcon"));
            m_arrItemIconUIs[i] = tempIconObj.GetComponent<UIItemManager>();
            m_arrItemETs[i] = m_arrItemObjs[i].GetComponent<UIEventTrigger>();
        }

        m_grid.Reposition();

        // From here on the scroll view drives cell contents, so m_lstItems must be loaded (by
        // Init) before it asks for cells.
        m_infinityScrollView.OnCellChange = new InfinityScroolView.SDelegate(OnScrollViewChange);



        //注册消息

		SocketMessageEvent.instance[SocketMessageConverter.MakeWord((int)GAME_CMD_TYPE.GAME_CMD_CARD, 4)] = new System.EventHandler(OnCardUpdated);
        
    }
    public override void ShowUp()
    {
        base.ShowUp();
        Init();


    }
    public void ShowUp(PlayerSingleCard pCard)
    {
        // The card is fetched by slot from CoreDataManager, so the panel works on the stored copy
        // rather than the passed object.
        m_pCard = CoreDataManager.instance.GetPlayerSingleCard(pCard.m_slot);
        ShowUp();
    }

    private void Init()
    {
        // The money cost comes from the Lua formula, using the card's current level and star type.
        m_dwNeedMoney = LuaFormulae.instance.expendMoney(m_pCard.m_cardLv, m_pCard.m_eStarType, 1);
        m_uiManager["label_NeedMoney"] = m_dwNeedMoney.ToString();
        m_uiManager["label_CardLevel"] = m_pCard.m_cardLv.ToString();
        // At the top level m_cardNextExp is 0 and the bar shows full.
        m_uiManager["ExpSlider"] = m_pCard.m_cardNextExp == 0 ? 1f : (float)m_pCard.m_cardNowExp / (float)m_pCard.m_cardNextExp;

        // At max level both remaining-exp labels show "0". Otherwise next-level need is next minus
        // current exp, and total need is the table's exp at max level for this star type minus
        // m_cardExp.
        if (m_pCard.m_cardLv == m_pCard.m_cardMaxLv)
        {
            m_uiManager["NextNeedExp"] = "0";
            m_uiManager["MaxNeedExp"] = "0";
        }
        else
        {
            m_uiManager["NextNeedExp"] = m_pCard.m_cardNextExp - m_pCard.m_cardNowExp;
            // Star types map to columns by subtracting one, so star 1 reads column 0; a table
            // value of 5000 with m_cardExp 1200 shows 3800.
            m_uiManager["MaxNeedExp"] = CoreStaticDataManager.instance.m_cardExp[m_pCard.m_cardMaxLv].needExp[(byte)m_pCard.m_eStarType - 1] - m_pCard.m_cardExp;
        }

        m_lstItems = CoreDataManager.instance.GetPlayerLevelUpItems();
        // Ceiling division gives the number of rows of five, so 12 items give (12 + 4) / 5 = 3
        // rows, and an empty list gives 0.
        m_infinityScrollView.Init((m_lstItems.Count + MAX_ItemBAG_INSTANCE_ROW_COUNT - 1) / MAX_ItemBAG_INSTANCE_ROW_COUNT);
        m_cAttributeUI.SetValue(m_pCard);
        m_pCard.SetIcon(m_uiCardHeadIcon);
    }
    private void OnScrollViewChange(int arrIndex, int realIndex)
    {
        // Cells past the end of the list, such as the unfilled part of the last row, are hidden
        // instead of left showing an older item.
        if (realIndex < m_lstItems.Count)
        {

            m_arrItemObjs[arrIndex].SetActive(true);
            m_lstItems[realIndex].SetIcon(m_arrItemIconUIs[arrIndex]);
            SetIconDescription(arrIndex, realIndex);
            // Recycled cells keep their triggers, so the old click is cleared before the new one
            // is added. The lambda captures this call's realIndex, so each binding points at its
            // own item.
            m_arrItemETs[arrIndex].onClick.Clear() ;
            m_arrItemETs[arrIndex].onClick.Add(new EventDelegate (() => { OnUseItem(realIndex); } ));
            
        }
        else
        {
            m_arrItemObjs[arrIndex].SetActive(false);
        }
    }

    /// <summary>
    /// Builds "key +value" for the cell. Experience items show "EXP +n", while speed, crit and
    /// block values are divided by 100, and crit and block add "%", so 150 shows "1.5%". Types not
    /// listed leave both parts empty, which gives " +".
    /// </summary>
    private void SetIconDescription(int arrIndex, int realIndex)
    {
        string descriptionKey = string.Empty;
        string descriptionValue = string.Empty;
        switch (m_lstItems[realIndex].m_itemType)
        {
            case ItemType.eItemType_CardExp://卡牌经验
                descriptionKey = "EXP";
                descriptionValue = m_lstItems[realIndex].m_dwDevourExp.ToString();
                break;
            case ItemType.eItemType_Attribute://卡牌属性
                switch (m_lstItems[realIndex].m_eSwallowAttrType)
                {
                    case ATTR_TYPE.eATTR_ATTACK://攻击
                        descriptionKey = Localization.Get("13109");
                        descriptionValue = m_lstItems[realIndex].m_dwSwallowAttrValue.ToString();
                        break;
                    case ATTR_TYPE.eATTR_HP://生命
                        descriptionKey = Localization.Get("13108");
                        descriptionValue = m_lstItems[realIndex].m_dwSwallowAttrValue.ToString();
                        break;
                    case ATTR_TYPE.eATTR_SPEED://速度
                        descriptionKey = Localization.Get("13110");
                        descriptionValue = ((float)m_lstItems[realIndex].m_dwSwallowAttrValue / 100).ToString();
                        break;
                    case ATTR_TYPE.eATTR_CRITICAL_RATIO:
                        descriptionKey = Localization.Get("13111");
						descriptionValue = ((float)m_lstItems[realIndex].m_dwSwallowAttrValue / 100)+"%";
                        break;
                    case ATTR_TYPE.eATTR_BLOCK_RATIO://闪避
                        descriptionKey = Localization.Get("13112");
						descriptionValue = ((float)m_lstItems[realIndex].m_dwSwallowAttrValue / 100)+"%";
                        break;
                }
                break;
        }
        m_arrItemUIs[arrIndex]["label_description"] = string.Format("{0} +{1}", descriptionKey, descriptionValue);
    }

    /// <summary>
    /// Checks run in order: a pending reply, then money, then an exp item on a max-level card, then
    /// the per-attribute cap. The first failure shows a warning (except the silent pending case)
    /// and sends nothing.
    /// </summary>
    private void OnUseItem(int realIndex)
    {
        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }

        if (m_dwNeedMoney > CoreDataManager.instance.Money)
        {
            WarnManager.instance.ShowUp(Localization.Get("113107"), Localization.Get("btn_ok"), null);
            return;
        }

        if ((m_pCard.m_cardLv == m_pCard.m_cardMaxLv) && (m_lstItems[realIndex].m_itemType == ItemType.eItemType_CardExp))//满级了
        {
            WarnManager.instance.ShowUp(Localization.Get("113108"), Localization.Get("btn_ok"), null);
            return;
        }

        // Each attribute item is refused once the card's extra value for that attribute reaches
        // its append cap. Every cap uses the same message as the max-level case, and attribute
        // types not listed go straight through to the request.
        if (m_lstItems[realIndex].m_itemType == ItemType.eItemType_Attribute)
        {
            switch (m_lstItems[realIndex].m_eSwallowAttrType)
            {
                case ATTR_TYPE.eATTR_ATTACK://攻击
                    if (m_pCard.m_cardExtraAttack >= m_pCard.m_dwMaxAttackAppendAttrValue)
                    {
                        WarnManager.instance.ShowUp(Localization.Get("113108"), Localization.Get("btn_ok"), null);
                        return;
                    }
                    break;
                case ATTR_TYPE.eATTR_HP://生命
                    if (m_pCard.m_cardExtraHp >= m_pCard.m_dwMaxHPAppendAttrValue)
                    {
                        WarnManager.instance.ShowUp(Localization.Get("113108"), Localization.Get("btn_ok"), null);
                        return;
                    }
                    break;
                case ATTR_TYPE.eATTR_SPEED://速度
                    if (m_pCard.m_cardExtraSpeed >= m_pCard.m_dwMaxSpeedAppendAttrValue)
                    {
                        WarnManager.instance.ShowUp(Localization.Get("113108"), Localization.Get("btn_ok"), null);
                        return;
                    }
                    break;
                case ATTR_TYPE.eATTR_CRITICAL_RATIO:
                    if (m_pCard.m_cardExtraCriticalRatio >= m_pCard.m_wMaxCriticalAppendAttrRatio)
                    {
                        WarnManager.instance.ShowUp(Localization.Get("113108"), Localization.Get("btn_ok"), null);
                        return;
                    }
                    break;
                case ATTR_TYPE.eATTR_BLOCK_RATIO://闪避
                     if (m_pCard.m_cardExtraBlockRatio >= m_pCard.m_wMaxBlockAppendAttrRatio)
                    {
                        WarnManager.instance.ShowUp(Localization.Get("113108"), Localization.Get("btn_ok"), null);
                        return;
                    }
                    break;
            }
        }

        CardManager.inatance.CardDevour(m_pCard.m_slot, m_lstItems[realIndex].m_id);
    }

    private void OnCardUpdated(object sender, System.EventArgs e)
    {
        // Plays the sound and the level-up effect on every card-update message, then re-reads the
        // card by slot before Init uses it.
        SoundManager.instance.PlaySound(100007);

        m_pCard = CoreDataManager.instance.GetPlayerSingleCard(m_pCard.m_slot);


        GameObject levelUpEff = NGUITools.AddChild((GameObject)m_uiManager ["obj_headParent"], Resources.Load<GameObject>("Effect/Skills/eff_outui_013"));

        NGUITools.AdjustDepth(levelUpEff, 100);

        // The effect object is parented to the head icon area and is destroyed after 0.6 seconds,
        // so repeated updates do not pile up effects.
        UnityEngine.Object.DestroyObject(levelUpEff, 0.6f);

        Init();

    }
    /// <summary>
    /// Returns to the card detail view through its parameterless ShowUp.
    /// </summary>
    private void Back()
    {

        CardDetailUIViewManager.instance.ShowUp();
    }
}
