/*
 * Shows the three equipment slots of one player card and lets the player upgrade each slot with
 * PVP points. The singleton constructor builds the panel once from prefabs through UIInstance,
 * then registers OnEquipmentUpgradeSuccess for card command message 16. ShowUp(PlayerSingleCard)
 * must run before the parameterless ShowUp, because Init reads m_cPlayerCard to fill the head
 * icon, the attribute block and every equipment slot. An enabled upgrade button calls
 * EquipBaptizeBtn, which checks cost and pending traffic before asking CardManager to upgrade. The
 * success message re-reads the card by slot and runs Init again.
 */
using UnityEngine;
using System.Collections;
using System;

public class CardEquipUIManager : MainTypeUIViewBase
{
    /// <summary>
    /// Sets the length of the four per-slot arrays and the loop count in UIInstance and Init, so
    /// the card's m_arrEquip needs at least this many entries.
    /// </summary>
    public const uint MAX_EQUIP_NUM = 3;
    public UIItemManager m_uiManager;

    public GameObject obj_EquipParent;
    public GameObject[] m_arrObjEquips;//[3]
    public UIItemManager[] m_arrEquipUIs;//[3]

    public GameObject m_objHeadIcon;
    public UIItemManager m_uiHeadIcon;

	public PlayerSingleCard m_cPlayerCard;
    public GameObject[] m_arrObjEquipIcons;//[3]
    public UIItemManager[] m_arrUIEquipIcons;//[3]

