/*
 * Keeps the player's task state in two views, a dictionary by task ID and a list of GameTaskData
 * for display, and handles the task prize reply. InitTask rebuilds both views, UpdateTask changes
 * one task in both, and each then re-sorts the list and refreshes the menu's task indicator from
 * GetCompleteTask. The prize handler applies rewards to the player, raises the event registered
 * for the reply key, and disposes MessageManager's timer.
 */
using System;
using UnityEngine;

public partial class CoreDataManager
{
	#region Task
	void On_MSG_CG_TASK_GIVETASKPRIZE_ACK(CacheMessage _msg)
	{
		// The key built from the category and subtype bytes is the one used to look up the handler
		// in SocketMessageEvent.
		ushort _key = SocketMessageConverter.MakeWord( (byte)eMsgType.MSG_CATEGORY_TASK,
		                                        (byte)eTaskMsgType.MSG_CG_TASK_GIVETASKPRIZE_ACK );
		MSG_CG_TASK_GIVETASKPRIZE_ACK _ack;
		_ack = new MSG_CG_TASK_GIVETASKPRIZE_ACK( _msg.msgBuffer );

		// Rewards pass through the PlayerGet methods, and their returned values, not the raw
		// packet fields, go into the event and the diamond reward report.
		uint _diamond = PlayerGetDiamond( _ack.m_sGiveTaskPrizeForPacket.m_dwDiamond );
		uint _money = PlayerGetMoney( _ack.m_sGiveTaskPrizeForPacket.m_dwMoney );
        uint _soulPoint = PlayerGetSoulPoint(_ack.m_sGiveTaskPrizeForPacket.m_dwSoulPoint);
        uint _friendPoint = PlayerGetFriendPoint(_ack.m_sGiveTaskPrizeForPacket.m_dwFriendPoint);
		if( _ack.m_sGiveTaskPrizeForPacket.m_byCardCount > 0 )
		{
			PlayerGetCards( _ack.m_sGiveTaskPrizeForPacket.m_arrCards );
		}
		int[] _arrItemsNum;
		if( _ack.m_sGiveTaskPrizeForPacket.m_byItemCount > 0 )
		{
			_arrItemsNum = PlayerGetItem( _ack.m_sGiveTaskPrizeForPacket.m_arrItems );
		}
		else
		{
			// An empty array, not null, keeps the item counts usable when the packet has no items.
			_arrItemsNum = new int[0];
		}
		
		if( _diamond > 0 )
		{
			TDGAVirtualCurrency.OnReward( _diamond , "Task" );
		}

        TaskGetPriceResponse _tr = new TaskGetPriceResponse(_money, _diamond, _soulPoint, _friendPoint, _ack.m_sGiveTaskPrizeForPacket.m_arrCards, _ack.m_sGiveTaskPrizeForPacket.m_arrItems, _arrItemsNum);
		if( SocketMessageEvent.instance[_key] != null )
		{
			SocketMessageEvent.instance[_key](this,_tr);
		}
		MessageManager.s_instance.DisposeTimer();
	}
	void InitTask( STaskInfo[] tasks )
	{
		m_dicTasks.Clear ();
		m_lstPlayerTasks.Clear ();
		for( int i = 0 ; i < tasks.Length ; i++ )
		{
			// Dictionary.Add throws on a repeated task ID, so the server list must not contain
			// duplicates.
			m_dicTasks.Add( tasks[i].m_wTaskID , tasks[i] );
			m_lstPlayerTasks.Add( new GameTaskData(tasks[i],CoreStaticDataManager.instance.GetTaskInfoByID(tasks[i].m_wTaskID)) );
		}
		SortPlayerTask();
		MenuSceneButtomUIViewManager.instance.SetTaskActive (GetCompleteTask ());
	}
	
	public bool GetCompleteTask()
	{
		for( int i = 0 ; i < m_lstPlayerTasks.Count; i++ )
		{
			if( m_lstPlayerTasks[i].m_byTaskStatus == eTaskStatus.eTaskStatus_Complete )
			{
				return true;
			}
		}
		return false;
	}

	void UpdateTask( MSG_CG_TASK_UPDATETASK_CMD task )
	{		
		UnityAssert.Assert(m_dicTasks.ContainsKey(task.m_wTaskID),string.Format("内存里面没有这个任务: {0}", task.m_wTaskID));
		
		// The list holds separate GameTaskData objects, so the change has to be written to both
		// views.
		m_dicTasks[task.m_wTaskID].m_byTaskProgressVal = task.m_byTaskProgressVal;
		m_dicTasks[task.m_wTaskID].m_byTaskStatus = task.m_byTaskStatus;
		
		for( int i = 0 ; i < m_lstPlayerTasks.Count; i++ )
		{
			if( m_lstPlayerTasks[i].m_wTaskID == task.m_wTaskID )
			{
				m_lstPlayerTasks[i].m_byTaskProgressVal = task.m_byTaskProgressVal;
				m_lstPlayerTasks[i].m_byTaskStatus = task.m_byTaskStatus;
				break;
			}
		}
		SortPlayerTask();
		MenuSceneButtomUIViewManager.instance.SetTaskActive (GetCompleteTask ());
	}
	
	// 可完成， 进行中， 完成， 领取后
	void SortPlayerTask()
	{
		// Orders Complete before Progress before Gainprize; equal statuses, or any other status,
		// fall back to ascending task ID. Example: IDs 5 Gainprize, 2 Progress, 9 Complete sort as
		// 9, 2, 5.
		m_lstPlayerTasks.Sort(delegate(GameTaskData x, GameTaskData y)
        {
			if( x.m_byTaskStatus == eTaskStatus.eTaskStatus_Complete )
			{
				if( y.m_byTaskStatus == eTaskStatus.eTaskStatus_Progress ||
				   y.m_byTaskStatus == eTaskStatus.eTaskStatus_Gainprize )
				{
					return -1;
				}
			}
			else if( x.m_byTaskStatus == eTaskStatus.eTaskStatus_Gainprize )
			{
				if( y.m_byTaskStatus == eTaskStatus.eTaskStatus_Progress ||
				   y.m_byTaskStatus == eTaskStatus.eTaskStatus_Complete )
				{
					return 1;
				}
			}
			else if( x.m_byTaskStatus == eTaskStatus.eTaskStatus_Progress )
			{
				if( y.m_byTaskStatus == eTaskStatus.eTaskStatus_Gainprize )
				{
					return -1;
				}
				if( y.m_byTaskStatus == eTaskStatus.eTaskStatus_Complete )
				{
					return 1;
				}
			}			
			return x.m_wTaskID.CompareTo(y.m_wTaskID);
		});
	}
	#endregion
}
