/*
 * Sends each friend-related request to the server through MessageManager under the friend category
 * byte, with one message subtype per action. Each method starts MessageManager's timer only when
 * SendMessage reports success and returns true either way, so the return value never reflects the
 * send. No friend data is kept here; ids are passed into the request unchanged.
 */
using UnityEngine;



public class FriendsManager
{
    public FriendsManager() { }
    static FriendsManager m_instance = null;
    /// <summary>
    /// The instance is created on first access; the public constructor still lets code make
    /// separate instances.
    /// </summary>
    public static FriendsManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new FriendsManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Uses the APPLYFRIENDLIST subtype, distinct from the FRIENDLIST subtype that FriendList
    /// sends.
    /// </summary>
    public bool ApplyFriendList()
    {
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_FRIEND_APPLYFRIENDLIST_SYN(),(byte)eMsgType.MSG_CATEGORY_FRIEND,(byte)eFriendMsgType.MSG_CG_FRIEND_APPLYFRIENDLIST_SYN);
        if (bSendSuccess)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }
    
    //加好友
    public bool  FriendAdd( uint UserNumber )
    {
        // UserNumber goes into the request as given, with no local check.
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_FRIEND_FRIENDADD_SYN( UserNumber ),(byte)eMsgType.MSG_CATEGORY_FRIEND,(byte)eFriendMsgType.MSG_CG_FRIEND_FRIENDADD_SYN);
        if (bSendSuccess)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }
    
    //删好友
    public bool  FriendDelete(uint dwFriendID)
    {
        // Nothing is removed locally here; only the request is sent.
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_FRIEND_FRIENDDEL_SYN(dwFriendID),(byte)eMsgType.MSG_CATEGORY_FRIEND,(byte)eFriendMsgType.MSG_CG_FRIEND_FRIENDDEL_SYN);
        if (bSendSuccess)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }
    
    //好友列表
    public bool   FriendList()
    {
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_FRIEND_FRIENDLIST_SYN(),(byte)eMsgType.MSG_CATEGORY_FRIEND,(byte)eFriendMsgType.MSG_CG_FRIEND_FRIENDLIST_SYN);
        if (bSendSuccess)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }
    
    //接受好友
    public bool  ConfirmationFriendAdd(uint dwAppleId)
    {
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_FRIEND_CONFIRMATIONFRIENDADD_SYN(dwAppleId),(byte)eMsgType.MSG_CATEGORY_FRIEND,(byte)eFriendMsgType.MSG_CG_FRIEND_CONFIRMATIONFRIENDADD_SYN);
        if (bSendSuccess)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }
    
    //拒绝申请
    public bool RefuseApply( uint dwAppleId )
    {
        // Acts on a single entry chosen by dwAppleId, while RefuseAllApply sends its request with
        // no id at all.
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_FRIEND_REFUSEONEAPPLYFRIEND_SYN(dwAppleId),(byte)eMsgType.MSG_CATEGORY_FRIEND,(byte)eFriendMsgType.MSG_CG_FRIEND_REFUSEONEAPPLYFRIEND_SYN);
        if (bSendSuccess)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }
    
    //一键拒绝申请
    public bool RefuseAllApply()
    {
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_FRIEND_REFUSEALLAPPLYFRIEND_SYN(),(byte)eMsgType.MSG_CATEGORY_FRIEND,(byte)eFriendMsgType.MSG_CG_FRIEND_REFUSEALLAPPLYFRIEND_SYN);
        if (bSendSuccess)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }
}
