/*
 * Shows the player's task list in a pooled scroll view and lets the player claim the reward of a
 * completed task. UIInstance builds the panel and scroll view and registers the prize reply
 * handler. Init sets the row count from the task list, and OnScrollViewChange fills a row and
 * picks its claim button, progress text or claimed mark from the task's status. A prize reply
 * redraws the list and shows the reward popup.
 */
using UnityEngine;
using System;

/// <summary>
/// manage class for task ui
/// </summary>
public class TaskUIManager : MainTypeUIViewBase
{
    #region member variable
    /// <summary>
    /// when scroll view init,the max intance num
    /// </summary>
    private const int MAX_INTANCE_ITEM_ROW_NUM = 6;

    /// <summary>
    /// ui item manager for task panel
    /// </summary>
    private UIItemManager m_uiManager = null;

    /// <summary>
    /// Pooled rows for the task list; row arrays are indexed by slot, while the task list is
    /// indexed by task.
    /// </summary>
    private AchTaskShowDetailRewardScroolView m_taskSV;
    #endregion

    #region object private func
    /// <summary>
    /// create ins
    /// </summary>
    public TaskUIManager()
    {
        UIInstance();
    }
    #endregion

    #region object self statement
    /// <summary>
    /// ins
    /// </summary>
    private static TaskUIManager m_instance = null;
    /// <summary>
    /// ins 
    /// </summary>
    public static TaskUIManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new TaskUIManager();
            }
            return m_instance;
        }
    }
    #endregion

    #region object func
    /// <summary>
    /// instance ui
    /// </summary>
    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>(@"Task/TaskPanel"));
        NGUITools.AdjustDepth(m_objSelf, 100);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        // The back button returns to the main page.
        m_uiManager["btn_Back"] = new EventDelegate(Back);

        //create scroll view
        GameObject _objParent = m_uiManager["obj_ScrollView"] as GameObject;
        m_taskSV = new AchTaskShowDetailRewardScroolView(_objParent, MAX_INTANCE_ITEM_ROW_NUM);
        m_taskSV.m_deleOnItemClick = OnItemClick;
        m_taskSV.m_deleOnCellChange = OnScrollViewChange;

        // Only the prize reply is handled; it refreshes the list.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord((byte)eMessageType.Task, (byte)eTask_S2CSubType.GetPrice)] = OnGetTaskPrice;
    }
    /// <summary>
    /// show panel
    /// </summary>
    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }
    /// <summary>
    /// hide panel
    /// </summary>
    public override void Hide()
    {
        base.Hide();
    }
    /// <summary>
    /// init
    /// </summary>
    public void Init()
    {
        // Row count comes from the task list, so the list must be loaded before the panel is
        // shown.
        m_taskSV.Init(CoreDataManager.instance.m_lstPlayerTasks.Count);
    }
    #endregion

    #region system event
    /// <summary>
    /// on item click
    /// </summary>
    private void OnItemClick(int index)
    {
        if (MessageManager.s_instance.m_bWaiting)
            return;
        // Only a completed task sends a request; clicks on tasks in progress or already claimed do
        // nothing.
        switch (CoreDataManager.instance.m_lstPlayerTasks[index].m_byTaskStatus)
        {
            case eTaskStatus.eTaskStatus_Progress:
                break;
            case eTaskStatus.eTaskStatus_Complete:
                TaskManager.instance.GetTaskPrize(CoreDataManager.instance.m_lstPlayerTasks[index].m_wTaskID);
                break;
            case eTaskStatus.eTaskStatus_Gainprize:
                break;
        }
    }
    /// <summary>
    /// on scroll view change
    /// </summary>
    private void OnScrollViewChange(int arrIndex, int realIndex)
    {
        // arrIndex picks the pooled row slot; realIndex picks the task shown in it.
        GameTaskData _task = CoreDataManager.instance.m_lstPlayerTasks[realIndex];
        // Only the first reward is shown, so each task needs at least one entry in m_lstRewards.
        m_taskSV.SetIcon(arrIndex, _task.m_lstRewards[0]);
        m_taskSV.SetName(arrIndex, Localization.Get(_task.m_szName));
        m_taskSV.SetDescription(arrIndex, Localization.Get(_task.m_szDescription));
        m_taskSV.SetRewards(arrIndex, _task.m_lstRewards[0]);
        switch (_task.m_byTaskStatus)
        {
            case eTaskStatus.eTaskStatus_Complete:
                (m_taskSV.m_arrItemUIs[arrIndex]["obj_GetBtn"] as GameObject).SetActive(true);
                (m_taskSV.m_arrItemUIs[arrIndex]["obj_progressText"] as GameObject).SetActive(false);
                (m_taskSV.m_arrItemUIs[arrIndex]["obj_isGet"] as GameObject).SetActive(false);
                break;
            case eTaskStatus.eTaskStatus_Progress:
                (m_taskSV.m_arrItemUIs[arrIndex]["obj_GetBtn"] as GameObject).SetActive(false);
                (m_taskSV.m_arrItemUIs[arrIndex]["obj_progressText"] as GameObject).SetActive(true);
                (m_taskSV.m_arrItemUIs[arrIndex]["obj_isGet"] as GameObject).SetActive(false);
                // Progress reads as "current/max", e.g. "3/5".
                m_taskSV.m_arrItemUIs[arrIndex]["label_progressText"] = string.Format("{0}/{1}", _task.m_byTaskProgressVal, _task.m_byTaskMaxProgress);
                break;
            case eTaskStatus.eTaskStatus_Gainprize:
                (m_taskSV.m_arrItemUIs[arrIndex]["obj_GetBtn"] as GameObject).SetActive(false);
                (m_taskSV.m_arrItemUIs[arrIndex]["obj_progressText"] as GameObject).SetActive(false);
                (m_taskSV.m_arrItemUIs[arrIndex]["obj_isGet"] as GameObject).SetActive(true);
                break;
        }
    }
    /// <summary>
    /// The list is redrawn before the reward popup opens, so the claimed row already shows its
    /// claimed mark.
    /// </summary>
    private void OnGetTaskPrice(object sender, EventArgs e)
    {
        Init();
        RewardUIViewManager.instance.ShowUp((object)(e as TaskGetPriceResponse));
    }
    #endregion

    /// <summary>
    /// back to main page
    /// </summary>
    public void Back()
    {
        MainPageUIViewManager.instance.ShowUp();
    }
}
