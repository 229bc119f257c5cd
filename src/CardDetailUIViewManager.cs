/*
 * Drives the card detail screen, which has three panels: detail, intensify and star-up (rank-up).
 * Only one panel is shown at a time, and m_eViewType records which. UIInstance builds and caches
 * every widget once and registers guide unlock callbacks and socket handlers. Each ShowUp
 * refreshes m_pCard and calls Init, which fills the header and detail panel, precomputes whether
 * intensify and star-up are affordable, and sets which buttons are enabled. Button handlers send
 * requests through CardManager, and the socket callbacks redraw the affected panels when the
 * server replies.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Lazy singleton; the constructor does all the widget setup, so the first access to instance loads
/// the prefab and registers every handler.
/// </summary>
public class CardDetailUIViewManager : MainTypeUIViewBase
{
    /// <summary>
    /// Which panel is visible, so the back button can return to the detail panel from a sub-panel
    /// before leaving the screen.
    /// </summary>
    enum eViewType
    {
        Normal,
        Intensify,
        StarUp
    }
    public CardDetailUIViewManager()
    {
        UIInstance();
    }

    /// <summary>
    /// Number of star-up material slots created up front; InitCardStarUpInfo indexes these slots by
    /// material position.
    /// </summary>
    private const int MAX_STAR_UP_MAT_NUM = 5;

    private static CardDetailUIViewManager m_instance = null;
    /// <summary>
    /// Creates the manager on first access only, so UIInstance and its handler registrations run
    /// once through this getter.
    /// </summary>
    public static CardDetailUIViewManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new CardDetailUIViewManager();
            }
            return m_instance;
        }
    }
    #region UI
    UIItemManager m_uiManager;
    UIItemManager m_uiDetail;
    UIItemManager m_uiDetailAttribute;
    UIItemManager m_uiIntenAttribute;
    UIItemManager m_uiIntensify;
    UIItemManager m_uiIntensifyNeedIcon;
    UIItemManager m_uiStarUp;
    /// <summary>
    /// Each star-up slot has an outer UIItemManager for its description label and an inner GameIcon
    /// UIItemManager for the item icon; both arrays share the slot index.
    /// </summary>
    UIItemManager[] m_arrStarUpMatParentUIs;
    UIItemManager[] m_arrStarUpMatUIs;
    #endregion
    /// <summary>
    /// Card being shown; outside card-book mode it is re-read by slot on each ShowUp and after an
    /// intensify reply.
    /// </summary>
    PlayerSingleCard m_pCard;

    GameObject m_objDetail;
    GameObject m_objIntensify;
    GameObject m_objStarUp;
    GameObject[] m_arrStarUpMatObjs;
    
    private CardAttributeUI m_cDetailAttributeUI;
    private CardAttributeUI m_cIntenAttributeUI;

    eViewType m_eViewType;

    /// <summary>
    /// Gold cost of the next star-up, summed in InitCardStarUpInfo and compared with
    /// CoreDataManager.Money.
    /// </summary>
    uint m_dwStarUpNeedMoney;
    /// <summary>
    /// Item descriptors for the star-up materials in table order; SetCardStarUpInfo and OnStarUpBtn
    /// read this list, so InitCardStarUpInfo must fill it first.
    /// </summary>
    List<PlayerSingleItem> m_lstStarUpNeedMats = new List<PlayerSingleItem>();

    UISprite[] m_arrStarSprites;

    /// <summary>
    /// True when opened from the card book: every action button is greyed out and back returns to
    /// CardBookUIView.
    /// </summary>
    bool m_bIsCardBook;

    /// <summary>
    /// One background effect object per arm type; SetCardNormalInfo enables only the one for the
    /// current card.
    /// </summary>
    GameObject[] m_arrBGEffObjs;

    UISprite m_spriteDetailLevelUpBtn;
    UISprite m_spriteDetailRankUpBtn;
    UISprite m_spriteDetailIntensifyBtn;
    UISprite m_spriteDetailEquipBtn;
    Collider2D m_collDetailLevelUpBtn;
    Collider2D m_collDetailRankUpBtn;
    Collider2D m_collDetailIntensifyBtn;
    Collider2D m_collDetailEquipBtn;

    UISprite m_spriteStarUpOKBtn;
    Collider2D m_collStarUpOKBtn;
    UIGrid m_gridStarUpMats;
    GameObject m_objCanRankUpMark;

    UISprite m_spriteIntenOKBtn;
    Collider2D m_collIntenOKBtn;
    GameObject m_objIntenSoulItemParent;
    GameObject m_objCanIntensifyMark;

    /// <summary>
    /// Instantiates the CardDetail prefab, looks up the named child objects through UIItemManager
    /// keys, adds attribute panels and icon children from Resources, and caches sprites and
    /// colliders so Init can grey buttons out by swapping the sprite name and disabling the
    /// collider.
    /// </summary>
    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Card/CardDetail"));
        NGUITools.AdjustDepth(m_objSelf, 100);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        // Keys obj_CardEffBack_1 to obj_CardEffBack_5 fill indices 0 to 4.
        m_arrBGEffObjs = new GameObject[5];
        for (int i = 0; i < m_arrBGEffObjs.Length; ++i)
        {
            m_arrBGEffObjs[i] = (GameObject)m_uiManager["obj_CardEffBack_" + (i + 1)];
        }

        //detail
        m_objDetail = (GameObject)m_uiManager["obj_Detail"];
        m_uiDetail = m_objDetail.GetComponent<UIItemManager>();
        ((GameObject)m_uiDetail["obj_Grid"]).GetComponent<UICenterOnChild>().onCenter = DetailCenter;
        GameObject detailAttributeParent = (GameObject)m_uiDetail["obj_attributeParent"];
        // The detail and intensify panels each get their own Attribute prefab instance with white
        // titles, wrapped in separate CardAttributeUI objects.
        GameObject detailAttribuet = NGUITools.AddChild(detailAttributeParent, Resources.Load<GameObject>("Card/Attribute"));
        NGUITools.AdjustDepth(detailAttribuet, 100);
        m_uiDetailAttribute = detailAttribuet.GetComponent<UIItemManager>();
        m_uiDetailAttribute["color_Tittle_hp"] = Color.white;
        m_uiDetailAttribute["color_Tittle_att"] = Color.white;
        m_uiDetailAttribute["color_Tittle_speed"] = Color.white;
        m_uiDetailAttribute["color_Tittle_crit"] = Color.white;
        m_uiDetailAttribute["color_Tittle_block"] = Color.white;
        m_cDetailAttributeUI = new CardAttributeUI(m_uiDetailAttribute);
        m_objCanIntensifyMark = (GameObject)m_uiDetail["obj_canIntensifyMark"];
        m_objCanRankUpMark = (GameObject)m_uiDetail["obj_canRankUpMark"];

        //main
        m_uiManager["onclick_backBtn"] = new EventDelegate(OnBackBtn);
        m_uiManager["onclick_intensifyBtn"] = new EventDelegate(OnIntensifyBtn);
        m_uiManager["onclick_rankupBtn"] = new EventDelegate(OnRankupBtn);
        m_uiManager["onclick_levelupBtn"] = new EventDelegate(OnLevelUpBtn);
		m_uiManager["onclick_equipBtn"] = new EventDelegate(OnEquipUp);

		GameObject starParent = m_uiManager["obj_starParent"] as GameObject;
        // One star sprite per child of obj_starParent, so the number of stars drawn follows the
        // prefab's layout.
        m_arrStarSprites = new UISprite[starParent.transform.childCount];
		for (int i = 0; i < m_arrStarSprites.Length; ++i)
        {
            m_arrStarSprites[i] = starParent.transform.GetChild(i).GetComponent<UISprite>();
        }
        
        //intensify
        m_objIntensify = (GameObject)m_uiManager["obj_Intensify"];
        m_uiIntensify = m_objIntensify.GetComponent<UIItemManager>();
        m_objIntenSoulItemParent = (GameObject)m_uiIntensify["obj_SoulItemParent"];
        //material costInfo
        GameObject iconParent = (GameObject)m_uiIntensify["obj_IconParent"];
        // A single GameIcon shows the intensify material; InitIntensify fills it whenever a
        // material is required.
        GameObject materialObj = NGUITools.AddChild(iconParent, Resources.Load<GameObject>("Other/GameIcon"));
        m_uiIntensifyNeedIcon = materialObj.GetComponent<UIItemManager>();
        //attribute
        GameObject intenAttributeParent = (GameObject)m_uiIntensify["obj_attributeParent"];
        GameObject intenAttribuet = NGUITools.AddChild(intenAttributeParent, Resources.Load<GameObject>("Card/Attribute"));
        NGUITools.AdjustDepth(intenAttribuet, 100);
        m_uiIntenAttribute = intenAttribuet.GetComponent<UIItemManager>();
        m_uiIntenAttribute["color_Tittle_hp"] = Color.white;
        m_uiIntenAttribute["color_Tittle_att"] = Color.white;
        m_uiIntenAttribute["color_Tittle_speed"] = Color.white;
        m_uiIntenAttribute["color_Tittle_crit"] = Color.white;
        m_uiIntenAttribute["color_Tittle_block"] = Color.white;
        m_cIntenAttributeUI = new CardAttributeUI(m_uiIntenAttribute);
        //ok button
        GameObject intenOKBtnObj = (GameObject)m_uiIntensify["obj_CardIntensifyBtn"];
        m_spriteIntenOKBtn = intenOKBtnObj.GetComponent<UISprite>();
        m_collIntenOKBtn = intenOKBtnObj.GetComponent<Collider2D>();
        (intenOKBtnObj.GetComponent<UIEventTrigger>()).onClick.Add(new EventDelegate(OnCardIntensify));

        //starup
        m_objStarUp = (GameObject)m_uiManager["obj_StarUp"];
        m_uiStarUp = m_objStarUp.GetComponent<UIItemManager>();
        // All five star-up slots are created now and later shown or hidden, so no objects are
        // added or destroyed during a refresh.
        m_arrStarUpMatObjs = new GameObject[MAX_STAR_UP_MAT_NUM];
        m_arrStarUpMatUIs = new UIItemManager[MAX_STAR_UP_MAT_NUM];
        m_arrStarUpMatParentUIs = new UIItemManager[MAX_STAR_UP_MAT_NUM];
        GameObject starUpMatParent = (GameObject)m_uiStarUp["obj_StarUpGrid"];
        m_gridStarUpMats = starUpMatParent.GetComponent<UIGrid>();
        for (int i = 0; i < MAX_STAR_UP_MAT_NUM; ++i)
        {
            m_arrStarUpMatObjs[i] = NGUITools.AddChild(starUpMatParent, Resources.Load<GameObject>("Item/LevelUpItemIcon"));
            m_arrStarUpMatParentUIs[i] = m_arrStarUpMatObjs[i].GetComponent<UIItemManager>();
            GameObject iconObj = NGUITools.AddChild(m_arrStarUpMatObjs[i], Resources.Load<GameObject>("Other/GameIcon"));
            m_arrStarUpMatUIs[i] = iconObj.GetComponent<UIItemManager>();
        }

        GameObject starUpOKBtnObj = (GameObject)m_uiStarUp["obj_starUpBtn"];
        m_spriteStarUpOKBtn = starUpOKBtnObj.GetComponent<UISprite>();
        m_collStarUpOKBtn = starUpOKBtnObj.GetComponent<Collider2D>();
        (starUpOKBtnObj.GetComponent<UIEventTrigger>()).onClick.Add(new EventDelegate(OnStarUpBtn));

        m_spriteDetailLevelUpBtn = ((GameObject)m_uiDetail["obj_LevelUpBtn"]).GetComponent<UISprite>();
        m_collDetailLevelUpBtn = ((GameObject)m_uiDetail["obj_LevelUpBtn"]).GetComponent<Collider2D>();
        m_spriteDetailRankUpBtn = ((GameObject)m_uiDetail["obj_RankUpBtn"]).GetComponent<UISprite>();
        m_collDetailRankUpBtn = ((GameObject)m_uiDetail["obj_RankUpBtn"]).GetComponent<Collider2D>();
        m_spriteDetailIntensifyBtn = ((GameObject)m_uiDetail["obj_IntensifyBtn"]).GetComponent<UISprite>();
        m_collDetailIntensifyBtn = ((GameObject)m_uiDetail["obj_IntensifyBtn"]).GetComponent<Collider2D>();
        m_spriteDetailEquipBtn = ((GameObject)m_uiDetail["obj_EquipBtn"]).GetComponent<UISprite>();
        m_collDetailEquipBtn = ((GameObject)m_uiDetail["obj_EquipBtn"]).GetComponent<Collider2D>();

        // Lets the guide system call back into this view to unlock each detail button once the
        // matching tutorial step is reached.
        GuideManager.instance.m_dicUnlockBtnFunctoins.Add(BtnUnlockFunction.CardLevelUp, UnlockLevelUp);
        GuideManager.instance.m_dicUnlockBtnFunctoins.Add(BtnUnlockFunction.CardRankUp, UnlockRankUp);
        GuideManager.instance.m_dicUnlockBtnFunctoins.Add(BtnUnlockFunction.CardIntensify, UnlockIntensify);
        GuideManager.instance.m_dicUnlockBtnFunctoins.Add(BtnUnlockFunction.CardEquip, UnlockEquip);

        // Persistent socket handlers keyed by MakeWord(81, 7) for intensify and MakeWord(81, 10)
        // for star-up success.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(81, 7)] = OnCardIntensifyCallBack;
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(81, 10)] = OnStartUpSuccess;
    }

    /// <summary>
    /// Outside card-book mode it re-reads the card by slot so the stats are current, which needs
    /// m_pCard to have been set by the overload before. Card-book cards are shown as passed in.
    /// </summary>
    public override void ShowUp()
    {
        if (m_bIsCardBook == false)
            m_pCard = CoreDataManager.instance.GetPlayerSingleCard(m_pCard.m_slot);
        base.ShowUp();
        Init();
    }

    /// <summary>
    /// Entry point from other screens: stores the mode and card, then runs the normal refresh.
    /// </summary>
    public void ShowUp(PlayerSingleCard pCard, bool isCardBook=false)
    {
        m_bIsCardBook = isCardBook;
        m_pCard = pCard;
        ShowUp();
    }

    /// <summary>
    /// Fills the header and the detail panel, then sets panel visibility and button states. In
    /// card-book mode every button is greyed and the function returns before the cost checks.
    /// Otherwise InitCardStarUpInfo and InitIntensify run first, since they set the can-rank-up and
    /// can-intensify marks, and the guide checks below may then hide those marks again for locked
    /// features.
    /// </summary>
    private void Init()
    {
        SetCardNormalInfo();
        SetCardDetail();
        if (m_bIsCardBook)
        {
            //set btns state ===========================
            m_objIntensify.SetActive(false);
            m_objStarUp.SetActive(false);
            m_objDetail.SetActive(true);

            m_spriteDetailLevelUpBtn.spriteName = "btn_most_grey";
            m_collDetailLevelUpBtn.enabled = false;
            m_spriteDetailRankUpBtn.spriteName = "btn_most_grey";
            m_collDetailRankUpBtn.enabled = false;
            m_spriteDetailIntensifyBtn.spriteName = "btn_most_grey";
            m_collDetailIntensifyBtn.enabled = false;
            m_spriteDetailEquipBtn.spriteName = "btn_most_grey";
            m_collDetailEquipBtn.enabled = false;

            m_objCanRankUpMark.SetActive(false);
            m_objCanIntensifyMark.SetActive(false);
            //==========================================
            return;
        }

        //starUpInfo
        InitCardStarUpInfo();
        //intenInfo
        InitIntensify();

        // Every ShowUp resets to the detail panel, even if a sub-panel was open last time.
        m_eViewType = eViewType.Normal;
        m_objIntensify.SetActive(false);
        m_objStarUp.SetActive(false);
        m_objDetail.SetActive(true);

        //set btns state ===========================
        if (GuideManager.instance.CheckButtonState(GuideInfo.CardLevelUp))
        {
            m_spriteDetailLevelUpBtn.spriteName = "btn_most";
            m_collDetailLevelUpBtn.enabled = true;
        }
        else
        {
            m_spriteDetailLevelUpBtn.spriteName = "btn_most_grey";
            m_collDetailLevelUpBtn.enabled = false;
        }
        // Rank-up stays disabled for five and six star cards whatever the guide state, and its
        // mark is hidden.
        if (GuideManager.instance.CheckButtonState(GuideInfo.CardRankUp)
            && m_pCard.m_eStarType != StarType.eStarType_FiveStar
            && m_pCard.m_eStarType != StarType.eStarType_SixStar)
        {
            m_spriteDetailRankUpBtn.spriteName = "btn_most";
            m_collDetailRankUpBtn.enabled = true;
        }
        else
        {
            m_spriteDetailRankUpBtn.spriteName = "btn_most_grey";
            m_collDetailRankUpBtn.enabled = false;
            m_objCanRankUpMark.SetActive(false);    //hide can rank up mark
        }
        if (GuideManager.instance.CheckButtonState(GuideInfo.Intensify))
        {
            m_spriteDetailIntensifyBtn.spriteName = "btn_most";
            m_collDetailIntensifyBtn.enabled = true;
        }
        else
        {
            m_spriteDetailIntensifyBtn.spriteName = "btn_most_grey";
            m_collDetailIntensifyBtn.enabled = false;
            m_objCanIntensifyMark.SetActive(false); //hide can intensify mark
        }
        if (GuideManager.instance.CheckButtonState(GuideInfo.XiLian))
        {
            m_spriteDetailEquipBtn.spriteName = "btn_most";
            m_collDetailEquipBtn.enabled = true;
        }
        else
        {
            m_spriteDetailEquipBtn.spriteName = "btn_most_grey";
            m_collDetailEquipBtn.enabled = false;
        }
        //===========================================
    }

    /// <summary>
    /// Registers a one-shot handler for the MakeWord(89, 10) reply before sending the novice-step
    /// update, so the reply cannot arrive unhandled. The handler clears itself, sets bit 1 locally,
    /// enables the button and advances the guide. The other unlock methods differ only in bit and
    /// button.
    /// </summary>
    private void UnlockLevelUp()
    {
        var msg = SocketMessageConverter.MakeWord(89, 10);
        SocketMessageEvent.instance[msg] = delegate(object sender, EventArgs e)
        {
            SocketMessageEvent.instance[msg] = null;

            CoreDataManager.instance.NoviceStep |= 1;

            m_spriteDetailLevelUpBtn.spriteName = "btn_most";
            m_collDetailLevelUpBtn.enabled = true;
            GuideManager.instance.GuideNextMove();
        };
        // Sends the current step flags with bit 1 added; the local NoviceStep changes only when
        // the reply arrives.
        OtherManager.inatance.NoviceStep(CoreDataManager.instance.NoviceStep | 1);
    }

    private void UnlockRankUp()
    {
        var msg = SocketMessageConverter.MakeWord(89, 10);
        SocketMessageEvent.instance[msg] = delegate(object sender, EventArgs e)
        {
            SocketMessageEvent.instance[msg] = null;

            CoreDataManager.instance.NoviceStep |= 2;

            m_spriteDetailRankUpBtn.spriteName = "btn_most";
            m_collDetailRankUpBtn.enabled = true;
            GuideManager.instance.GuideNextMove();
        };
        OtherManager.inatance.NoviceStep(CoreDataManager.instance.NoviceStep | 2);
    }
    
    private void UnlockIntensify()
    {
        var msg = SocketMessageConverter.MakeWord(89, 10);
        SocketMessageEvent.instance[msg] = delegate(object sender, EventArgs e)
        {
            SocketMessageEvent.instance[msg] = null;

            CoreDataManager.instance.NoviceStep |= 8;

            m_spriteDetailIntensifyBtn.spriteName = "btn_most";
            m_collDetailIntensifyBtn.enabled = true;
            GuideManager.instance.GuideNextMove();
        };
        OtherManager.inatance.NoviceStep(CoreDataManager.instance.NoviceStep | 8);
    }

    private void UnlockEquip()
    {
        var msg = SocketMessageConverter.MakeWord(89, 10);
        SocketMessageEvent.instance[msg] = delegate(object sender, EventArgs e)
        {
            SocketMessageEvent.instance[msg] = null;

            // Bit 1 << 10 is 1024; the send below parses as NoviceStep | (1 << 10), since shift
            // binds tighter than OR.
            CoreDataManager.instance.NoviceStep |= 1 << 10;

            m_spriteDetailEquipBtn.spriteName = "btn_most";
            m_collDetailEquipBtn.enabled = true;
            GuideManager.instance.GuideNextMove();
        };
        OtherManager.inatance.NoviceStep(CoreDataManager.instance.NoviceStep | 1 << 10);
    }

    #region main
    /// <summary>
    /// In card-book mode it returns to the book. Otherwise, on the detail panel it goes to the card
    /// bag, and from intensify or star-up it returns to the detail panel without leaving the
    /// screen.
    /// </summary>
    private void OnBackBtn()
    {
        if(m_bIsCardBook)
        {
            CardBookUIView.instance.ShowUp();
            return;
        }
        switch (m_eViewType)
        {
            case eViewType.Normal:
                CardBagUIViewManager.instance.ShowUp();
                break;
            case eViewType.Intensify:
                {
                    m_eViewType = eViewType.Normal;
                    m_objIntensify.SetActive(false);
                    m_objDetail.SetActive(true);
                    m_objStarUp.SetActive(false);
                }
                break;
            case eViewType.StarUp:
                {
                    m_eViewType = eViewType.Normal;
                    m_objIntensify.SetActive(false);
                    m_objDetail.SetActive(true);
                    m_objStarUp.SetActive(false);
                }
                break;
            default:
                break;
        }
    }

    private void OnLevelUpBtn()
    {
        CardLevelUpUIViewManager.instance.ShowUp(m_pCard);
    }

    /// <summary>
    /// Only switches panels; the intensify content was already filled by Init or by the last
    /// intensify reply.
    /// </summary>
    private void OnIntensifyBtn()
    {
        m_eViewType = eViewType.Intensify; 
        m_objIntensify.SetActive(true);
        m_objDetail.SetActive(false);
        m_objStarUp.SetActive(false);
    }
    
    /// <summary>
    /// Computes whether another intensify is allowed: the card must be below the player's max
    /// level, hold enough of the required item and have enough soul points. Any failing check
    /// paints its label red and greys the OK button. The three element array from
    /// GetNeedMaterialsForIntensify is read as item ID (or -1), item count and soul-point cost.
    /// </summary>
    private void InitIntensify()
    {
        bool bCanIntensify = true;
        // The cap comes from the player-level table indexed by the current player level, not from
        // the card.
        byte byPlayerMaxStenth = CoreStaticDataManager.instance.m_dicPlayerExp[CoreDataManager.instance.Level].m_byMaxStrengthen;
        if (m_pCard.m_byIntensify >= byPlayerMaxStenth)
        {
            // At the cap it shows current values only; below it, SetIntensifyValue is used for the
            // attribute panel instead.
            m_cIntenAttributeUI.SetValue(m_pCard);
        }
        else
        {
            m_cIntenAttributeUI.SetIntensifyValue(m_pCard);
        }
        // For example a +3 card with a cap of 10 shows "3/10".
        m_uiIntensify["label_MaxIntensify"] = string.Format("{0}/{1}", m_pCard.m_byIntensify, byPlayerMaxStenth);
        if(m_pCard.m_byIntensify >= byPlayerMaxStenth)
        {
            bCanIntensify = false;
        }

        int[] arrNeedMats = CoreStaticDataManager.instance.GetNeedMaterialsForIntensify((int)m_pCard.m_eStarType, (int)m_pCard.m_ID, m_pCard.m_byIntensify);
        // An item ID of -1 or a count of 0 means no item is needed, so the item row is hidden and
        // only soul points are checked.
        if(arrNeedMats[0] == -1 || arrNeedMats[1] == 0)
        {
            m_objIntenSoulItemParent.SetActive(false);
        }
        else
        {
            m_objIntenSoulItemParent.SetActive(true);
            PlayerSingleItem pNeedMat = new PlayerSingleItem((uint)arrNeedMats[0]);
            pNeedMat.SetIcon(m_uiIntensifyNeedIcon);
            ((GameObject)m_uiIntensifyNeedIcon["obj_Number"]).SetActive(false);
            // NGUI colour tags: for example needing 5 while holding 2 gives "[ff0000]2/5[-]" under
            // the item name, and the button is blocked.
            int nNeedMatNum = arrNeedMats[1];
            int nHaveNum = CoreDataManager.instance.GetPlayerItemBagDura((uint)arrNeedMats[0]);
            string stringColor;
            if(nNeedMatNum > nHaveNum)
            {
                stringColor = "[ff0000]";
                bCanIntensify = false;
            }
            else
            {
                stringColor = "[ffffff]";
            }
            m_uiIntensify["label_soulItemCost"] = string.Format("{0}\n{1}{2}/{3}[-]", Localization.Get(pNeedMat.m_itemName), stringColor, nHaveNum, nNeedMatNum);
        }
        
        // The soul-point cost is always shown, red when it exceeds CoreDataManager.SoulPoint.
        if(arrNeedMats[2] > CoreDataManager.instance.SoulPoint)
        {
            m_uiIntensify["label_Cost"] = string.Format("[ff0000]{0}[-]", arrNeedMats[2]);
            bCanIntensify = false;
        }
        else
        {
            m_uiIntensify["label_Cost"] = string.Format("[ffffff]{0}[-]", arrNeedMats[2]);
        }
		
		// The can-intensify mark on the detail panel mirrors the OK button state here.
		if(bCanIntensify)
        {
            m_spriteIntenOKBtn.spriteName = "btn_most";
            m_collIntenOKBtn.enabled = true;
            m_objCanIntensifyMark.SetActive(true);  //show can intensify mark
        }
        else
        {
            m_spriteIntenOKBtn.spriteName = "btn_most_grey";
            m_collIntenOKBtn.enabled = false;
            m_objCanIntensifyMark.SetActive(false); //hide can intensify mark
        }
    }

    private void OnRankupBtn()
    {
        m_eViewType = eViewType.StarUp;
        m_objIntensify.SetActive(false);
        m_objDetail.SetActive(false);
        m_objStarUp.SetActive(true);
        SetCardStarUpInfo();
    }
    
    /// <summary>
    /// Fills the detail panel: combat power, level as "Lv" plus current level, a localized
    /// separator and the max level, then type, the four skills and the camp icon. Each skill is
    /// read from m_dicSkills by the card's skill ID.
    /// </summary>
    private void SetCardDetail()
    {
        m_uiDetail["label_zhandouli"] = m_pCard.m_AllCombat;
        m_uiDetail["label_cardLv"] = string.Format("Lv{0}/{1}{2}", m_pCard.m_cardLv, Localization.Get("10034"), m_pCard.m_cardMaxLv);
        m_uiDetail["label_cardType"] = GetCardType(m_pCard.m_eCardType);
        //天赋
        StaticSkill tianfu = CoreStaticDataManager.instance.m_dicSkills[m_pCard.m_dwPassivitySkillID];
        m_uiDetail["label_tianfuDescription"] = string.Format("{0} {1}", Localization.Get(tianfu.m_szName), Localization.Get(tianfu.m_szDescription));
        //必杀
        StaticSkill bisha = CoreStaticDataManager.instance.m_dicSkills[m_pCard.m_dwUniqueSkillID];
        m_uiDetail["label_bishaDescription"] = string.Format("{0} {1}", Localization.Get(bisha.m_szName), Localization.Get(bisha.m_szDescription));
        m_uiDetail["label_bishacd"] = bisha.m_bySkillCD;
        //援护
        StaticSkill yuanhu = CoreStaticDataManager.instance.m_dicSkills[m_pCard.m_dwAssistSkillID];
        m_uiDetail["label_yuanhuDescription"] = string.Format("{0} {1}", Localization.Get(yuanhu.m_szName), Localization.Get(yuanhu.m_szDescription));
        m_uiDetail["sprite2d_yuanhuIcon"] = CoreStaticDataManager.instance.GetResourceTextureById(yuanhu.m_dwTextureID);
        // The first sub-skill gives the yuanhu power: an absolute value is used as is, and any
        // other value type is read as ten-thousandths of the card's total attack.
        uint uiyuanhuPower = 0;
        if (yuanhu.m_cSubSkills[0].m_eValueType == SkillValueType.Absolutely)
        {
            uiyuanhuPower = (uint)yuanhu.m_cSubSkills[0].m_dwValue;
        }
        else
        {
            // For example a value of 15000 with attack 2000 gives 1.5 × 2000 = 3000.
            uiyuanhuPower = (uint)((yuanhu.m_cSubSkills[0].m_dwValue / 10000f) * m_pCard.m_AllAttack);
        }
        // Abbreviated with integer division, so 3000 shows "3K", 2,500,000 shows "2M" and 999
        // shows "999".
        if (uiyuanhuPower >= 1000000)
        {
            m_uiDetail["label_yuanhuPower"] = string.Format("{0}M", uiyuanhuPower / 1000000);
        }
        else if (uiyuanhuPower >= 1000)
        {
            m_uiDetail["label_yuanhuPower"] = string.Format("{0}K", uiyuanhuPower / 1000);
        }
        else
        {
            m_uiDetail["label_yuanhuPower"] = uiyuanhuPower.ToString();
        }
        //主将
        StaticSkill zhujiang = CoreStaticDataManager.instance.m_dicSkills[m_pCard.m_dwCaptainSkillID];
        m_uiDetail["label_zhujiangDescription"] = string.Format("{0} {1}", Localization.Get(zhujiang.m_szName), Localization.Get(zhujiang.m_szDescription));
        //阵营
        switch (m_pCard.m_eCamp)
        {
            case Camp.eCAMP_1:
                m_uiDetail["sprite_CampIcon"] = "img_national_shu";
                break;
            case Camp.eCAMP_2:
                m_uiDetail["sprite_CampIcon"] = "img_national_wei";
                break;
            case Camp.eCAMP_3:
                m_uiDetail["sprite_CampIcon"] = "img_national_wu";
                break;
            case Camp.eCAMP_4:
                m_uiDetail["sprite_CampIcon"] = "img_national_qun";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Centre-on-child callback for the detail grid; it lights the first page dot when the child
    /// named "Left" is centred and the second for any other child.
    /// </summary>
    public void DetailCenter(GameObject obj)
    {
        m_uiDetail["point0"] = obj.name == "Left" ? "img_page_full" : "img_page_empty";
        m_uiDetail["point1"] = obj.name == "Left" ? "img_page_empty" : "img_page_full";
    }
    
    public string GetCardType(CardType cardType)
    {
        // None, Attack and Max all map to the same localized label, and unlisted values return an
        // empty string.
        switch (cardType)
        {
            case CardType.eCardType_None:
            case CardType.eCardType_Attack:
            case CardType.eCardType_Max:
                return Localization.Get("ui_generals_view_menggong");
            case CardType.eCardType_Speed:
                return Localization.Get("ui_generals_view_suzhan");
            case CardType.eCardType_Normal:
                return Localization.Get("ui_generals_view_pinghengxing");
            case CardType.eCardType_Schemer:
                return Localization.Get("ui_generals_view_moulue");
            default:
                return string.Empty;

        }
    }
    
    /// <summary>
    /// Fills the header shared by all panels: stars, detail attributes, name, intensify level,
    /// portrait, attack-type icon, arm-type icon and background effect.
    /// </summary>
    private void SetCardNormalInfo()
    {
        // Stars are filled up to the star type's numeric value; for example a value of 3 lights
        // sprites 0 to 2 and empties the rest, and six-star cards use the diamond sprite instead
        // of gold.
        string starName = m_pCard.m_eStarType == StarType.eStarType_SixStar ? "img_star_l_diamond" : "img_star_l_gold";
        for (int i = 0; i < m_arrStarSprites.Length; ++i)
        {
            if(i < (byte)m_pCard.m_eStarType)
            {
                m_arrStarSprites[i].spriteName = starName;
            }
            else
            {
                m_arrStarSprites[i].spriteName = "img_star_l_empty";
            }
        }

        m_cDetailAttributeUI.SetValue(m_pCard);

        m_uiManager["label_CardName"] = Localization.Get(m_pCard.m_szCardName);
        // Intensify level 0 leaves the label empty rather than showing "+0".
        if(m_pCard.m_byIntensify > 0)
        {
            m_uiManager["label_CardIntensify"] = string.Format("+{0}", m_pCard.m_byIntensify);
        }
        else
        {
            m_uiManager["label_CardIntensify"] = string.Empty;
        }

        m_uiManager["sprite2d_CardTexture"] = CoreStaticDataManager.instance.GetResourceTextureById(m_pCard.m_mainTexture);
        if (m_pCard.m_eCardAttackType == CardAttackType.eCardAttackType_Through)
        {
            m_uiManager["sprite_attackType"] = "img_through";
        }
        else
        {
            m_uiManager["sprite_attackType"] = "img_eject";
        }
        // All effect objects are hidden first so only one stays on; the arm type's numeric value
        // minus one picks it, so value 1 maps to index 0.
        for (int i = 0; i < m_arrBGEffObjs.Length; ++i)
        {
            m_arrBGEffObjs[i].SetActive(false);
        }
        m_arrBGEffObjs[(int)m_pCard.m_eArmType - 1].SetActive(true);
        switch (m_pCard.m_eArmType)
        {
            case ArmType.eArmType_Arrow:
                m_uiManager["sprite_armyType"] = "img_archer_m";
                break;
            case ArmType.eArmyType_Cavalry:
                m_uiManager["sprite_armyType"] = "img_rider_m";
                break;
            case ArmType.eArmyType_Infantry:
                m_uiManager["sprite_armyType"] = "img_infantry_m";
                break;
            case ArmType.eArmyType_Plan:
                m_uiManager["sprite_armyType"] = "img_god_m";
                break;
            case ArmType.eArmyType_Schemer:
                m_uiManager["sprite_armyType"] = "img_ghost_m";
                break;
            default:
                break;
        }

    }
    #endregion
    
    #region Intensify
    /// <summary>
    /// The MessageManager waiting flag blocks a new request while one is pending; the result
    /// arrives in OnCardIntensifyCallBack.
    /// </summary>
    private void OnCardIntensify()
    {
        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }
        CardManager.inatance.CardIntensify(m_pCard.m_slot);
    }
    #endregion
    
    /// <summary>
    /// Opens the equip view for this card; the button stays greyed until the XiLian guide state
    /// allows it.
    /// </summary>
    private void OnEquipUp()
    {
        CardEquipUIManager.instance.ShowUp(m_pCard);
    }

    #region starup
    /// <summary>
    /// Reads the star-up material list for the card's star and arm type, stores it in
    /// m_lstStarUpNeedMats, fills each slot's "have/need" label and totals the gold cost. Star-up
    /// is allowed only if every material is held in full, the gold is enough and the card is at its
    /// max level.
    /// </summary>
    private void InitCardStarUpInfo()
    {   
        List<StaticNeedMaterials> materialList = CoreStaticDataManager.instance.GetNeedMaterialsForCardStarUp((int)m_pCard.m_eStarType, (int)m_pCard.m_eArmType);
        
        m_lstStarUpNeedMats.Clear();
        m_dwStarUpNeedMoney = 0;
        bool bCanStarUp = true;
        for (int i = 0; i < materialList.Count; ++i)
        {
            // Gold cost is 100 per required item unit; for example needs of 2 and 3 items give
            // 500.
            m_dwStarUpNeedMoney += (uint)(materialList[i].m_nNum * 100);
            PlayerSingleItem itemInfo = new PlayerSingleItem((uint)materialList[i].m_nItemID);
            m_lstStarUpNeedMats.Add(itemInfo);
            m_arrStarUpMatObjs[i].SetActive(true);
            int nNeedNum = materialList[i].m_nNum;
            int nHaveNum = CoreDataManager.instance.GetPlayerItemBagDura((uint)materialList[i].m_nItemID);
            string stringColor;
            if (nNeedNum > nHaveNum)
            {
                stringColor = "[ff0000]";
                bCanStarUp = false;
            }
            else
            {
                stringColor = "[ffffff]";
            }
            m_arrStarUpMatParentUIs[i]["label_description"] = string.Format("{0}\n{1}{2}/{3}[-]", Localization.Get(itemInfo.m_itemName), stringColor, nHaveNum, nNeedNum);

        }
        // Slots beyond the material count are hidden, so a list of 3 shows slots 0 to 2.
        for (int i = materialList.Count; i < MAX_STAR_UP_MAT_NUM; ++i)
        {
            m_arrStarUpMatObjs[i].SetActive(false);
        }
        if (m_dwStarUpNeedMoney > CoreDataManager.instance.Money)
        {
            //金币不足不能升星
            bCanStarUp = false;
            m_uiStarUp["label_needMoney"] = string.Format("[ff0000]{0}[-]", m_dwStarUpNeedMoney);
        }
        else
        {
            m_uiStarUp["label_needMoney"] = string.Format("[ffffff]{0}[-]", m_dwStarUpNeedMoney);
        }
        // The level must equal the max level, shown red as "level/max" otherwise.
        if (m_pCard.m_cardLv != m_pCard.m_cardMaxLv)
        {
            bCanStarUp = false;
            m_uiStarUp["label_cardLv"] = string.Format("[ff0000]{0}/{1}[-]", m_pCard.m_cardLv, m_pCard.m_cardMaxLv);
        }
        else
        {
            m_uiStarUp["label_cardLv"] = string.Format("[ffffff]{0}/{1}[-]", m_pCard.m_cardLv, m_pCard.m_cardMaxLv);
        }

        if (bCanStarUp)
        {
            m_spriteStarUpOKBtn.spriteName = "btn_most";
            m_collStarUpOKBtn.enabled = true;
            m_objCanRankUpMark.SetActive(true); //show can rank up mark
        }
        else
        {
            m_spriteStarUpOKBtn.spriteName = "btn_most_grey";
            m_collStarUpOKBtn.enabled = false;
            m_objCanRankUpMark.SetActive(false);//hide can rank up mark
        }
    }

    /// <summary>
    /// Sets the material icons when the star-up panel opens, using the list built in
    /// InitCardStarUpInfo, and hides each icon's number child because the count is already in the
    /// description label.
    /// </summary>
    private void SetCardStarUpInfo()
    {
        for (int i = 0; i < m_lstStarUpNeedMats.Count; ++i)
        {
            m_lstStarUpNeedMats[i].SetIcon(m_arrStarUpMatUIs[i]);
            ((GameObject)m_arrStarUpMatUIs[i]["obj_Number"]).SetActive(false);
        }
        // Repositions the grid so the hidden slots leave no gaps.
        m_gridStarUpMats.Reposition();
    }

    /// <summary>
    /// Sends a rank-up request carrying the card slot and one ushort per material, in list order,
    /// holding the current bag count from GetPlayerItemBagDura. Nothing is sent while a message is
    /// pending or when the list is empty.
    /// </summary>
    private void OnStarUpBtn()
    {
        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }
        if (m_lstStarUpNeedMats.Count > 0)
        {
            ushort[] arrNeedIndex = new ushort[m_lstStarUpNeedMats.Count];
            for(int i=0; i<m_lstStarUpNeedMats.Count;++i)
            {
                arrNeedIndex[i] = (ushort)CoreDataManager.instance.GetPlayerItemBagDura(m_lstStarUpNeedMats[i].m_id);
            }
            if (CardManager.inatance.CardRankUp(m_pCard.m_slot, arrNeedIndex))
            {
                MyDebugger.Log("Send CardRankUp msg ok!");
            }
        }
    }
    #endregion

    #region callback
    /// <summary>
    /// After the intensify reply the card is re-read by slot, then the intensify panel, header and
    /// detail panel are redrawn, so the costs and the "+N" label reflect the new level.
    /// </summary>
    private void OnCardIntensifyCallBack(object sender, EventArgs e)
    {
        m_pCard = CoreDataManager.instance.GetPlayerSingleCard(m_pCard.m_slot);
        InitIntensify();
        SetCardNormalInfo();
        SetCardDetail();
        SoundManager.instance.PlaySound(100023);
    }

    /// <summary>
    /// Shows the star-up effect screen with the card currently held and plays the success sound;
    /// this view is not redrawn here.
    /// </summary>
    private void OnStartUpSuccess(object sender, EventArgs e)
    {
        CardStarUpEffectUIManager.instance.ShowUp(m_pCard);
		SoundManager.instance.PlaySound(100021);//success sound
    }
    #endregion

}
