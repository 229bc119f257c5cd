/*
 * Turns task server data into client objects and sends task requests. TaskGetPriceResponse
 * converts the reward card and item slots from a prize reply into player card and item objects.
 * GameTaskData merges a task's live state with its static definition. TaskManager is a lazily
 * created singleton that sends task messages through MessageManager and starts its timer once a
 * send succeeds.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 领取任务奖励后 的返回值 结构体
/// </summary>
public class TaskGetPriceResponse : System.EventArgs
{
    public uint m_dwDiamond;//元素
    public uint m_dwMoney;  //银币
    public uint m_dwSoulPoint;//魂晶
    public uint m_dwFriendPoint;//友谊点

    public PlayerSingleCard[] m_arrCards;
    public PlayerSingleItem[] m_arrItems;

    /// <summary>
    /// items and itemsNum are paired by index, so itemsNum needs at least items.Length entries;
    /// each count is cast to ushort, so 70000 becomes 4464.
    /// </summary>
    public TaskGetPriceResponse(uint dwMoney, uint dwDiamond, uint sPoint, uint fPoint, CARDSLOTEX[] cards, ITEMSLOTEX[] items, int[] itemsNum)
    {
        m_dwMoney = dwMoney;
        m_dwDiamond = dwDiamond;
        m_dwSoulPoint = sPoint;
        m_dwFriendPoint = fPoint;

        // The result arrays have the same lengths as the inputs, so empty slot arrays give empty
        // results.
        m_arrCards = new PlayerSingleCard[cards.Length];
        for (int i = 0; i < m_arrCards.Length; i++)
        {
            m_arrCards[i] = new PlayerSingleCard(cards[i]);
        }
        m_arrItems = new PlayerSingleItem[items.Length];
        for (int i = 0; i < m_arrItems.Length; i++)
        {
            m_arrItems[i] = new PlayerSingleItem(items[i].m_Stream.ItemPart.dwCode, (ushort)itemsNum[i]);
        }
    }
}

/// <summary>
/// 一个任务的所有信息
/// </summary>
public class GameTaskData
{
    public ushort m_wTaskID; //任务ID
    public string m_szName; //任务名字
    public eTaskStatus m_byTaskStatus;//任务状态
    public byte m_byTaskProgressVal; //当前完成进度
    public string m_szDescription; //任务描述
    public string m_szPrize;//任务奖励
    public ushort m_byTaskMaxProgress; //任务最大完成进度
    public eTaskJump m_wjump; //任务跳转类型
    public List<SingleStoreGood> m_lstRewards = new List<SingleStoreGood>(); //静态奖励信息

    /// <summary>
    /// ID, status and progress come from the live tInfo, while the texts, maximum progress, jump
    /// type and rewards come from the static sInfo.
    /// </summary>
    public GameTaskData(STaskInfo tInfo, StaticTaskDataInfo sInfo)
    {
        m_wTaskID = tInfo.m_wTaskID;
        m_byTaskStatus = tInfo.m_byTaskStatus;
        m_byTaskProgressVal = tInfo.m_byTaskProgressVal;
        m_szName = sInfo.m_wTaskName;
        m_byTaskMaxProgress = sInfo.m_byTaskMaxProgress;
        m_szDescription = sInfo.m_wtaskDescription;
        m_szPrize = sInfo.taskReward;
        // The raw static value is cast straight to the enum, so its numbering must match
        // eTaskJump.
        m_wjump = (eTaskJump)sInfo.m_wjump;
        // Each static goods ID becomes one SingleStoreGood, in the same order.
        for (int i = 0; i < sInfo.m_lstGoods.Count; i++)
        {
            m_lstRewards.Add(new SingleStoreGood(sInfo.m_lstGoods[i]));
        }
    }
}
public class TaskManager
{
    private static TaskManager m_instance = null;
    public static TaskManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new TaskManager();
            }
            return m_instance;
        }
    }
	
    /// <summary>
    /// 领取任务奖励
    /// </summary>
    /// <param name="_id">任务ID</param>
    public bool GetTaskPrize(ushort _id)
    {
        // Sends the give-prize subcommand on the world task command; the timer starts only when
        // SendMessage reports success.
        bool bRet = MessageManager.s_instance.SendMessage(new MSG_CG_TASK_GIVETASKPRIZE_SYN(_id), (byte)worldCommand.WORLD_TASK_CMD, (byte)eTaskCommand.ePBTC_GIVETASKPRIZE_SYN);
        if (true == bRet)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }
    /// <summary>
    /// 查询任务信息请求
    /// </summary>
    public bool TaskInitTaskInfo()
    {       
        // The info request carries no task ID and asks for the task list as a whole.
        bool bRet = MessageManager.s_instance.SendMessage(new MSG_CG_TASK_INITTASKINFO_SYN(), (byte)worldCommand.WORLD_TASK_CMD, (byte)eTaskCommand.ePBTC_INITTASKINFO_SYN);
        if (true == bRet)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }
}
