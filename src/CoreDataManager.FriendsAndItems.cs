/*
 * Handles server replies and pushes for PvE battle arrays, friends and friend applications,
 * reinforcements, the GuoGuanZhanJiang battle flow and the ranking list, and keeps the player's
 * item bag. Each On_ handler parses the CacheMessage buffer into its message type and switches on
 * the result code. It then updates shared lists such as friendsInfo, appleyFriendsInfo,
 * weiWangReinforcementList, rankingList and m_itemBag, and raises the SocketMessageEvent entry
 * keyed by a MakeWord id so listeners can refresh. Failure codes become WarnManager dialogs,
 * routed through UnknowError when a code has no dedicated message. Most request replies call
 * MessageManager.s_instance.DisposeTimer, while the FRIENDINFOADD, APPLYFRIEND, FRIENDDELOTHER and
 * ITEMINFO commands do not.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 类名：CoreDataManager
/// 描述：游戏内核层的数据管理器，中枢接口,
/// 内核数据统一保存
/// 内核数据也统一由数据管理类CoreDataManager管理器管理
/// 内部使用单例模式单例，注意内部没有staticMonobehaviour
/// </summary>
public partial class CoreDataManager
{
		#region 内核数据封装端口
    #region 公有
        //  服务端未知错误 显示 错误码 让玩家提交错误
        private void UnknowError(string errorCode)
        {
            // Shows a one-button warning whose text is the raw code string passed in, with the
            // localized btn_ok label and no callback. Callers build that string from the enum type
            // name plus the result value's ToString.
            WarnManager.instance.ShowUp(string.Format("Get unkonw error : {0}", errorCode),
                Localization.Get("btn_ok"), null
                );
        } 
        
		/////////////////////////////////////////////////阵型///////////////////////////
        /// <summary>
        /// 保存pve阵法
        /// </summary>
        /// <param name="_msg"></param>
        private void On_MSG_CG_BATTLE_SAVEPLAYERPVEBATTLEARRAY_ACK(CacheMessage _msg)
        {
            // The event key is the ushort MakeWord builds from 83 and 3, and a listener registered
            // under that key is invoked only on success.
            ushort msgEnum = SocketMessageConverter.MakeWord(83, 3);
			MSG_CG_BATTLE_SAVEPLAYERPVEBATTLEARRAY_ACK infoList = new MSG_CG_BATTLE_SAVEPLAYERPVEBATTLEARRAY_ACK(_msg.msgBuffer);
			
            // Only the success code and the four listed failure codes act. Any other result value
            // falls through with no dialog and no event, but DisposeTimer below still runs.
            switch ((eSAVEBATTLEARRAY_RESULTCODE)infoList.m_iResultCode)
            {
            case eSAVEBATTLEARRAY_RESULTCODE.RC_SAVE_PLAYERPVEBATTLEARRAY_SUCCESS:
                if (SocketMessageEvent.instance[msgEnum] != null)
                {
                    SocketMessageEvent.instance[msgEnum](this, null);
                }
                break;
            case eSAVEBATTLEARRAY_RESULTCODE.RC_SAVE_PLAYERPVEBATTLEARRAY_INVALID:
            case eSAVEBATTLEARRAY_RESULTCODE.RC_SAVE_PLAYERPVEBATTLEARRAY_FAILED:
            case eSAVEBATTLEARRAY_RESULTCODE.RC_SAVE_PLAYERPVEBATTLEARRAY_INVALIDSTATE:
            case eSAVEBATTLEARRAY_RESULTCODE.RC_SAVE_PLAYERPVEBATTLEARRAY_INVALIDPOS:
                UnknowError("eSAVEBATTLEARRAY_RESULTCODE" + ((eSAVEBATTLEARRAY_RESULTCODE)infoList.m_iResultCode).ToString());
                break;
            }
            MessageManager.s_instance.DisposeTimer();
        } 
		/// <summary>
		/// 添加pve阵法 
		/// </summary>
		/// <param name="_msg"></param>
        private void On_MSG_CG_BATTLE_RESETPLAYERPVEBATTLEARRAY_ACK(CacheMessage _msg)
        {
            // Keyed by MakeWord(83, 5).
            ushort msgEnum = SocketMessageConverter.MakeWord(83, 5);
			MSG_CG_BATTLE_RESETPLAYERPVEBATTLEARRAY_ACK infoList = new MSG_CG_BATTLE_RESETPLAYERPVEBATTLEARRAY_ACK(_msg.msgBuffer);
			
            switch ((eSAVEBATTLEARRAY_RESULTCODE)infoList.m_iResultCode)
            {
					  case eSAVEBATTLEARRAY_RESULTCODE.RC_RESETPLAYERPVEARRAY_SUCCESS:
					 
							// On success the local array row is cleared before listeners are told,
							// so handlers of the event already see the reset row.
							ReSetPlayerPVEBattleArray(infoList.m_byBattleArrayIndex);
							if (SocketMessageEvent.instance[msgEnum] != null)
							{
								SocketMessageEvent.instance[msgEnum](this, null);
							}
							break;
			        // A failed reset changes nothing locally and shows no dialog or event, leaving
			        // PlayerBattleArray as it was.
			        case eSAVEBATTLEARRAY_RESULTCODE.RC_RESETPLAYERPVEARRAY_ONEARRAY_FAILED:
				   			break;
            }
            MessageManager.s_instance.DisposeTimer();
        }
		public void ReSetPlayerPVEBattleArray(byte bArrayIndex)
		{

			// Writes ushort.MaxValue (65535) into columns 0, 1 and 2 of row bArrayIndex on the
			// singleton instance's PlayerBattleArray. bArrayIndex must be a valid row index,
			// otherwise the array access throws IndexOutOfRangeException.
			for (int i = 0; i < 3; i++)
				instance.PlayerBattleArray[bArrayIndex,i]=ushort.MaxValue;

		}
///////////////////////////  好友 //////////////////////////////
	public void AddFriend(FriendInfo friendInfo)
	{
		// A friend is kept only when its general stream has a nonzero serial, its card code exists
		// in the static m_dicCards table, and friendsInfo.Contains does not already report it.
		// Otherwise it is dropped silently.
		if (friendInfo.m_GeneralStream.ItemPart.ui64Serial!=0&&CoreStaticDataManager.instance.m_dicCards.ContainsKey(friendInfo.m_GeneralStream.ItemPart.dwCode) && !friendsInfo.Contains(friendInfo))
		{
			friendsInfo.Add(friendInfo);
		}
		// The list is re-sorted even when nothing was added.
		ReInitFriendInfo();
	}
	
	public void ReInitFriendInfo()
	{
			// Sorts friendsInfo in place. If either entry has a card code of 0, the codes are
			// compared descending, which puts zero-code entries after all others: x code 0 against
			// y code 5 gives 5.CompareTo(0) = 1, so x goes later.
			friendsInfo.Sort(delegate(FriendInfo x, FriendInfo y) {
					if(x.m_GeneralStream.ItemPart.dwCode == 0 || y.m_GeneralStream.ItemPart.dwCode==0)
						return y.m_GeneralStream.ItemPart.dwCode.CompareTo(x.m_GeneralStream.ItemPart.dwCode);
					// For two real cards, a PlayerSingleCard is built from each stream on every
					// comparison to get m_AllCombat. The comparison is descending: x at 500 and y
					// at 800 gives 800.CompareTo(500) = 1, so y comes first.
					PlayerSingleCard playerSingleCardInX=new PlayerSingleCard(x.m_GeneralStream);
					PlayerSingleCard playerSingleCardInY=new PlayerSingleCard(y.m_GeneralStream);
					return playerSingleCardInY.m_AllCombat.CompareTo(playerSingleCardInX.m_AllCombat);
			});
		
	}
	
	public void InitApplyFriendsInfo(ApplyFriendInfo[] applyFriendInfoArr)
	{
		
					// Appends every element of the array with no duplicate check, so callers clear
					// appleyFriendsInfo first when they want a fresh list. The whole array length
					// is walked, not any separate count field.
					for (int i = 0; i < applyFriendInfoArr.Length; i++) {
						appleyFriendsInfo.Add(applyFriendInfoArr[i]);
					}
	}
	
	public void AddApplyFriends(ApplyFriendInfo applyFriendInfo)
	{
		 
				// Applications are de-duplicated by m_dwApplyID only, so a second entry with the
				// same id is ignored even if its other fields differ.
				if (!appleyFriendsInfo.Exists(delegate(ApplyFriendInfo obj) {
					return obj.m_dwApplyID == applyFriendInfo.m_dwApplyID;
				})) {
					appleyFriendsInfo.Add(applyFriendInfo);
				}
	}
	
	public void DeleteFriend(uint dwFriend)
	{
		  
				// Removes only the first friend whose m_dwFriendCharID matches, then stops; an
				// unknown id leaves the list unchanged.
				for (int i = 0; i < friendsInfo.Count; i++) {
					if (friendsInfo[i].m_dwFriendCharID == dwFriend) {
						friendsInfo.RemoveAt(i);
						break;
					}
				}
	}
	
	public void InitFriendsInfo(FriendInfo[] FriendInfoArr)
	{
		
			
				// Uses the same three filters as AddFriend but does not sort afterwards, so the
				// list keeps the server's order until ReInitFriendInfo is called.
				for (int i = 0; i < FriendInfoArr.Length; i++) {
					 if (FriendInfoArr[i].m_GeneralStream.ItemPart.ui64Serial!=0 && CoreStaticDataManager.instance.m_dicCards.ContainsKey(FriendInfoArr[i].m_GeneralStream.ItemPart.dwCode) && !friendsInfo.Contains(FriendInfoArr[i]))
					 {
						 friendsInfo.Add(FriendInfoArr[i]);
					 }
					
				}
	}
	
	public void DeleteApplyFriends(string applyPlayerName)
	{
		
		 
				for (int i = 0; i < appleyFriendsInfo.Count; i++) {
					// Logs each stored nickname against the target before comparing.
					MyDebugger.Log("m_szApplyPlayerName   "+appleyFriendsInfo[i].m_szApplyNickName+"  applyPlayerName   "+applyPlayerName);
					// Matching is by exact nickname string equality, not by apply id.
					if (appleyFriendsInfo[i].m_szApplyNickName == applyPlayerName) {
						appleyFriendsInfo.RemoveAt(i);
					}
				}
	}
        private void On_MSG_CG_FRIEND_FRIENDADD_ACK(CacheMessage _msg)
        {
            // Key MakeWord(82, 1) is raised for success, a full apply queue and an already
            // existing application alike, always with null args. Listeners therefore cannot tell
            // these outcomes apart from the event.
            ushort msgEnum = SocketMessageConverter.MakeWord(82, 1);
            MSG_CG_FRIEND_FRIENDADD_ACK infoList = new MSG_CG_FRIEND_FRIENDADD_ACK(_msg.msgBuffer);
			
            switch ((eFRIEND_RESULTCODE)infoList.m_iResultCode)
            {
            case eFRIEND_RESULTCODE.RC_FRIEND_ADD_SUCCESS:
                if (SocketMessageEvent.instance[msgEnum] != null)
                {
                    SocketMessageEvent.instance[msgEnum](this, null);
                }
                break;
            case eFRIEND_RESULTCODE.RC_FRIEND_ADD_DB_ERROR:
                UnknowError("eFRIEND_RESULTCODE" + ((eFRIEND_RESULTCODE)infoList.m_iResultCode).ToString());
                break;
            // The three not-exist codes share the localized tips_friendship_searcherror message,
            // and no event is raised for them.
            case eFRIEND_RESULTCODE.RC_FRIEND_ADD_APPLYCHAR_NOEXIST:
            case eFRIEND_RESULTCODE.RC_FRIEND_ADD_USERNUMBER_NOEXIST:
            case eFRIEND_RESULTCODE.RC_FRIEND_ADD_APPLY_CHAR_NOEXIST:
                WarnManager.instance.ShowUp(Localization.Get("tips_friendship_searcherror"), Localization.Get("btn_ok"), null);
                break;
            case eFRIEND_RESULTCODE.RC_FRIEND_ADD_APPLYQUEUE_FULL:
                if (SocketMessageEvent.instance[msgEnum] != null)
                {
                    SocketMessageEvent.instance[msgEnum](this, null);
                }
                break;
            case eFRIEND_RESULTCODE.RC_FRIEND_ADD_APPLY_ALREADY_FRIENDS:
                WarnManager.instance.ShowUp(Localization.Get("tips_friendship_old"), Localization.Get("btn_ok"), null);
                break;
            case eFRIEND_RESULTCODE.RC_FRIEND_ADD_APPLY_ISEXIST:
                if (SocketMessageEvent.instance[msgEnum] != null)
                {
                    SocketMessageEvent.instance[msgEnum](this, null);
                }
                break;
            }
            MessageManager.s_instance.DisposeTimer();
        }
						
        private void On_MSG_CG_FRIEND_CONFIRMATIONFRIENDADD_ACK(CacheMessage _msg)
        {
            // The result here is read from m_dwResultCode rather than m_iResultCode, and no
            // SocketMessageEvent is raised for any outcome.
            MSG_CG_FRIEND_CONFIRMATIONFRIENDADD_ACK infoList = new MSG_CG_FRIEND_CONFIRMATIONFRIENDADD_ACK(_msg.msgBuffer);
			
            switch ((eFRIEND_RESULTCODE)infoList.m_dwResultCode)
            {
            case eFRIEND_RESULTCODE.RC_FRIEND_ADD_CONFIRM_USERNUMBER_NOEXIST:
				// Sound 100039 is played only on the not-found and error paths, before the dialog
				// opens.
				SoundManager.instance.PlaySound(100039);
                WarnManager.instance.ShowUp(Localization.Get("tips_friendship_searcherror"), Localization.Get("btn_ok"), null);
                break;
            case eFRIEND_RESULTCODE.RC_FRIEND_ADD_CONFIRM_DB_ERROR:
            case eFRIEND_RESULTCODE.RC_FRIEND_ADD_CONFIRM_UNKNOWN_DBERROR:
            case eFRIEND_RESULTCODE.RC_FRIEND_ADD_CONFIRM_NOFRIENDINFO:
				SoundManager.instance.PlaySound(100039);
                UnknowError("eFRIEND_RESULTCODE" + ((eFRIEND_RESULTCODE)infoList.m_dwResultCode).ToString());
                break;
			 // Success only shows a message; this handler does not modify friendsInfo or
			 // appleyFriendsInfo.
			 case eFRIEND_RESULTCODE.RC_FRIEND_ADD_CONFIRM_SUCCESS:
				WarnManager.instance.ShowUp(Localization.Get("tips_friendship_addfriend"), Localization.Get("btn_ok"), null);
				
					break;
            case eFRIEND_RESULTCODE.RC_FRIEND_ADD_CONFIRM_APPLY_NOEXIST:
			// Both codes share the message under localization key 115108.
			case eFRIEND_RESULTCODE.RC_FRIEND_ADD_CONFIRM_ALREADY_FRIENDS:
				WarnManager.instance.ShowUp(Localization.Get("115108"), Localization.Get("btn_ok"), null);
				
					break;
            case eFRIEND_RESULTCODE.RC_FRIEND_ADD_CONFIRM_FRIENDS_TOOMATCH:
				WarnManager.instance.ShowUp(Localization.Get("tips_friendship_addfriend_mefull"), Localization.Get("btn_ok"), null);
				
					break;
            }
         
            MessageManager.s_instance.DisposeTimer();
        }
        private void On_MSG_CG_FRIEND_FRIENDINFOADD_CMD(CacheMessage _msg)
        {
				// Server push with no DisposeTimer call and no event. Any pending application
				// whose nickname equals the new friend's nickname is removed, then the friend goes
				// through AddFriend's filters and sort.
				MSG_CG_FRIEND_FRIENDINFOADD_CMD infoList = new MSG_CG_FRIEND_FRIENDINFOADD_CMD(_msg.msgBuffer);
			
				for (int i = 0; i < appleyFriendsInfo.Count; i++) {
					if (appleyFriendsInfo[i].m_szApplyNickName == infoList.m_sFriendInfo.m_szFriendNickName) {
						DeleteApplyFriends(infoList.m_sFriendInfo.m_szFriendNickName);
					}
        }
				AddFriend(infoList.m_sFriendInfo);
    }											
        private void On_MSG_CG_FRIEND_APPLYFRIENDLIST_ACK(CacheMessage _msg)
        {
            ushort msgEnum = SocketMessageConverter.MakeWord(82, 13);
			MSG_CG_FRIEND_APPLYFRIENDLIST_ACK infoList = new MSG_CG_FRIEND_APPLYFRIENDLIST_ACK(_msg.msgBuffer);
			
			
										MyDebugger.Log(" ApplyFriendInfo   Count  "+infoList.m_byCount);
                    // With a count of 0 the existing application list is kept as is rather than
                    // emptied; the event below is raised in both cases.
                    if (infoList.m_byCount > 0)
                    {    appleyFriendsInfo.Clear();
                     
                        InitApplyFriendsInfo(infoList.m_arrApplyFriendInfos);
						
                    }
                  
				 
               if (SocketMessageEvent.instance[msgEnum] != null)
                {
                    SocketMessageEvent.instance[msgEnum](this, null);
                }
           
			MessageManager.s_instance.DisposeTimer();
		}
        private void On_MSG_CG_FRIEND_APPLYFRIEND_CMD(CacheMessage _msg)
        {
            // Push for a single incoming application, added through AddApplyFriends' id check
            // without a timer call or event.
            MSG_CG_FRIEND_APPLYFRIEND_CMD infoList = new MSG_CG_FRIEND_APPLYFRIEND_CMD(_msg.msgBuffer);
			AddApplyFriends(infoList.m_sApplyFriendInfo);
		}
        private void On_MSG_CG_FRIEND_FRIENDDELME_ACK(CacheMessage _msg)
        {
            // Key MakeWord(82, 7). The friend is removed locally first, then listeners are
            // notified.
            ushort msgEnum = SocketMessageConverter.MakeWord(82, 7);
            MSG_CG_FRIEND_FRIENDDELME_ACK infoList = new MSG_CG_FRIEND_FRIENDDELME_ACK(_msg.msgBuffer);
			
					DeleteFriend(infoList.m_dwDeleteCharID);
			
			
           if (SocketMessageEvent.instance[msgEnum] != null)
                {
                    SocketMessageEvent.instance[msgEnum](this, null);
                }
			MessageManager.s_instance.DisposeTimer();
		}
		
        private void On_MSG_CG_FRIEND_FRIENDDELOTHER_CMD(CacheMessage _msg)
        {
            // Deletion pushed by the server: the friend is removed silently, with no event and no
            // DisposeTimer call.
            MSG_CG_FRIEND_FRIENDDELOTHER_CMD infoList = new MSG_CG_FRIEND_FRIENDDELOTHER_CMD(_msg.msgBuffer);
			
			 
				DeleteFriend(infoList.m_dwDeleteCharID);
            
					
		}
        private void On_MSG_CG_FRIEND_FRIENDDEL_NAK(CacheMessage _msg)
        {
            MSG_CG_FRIEND_FRIENDDEL_NAK infoList = new MSG_CG_FRIEND_FRIENDDEL_NAK(_msg.msgBuffer);
			
								// Only the two listed codes show a dialog; other codes just reach
								// DisposeTimer.
								switch ((eFRIEND_RESULTCODE)infoList.m_iResultCode)
                    	{
                    	case eFRIEND_RESULTCODE.RC_FRIEND_DEL_DB_ERROR:
                        	UnknowError("eFRIEND_RESULTCODE" + ((eFRIEND_RESULTCODE)infoList.m_iResultCode).ToString());
                        break;
                    	case eFRIEND_RESULTCODE.RC_FRIEND_DEL_FRIENDINFO_NOEXIST:
												
								WarnManager.instance.ShowUp(Localization.Get("115109"), Localization.Get("btn_ok"), null);
                        break;
                    	}
            
			MessageManager.s_instance.DisposeTimer();
        }
        private void On_MSG_CG_FRIEND_FRIENDLIST_ACK(CacheMessage _msg)
        {
            // Key MakeWord(82, 11).
            ushort msgEnum = SocketMessageConverter.MakeWord(82, 11);
			MSG_CG_FRIEND_FRIENDLIST_ACK infoList = new MSG_CG_FRIEND_FRIENDLIST_ACK(_msg.msgBuffer);
			 MyDebugger.Log(" FriendList count  "+infoList.m_byCount);
						// A count of 0 keeps the previous friendsInfo. A positive count clears it
						// and refills through InitFriendsInfo's filters, without the sort that
						// AddFriend applies.
						if (infoList.m_byCount > 0)
                    {
                     friendsInfo.Clear();
                        InitFriendsInfo(infoList.m_arrFriendInfos);
                     
                    }
								
						
						if (SocketMessageEvent.instance[msgEnum] != null)
                {
                    SocketMessageEvent.instance[msgEnum](this, null);
                }
            
			MessageManager.s_instance.DisposeTimer();
        }
        private void On_MSG_CG_FRIEND_REFUSEONEAPPLYFRIEND_ACK(CacheMessage _msg)
        {
            // Key MakeWord(82, 15).
            ushort msgEnum = SocketMessageConverter.MakeWord(82, 15);
            MSG_CG_FRIEND_REFUSEONEAPPLYFRIEND_ACK infoList = new MSG_CG_FRIEND_REFUSEONEAPPLYFRIEND_ACK(_msg.msgBuffer);
                
					// On success listeners are notified before the confirmation message appears.
					// This handler itself does not remove the refused entry from
					// appleyFriendsInfo.
					switch ((eFRIEND_RESULTCODE)infoList.m_dwResult)
                    	{
                    	case eFRIEND_RESULTCODE.RC_FRIEND_REFUSE_ONE_APPLY_FRIEND_SUCCESS:
												if (SocketMessageEvent.instance[msgEnum] != null)
                {
                    SocketMessageEvent.instance[msgEnum](this, null);
                }
								WarnManager.instance.ShowUp(Localization.Get("115110"), Localization.Get("btn_ok"), null);
                        break;
                    	case eFRIEND_RESULTCODE.RC_FRIEND_REFUSE_ONE_APPLY_FRIEND_FAILED:
						case eFRIEND_RESULTCODE.RC_FRIEND_REFUSE_ONE_APPLY_FRIEND_UNKNOW:
						
                        		// The failed and unknown codes share one message, while a missing
                        		// application gets its own below.
                        		WarnManager.instance.ShowUp(Localization.Get("115111"), Localization.Get("btn_ok"), null);
                       break;
                    	case eFRIEND_RESULTCODE.RC_FRIEND_REFUSE_ONE_APPLY_FRIEND_NOEXIST:
                        WarnManager.instance.ShowUp(Localization.Get("115112"), Localization.Get("btn_ok"), null);
                       break;
                   }
                       
					
			MessageManager.s_instance.DisposeTimer();
        }
        private void On_MSG_CG_FRIEND_REFUSEALLAPPLYFRIEND_ACK(CacheMessage _msg)
        {
          // Key MakeWord(82, 17), with the same shape as the single refusal but its own success
          // and failure messages.
          ushort msgEnum = SocketMessageConverter.MakeWord(82, 17);
            MSG_CG_FRIEND_REFUSEALLAPPLYFRIEND_ACK infoList = new MSG_CG_FRIEND_REFUSEALLAPPLYFRIEND_ACK(_msg.msgBuffer);
                
					switch ((eFRIEND_RESULTCODE)infoList.m_dwResult)
                    	{
                    	case eFRIEND_RESULTCODE.RC_FRIEND_REFUSE_ALL_APPLY_FRIEND_SUCCESS:
						
							if (SocketMessageEvent.instance[msgEnum] != null)
                {
                    SocketMessageEvent.instance[msgEnum](this, null);
                }
								WarnManager.instance.ShowUp(Localization.Get("115114"), Localization.Get("btn_ok"), null);
                        break;
                    	case eFRIEND_RESULTCODE.RC_FRIEND_REFUSE_ALL_APPLY_FRIEND_FAILED:
						case eFRIEND_RESULTCODE.RC_FRIEND_REFUSE_ALL_APPLY_FRIEND_UNKNOW:
						
                        		WarnManager.instance.ShowUp(Localization.Get("115115"), Localization.Get("btn_ok"), null);
                       break;
                    	}
                       
			
			MessageManager.s_instance.DisposeTimer();
						}
/////////////////////////// 防守阵营 ///////////////
public void InitWeiWangReinforcemenInfo(WeiWangReinforcement[] weiWangReinforcementArr)
{
    
				// Appends one SingleReinforcement per array element; the caller must clear
				// weiWangReinforcementList first.
				for (int i = 0; i < weiWangReinforcementArr.Length; i++) {
					weiWangReinforcementList.Add(new SingleReinforcement(weiWangReinforcementArr[i]));

				}
}
//没有达到平台塔上限时使用静态机器人
public void InitWeiWangReinforcemenInfoByRobot()
{
				
				// Each robot id from GetRandomRobot is looked up in m_dicRobots with the indexer,
				// so an id missing from that dictionary throws KeyNotFoundException.
				List<ushort> listRobots=CoreStaticDataManager.instance.GetRandomRobot();
				for (int i = 0; i < listRobots.Count; i++) {
					weiWangReinforcementList.Add(new SingleReinforcement(CoreStaticDataManager.instance.m_dicRobots[listRobots[i]]));
				}
}

private void On_MSG_CG_BATTLE_WEIWANGREINFORCEMENTS_ACK(CacheMessage _msg)
{
    // The sub-id comes from the XINFULIANDENG constant.
    ushort msgEnum = SocketMessageConverter.MakeWord(83, XINFULIANDENG);
    MSG_CG_BATTLE_WEIWANGREINFORCEMENTS_ACK infoList = new MSG_CG_BATTLE_WEIWANGREINFORCEMENTS_ACK(_msg.msgBuffer);
	// The list is always cleared first, and at least three server entries are needed for them to
	// be used. For example, a count of 2 ignores the server array and fills the list with robots
	// instead.
	weiWangReinforcementList.Clear();
			if (infoList.m_byCount>=3)
            {
                // Passes the whole array, not only the first m_byCount entries.
                InitWeiWangReinforcemenInfo(infoList.m_arrWeiWangReinforcements);
            }
			else
			{
				InitWeiWangReinforcemenInfoByRobot();
			}
        if (SocketMessageEvent.instance[msgEnum] != null)
        {
            SocketMessageEvent.instance[msgEnum](this, null);
        }
    MessageManager.s_instance.DisposeTimer();
}
private void On_MSG_CG_BATTLE_WEIWANGREINFORCEMENTS_NAK(CacheMessage _msg)
{
    // The sub-id comes from the XIANSHIDUIHUAN constant, not the one the ack handler uses.
    ushort msgEnum = SocketMessageConverter.MakeWord(83, XIANSHIDUIHUAN);
    MSG_CG_BATTLE_WEIWANGREINFORCEMENTS_NAK infoList = new MSG_CG_BATTLE_WEIWANGREINFORCEMENTS_NAK(_msg.msgBuffer);
	// On a rejection the list is still rebuilt from robots. Listeners are notified before the
	// failure dialog opens, so they get a filled list either way.
	weiWangReinforcementList.Clear();
				InitWeiWangReinforcemenInfoByRobot();
        if (SocketMessageEvent.instance[msgEnum] != null)
        {
            SocketMessageEvent.instance[msgEnum](this, null);
        }
			switch ((eREINFORCEMENTS_RESULTCODE)infoList.m_iResultCode)
			{
			 case eREINFORCEMENTS_RESULTCODE.RC_WeiWangREINFORCEMENTS_FAILE:
				UnknowError("eREINFORCEMENTS_RESULTCODE" + ((eREINFORCEMENTS_RESULTCODE)infoList.m_iResultCode).ToString());
				break;
			}
    MessageManager.s_instance.DisposeTimer();
}	
private void On_MSG_CG_BATTLE_ENTERGUOGUANZHANJIANGBATTLE_ACK(CacheMessage _msg)
{
    // Key MakeWord(83, 14).
    ushort msgEnum = SocketMessageConverter.MakeWord(83, 14);
    MSG_CG_BATTLE_ENTERGUOGUANZHANJIANGBATTLE_ACK infoList = new MSG_CG_BATTLE_ENTERGUOGUANZHANJIANGBATTLE_ACK(_msg.msgBuffer);
	switch ((eBATTLE_RESULTCODE)infoList.m_iResultCode)
	{
	// The selection-failed and count codes have their own localized messages, 121001 and 121002,
	// while the three codes below go through UnknowError.
	case eBATTLE_RESULTCODE.RC_BATTLE_GUOGUANZHANJIANG_SELECTREINFORCEMENT_FAILED:
		WarnManager.instance.ShowUp(Localization.Get("121001"), Localization.Get("btn_ok"), null);
			break;
	case eBATTLE_RESULTCODE.RC_BATTLE_GUOGUANZHANJIANG_BATLLECOUNTNOFULL:
		WarnManager.instance.ShowUp(Localization.Get("121002"), Localization.Get("btn_ok"), null);
			break;
    case eBATTLE_RESULTCODE.RC_BATTLE_GUOGUANZHANJIANG_CARDMANAGER_FAILD:
    case eBATTLE_RESULTCODE.RC_BATTLE_GUOGUANZHANJIANG_BATLLENOEXIST:
    case eBATTLE_RESULTCODE.RC_BATTLE_GUOGUANZHANJIANG_INVALIDPOS:
        UnknowError("eBATTLE_RESULTCODE" + ((eBATTLE_RESULTCODE)infoList.m_iResultCode).ToString());
			break; 
	case eBATTLE_RESULTCODE.RC_BATTLE_GUOGUANZHANJIANG_SUCESS:
				// The counter is bumped only on success and before listeners run, so they read the
				// updated value.
				m_byGuoGuanZhanJiang++;
		 if (SocketMessageEvent.instance[msgEnum] != null)
        {
            SocketMessageEvent.instance[msgEnum](this, null);
        }
			break;
	}

    MessageManager.s_instance.DisposeTimer();
}
private void On_MSG_CG_BATTLE_GUOGUANZHANJIANGBATTLESTEP_ACK(CacheMessage _msg)
{
    ushort msgEnum = SocketMessageConverter.MakeWord(83, 16);
		// Here DisposeTimer runs before the buffer is parsed, unlike the earlier handlers that
		// call it last. Key MakeWord(83, 16).
		MessageManager.s_instance.DisposeTimer();
    MSG_CG_BATTLE_GUOGUANZHANJIANGBATTLESTEP_ACK infoList = new MSG_CG_BATTLE_GUOGUANZHANJIANGBATTLESTEP_ACK(_msg.msgBuffer);
	switch ((eBATTLE_RESULTCODE)infoList.m_iResultCode)
	{
	case eBATTLE_RESULTCODE.RC_BATTLE_GUOGUANZHANJIANG_STEP_FAILED:
		UnknowError("eBATTLE_RESULTCODE" + ((eBATTLE_RESULTCODE)infoList.m_iResultCode).ToString());
			break;
	case eBATTLE_RESULTCODE.RC_BATTLE_GUOGUANZHANJIANG_STEP_SUCESS:
		 if (SocketMessageEvent.instance[msgEnum] != null)
        {
            SocketMessageEvent.instance[msgEnum](this, null);
        }
			break;
	}
}
private void On_MSG_CG_BATTLE_OVERGUOGUANZHANJIANGBATTLE_ACK(CacheMessage _msg)
{
		MessageManager.s_instance.DisposeTimer();
    // 14+4 gives sub-id 18. Only RC_BATTLE_GUOGUANZHANJIANG_BATTLE_STATE_ZERO raises the event,
    // with this as sender and null args.
    ushort msgEnum = SocketMessageConverter.MakeWord(83, 14+4);
    MSG_CG_BATTLE_OVERGUOGUANZHANJIANGBATTLE_ACK infoList = new MSG_CG_BATTLE_OVERGUOGUANZHANJIANGBATTLE_ACK(_msg.msgBuffer);
	switch ((eBATTLE_RESULTCODE)infoList.m_iResultCode)
	{
	case eBATTLE_RESULTCODE.RC_BATTLE_GUOGUANZHANJIANG_BATTLE_STATE_ERROR:
		UnknowError("eBATTLE_RESULTCODE" + ((eBATTLE_RESULTCODE)infoList.m_iResultCode).ToString());
			break;
    case eBATTLE_RESULTCODE.RC_BATTLE_GUOGUANZHANJIANG_BATTLE_STATE_ZERO:
		 if (SocketMessageEvent.instance[msgEnum] != null)
        {
            SocketMessageEvent.instance[msgEnum](this, null);
        }
			break;
	}
}
private void On_MSG_CG_BATTLE_GUOGUANZHANJIANGDROP_CMD(CacheMessage _msg)
{
				MessageManager.s_instance.DisposeTimer();
    // This push uses the same key, MakeWord(83, 18), as the battle-over ack, so a listener on that
    // key receives both. It can tell them apart by the null sender and GuoGuanZhanJiangDrop args
    // here.
    ushort msgEnum = SocketMessageConverter.MakeWord(83, 14+4);
    MSG_CG_BATTLE_GUOGUANZHANJIANGDROP_CMD infoList = new MSG_CG_BATTLE_GUOGUANZHANJIANGDROP_CMD(_msg.msgBuffer);
				m_byGuoGuanZhanJiangLayer = infoList.m_byLayer;
				// The all-time layer only grows: with a best of 7, a new layer of 5 keeps 7 and a
				// new layer of 9 records 9.
				m_byAllGuoGuanZhanJiangLayer = (byte)Mathf.Max(m_byGuoGuanZhanJiangLayer, m_byAllGuoGuanZhanJiangLayer);
				m_wGuoGuanZhanJiangRound = infoList.m_wRound;
    
				// The values returned by PlayerGetMoney and PlayerGetExp for the packet's money
				// and experience, then GetLevelUpNumber, are gathered in this order. They are
				// handed to the GuoGuanZhanJiangDrop args as level, exp, money.
				uint oldMoney = PlayerGetMoney(infoList.m_BuyGuoGuanZhanJiangPacket.m_dwMoney);
				uint oldExp = PlayerGetExp(infoList.m_BuyGuoGuanZhanJiangPacket.m_dwExp);
				byte oldLevel = GetLevelUpNumber();
				if (SocketMessageEvent.instance [msgEnum] != null) {
						SocketMessageEvent.instance [msgEnum] (null,
							new GuoGuanZhanJiangDrop (oldLevel, oldExp, oldMoney));
				}

}
	private void On_MSG_CG_OTHER_RANKINGLIST_ACK(CacheMessage _msg)
	{
		    	// Key MakeWord(89, 6); the timer is disposed before the count is checked.
		    	ushort msgEnum = SocketMessageConverter.MakeWord(89, 6);
				MSG_CG_OTHER_RANKINGLIST_ACK infoList = new MSG_CG_OTHER_RANKINGLIST_ACK(_msg.msgBuffer);
				MessageManager.s_instance.DisposeTimer();
				Debug.LogWarning("infoList.m_byCount   "+infoList.m_byCount);
				// A count of 0 leaves rankingList unchanged; listeners are called with null sender
				// and null args either way.
				if (infoList.m_byCount > 0) {					
					InitRankingList(infoList.m_arrRankingList);
				}			
				if (SocketMessageEvent.instance [msgEnum] != null) {
						SocketMessageEvent.instance [msgEnum] (null, null);
				}
	}
	private void InitRankingList(RANKINGLIST[] rList)
	{
		// Rebuilds rankingList from scratch, keeping only rows whose card code exists in
		// m_dicCards. Rows with unknown cards are dropped, so the list can be shorter than the
		// array.
		rankingList.Clear();
		for (int i = 0; i < rList.Length; i++) {
						if (CoreStaticDataManager.instance.m_dicCards.ContainsKey (rList [i].m_stream.ItemPart.dwCode))
								rankingList.Add (rList [i]);
				}

	}
		
		//background get function
																
		public List<ITEMSLOTEX>ItemBag{get{return m_itemBag;}}
		
		
		/// <summary>
		/// Push carrying the full inventory; it replaces the bag with no timer call or event.
		/// </summary>
		private void On_MSG_CG_CHARINFO_ITEMINFO_CMD(CacheMessage _msg)
        {
            MSG_CG_CHARINFO_ITEMINFO_CMD infoList = new MSG_CG_CHARINFO_ITEMINFO_CMD(_msg.msgBuffer);

			InitPlayerItemBag(infoList.m_items);
        }										
							
		  public void InitPlayerItemBag(ITEMSLOTEX[] items)
        {
            // Copies the array's elements into a new list and discards the previous bag; a null
            // array throws ArgumentNullException. ItemBag returns this same list object, so a
            // caller holding an older reference keeps the old bag.
            m_itemBag = new List<ITEMSLOTEX>(items);
        
        }
        
        public int[] PlayerGetItem(params ITEMSLOTEX[] items)
        {
            // The assert rejects null or empty input.
            UnityAssert.Assert(items != null && items.Length > 0, "Try to add a null array or empty array to cardbag!");

            // Holds one result per input index. Slots whose serial is 0 are skipped and keep the
            // default 0: three items where the middle has serial 0 give {d0, 0, d2}.
            int[] diffItemNum = new int[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].m_Stream.ItemPart.ui64Serial == 0) continue;

                diffItemNum[i] = PlayerGetItem(items[i]);
            } 
            return diffItemNum;
        }
		private int PlayerGetItem(ITEMSLOTEX item)
        {
            // Slots are matched by m_ItemPos, and the assert flags a serial mismatch at that
            // position.
            for (int key = 0; key < m_itemBag.Count; key++)
            {
                if (m_itemBag[key].m_ItemPos == item.m_ItemPos)
                {
                    UnityAssert.Assert(m_itemBag[key].m_Stream.ItemPart.ui64Serial == item.m_Stream.ItemPart.ui64Serial,
						string.Format("Local data may some some error, armssymbolInventory at client with pos {0} has diffient serial '{1}' with server '{2}'",
                        item.m_ItemPos, m_itemBag[key].m_Stream.ItemPart.ui64Serial, item.m_Stream.ItemPart.ui64Serial));

                    // The return is the change in wDura before the incoming item overwrites the
                    // slot. A stored 3 replaced by 5 returns 2, and replaced by 1 returns -2.
                    int ori = item.m_Stream.ItemPart.wDura - m_itemBag[key].m_Stream.ItemPart.wDura;
                    m_itemBag[key] = item;
                    return ori;
                }
            }

			// When no slot has that position, the item is appended and its full wDura returned,
			// e.g. 4 for a new stack of 4.
			m_itemBag.Add(item);
            return item.m_Stream.ItemPart.wDura;
        }
		 public ushort GetItemNum(uint _id)
        {
            
                // Returns the wDura of the first slot with this code, or 0 if there is none; other
                // slots with the same code are not summed.
                for (int key = 0; key < m_itemBag.Count; key++)
                {
                    if (m_itemBag[key].m_Stream.ItemPart.dwCode == _id)
                    {
                        return m_itemBag[key].m_Stream.ItemPart.wDura;
                    }
                }
            
            return 0;
        }
		//生成玩家道具的副本，以支持其接口
        public List<PlayerSingleItem> GetPlayerItems()
        {
            // Builds a new PlayerSingleItem wrapper for every slot, so each call returns a freshly
            // allocated list.
            List<PlayerSingleItem> ret = new List<PlayerSingleItem>();
            for (int i = 0;i < m_itemBag.Count;i++)
            {
                ret.Add(new PlayerSingleItem(m_itemBag[i]));
            }

            return ret;
        }
                
				public bool CheckHasJinNang()
				{
					// The type is read from the static m_dicItems table by the slot's code, so a
					// code missing there throws KeyNotFoundException. The loop returns true at the
					// first Armssymbol item.
					for (int i = 0; i < m_itemBag.Count; i++) {
						
						if(CoreStaticDataManager.instance.m_dicItems[m_itemBag[i].m_Stream.ItemPart.dwCode].m_itemType==ItemType.eItemType_Armssymbol)
							return true;
					}
					
					return false;
				}
        public List<PlayerSingleItem> GetPlayerJinNangs()
        {
            List<PlayerSingleItem> ret = new List<PlayerSingleItem>();
            // Unlike CheckHasJinNang, the type here comes from each PlayerSingleItem wrapper, and
            // the list holds only Armssymbol items.
            for (int i = 0; i < m_itemBag.Count; i++)
            {
                PlayerSingleItem psi = new PlayerSingleItem(m_itemBag[i]);
                if (psi.m_itemType == ItemType.eItemType_Armssymbol)
                    ret.Add(psi);
            }

            return ret;
        }
		public List<PlayerSingleItem> GetPlayerLevelUpItems()
		{
			List<PlayerSingleItem> ret = new List<PlayerSingleItem>();
			// Keeps only items typed CardExp or Attribute.
			for (int i = 0; i < m_itemBag.Count; i++)
			{
				PlayerSingleItem psi = new PlayerSingleItem(m_itemBag[i]);
				if (psi.m_itemType == ItemType.eItemType_CardExp||psi.m_itemType == ItemType.eItemType_Attribute)
					ret.Add(psi);
			}
			
			return ret;
		}
					public int GetPlayerItemBagDura(uint m_code)
					{
						 // The static lookup runs first, so an unknown code throws
						 // KeyNotFoundException before the bag is searched. Otherwise this matches
						 // GetItemNum but returns an int.
						 StaticItemInfo iteminfo= CoreStaticDataManager.instance.m_dicItems[m_code];
						
						for (int i = 0; i < m_itemBag.Count; i++) {
							
						if(m_itemBag[i].m_Stream.ItemPart.dwCode==m_code)
							return m_itemBag[i].m_Stream.ItemPart.wDura;
						}
						
						return 0;
					}

		#endregion
                                                                                                                                                    
        #endregion	
}
