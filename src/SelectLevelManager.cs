/*
 * Drives the level list of one chapter: five level cells are built once and recycled by an
 * InfinityScroolView, which calls OnScrollViewChange with a cell slot and a level position
 * whenever a cell must show another level. ShowUp with a battle type and chapter stores them, and
 * Init then loads the levels from CoreDataManager and sizes the scroll view. Clicking a level runs
 * ShowHelpUI, which records the scene in currBattleSecne and opens SelectHelpManager directly or
 * after the reinforcement reply reaches OnReinForcementsList. Sweep clicks go through
 * ShowBattleSweep, which checks energy, VIP difficulty and remaining tries before opening
 * ChapterBattleSweepManager.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 关卡选择系统
/// </summary>
public class SelectLevelManager : MainTypeUIViewBase
{
    #region 控件
    UIItemManager m_uiManager;//总UI管理器
    InfinityScroolView m_infinityScrollView;//下拉管理
    UIGrid m_grid;
    #endregion

    #region 内容

    List<BattleScheduleForPacket> m_lstLevels;
    GameObject[] m_arrObjLevels;
    UIItemManager[] m_arrLevelUIs;
    #endregion
    #region 数据

    /// <summary>
    /// Set only by the two-argument ShowUp; the parameterless ShowUp reuses whatever chapter was
    /// stored last.
    /// </summary>
    private ushort currChapterID;

    /// <summary>
    /// 当前关卡类型
    /// </summary>
    public BattleSceneType currBattleType = BattleSceneType.NormalBattle;

    /// <summary>
    /// Scene picked last by a level or sweep click; OnReinForcementsList reads it when the
    /// reinforcement reply arrives, so it must be set before that request is sent.
    /// </summary>
    public  StaticBattleScene currBattleSecne;

    #endregion

    #region 单例

    /// <summary>
    /// Building the UI here means the panel prefab is loaded and instantiated on the first read of
    /// instance.
    /// </summary>
    public SelectLevelManager()
    {
        UIInstance();
    }
    private static SelectLevelManager m_instance = null;
    public static SelectLevelManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SelectLevelManager();
            }
            return m_instance;
        }
    }

    #endregion
    #region 方法
    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Battle/SelectLevelPanel"));
        NGUITools.AdjustDepth(m_objSelf, 100);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        m_uiManager["btn_back"] = new EventDelegate(SelectLevelPageBack);

        GameObject m_objScrollView = m_uiManager["obj_ScrollView"] as GameObject;

        m_infinityScrollView = m_objScrollView.GetComponent<InfinityScroolView>();

        m_grid = m_objScrollView.GetComponentInChildren<UIGrid>();

        GameObject m_gridGO = m_grid.gameObject;


        GameObject m_goLevelUIManager = Resources.Load<GameObject>("Battle/LevelUIManager");

        // The arrIndex passed to OnScrollViewChange indexes these arrays, so slots run from 0 to
        // 4.
        m_arrObjLevels = new GameObject[5];
        m_arrLevelUIs = new UIItemManager[5];

        for (int i = 0; i < 5; i++)
        {
            m_arrObjLevels[i] = NGUITools.AddChild(m_gridGO, m_goLevelUIManager);
            m_arrLevelUIs[i] = m_arrObjLevels[i].GetComponent<UIItemManager>();

            m_arrObjLevels[i].transform.SetSiblingIndex(i);

            // Each cell is named after its slot number and placed at the matching sibling position
            // so the grid lays them out in slot order.
            m_arrObjLevels[i].name = i.ToString();
        }

         // Reposition lays out the five newly added cells before the scroll view starts using
         // them.
         m_grid.Reposition();

        //传递选择完毕后的回调函数
        m_infinityScrollView.OnCellChange = OnScrollViewChange;
    }

    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }

    /// <summary>
    /// Stores the type and chapter before ShowUp so that Init loads the matching level list.
    /// </summary>
    public void ShowUp(BattleSceneType battleType, ushort chapterID)
    {
        currBattleType = battleType;
        currChapterID = chapterID;

        ShowUp();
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
        // Registered on each Init so the reply to the reinforcement request sent from ShowHelpUI
        // reaches OnReinForcementsList.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(83, 8)] = OnReinForcementsList;

        m_lstLevels = CoreDataManager.instance.GetLevels(currBattleType, currChapterID);

        // The scroll view is told how many levels exist; it then asks OnScrollViewChange to fill
        // the visible cells.
        m_infinityScrollView.Init(m_lstLevels.Count);
    }

    #endregion
    #region 页面跳转

    public void SelectLevelPageBack()
    {
        SelectChapterManager.instance.ShowUp();
    }
    #endregion
    #region 逻辑方法

    void OnScrollViewChange(int arrIndex, int realIndex)
    {

        // When the list is shorter than the cells, the extra cells are hidden; with 3 levels,
        // positions 3 and 4 show nothing.
        if (realIndex >= m_lstLevels.Count)
        {
            m_arrObjLevels[arrIndex].SetActive(false);
        }
        else
        {
            #region 元素赋值
            m_arrObjLevels[arrIndex].SetActive(true);
            // The dictionary indexer throws KeyNotFoundException if the level's battle ID has no
            // static scene entry.
            StaticBattleScene sbs = CoreStaticDataManager.instance.m_dicBattleScenes[m_lstLevels[realIndex].m_wBattleID];
            ushort m_wBattleID = m_lstLevels[realIndex].m_wBattleID;

            GameObject m_objStarParent = m_arrLevelUIs[arrIndex]["obj_StarParent"] as GameObject;

            GameObject CMC = m_arrLevelUIs[arrIndex]["obj_levelName"] as GameObject;
            UILabel cmc = CMC.GetComponent<UILabel>();
            cmc.text = Localization.Get(CoreStaticDataManager.instance.m_dicBattleScenes[m_lstLevels[realIndex].m_wBattleID].m_description);

            m_arrLevelUIs[arrIndex]["label_Energy"] =sbs.m_energyCost;

            #region 注册按钮事件

            UIEventTrigger uet = m_arrObjLevels[arrIndex].GetComponent<UIEventTrigger>();
            // A fresh click list drops the handlers left from the level this recycled cell showed
            // before.
            uet.onClick = new List<EventDelegate>();

            #endregion

            #region 头像图片赋值
            Sprite sp =CoreStaticDataManager.instance.GetResourceTextureById(sbs.m_textureSourceId);

            GameObject m_objIconHead = m_arrLevelUIs[arrIndex]["obj_HeadIcon"] as GameObject;
            UI2DSprite uis = m_objIconHead.GetComponent<UI2DSprite>();

            uis.sprite2D = sp;
            // The top border is the sprite's height minus 302; a 400-pixel-high texture gets a
            // border of 98.
            uis.border = new Vector4(0, sp.textureRect.height - 302, 0, 0);
            uis.width = (int)sp.textureRect.width;
            #endregion

            #region 关卡类型判断 - 0
            // None and NormalBattle share one branch; ActivityBattle also shows remaining tries;
            // any other type gets no click handler, because the list was emptied above.
            switch (currBattleType)
            {
                case BattleSceneType.None:
                case BattleSceneType.NormalBattle:
                    m_arrLevelUIs[arrIndex]["active_StarParent"] = true;
                    m_arrLevelUIs[arrIndex]["obj_FinallyTimes"] = string.Empty;
                    for (int i = 0; i < 3; ++i)
                    {
                        // Star i lights when the state byte exceeds i; state 2 lights Star0 and
                        // Star1 and hides Star2.
                        m_objStarParent.transform.FindChild("Star" + i).gameObject.SetActive((byte)m_lstLevels[realIndex].m_bState > i);
                    }

                    uet.onClick.Add(new EventDelegate(() =>
                        {
                            ShowHelpUI(sbs);
                        }));
                    break;
                case BattleSceneType.ActivityBattle:
                    m_arrLevelUIs[arrIndex]["active_StarParent"] = true;

                    int m_timesLeft = CoreDataManager.instance.GetActivityBattleTimeLeft(sbs.m_id);
                    Debug.LogWarning("  arriNDEX  " + arrIndex + " m_bState  " + m_lstLevels[realIndex].m_bState);
                    m_arrLevelUIs[arrIndex]["obj_FinallyTimes"] = string.Format(Localization.Get("ui_activity_overplus")+"{0}", m_timesLeft);
                    for (int i = 0; i < 3; ++i)
                    {
                        m_objStarParent.transform.FindChild("Star" + i).gameObject.SetActive((byte)m_lstLevels[realIndex].m_bState > i);
                    }

                    // With no tries left the click shows a warning instead of opening the help
                    // page.
                    if (m_timesLeft > 0)
                    {
                        uet.onClick.Add(new EventDelegate(() =>
                        {
                            ShowHelpUI(sbs);
                        }));
                    }
                    else
                    {
                        uet.onClick.Add(new EventDelegate(() =>
                        {
                            WarnManager.instance.ShowUp(Localization.Get("tips_tower_notimes"), Localization.Get("btn_ok"));
                        }));
                    }

                    break;
            }
            #endregion

            #region 扫荡按钮控制 - 1
            // AllStar shows the sweep button and the complete mark; None shows the new mark; any
            // other state is marked complete without a sweep button.
            if ((m_lstLevels[realIndex].m_bState == OverBattleType.eOverBattleType_AllStar))
            {
                (m_arrLevelUIs[arrIndex]["obj_BattleSweep"] as GameObject).SetActive(true);

                m_arrLevelUIs[arrIndex]["active_IsNew"] = false;
                m_arrLevelUIs[arrIndex]["active_IsComplete"] = true;
            }
            else if ((byte)m_lstLevels[realIndex].m_bState == (byte)OverBattleType.eOverBattleType_None)
            {
                (m_arrLevelUIs[arrIndex]["obj_BattleSweep"] as GameObject).SetActive(false);

                m_arrLevelUIs[arrIndex]["active_IsNew"] = true;
                m_arrLevelUIs[arrIndex]["active_IsComplete"] = false;
            }
            else
            {
                (m_arrLevelUIs[arrIndex]["obj_BattleSweep"] as GameObject).SetActive(false);

                m_arrLevelUIs[arrIndex]["active_IsNew"] = false;
                m_arrLevelUIs[arrIndex]["active_IsComplete"] = true;
            }
            #endregion

            #region Y线切换 - 2
            // The background texture is 700023 for state 0 and 700024 for any other state.
            m_arrLevelUIs[arrIndex]["sprite2d_ChapterBg"] = CoreStaticDataManager.instance.GetResourceTextureById(
                (uint)((byte)m_lstLevels[realIndex].m_bState == 0 ? 700023 : 700024));

            #endregion

            #region 扫荡按钮  暂时敲定
            // Clear before Add keeps one sweep handler per cell across recycling; the handler is
            // rebound only when the sweep object has a UIEventTrigger.
            if (m_lstLevels[realIndex].m_bState == OverBattleType.eOverBattleType_AllStar)
            {
                GameObject obj_BattleSweep = m_arrLevelUIs[arrIndex]["obj_BattleSweep"] as GameObject;
                UIEventTrigger share_uet = obj_BattleSweep.GetComponent<UIEventTrigger>();

                if (share_uet)
                {
                    share_uet.onClick.Clear();

                    share_uet.onClick.Add(new EventDelegate(() =>
                      {
                          ShowBattleSweep(sbs);
                      }));
                }
            }
            #endregion

            #endregion
        }
    }

    /// <summary>
    /// Checks run in order, energy first, then for activity battles the VIP difficulty limit and
    /// remaining tries; each failure shows a warning and stops before currBattleSecne is set.
    /// </summary>
    void ShowBattleSweep(StaticBattleScene sbs)
    {
        if (CoreDataManager.instance.CurrEnergy < sbs.m_energyCost)
        {
            WarnManager.instance.ShowUp(Localization.Get("tips_war_noap"), Localization.Get("btn_ok"));
        }
        else
        {
            if (sbs.m_battleType == BattleSceneType.ActivityBattle)
            {
                // A difficulty above the current VIP level's sweep limit is refused; with
                // difficulty 3 and a limit of 2 the warning appears.
                if (sbs.m_byBattleDifficulty > CoreStaticDataManager.instance.m_playerVip[CoreDataManager.instance.VIP].m_byActivityBattleSweepDifficulty)
                {
                    string m_strDifficultyDescription = string.Empty;
	                // Difficulties 1 to 6 each map to their own text; any other value leaves the
	                // description empty in the message.
	                switch (sbs.m_byBattleDifficulty)
	                {
	                    case 1:m_strDifficultyDescription = Localization.Get("20107");break;
	                    case 2:m_strDifficultyDescription = Localization.Get("20108");break;
	                    case 3:m_strDifficultyDescription = Localization.Get("20109");break;
	                    case 4:m_strDifficultyDescription = Localization.Get("20110");break;
	                    case 5:m_strDifficultyDescription = Localization.Get("20111");break;
	                    case 6:m_strDifficultyDescription = Localization.Get("20112");break;
	                    default:break;
	                }
     	             // The message is filled with the VIP level needed for this difficulty and the
     	             // difficulty text.
     	             WarnManager.instance.ShowUp(string.Format(Localization.Get("118108"),
                        CoreStaticDataManager.instance.GetVIPLevelByActivityBattleDifficulty(sbs.m_byBattleDifficulty), m_strDifficultyDescription), Localization.Get("btn_ok"));

                    return;
                }

                int m_timesLeft = CoreDataManager.instance.GetActivityBattleTimeLeft(sbs.m_id);
                if (m_timesLeft <= 0)
                {
                    WarnManager.instance.ShowUp(Localization.Get("120104"),Localization.Get("btn_ok"));
                    return;
                }
            }


            currBattleSecne = sbs;
            ChapterBattleSweepManager.instance.ShowUp(currBattleSecne);
        }
       
    }

    /// <summary>
    /// On enough energy, stores the scene and opens the help page at once or requests the
    /// reinforcement list first.
    /// </summary>
    public void ShowHelpUI(StaticBattleScene sbs)
    {
        if (CoreDataManager.instance.CurrEnergy < sbs.m_energyCost)
        {
            WarnManager.instance.ShowUp(Localization.Get("tips_war_noap"), Localization.Get("btn_ok"));
        }
        else
        {
            currBattleSecne = sbs;
            // Five or more stored reinforcements skip the request and open the help page directly.
            if (CoreDataManager.instance.reinforcementList.Count >= 5)
            {//援军list已满 - 直接进入匹配页面
                SelectHelpManager.instance.ShowUp(currBattleSecne, sbs.m_battleType == BattleSceneType.ActivityBattle ? ChapterType.eChapterType_Activity : ChapterType.eChapterType_Normal);
            }
            else
            {//请求援军列表
                // On success the page opens later, when the reply arrives in OnReinForcementsList;
                // on failure only a log line is written and nothing opens.
                if (BattleManager.inatance.ReinforcementsList())
                {
                    MyDebugger.Log("Send Reinforcement OK");
                }
                else
                {
                    MyDebugger.Log("Send Reinforcement List error");
                }
            }
        }
    }

    void OnReinForcementsList(object sender, System.EventArgs e)
    {

        // Activity scenes open the help page as an activity chapter; every other scene type opens
        // it as a normal chapter.
        SelectHelpManager.instance.ShowUp(currBattleSecne, currBattleSecne.m_battleType == BattleSceneType.ActivityBattle ? ChapterType.eChapterType_Activity : ChapterType.eChapterType_Normal);
    }

 

    #endregion
}
