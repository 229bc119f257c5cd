/*
 * Builds the card star-up panel. It shows icons for the card's current and next-star forms, lists
 * the required materials with the player's owned counts, totals the money cost, and enables the
 * star-up button only when CheckCanStarUp passes. The constructor instantiates the panel once and
 * registers OnStartUpSuccess for the server message built from (81, 10). ShowUp(psc) reloads the
 * card by slot, and Init refreshes every widget each time. Clicking an enabled button sends a
 * rank-up request through CardManager. The success message then opens CardStarUpEffectUIManager
 * for the same card.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardStarUpUIViewManager : MainTypeUIViewBase 
{
    private UIItemManager m_uiManager;
    private UIItemManager m_uiAttribute;
    private GameObject m_objTable;
    private UITable m_uiTable;

    public UIItemManager currHeadItemManager;
    public UIItemManager nextHeadItemManager;

    public GameObject[] m_arrObjNeedSoldierssymobls;
    public UIItemManager[] m_arrNeedSoldierssymoblUIs;

    private PlayerSingleCard m_cPlayerCard;

    private CardAttributeUI m_cAttributeUI;

    private static CardStarUpUIViewManager m_instance = null;
    public static CardStarUpUIViewManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new CardStarUpUIViewManager();
            }
            return m_instance;
        }
    }

    public CardStarUpUIViewManager()
    {
        UIInstance();
        // Registered in the constructor, so the handler is set once for this singleton. On success
        // it opens the effect screen with m_cPlayerCard as last set by ShowUp.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(81, 10)] = OnStartUpSuccess;
    }
    
    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Card/CardStarUpPanel"));
        NGUITools.AdjustDepth(m_objSelf, 100);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        m_uiManager["btn_Back"] = new EventDelegate(Back);

        GameObject currhead = NGUITools.AddChild((GameObject)m_uiManager["obj_currHeadParent"], Resources.Load<GameObject>("Other/GameIcon"));
        GameObject nexthead = NGUITools.AddChild((GameObject)m_uiManager["obj_nextHeadParent"], Resources.Load<GameObject>("Other/GameIcon"));
        currHeadItemManager = currhead.GetComponent<UIItemManager>();
        nextHeadItemManager = nexthead.GetComponent<UIItemManager>();

        GameObject obj_need = Resources.Load<GameObject>("Card/NeedSoldierssymobl");
        // Five material slots are created up front. Init fills only the first five entries of the
        // material list and hides any unused slots.
        m_arrObjNeedSoldierssymobls = new GameObject[5];
        m_arrNeedSoldierssymoblUIs = new UIItemManager[5];
        m_objTable = (GameObject)m_uiManager["obj_Table"];
        m_uiTable = m_objTable.GetComponent<UITable>();      
        for (int i = 0; i < 5; ++i)
        {
            m_arrObjNeedSoldierssymobls[i] = NGUITools.AddChild(m_objTable, obj_need);
            m_arrNeedSoldierssymoblUIs[i] = m_arrObjNeedSoldierssymobls[i].GetComponent<UIItemManager>();
            // Pins each slot's sibling order to its index, so the table layout follows the order
            // in which Init fills the slots.
            m_arrObjNeedSoldierssymobls[i].transform.SetSiblingIndex(i);
        }

        GameObject attribute = NGUITools.AddChild((GameObject)m_uiManager["obj_attributeParent"], Resources.Load<GameObject>("Card/Attribute"));
        NGUITools.AdjustDepth(attribute, 100);
        m_uiAttribute = attribute.GetComponent<UIItemManager>();
        
        m_cAttributeUI = new CardAttributeUI(m_uiAttribute);
    }

    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }

    public void ShowUp(PlayerSingleCard psc)
    {
        // Uses the card CoreDataManager holds for that slot rather than the passed object, so Init
        // reads the current level, star type and next ID.
        m_cPlayerCard = CoreDataManager.instance.GetPlayerSingleCard(psc.m_slot);
        ShowUp();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void Init()
    {
        StaticCardInfo s = CoreStaticDataManager.instance.m_dicCards[m_cPlayerCard.m_dwNextId];
        m_cPlayerCard.SetIcon(currHeadItemManager);
        // Builds a preview card from the next-star static data while keeping the current intensify
        // level. It supplies the icon, attributes, assist skill and attack type shown for the
        // result.
        PlayerSingleCard p = new PlayerSingleCard(s, m_cPlayerCard.m_byIntensify);
        p.SetIcon(nextHeadItemManager);
        // The required materials depend on the current card's star type and arm type.
        List<StaticNeedMaterials> needMaterialsList = CoreStaticDataManager.instance.GetNeedMaterialsForCardStarUp((int)m_cPlayerCard.m_eStarType,(int)m_cPlayerCard.m_eArmType);
        Debug.LogWarning("needMaterialsList   " + needMaterialsList.Count);
        int totalneedMoney = 0;
        for(int i=0;i<5;i++)
        {
            if (i<needMaterialsList.Count)
            {
                m_arrObjNeedSoldierssymobls[i].SetActive(true);
                StaticItemInfo item = CoreStaticDataManager.instance.m_dicItems[(uint)needMaterialsList[i].m_arg3];
                m_arrNeedSoldierssymoblUIs[i]["label_SoldierssymoblName"] = Localization.Get(item.m_itemName);
                m_arrNeedSoldierssymoblUIs[i]["sprite2d_Soldierssymobl"] = CoreStaticDataManager.instance.GetResourceTextureById(item.m_iconTextureId);

                int _needItemDura = needMaterialsList[i].m_arg4;
                int _playerItemDura = CoreDataManager.instance.GetPlayerItemBagDura((uint)needMaterialsList[i].m_arg3);
                // Red marks a shortfall. Needing 3 with 1 owned shows "3(1)" in red, while needing
                // 3 with 5 owned shows "3(5)" in the normal colour.
                string color = _needItemDura > _playerItemDura ? "[ff0000]" : "[451600]";
                m_arrNeedSoldierssymoblUIs[i]["label_SoldierssymoblNum"] = string.Format("{0}{1}({2})[-]",color,_needItemDura,_playerItemDura);
                // Cost is 100 money per required unit, so two materials needing 3 and 2 units give
                // 500.
                totalneedMoney += needMaterialsList[i].m_arg4 * 100;
            }
            else
            {
                m_arrObjNeedSoldierssymobls[i].SetActive(false);
            }
        }
        m_uiTable.Reposition();
        m_uiManager["label_NeedMoney"] = totalneedMoney;
        ushort[] needmaterials = new ushort[needMaterialsList.Count];
        for (int i=0;i<needMaterialsList.Count;i++)
        {
            needmaterials[i] = (ushort)needMaterialsList[i].m_arg3;
        }

        GameObject starUpBtn = (m_uiManager["obj_StarUpBtn"] as GameObject);
        // Clears earlier click handlers so repeated Init calls do not stack several star-up
        // requests on one click.
        starUpBtn.GetComponent<UIEventTrigger>().onClick.Clear();
        if (CheckCanStarUp(m_cPlayerCard, needMaterialsList,((GameObject)m_uiManager["obj_StarUpBtnLabel"]).GetComponent<UILabel>()))
        {
            (m_uiManager["obj_StarUpBtn"] as GameObject).GetComponent<UIButtonScale>().enabled = true;
            m_uiManager["StarUpBtnSprite"] = "btn_most";
            starUpBtn.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(() =>
            {
                SoundManager.instance.NormalBtnSound();
                // The lambda captures this Init's material list and reads m_cPlayerCard when
                // clicked.
                GeneralsStarUpBtn(m_cPlayerCard, needMaterialsList);
            }));
        }
        else
        {
            (m_uiManager["obj_StarUpBtn"] as GameObject).GetComponent<UIButtonScale>().enabled = false;
            m_uiManager["StarUpBtnSprite"] = "btn_most_grey";
        }

        m_cAttributeUI.SetValue(p);
        StaticSkill s2 = CoreStaticDataManager.instance.m_dicSkills[p.m_dwAssistSkillID];
        m_uiManager["sprite2d_Skill"] = CoreStaticDataManager.instance.GetResourceTextureById(s2.m_dwTextureID);
        if (p.m_eCardAttackType == CardAttackType.eCardAttackType_Through)
        {
            m_uiManager["sprite_AttackType"] = "img_through";
        }
        else
        {
            m_uiManager["sprite_AttackType"] = "img_eject";
        }
    }

    private void GeneralsStarUpBtn(PlayerSingleCard cp, List<StaticNeedMaterials> needMaterialsList)
    {
        // Ignores clicks while a previous message is still awaiting its reply.
        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }
        // An empty material list sends no request.
        if (needMaterialsList.Count > 0)
        {
            ushort[] needmaterials = new ushort[needMaterialsList.Count];
            for (int i = 0; i < needMaterialsList.Count; i++)
            {
                // The request carries the player's owned count of each required item, in
                // material-list order, not the required count.
                needmaterials[i] = (ushort)CoreDataManager.instance.GetPlayerItemBagDura((uint)needMaterialsList[i].m_arg3);
            }
            if (CardManager.inatance.CardRankUp(cp.m_slot, needmaterials))
            {
                MyDebugger.Log("Send CardRankUp msg ok!");
            }
        }
    }

    private void OnStartUpSuccess(object sender,System.EventArgs e)
    {
        CardStarUpEffectUIManager.instance.ShowUp(m_cPlayerCard);
    }

    /// <summary>
    /// Checks run in a fixed order: materials, then money, then level. The first failure writes its
    /// message to the button label, turns the gradient off and returns false. Money is summed
    /// inside the material loop, so the money check runs only after every material passes. The
    /// level check requires the card to be exactly at the max level looked up with the star type
    /// minus one. When all checks pass, the label gets the ready text with its gradient on.
    /// </summary>
    public bool CheckCanStarUp(PlayerSingleCard pc, List<StaticNeedMaterials> needMaterialsList, UILabel label)
    {
        float totalmoney = 0;
        //检查材料
        for (int i = 0; i < needMaterialsList.Count; i++)
        {
            totalmoney += needMaterialsList[i].m_arg4 * 100;
            if (CoreDataManager.instance.GetPlayerItemBagDura((uint)needMaterialsList[i].m_arg3) < needMaterialsList[i].m_arg4)
            {
                label.text = Localization.Get("113102");
                label.applyGradient = false;
                return false;
            }
        }
        //检查金钱
        if (((float)CoreDataManager.instance.Money) < totalmoney)
        {
            label.text = Localization.Get("113103");
            label.applyGradient = false;
            return false;
        }
        //检查等级
        if (pc.m_cardLv != CoreStaticDataManager.instance.GetCardMaxLv((byte)(pc.m_eStarType - 1)))
        {
            label.text = Localization.Get("113101");
            label.applyGradient = false;
            return false;
        }
        label.text = Localization.Get("13120");
        label.applyGradient = true;
        return true;
    }

    public void Back()
    {
        // Shows the card detail view. This method does not call Hide itself.
        CardDetailUIViewManager.instance.ShowUp();
    }
}
