/*
 * Shows the battle victory drop popup. It displays money, experience, friend points, the player's
 * level and experience bar, the scene's star conditions, and pooled icons for one dropped card and
 * up to ten items. ShowUp(drop, id, stars, onClose) stores the data and makes the three star
 * sprites transparent. The parameterless ShowUp then plays a sound and runs Init, which fills the
 * panel and plays one star tween per achieved star. Init also derives the level before the battle
 * and schedules the level-up screen if it changed. Closing rewinds the tweens, hides the panel,
 * may offer to befriend the reinforcement, and then runs onClose.
 */
using System;
using System.Collections;
using UnityEngine;

public class DropUIViewManager : PopUpTypeUIViewBase
{
    /// <summary>
    /// Pool sizes. Init shows one slot per dropped card or item and hides the rest, so the drop
    /// arrays must stay within these counts.
    /// </summary>
    private const int MAX_DROP_CARD_INSTANCE_COUNT = 1;
    private const int MAX_DROP_ITEM_INSTANCE_COUNT = 10;

    private UIItemManager m_uiManager;

    private UIGrid m_gridCard;
    private UIGrid m_gridItem;
    private GameObject[] m_arrCardObjs;
    private GameObject[] m_arrItemObjs;
    private UIItemManager[] m_arrCardUIs;
    private UIItemManager[] m_arrParentItemUIs;
    private UIItemManager[] m_arrItemUIs;

    private BattleDropResponse m_drop;
    private StaticBattleScene m_sBattle;
    private bool[] m_arrStars;

    private System.Action m_onClose;

    private GameObject[] m_arrObjTaskStar;
    private TweenScale[] m_arrTweenScaleTaskStar;
    private TweenAlpha[] m_arrTweenAlphaTaskStar;

