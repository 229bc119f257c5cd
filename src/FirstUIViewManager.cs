/*
 * Builds the start page and starts login from its start button. Taps are ignored while m_bCanStart
 * is false or MessageManager is still waiting. After that, socket handlers registered in
 * UIInstance move the flow along: a login reply either asks LoginManager for the server list or
 * shows a warning, a server-info reply opens ServerListViewManager and re-arms the start button,
 * an init-over reply opens the loading page, and a create-player reply clears pages and checks for
 * the guide. The lazily created singleton's constructor runs UIInstance, so the prefab is loaded
 * and these handlers are registered when the instance is first created.
 */
using System;
using UnityEngine;

public class FirstUIViewManager : MainTypeUIViewBase
{
    private UIItemManager m_uiManager;
    public bool m_bCanStart = true;
    public FirstUIViewManager()
    {
        this.UIInstance();
    }
    private static FirstUIViewManager m_instance = null;
    public static FirstUIViewManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new FirstUIViewManager();
            }
            return m_instance;
        }
    }

    protected override void UIInstance()
    {
        this.m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("StartPage/FirstPage_tw"));
        NGUITools.AdjustDepth(m_objSelf, 100);
        this.m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        this.m_uiManager["onclick_Start"] = new EventDelegate(OnStartGame);
        // Each socket handler is keyed by a message word that MakeWord builds from two numbers.
        // Assigning through the indexer binds that message to this page's method.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(10, 22)] = OnCreateNewPlayer;
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(89, 14)] = OnInitOver;
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(10, 16)] = OnLoginSuccess;
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(10, 18)] = OnGetServerInfoSuccess;
    }

    public override void ShowUp()
    {
        m_bCanStart = true;
        base.ShowUp();
        Init();
    }

    private void Init()
    {

    }

    void OnStartGame()
    {
        // The flag and the waiting check together keep SDKLogin from starting while a previous
        // request is still pending.
        if (!m_bCanStart)
        {
            return;
        }
        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }
        HTSDK.instance.SDKLogin();
    }

    void OnCreateNewPlayer(object sender, EventArgs e)
    {
        UIManager.instance.ClearPages();
        GuideManager.instance.CheckGuideStart();
    }

    void OnInitOver(object sender, EventArgs e)
    {
        UIManager.instance.InstanceLoadingPage();
    }

    void OnLoginSuccess(object sender, EventArgs e)
    {
        // A null sender is taken as a failed login, so the user gets a localized warning instead
        // of a server-list request.
        if (sender != null)
        {
            LoginManager.inatance.ServerList();
        }
        else
        {
            WarnManager.instance.ShowUp(Localization.Get("tips_remotelanding"), Localization.Get("btn_ok"), null);
        }
    }

    void OnGetServerInfoSuccess(object sender, EventArgs e)
    {
        // The event args are cast with "as" to reach the server list that is handed to the
        // server-list view.
        ServersListCallBack callBack = e as ServersListCallBack;
        ServerListViewManager.instance.ShowUp(callBack.serverInfos);
		// Re-arms the start button once the server list arrives, so a later tap can log in again.
		m_bCanStart = true;
    }
}
