using System;
using UnityEngine;

/// <summary>
/// Popup for sending a friend request by eight-digit player ID.
/// </summary>
public class FriendsSearchUIManager : PopUpTypeUIViewBase
{
    #region 初始化
    public UIItemManager m_uiManager;

    public FriendsSearchUIManager()
    {
        UIInstance();
    }

    private static FriendsSearchUIManager m_instance = null;
    public static FriendsSearchUIManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new FriendsSearchUIManager();
            }
            return m_instance;
        }
    }

    protected override void UIInstance()
    {
        // GameObject
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Friends/FriendsSearchPanel"));
        // Depth 250 keeps this popup above the friend pages at depth 100.
        NGUITools.AdjustDepth(m_objSelf, 250);

        // UI Item Manager
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        // Own ID is set once when the panel is built; a later change to UserNumber will not show.
        m_uiManager["label_SelfID"] = Localization.Get("15104") + CoreDataManager.instance.UserNumber;
        // 事件
        m_uiManager["btn_Ok"] = new EventDelegate(OnFriendsSearch);
        m_uiManager["btn_back"] = new EventDelegate(Hide);
    }

    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }

    public void Init()
    {
        
    }
    #endregion

    #region 响应事件
    private void OnFriendsSearch()
    {
        if (MessageManager.s_instance.m_bWaiting)
            return;

        // Trimmed first so stray spaces around a typed ID still pass the format check.
        string searchFriendsName = m_uiManager["label_ID"].ToString().Trim();
        if (!CheckSearchFriendsName(searchFriendsName))
        {
            WarnManager.instance.ShowUp(Localization.Get("tips_friendship_searcherror"), Localization.Get("btn_ok"));
            SoundManager.instance.PlaySound(100039);
            return;
        }

        // Safe to parse because the regex allows only 8 digits, at most 99999999, which fits in a
        // uint.
        uint characterID = uint.Parse(searchFriendsName);

        // 检查是否已经是自己的好友了
        for (int i = 0; i < CoreDataManager.instance.friendsInfo.Count; ++i)
        {
            if (CoreDataManager.instance.friendsInfo[i].m_dwFriendCharID == characterID)
            {
                WarnManager.instance.ShowUp(Localization.Get("tips_friendship_old"), Localization.Get("btn_ok"));
                return;
            }
        }

        // Checked after the friend loop, so your own ID never matches a friend entry first.
        if (characterID == CoreDataManager.instance.UserNumber)
        {
            WarnManager.instance.ShowUp(Localization.Get("115107"), Localization.Get("btn_ok"));
            return;
        }

        // 检查数量满了没
        if (CoreDataManager.instance.friendsInfo.Count >= 40)
        {
            WarnManager.instance.ShowUp(Localization.Get("tips_friendship_addfriend_mefull"), Localization.Get("btn_ok"));
            return;
        }

        // 联网成功添加好友的通知函数
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(82, 1)] = OnAddFriendSuccess;
        // 向服务器发送请求增加好友消息
        if (FriendsManager.instance.FriendAdd(characterID))
        {
            MyDebugger.Log("~~~~~~~~~~~~~~Send FriendAdd msg ok!");
        }
        else
        {
            MyDebugger.Log("conntion error!");
        }
    }

    private bool CheckSearchFriendsName(string str)
    {
        // Exactly eight ASCII decimal digits, nothing else; leading zeros are kept.
        string pattern1 = @"^[0-9]{8}$";

        return System.Text.RegularExpressions.Regex.IsMatch(str, pattern1);
    }

    /// <summary>
    /// 联网成功添加好友的通知函数
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnAddFriendSuccess(object sender, EventArgs e)
    {
        // Unregister first so a later 82/1 reply does not open the popup again.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(82, 1)] = null;

        WarnManager.instance.ShowUp(Localization.Get("tips_friendship_addfriend"), Localization.Get("btn_ok"), () =>
        {
            Hide();
        });
    }
    #endregion

    /// <summary>
    /// 隐藏,释放资源
    /// </summary>
    public override void Hide()
    {
        base.Hide();
    }
}
