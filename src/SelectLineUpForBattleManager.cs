/*
 * Drives the formation choice before a battle: five lineup cells, each with four card icon slots,
 * are built once in UIInstance and filled by Init from CoreDataManager.PlayerBattleArray, with the
 * last slot holding the chosen reinforcement's card. ShowUp with a scene and help index must come
 * first, because Init reads currBattleScene and m_selectedReinforcement. Centering a cell sets
 * currLineUp from the cell's name; the start button runs OnEnterBattle, which validates and asks
 * BattleManager to enter. The reply, registered once in the constructor, reaches
 * OnEnterBattleCallBack, which removes the used reinforcement and starts the game.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 关卡选择系统
/// </summary>
public class SelectLineUpForBattleManager : MainTypeUIViewBase
{
    /// <summary>
    /// 最大阵线数量
    /// </summary>
    public const uint MAX_BATTLELINEUP_NUM = 5;

    /// <summary>
    /// 卡牌我自己的阵型数量
    /// </summary>
    public const uint MAX_BATTLELINEUP_POS_NUM = 4;

    #region UI控件
    UIItemManager m_uiManager;//总UI管理器

    InfinityScroolView m_infinityScrollView;
    UIGrid m_grid;
    #endregion

    #region UI内容
    public GameObject[] m_arrObjLineUps;
    public UIItemManager[] m_arrLineUpUIs;

    /// <summary>
    /// 头像数组
    /// </summary>
    public  GameObject[,] m_arrObjHeadIcons;
    public UIItemManager[,] m_arrHeadIconUIs;

    #endregion

    #region 数据内容

    /// <summary>
    /// Position in CoreDataManager.reinforcementList of the chosen helper, used both to remove it
    /// after entry and as the help index sent to the server.
    /// </summary>
    int currHelpIndex;
    public SingleReinforcement m_selectedReinforcement;
    public StaticBattleScene currBattleScene;
    /// <summary>
    /// Changed only by ChapterCenter; it stays 0 until a cell is centered.
    /// </summary>
    public byte currLineUp;
    #endregion
    #region 单例

    public SelectLineUpForBattleManager()
    {
        UIInstance();

        // Registered once here, so the enter-battle reply is handled for the life of the instance.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(83, 21)] = OnEnterBattleCallBack;
    }

    private static SelectLineUpForBattleManager m_instance = null;
    public static SelectLineUpForBattleManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SelectLineUpForBattleManager();
            }
            return m_instance;
        }
    }

    #endregion
    #region 方法
    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Battle/BattleLineUpPanel"));
        NGUITools.AdjustDepth(m_objSelf, 100);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        #region UIEvent
        m_uiManager["btn_back"] = new EventDelegate(SelectLineUpPageBack);
        m_uiManager["btn_StartGame"] =new EventDelegate( OnEnterBattle);

        #endregion

        GameObject m_objScrollView = m_uiManager["obj_ScrollView"] as GameObject;

        m_infinityScrollView = m_objScrollView.GetComponent<InfinityScroolView>();

        m_grid = m_objScrollView.GetComponentInChildren<UIGrid>();
        // Each time the grid centers a cell, ChapterCenter updates the selected lineup.
        m_grid.GetComponent<UICenterOnChild>().onCenter = ChapterCenter;
        GameObject m_gridGO = m_grid.gameObject;

        //绑定预制
        GameObject m_goLineUp = Resources.Load<GameObject>("Battle/LineUpUIManager");
        m_arrObjLineUps = new GameObject[MAX_BATTLELINEUP_NUM];
        m_arrLineUpUIs = new UIItemManager[MAX_BATTLELINEUP_NUM];

        //头像父物体绑定预制
        m_arrObjHeadIcons = new GameObject[MAX_BATTLELINEUP_NUM, MAX_BATTLELINEUP_POS_NUM];
        m_arrHeadIconUIs = new UIItemManager[MAX_BATTLELINEUP_NUM, MAX_BATTLELINEUP_POS_NUM];

        for (int i = 0; i < MAX_BATTLELINEUP_NUM; i++)
        {
            m_arrObjLineUps[i] = NGUITools.AddChild(m_gridGO, m_goLineUp);
            m_arrLineUpUIs[i] = m_arrObjLineUps[i].GetComponent<UIItemManager>();
            // ChapterCenter parses the number back out of this name, so the "Line" prefix and
            // index must stay in step.
            m_arrObjLineUps[i].name = "Line" + i;

            for (int j = 0; j < MAX_BATTLELINEUP_POS_NUM; j++)
            {
                GameObject m_goIcon = Resources.Load<GameObject>("Other/GameIcon");
                // Icon j goes under the child named obj_CardParent with j appended; the prefab
                // must provide parents 0 to 3.
                GameObject GMI=m_arrLineUpUIs[i]["obj_CardParent"+j] as GameObject;
                GameObject m_goIconHead = NGUITools.AddChild(GMI, m_goIcon);
                m_arrObjHeadIcons[i, j] = m_goIconHead;
                m_arrHeadIconUIs[i, j] = m_goIconHead.GetComponent<UIItemManager>();

                // The parent's depth is raised by 10 after the icon is added, which also lifts the
                // icon with it.
                NGUITools.AdjustDepth(m_goIconHead.transform.parent.gameObject, 10);
            }
            m_arrObjLineUps[i].transform.SetSiblingIndex(i);
        }


        m_grid.Reposition();

        //传递选择完毕后的回调函数
        m_infinityScrollView.OnCellChange = OnScrollViewChange;
    }

    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }

    public override void Hide()
    {
        base.Hide();
    }
    /// <summary>
    /// 显示页面函数
    /// </summary>
    public void Init()
    {
        #region 顶部文本赋值
        // Both star texts are built once and reused for every lineup cell.
        StaticBattleScene sbs =CoreStaticDataManager.instance.m_dicBattleScenes[currBattleScene.m_id];
        string m_star2Description = GetStarDescriotion(sbs.m_eStar2Type, sbs.m_wStar2Param);
        string m_star3Description = GetStarDescriotion(sbs.m_eStar3Type, sbs.m_wStar3Param);
        #endregion
        for (int i = 0; i < MAX_BATTLELINEUP_NUM; i++)
        {
            //绑定数据
            PlayerSingleCard psc = null;
            List<PlayerSingleCard> list_psc = new List<PlayerSingleCard>();
            #region 武将信息赋值

            //整条阵线的数据
            for (int j = 0; j < 3; j++)
            {
                #region 首位武将

                // Only slots 0 to 2 come from the player's array; a value of 65535 hides the slot.
                // Slot 0 becomes the leading card, slots 1 and 2 go to the list, so with slot 0
                // empty the leading card stays null.
                if (CoreDataManager.instance.PlayerBattleArray[i, j] != 65535)
                {
                    m_arrObjHeadIcons[i, j].SetActive(true);
                    PlayerSingleCard temp = CoreDataManager.instance.GetPlayerSingleCard(CoreDataManager.instance.PlayerBattleArray[i, j]);
                    temp.SetIcon(m_arrHeadIconUIs[i, j]);

                    if (j == 0)
                    {
                        psc = temp;
                    }
                    else
                    {
                        list_psc.Add(temp);
                    }
                }
                else
                {
                    m_arrObjHeadIcons[i, j].SetActive(false);
                }
                #endregion
            }
            //赋值阵线标题
            m_arrLineUpUIs[i]["label_LevelName"] = Localization.Get(CoreStaticDataManager.instance.m_dicBattleScenes[currBattleScene.m_id].m_description);


            //赋值援助武将属性
            m_selectedReinforcement.m_Card.SetIcon(m_arrHeadIconUIs[i, 3]);

            //赋值卡牌属性信息
            UIItemManager LineCMC = ((GameObject)m_arrLineUpUIs[i]["obj_Conten"]).GetComponent<UIItemManager>();
            // Receives the leading card, possibly null, and the other placed cards of this lineup.
            CardItemUIManager.instance.SetLineConten(LineCMC, psc, list_psc);
            m_arrLineUpUIs[i]["label_Star2Description"] = m_star2Description;
            m_arrLineUpUIs[i]["label_Star3Description"] = m_star3Description;
            #endregion
        }
    }

    //获取星条件描述
    private string GetStarDescriotion(eBattleStarType _type, ushort _param)
    {
        // Each star type formats a localized template with its parameter; for arm, attack and camp
        // limits the parameter is cast to the matching enum, and an unlisted value fills the
        // template with an empty string. An unknown star type yields an empty string.
        switch (_type)
        {

            case eBattleStarType.eBattleStarType_ArmLimit:
                {
                    ArmType m_ArmType = (ArmType)_param;
                    string m_strArmTypeDescription = string.Empty;
                    switch (m_ArmType)
                    {
                        case ArmType.eArmType_Arrow:
                            m_strArmTypeDescription = Localization.Get("24101");
                            break;
                        case ArmType.eArmyType_Cavalry:
                            m_strArmTypeDescription = Localization.Get("24102");
                            break;
                        case ArmType.eArmyType_Infantry:
                            m_strArmTypeDescription = Localization.Get("24103");
                            break;
                        case ArmType.eArmyType_Plan:
                            m_strArmTypeDescription = Localization.Get("24104");
                            break;
                        case ArmType.eArmyType_Schemer:
                            m_strArmTypeDescription = Localization.Get("24105");
                            break;
                        default:
                            break;
                    }
                    return string.Format(Localization.Get("24106"), m_strArmTypeDescription);
                }
            case eBattleStarType.eBattleStarType_AttackType:
                {
                    CardAttackType m_CardAttackType = (CardAttackType)_param;
                    string m_strAttackTypeDescription = string.Empty;
                    switch (m_CardAttackType)
                    {
                        case CardAttackType.eCardAttackType_Catapult:
                            m_strAttackTypeDescription = Localization.Get("24107");
                            break;
                        case CardAttackType.eCardAttackType_Through:
                            m_strAttackTypeDescription = Localization.Get("24108");
                            break;
                        default:
                            break;
                    }
                    return string.Format(Localization.Get("24109"), m_strAttackTypeDescription);
                }
            case eBattleStarType.eBattleStarType_BoutLimit:
                {
                    return string.Format(Localization.Get("24110"), _param);
                }
            case eBattleStarType.eBattleStarType_CampLimit:
                {
                    Camp m_Camp = (Camp)_param;
                    string m_szCamp = string.Empty;
                    switch (m_Camp)
                    {
                        case Camp.eCAMP_1:
                            m_szCamp = Localization.Get("24111");
                            break;
                        case Camp.eCAMP_2:
                            m_szCamp = Localization.Get("24112");
                            break;
                        case Camp.eCAMP_3:
                            m_szCamp = Localization.Get("24113");
                            break;
                        case Camp.eCAMP_4:
                            m_szCamp = Localization.Get("24114");
                            break;
                        default:
                            break;
                    }
                    return string.Format(Localization.Get("24115"), m_szCamp);
                }
            case eBattleStarType.eBattleStarType_HPLimit:
                {
                    // The parameter is in hundredths; 5000 is shown as 50.
                    return string.Format(Localization.Get("24116"), _param / 100.0f);
                }
            case eBattleStarType.eBattleStarType_SlayFreeCount:
                {
                    return string.Format(Localization.Get("24117"), _param);
                }
            case eBattleStarType.eBattleStarType_WeaknessAttackCount:
                {
                    return string.Format(Localization.Get("24118"), _param);
                }
            default:
                return string.Empty;
        }
    }


    /// <summary>
    /// The indexer throws ArgumentOutOfRangeException when helpIndex is outside the reinforcement
    /// list.
    /// </summary>
    public void ShowUp(StaticBattleScene m_dwBattleScene, int helpIndex)
    {
        currBattleScene = m_dwBattleScene;
        currHelpIndex = helpIndex;
        m_selectedReinforcement = CoreDataManager.instance.reinforcementList[currHelpIndex];

        ShowUp();
    }



    #endregion
    #region 逻辑方法

    #region 下啦框交互设置

    void OnScrollViewChange(int arrIndex, int realIndex)
    {
        // Only the cell slot is used; realIndex is ignored, and the reinforcement card is passed
        // for every lineup.
        CardItemUIManager.instance.SetCardLine((ushort)arrIndex,m_selectedReinforcement.m_Card, m_arrLineUpUIs[arrIndex]);
    }
    #endregion

    #endregion
    #region 页面跳转

    public void SelectLineUpPageBack()
    {
        SelectHelpManager.instance.ShowUp();
    }

    private void OnEnterBattle()
    {
        // Leaves while MessageManager still waits for an earlier reply, so a second click sends
        // nothing.
        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }

        // An incomplete lineup is refused before anything is sent.
        if (!CoreDataManager.instance.CheckPVELineUp(currLineUp))
        {
            WarnManager.instance.ShowUp(Localization.Get("tips_notfull3"), Localization.Get("btn_ok"));
            return;
        }

        // A full card inventory blocks entry; with 100 slots and 100 cards the warning shows.
        if (CoreDataManager.instance.CardInventoryNum <= CoreDataManager.instance.GetPlayerCards().Count)
        {
            WarnManager.instance.ShowUp(Localization.Get("tips_full"), Localization.Get("btn_ok"));
        }
        else
        {
 
            //发送prc 要求进入地图
            byte helpindex = CoreDataManager.instance.reinforcementList[currHelpIndex].m_bISAI ? (byte)255 : (byte)currHelpIndex;

            // An AI helper is sent as 255, a player helper as its list position. Legend chapters
            // require the lineup's first card to be the scene's biography card and send that
            // card's value; other chapters send 0.
            if (SelectHelpManager.instance.currChapterType == ChapterType.eChapterType_Legend)
            {
                PlayerSingleCard psc = CoreDataManager.instance.GetPlayerSingleCard(CoreDataManager.instance.PlayerBattleArray[currLineUp, 0]);
                if (psc.m_ID != currBattleScene.m_biographyCardId)
                {
                    WarnManager.instance.ShowUp(string.Format(Localization.Get("112113"),Localization.Get(CoreStaticDataManager.instance.m_dicCards[currBattleScene.m_biographyCardId].m_szCardName)), Localization.Get("btn_ok"));
                    return;
                }

                BattleManager.inatance.EnterBattle(helpindex, currLineUp, currBattleScene.m_id, CoreDataManager.instance.PlayerBattleArray[currLineUp, 0]);
            }
            else
            {
                BattleManager.inatance.EnterBattle(helpindex, currLineUp, currBattleScene.m_id, 0);
            }

            // Formation use is recorded after the request is sent, not after the server replies.
            MyDataAnalytics.instance.UseFormation(currLineUp);
        }

    }

    void OnEnterBattleCallBack(object sender, System.EventArgs e)
    {
        //扣除选中援助
        CoreDataManager.instance.reinforcementList.RemoveAt(currHelpIndex);

        // The reinforcement was already removed from the list, but m_selectedReinforcement still
        // holds it, so its card reaches the game.
        NormalGame.StartGame(currBattleScene.m_id, currLineUp, m_selectedReinforcement.m_Card);
    }

    private void ChapterCenter(GameObject obj)
    {
        string objIndex = obj.name.ToString();
        // A centered cell named "Line3" gives lineup 3; a differently named cell makes byte.Parse
        // throw.
        currLineUp = byte.Parse(objIndex.Replace("Line", string.Empty));

        // The marker moves 50 units per lineup from -100, so lineup 0 sits at -100 and lineup 4 at
        // 100.
        m_uiManager["localPos_Point"] = new Vector3(-100 + currLineUp * 50, 0);
    }
    #endregion
}