    private UIItemManager m_uiDetailAttribute;
    private CardAttributeUI m_cAttributeUI;
    /// <summary>
    /// Lazily created on the first read of instance, and that first read also builds the whole
    /// panel and registers the message handler.
    /// </summary>
    private static CardEquipUIManager m_instance = null;
    public static CardEquipUIManager instance
    {
        get 
        {
            if (m_instance == null)
            {
                m_instance = new CardEquipUIManager();
            }
            return m_instance;
        }
    }
    public CardEquipUIManager()
    {
		// The UI is built before the handler is registered, so an upgrade reply never finds
		// missing widgets.
		UIInstance ();
        //注册消息
		SocketMessageEvent.instance[SocketMessageConverter.MakeWord((int)GAME_CMD_TYPE.GAME_CMD_CARD, 16)] = new EventHandler(OnEquipmentUpgradeSuccess);
    }
    protected override void UIInstance()
    {
        GameObject prefab = Resources.Load<GameObject>("Card/CardEquipPanel");
        m_objSelf = UIManager.instance.InstanceUI(prefab);
        NGUITools.AdjustDepth(m_objSelf, 100);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        // The cast binds the delegate to the parameterless ShowUp of MainTypeUIViewBase, so the
        // back button reopens the card detail view without choosing a card.
        m_uiManager["btn_Back"] = new EventDelegate (((MainTypeUIViewBase)CardDetailUIViewManager.instance).ShowUp);

        m_objHeadIcon = NGUITools.AddChild((GameObject)m_uiManager["obj_currHeadParent"], Resources.Load<GameObject>("Other/GameIcon"));
        m_uiHeadIcon = m_objHeadIcon.GetComponent<UIItemManager>();

		obj_EquipParent = (GameObject)m_uiManager ["obj_EquipParent"];
        GameObject tempObj = Resources.Load<GameObject>("Card/Equip");
        m_arrObjEquips = new GameObject[MAX_EQUIP_NUM];
        m_arrEquipUIs = new UIItemManager[MAX_EQUIP_NUM];
        m_arrObjEquipIcons = new GameObject[MAX_EQUIP_NUM];
        m_arrUIEquipIcons = new UIItemManager[MAX_EQUIP_NUM];
        // Each slot is instantiated under obj_EquipParent, with local y set to 0, -300 and -600
        // and its sibling index fixed to the slot order. Each slot gets its own GameIcon child,
        // and the UIGrid Reposition call below lays the slots out again.
        for (int i = 0; i < MAX_EQUIP_NUM; i++)
        {
            m_arrObjEquips[i] = NGUITools.AddChild(obj_EquipParent, tempObj);
            m_arrEquipUIs[i] = m_arrObjEquips[i].GetComponent<UIItemManager>();
            m_arrObjEquips[i].transform.localPosition = new Vector3(0.0f, -i * 300);
            m_arrObjEquips[i].transform.SetSiblingIndex(i);

            GameObject tempIconObj = NGUITools.AddChild((GameObject)m_arrEquipUIs[i]["obj_EquipIconParent"], Resources.Load<GameObject>("Other/GameIcon"));
            m_arrObjEquipIcons[i] = tempIconObj;
            m_arrUIEquipIcons[i] = tempIconObj.GetComponent<UIItemManager>();
        }


        GameObject tempAttGo = NGUITools.AddChild((GameObject)m_uiManager ["obj_attParent"], Resources.Load<GameObject>("Card/Attribute"));
        NGUITools.AdjustDepth(tempAttGo, 100);
        m_uiDetailAttribute = tempAttGo.GetComponent<UIItemManager>();
        // The five attribute title colours are forced to white once here, and Init never changes
        // them.
        m_uiDetailAttribute["color_Tittle_hp"] = Color.white;
        m_uiDetailAttribute["color_Tittle_att"] = Color.white;
        m_uiDetailAttribute["color_Tittle_speed"] = Color.white;
        m_uiDetailAttribute["color_Tittle_crit"] = Color.white;
        m_uiDetailAttribute["color_Tittle_block"] = Color.white;

        m_cAttributeUI = new CardAttributeUI(m_uiDetailAttribute);
        obj_EquipParent.GetComponent<UIGrid>().Reposition();

    }
    public void ShowUp(PlayerSingleCard psc)
    {
        m_cPlayerCard = psc;
        ShowUp();

    }
    public override void ShowUp()
    {
        base.ShowUp();
        Init();

       
    }
    /// <summary>
    /// Rebuilds every label of the panel from m_cPlayerCard. It runs on each ShowUp and after each
    /// upgrade, so every widget it touches must be set on every branch.
    /// </summary>
    public void Init()
    {
        m_cPlayerCard.SetIcon(m_uiHeadIcon);

       m_cAttributeUI.SetValue(m_cPlayerCard);

        m_uiManager["label_PVPPoint"] = CoreDataManager.instance.PVPPoint;

        for (int i = 0; i < MAX_EQUIP_NUM; i++)
        {
            UIItemManager tempUI = m_arrEquipUIs[i];
            tempUI["label_EquipName"] = Localization.Get(m_cPlayerCard.m_arrEquip[i].m_szName);
            m_cPlayerCard.m_arrEquip[i].SetIcon(m_arrUIEquipIcons[i]);
            // % and * have equal precedence and bind left to right, so this is (ID % 10) * 10 plus
            // the baptize value; ID 2013 with baptize value 4 gives 3*10+4 = 34.
            uint level = m_cPlayerCard.m_arrEquip[i].m_dwID % 10 * 10 + m_cPlayerCard.m_arrEquip[i].m_byCurrBaptizeValue;
            tempUI["label_EquipNum"] =  m_cPlayerCard.m_arrEquip[i].m_wSingleBaptize;
            tempUI["label_EquipLv"] = level.ToString();


            // Collects "name+" to value text for nonzero bonuses only. Speed is divided by 100
            // with no sign, while crit, crit damage, block and block damage are divided by 100 and
            // get "%", so 1250 shows as "12.5%".
            Hashtable attr = new Hashtable();
            if (m_cPlayerCard.m_arrEquip[i].m_iHP != 0)
            {
                attr.Add(Localization.Get("ui_generals_equipment_hp") + "+" , m_cPlayerCard.m_arrEquip[i].m_iHP.ToString());//生命
            }

            if (m_cPlayerCard.m_arrEquip[i].m_iSpeed != 0)
            {
                //速度
                attr.Add(Localization.Get("ui_generals_equipment_speed") + "+", (m_cPlayerCard.m_arrEquip[i].m_iSpeed / 100.0f).ToString());
            }

            if (m_cPlayerCard.m_arrEquip[i].m_iAttack!= 0)
            {
                attr.Add(Localization.Get("ui_generals_equipment_attack")  + "+", m_cPlayerCard.m_arrEquip[i].m_iAttack.ToString() );//攻击
            }

            if (m_cPlayerCard.m_arrEquip[i].m_iCritical != 0)
            {
                //暴击
                attr.Add(Localization.Get("ui_generals_equipment_crit") + "+", (m_cPlayerCard.m_arrEquip[i].m_iCritical / 100.0f).ToString() + "%");
            }

            if (m_cPlayerCard.m_arrEquip[i].m_iCriticalValue != 0)
            {
                //暴击伤害
                attr.Add(Localization.Get("ui_generals_equipment_critdmg")  + "+", (m_cPlayerCard.m_arrEquip[i].m_iCriticalValue / 100.0f).ToString() + "%");
            }

            if (m_cPlayerCard.m_arrEquip[i].m_iBlock != 0)
            {
                //闪避
                attr.Add(Localization.Get("ui_generals_equipment_block")  + "+", (m_cPlayerCard.m_arrEquip[i].m_iBlock / 100.0f).ToString() + "%");
            }

            if (m_cPlayerCard.m_arrEquip[i].m_iBlockValue != 0)
            {
                //闪避伤害
                attr.Add(Localization.Get("ui_generals_equipment_blockdmg") + "+" , (m_cPlayerCard.m_arrEquip[i].m_iBlockValue / 100.0f).ToString() + "%");
            }

            string mainAttr = string.Empty;
            // An attribute type not listed leaves the main property name empty.
            switch (m_cPlayerCard.m_arrEquip[i].m_eMainAttrType )
            {
                case ATTR_TYPE.eATTR_ATTACK:
				    mainAttr = Localization.Get("ui_generals_equipment_attack");
                    break;
                case ATTR_TYPE.eATTR_BLOCK_RATIO:
				    mainAttr = Localization.Get("ui_generals_equipment_block");
                    break;
                case ATTR_TYPE.eATTR_BLOCK_VALUE:
				    mainAttr = Localization.Get("ui_generals_equipment_blockdmg");
                    break;
                case ATTR_TYPE.eATTR_CRITICAL_RATIO:
				    mainAttr = Localization.Get("ui_generals_equipment_crit");
                    break;
                case ATTR_TYPE.eATTR_CRITICAL_VALUE:
				    mainAttr = Localization.Get("ui_generals_equipment_critdmg");
                    break;
                case ATTR_TYPE.eATTR_HP:
				    mainAttr = Localization.Get("ui_generals_equipment_hp");
                    break;
                case ATTR_TYPE.eATTR_SPEED:
				    mainAttr = Localization.Get("ui_generals_equipment_speed");
                    break;

            }
            tempUI["label_EquipMainPropName"] = mainAttr;

            tempUI["label_EquipMainPropNum"] = string.Format("+{0}" , m_cPlayerCard.m_arrEquip[i].m_dwAttrNum);
            GameObject[] objAttrs = new GameObject[3];
            // Three bonus rows exist per slot, and row j is shown only when the table has more
            // than j entries.
            for (int j = 0; j < 3; j++)
            {
                objAttrs[j] = tempUI["obj_Prop" + j] as GameObject;
                objAttrs[j].SetActive(j < attr.Count);
            }
            UILabel[] propNameLbs = new UILabel[3];
            UILabel[] propNumLbs = new UILabel[3];
            for (int j = 0; j < 3; j++)
            {
                propNameLbs[j] = objAttrs[j].transform.FindChild("label_EquipAddPropName").GetComponent<UILabel>();
                propNumLbs[j] = objAttrs[j].transform.FindChild("label_EquipAddPropNum").GetComponent<UILabel>();
            }
            int childindex = 0;
            // Hashtable enumeration does not follow insertion order, so which bonus lands in which
            // row is not fixed by the order of the checks above.
            foreach( DictionaryEntry getchild in attr) 
            {
                propNameLbs[childindex].text = getchild.Key.ToString();
                propNumLbs[childindex].text = getchild.Value.ToString();
                childindex++;
            }

            if (attr.Count==0)
            {
                tempUI["active_EquipAddPropTitle"] = false;
            }else
            {
                tempUI["active_EquipAddPropTitle"] = true;
            }

            tempUI["label_Tips"] = Localization.Get (m_cPlayerCard.m_arrEquip [i].m_szDescription);

			GameObject objEquipUp = tempUI["obj_EquipUpBtn"] as GameObject;
			BoxCollider2D box = objEquipUp.GetComponent<BoxCollider2D>();
			UIEventTrigger et = objEquipUp.GetComponent<UIEventTrigger>();
			UILabel label = objEquipUp.transform.FindChild("label_EquipUp").GetComponent<UILabel>();
			// The cap is m_byMaxEquipment from the player-experience table at the player's current
			// level. At or above it, the button is made unclickable by clearing its trigger and
			// disabling its collider, and it is shown grey with the "full" text.
			if ( level>= CoreStaticDataManager.instance.m_dicPlayerExp[CoreDataManager.instance.Level].m_byMaxEquipment )
			{
				et.onClick.Clear();
				box.enabled = false;
				objEquipUp.GetComponent<UISprite>().spriteName="btn_most_grey";
				label.text = Localization.Get("btn_full");
			}
			else
			{
				// Both branches reset collider, sprite and text, because an earlier Init may have
				// left this button in the disabled state.
				box.enabled = true;
				et.onClick.Clear();
				objEquipUp.GetComponent<UISprite>().spriteName="btn_most_green";
				label.text = Localization.Get("btn_generals_view_polish");

                
				// A for-loop variable is shared by all iterations, so each closure captures its
				// own copy; capturing i directly would leave every button seeing 3 after the loop.
				int tIndex = i;
				tempUI["btn_EquipUp"] = new EventDelegate (() =>
                { EquipBaptizeBtn(tIndex); });
			}
        }
    }

    private void EquipBaptizeBtn(int index)
    {
        // The cost per upgrade is the equipment's m_wSingleBaptize, compared against the player's
        // PVPPoint; when it is short, a warning is shown and nothing is sent.
        if (m_cPlayerCard.m_arrEquip[index].m_wSingleBaptize > CoreDataManager.instance.PVPPoint)
        {
            WarnManager.instance.ShowUp(Localization.Get("tips_generals_polish_nosouls"), Localization.Get("btn_ok"), null);
            return;
        }
        // While MessageManager is waiting on a reply, the click is dropped silently, so repeated
        // clicks send at most one request at a time.
        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }
        

        CardManager.inatance.EquipBaptize(m_cPlayerCard.m_slot, (ushort)index);
    }
    private void OnEquipmentUpgradeSuccess(object sender, System.EventArgs e)
    {
        // The card is looked up again by slot, because the object held here may not reflect the
        // upgraded values.
        m_cPlayerCard = CoreDataManager.instance.GetPlayerSingleCard(m_cPlayerCard.m_slot);
        Init();
    }
    public override void Hide()
    {
        base.Hide();
        
    }
}