    private static DropUIViewManager m_instance = null;
    public static DropUIViewManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new DropUIViewManager();
            }
            return m_instance;
        }
    }

    public DropUIViewManager()
    {
        UIInstance();
    }

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Battle/DropPanel"));
        NGUITools.AdjustDepth(m_objSelf, 250);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        GameObject obj_gridCard = (GameObject)m_uiManager["obj_CardGrid"];
        m_gridCard = obj_gridCard.GetComponent<UIGrid>();
        GameObject obj_gridItem = (GameObject)m_uiManager["obj_ItemGrid"];
        m_gridItem = obj_gridItem.GetComponent<UIGrid>();
        m_arrCardObjs = new GameObject[MAX_DROP_CARD_INSTANCE_COUNT];
        m_arrItemObjs = new GameObject[MAX_DROP_ITEM_INSTANCE_COUNT];
        m_arrCardUIs = new UIItemManager[MAX_DROP_CARD_INSTANCE_COUNT];
        m_arrItemUIs = new UIItemManager[MAX_DROP_ITEM_INSTANCE_COUNT];
        m_arrParentItemUIs = new UIItemManager[MAX_DROP_ITEM_INSTANCE_COUNT];

        for (int i = 0; i < MAX_DROP_CARD_INSTANCE_COUNT; ++i)
        {
            m_arrCardObjs[i] = NGUITools.AddChild(obj_gridCard, Resources.Load<GameObject>("Other/GameIcon"));
            m_arrCardUIs[i] = m_arrCardObjs[i].GetComponent<UIItemManager>();
        }
        m_gridCard.Reposition();

        for (int i = 0; i < MAX_DROP_ITEM_INSTANCE_COUNT; ++i)
        {
            m_arrItemObjs[i] = NGUITools.AddChild(obj_gridItem, Resources.Load<GameObject>("Item/LevelUpItemIcon"));
            m_arrParentItemUIs[i] = m_arrItemObjs[i].GetComponent<UIItemManager>();

            // Each item slot is a LevelUpItemIcon holding a GameIcon child: the parent shows the
            // item name and the child shows the icon.
            GameObject obj_Icon = NGUITools.AddChild(m_arrItemObjs[i], Resources.Load<GameObject>("Other/GameIcon"));
            m_arrItemUIs[i] = obj_Icon.GetComponent<UIItemManager>();
        }
        m_gridItem.Reposition();

        m_arrObjTaskStar = new GameObject[3];
        m_arrTweenScaleTaskStar = new TweenScale[3];
        m_arrTweenAlphaTaskStar = new TweenAlpha[3];
        for(int i = 0; i < 3; ++i)
        {
            // The stars are found by name, as obj_TaskStar0 through obj_TaskStar2.
            m_arrObjTaskStar[i] = (GameObject)m_uiManager["obj_TaskStar" + i];
            m_arrTweenScaleTaskStar[i] = m_arrObjTaskStar[i].GetComponent<TweenScale>();
            m_arrTweenAlphaTaskStar[i] = m_arrObjTaskStar[i].GetComponent<TweenAlpha>();
        }

        m_uiManager["onclick_CloseBtn"] = new EventDelegate(OnCloseBtn);
    }

    public override void ShowUp()
    {
        base.ShowUp();
        SoundManager.instance.PlaySound(100085);
        Init();
    }

    /// <summary>
    /// 弹出战斗胜利掉落面板
    /// </summary>
    /// <param name="_drop">掉落数据协议</param>
    /// <param name="_bID">战斗场景表ID</param>
    /// <param name="_stars">3颗星达成情况</param>
    public void ShowUp(BattleDropResponse _drop, ushort _bID, bool[] _stars, System.Action _onclose = null)
    {
        this.m_drop = _drop;
        this.m_onClose = _onclose;
        this.m_sBattle = CoreStaticDataManager.instance.m_dicBattleScenes[_bID];
        this.m_arrStars = _stars;

        for (int i = 0; i < 3; ++i)
        {
            // Starting every star transparent means only the stars whose tweens Init plays become
            // visible.
            m_arrObjTaskStar[i].GetComponent<UI2DSprite>().alpha = 0;
        }

        ShowUp();
    }

    private void Init()
    {
        // The pre-battle level is found from current experience minus the experience this drop
        // gave. For example, 1200 now with 300 gained looks up the level for 900.
        Byte beforeLevel = CoreStaticDataManager.instance.GetPlayerLevelByExp(CoreDataManager.instance.Exp - m_drop.m_dwExp);

        int num = 0;
        // Counts the achieved stars and plays that many tweens from the first star. For stars
        // [true, false, true], num is 2, so stars 0 and 1 animate.
        for (int i = 0; i < m_arrStars.Length; ++i)
        {
            if (m_arrStars[i])
            {
                num++;
            }
        }
        for (int i = 0; i < num; ++i)
        {
            m_arrTweenScaleTaskStar[i].PlayForward();
            m_arrTweenAlphaTaskStar[i].PlayForward();
        }

        if (beforeLevel != CoreDataManager.instance.Level)
        {
            // The coroutine runs on the panel's UIItemManager component.
            m_uiManager.StartCoroutine(PlayerLevelUp(beforeLevel));
        }
        m_uiManager["label_Money"] = m_drop.m_dwMoney.ToString();
        m_uiManager["label_Exp"] = "+" + m_drop.m_dwExp.ToString();
        m_uiManager["label_Level"] = "LV." + CoreDataManager.instance.Level;
        // Below level 99 the bar shows progress within the current level. With thresholds of 1000
        // for this level and 1500 for the next, and 1200 experience, it shows 200/500 = 0.4. At
        // level 99 and above the bar is full.
        if (CoreDataManager.instance.Level < 99)
        {
            uint cur = CoreDataManager.instance.Exp - CoreStaticDataManager.instance.m_dicPlayerExp[CoreDataManager.instance.Level].m_dwExp;
            uint total = CoreStaticDataManager.instance.m_dicPlayerExp[(byte)(CoreDataManager.instance.Level + 1)].m_dwExp - CoreStaticDataManager.instance.m_dicPlayerExp[CoreDataManager.instance.Level].m_dwExp;
            m_uiManager["slider_Exp"] = (float)cur / total;
        }
        else
        {
            m_uiManager["slider_Exp"] = 1f;
        }
        m_uiManager["label_FriendPoint"] = m_drop.m_dwFriendPoint.ToString();

        m_uiManager["label_Star2Description"] = GetStarDescriotion(m_sBattle.m_eStar2Type, m_sBattle.m_wStar2Param);
        m_uiManager["label_Star3Description"] = GetStarDescriotion(m_sBattle.m_eStar3Type, m_sBattle.m_wStar3Param);

        // Star 2 and star 3 read indexes 1 and 2 of the star array, so the array needs at least
        // three entries.
        if (m_arrStars[1])
        {
            m_uiManager["sprite_Star2"] = "img_continuouslanding_gold";
        }
        else
        {
            m_uiManager["sprite_Star2"] = "img_continuouslanding_silver";
        }

        if (m_arrStars[2])
        {
            m_uiManager["sprite_Star3"] = "img_continuouslanding_gold";
        }
        else
        {
            m_uiManager["sprite_Star3"] = "img_continuouslanding_silver";
        }

        for (int i = 0; i < m_drop.m_arrCards.Length; ++i)
        {
            m_arrCardObjs[i].SetActive(true);
            m_drop.m_arrCards[i].SetIcon(m_arrCardUIs[i]);
        }
        // Hides the pool slots left over, so icons from an earlier drop do not remain visible.
        for (int i = m_drop.m_arrCards.Length; i < MAX_DROP_CARD_INSTANCE_COUNT; ++i)
        {
            m_arrCardObjs[i].SetActive(false);
        }
        m_gridCard.Reposition();

        for (int i = 0; i < m_drop.m_arrItems.Length; ++i)
        {
            m_arrItemObjs[i].SetActive(true);
            m_drop.m_arrItems[i].SetIcon(m_arrItemUIs[i]);
            m_arrParentItemUIs[i]["label_description"] = Localization.Get(m_drop.m_arrItems[i].m_itemName);
        }
        for (int i = m_drop.m_arrItems.Length; i < MAX_DROP_ITEM_INSTANCE_COUNT; ++i)
        {
            m_arrItemObjs[i].SetActive(false);
        }
        m_gridItem.Reposition();
    }

    /// <summary>
    /// 玩家升级的界面提示特效
    /// </summary>
    private IEnumerator PlayerLevelUp(Byte beforeLevel)
    {
        yield return new WaitForSeconds(0.5f);
        // Passes the number of levels gained, for example 2 when going from level 10 to 12.
        PlayerLevelUpUIManager.instance.ShowUp(CoreDataManager.instance.Level - beforeLevel);
    }
    
    private void OnCloseBtn()
    {
        for (int i = 0; i < m_arrStars.Length; ++i)
        {
            // Rewinds the star tweens so the next showing starts from the beginning.
            m_arrTweenScaleTaskStar[i].ResetToBeginning();
            m_arrTweenAlphaTaskStar[i].ResetToBeginning();
        }
        Hide();

        // The friend prompt appears only outside novice battles, when the selected reinforcement
        // is non-null, not AI, and its character ID is not in the friend list. In every other case
        // onClose runs directly.
        bool bShowFriendAdd = true;
        if (CoreStaticDataManager.instance.m_dicBattleScenes[GameManagerBase.s_instance.BattleSceneID].m_battleType != BattleSceneType.NoviceBattle)
        {
            /// 不是新手&&不是AI&&不是好友
            if (SelectLineUpForBattleManager.instance.m_selectedReinforcement != null && !SelectLineUpForBattleManager.instance.m_selectedReinforcement.m_bISAI)
            {
                for (int i = 0; i < CoreDataManager.instance.friendsInfo.Count; ++i)
                {
                    if (CoreDataManager.instance.friendsInfo[i].m_dwFriendCharID == SelectLineUpForBattleManager.instance.m_selectedReinforcement.m_dwCharID)
                    {
                        bShowFriendAdd = false;
                        break;
                    }
                }
            }
            else
            {
                bShowFriendAdd = false;
            }
        }
        else
        {
            bShowFriendAdd = false;
        }

        if (bShowFriendAdd)
        {
            // Declining runs onClose. Accepting sends a friend request by the reinforcement's
            // number and then runs onClose.
            WarnManager.instance.ShowUp(Localization.Get("115120"), Localization.Get("btn_no"), m_onClose, Localization.Get("btn_ok"),
                () =>
                {
                    FriendsManager.instance.FriendAdd(SelectLineUpForBattleManager.instance.m_selectedReinforcement.m_dwNumber);
                    if (m_onClose != null)
                    {
                        m_onClose();
                    }
                });
        }
        else
        {
            if (m_onClose != null)
            {
                m_onClose();
            }
        }
    }

    /// <summary>
    /// Turns a star condition type and its parameter into localized text. Enum-valued parameters
    /// are cast to their enum and mapped to a name, and an unmatched value leaves the name empty
    /// inside the format. A type not listed here returns an empty string.
    /// </summary>
    private string GetStarDescriotion(eBattleStarType _type, ushort _param)
    {
        switch(_type)
        {
            case eBattleStarType.eBattleStarType_ArmLimit:
                ArmType art = (ArmType)_param;
                string artName = string.Empty;
                switch(art)
                {
                    case ArmType.eArmType_Arrow:
                        artName = Localization.Get("24101");
                        break;
                    case ArmType.eArmyType_Cavalry:
                        artName = Localization.Get("24102");
                        break;
                    case ArmType.eArmyType_Infantry:
                        artName = Localization.Get("24103");
                        break;
                    case ArmType.eArmyType_Plan:
                        artName = Localization.Get("24104");
                        break;
                    case ArmType.eArmyType_Schemer:
                        artName = Localization.Get("24105");
                        break;
                }
                return String.Format(Localization.Get("24106"), artName);

            case eBattleStarType.eBattleStarType_AttackType:
                CardAttackType cat = (CardAttackType)_param;
                string catName = string.Empty;
                switch(cat)
                {
                    case CardAttackType.eCardAttackType_Catapult:
                        catName = Localization.Get("24107");
                        break;
                    case CardAttackType.eCardAttackType_Through:
                        catName = Localization.Get("24108");
                        break;
                }
                return String.Format(Localization.Get("24109"), catName);

            case eBattleStarType.eBattleStarType_BoutLimit:
                return String.Format(Localization.Get("24110"), _param);

            case eBattleStarType.eBattleStarType_CampLimit:
                Camp cam = (Camp)_param;
                string camName = string.Empty;
                switch(cam)
                {
                    case Camp.eCAMP_1:
                        camName = Localization.Get("24111");
                        break;
                    case Camp.eCAMP_2:
                        camName = Localization.Get("24112");
                        break;
                    case Camp.eCAMP_3:
                        camName = Localization.Get("24113");
                        break;
                    case Camp.eCAMP_4:
                        camName = Localization.Get("24114");
                        break;
                }
                return String.Format(Localization.Get("24115"), camName);

            case eBattleStarType.eBattleStarType_HPLimit:
                // The HP parameter is divided by 100, so 5000 is formatted as 50.
                return String.Format(Localization.Get("24116"), _param / 100f);

            case eBattleStarType.eBattleStarType_SlayFreeCount:
                return String.Format(Localization.Get("24117"), _param);

            case eBattleStarType.eBattleStarType_WeaknessAttackCount:
                return String.Format(Localization.Get("24118"), _param);

            default:
                return string.Empty;
        }
    }
}
