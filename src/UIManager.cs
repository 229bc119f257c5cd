/*
 * Lazily created singleton that owns UI layering and page switching. Views are instantiated under
 * the "UI Root" object, and the depth constants set each layer's place in the stack. The manager
 * tracks one popup and one main view, which ClearPages hides before each scene switch. The three
 * Instance...Scene methods then show that scene's views and record the state in m_eUIState, which
 * ClearPages reads on the next switch. InstanceLoadingPage shows a loading mask over the menu
 * scene and registers socket handlers that finish the load.
 */
using UnityEngine;

public class UIManager
{

    // 主要界面深度
    public const int c_iMainBgDepth = 0;                                       //第一层界面，如背景，主界面背景
    public const int c_iMainDepth = 100;                                       //第二层界面，如3D模型，各系统的背景
    public const int c_iMenuSceneDepth = 150;                                  //第三层界面，如菜单栏            
    public const int c_iScrollPromptDepth = 200;                               //第四层界面，如上下左右滑动提示
    public const int c_iPopUpDepth = 250;                                      //第五层界面，如弹出的界面
    public const int c_iGuideDepth = 300;                                      //第六层界面，如新手引导
    public const int c_iLoadingDepth = 350;                                    //第七层界面，如转场或者切换同一场景界面
    public const int c_iFenghuolunDepth = 400;                                 //第八层界面，如风火轮
    public const int c_iWarnDepth = 500;                                       //第九层界面，如错误警告

    public UIManager() { }

    private static UIManager m_instance = null;
    public static UIManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new UIManager();
            }

            return m_instance;
        }
    }


    // 常用的情况下, UIRoot是会被客户端的场景切换来删除(DestroyImmediate)的,
    // 所以必须要重新获取和存储
    private GameObject m_objUIRoot;
    /// <summary>
    /// Unity's overloaded bool test treats a destroyed root as missing, so after a scene change the
    /// root is looked up again by name. GameObject.Find returns only an active object, and null if
    /// none is found.
    /// </summary>
    public GameObject UIRootObject
    {
        get
        {
            if (!m_objUIRoot)
            {
                m_objUIRoot = GameObject.Find("UI Root");
            }
            return m_objUIRoot;
        }
    }

    /// <summary>
    /// 把一个UI预置体实例化成实际的UI类型
    /// </summary>
    /// <returns>游戏对象</returns>
    public GameObject InstanceUI(GameObject prefab)
    {
        // The prefab copy is added as a child of the current root through NGUITools.
        return NGUITools.AddChild(UIRootObject, prefab);
    }



    // 当前UI的面板类型
    public UIViewBase m_objPopUp;
    /// <summary>
    /// Set by the ShowUp of popup-type and main-type views; at most one of each is tracked.
    /// </summary>
    public UIViewBase m_objMain;

    public GameUIState m_eUIState;

    /// <summary>
    /// 清空当前界面
    /// </summary>
    public void ClearPages()
    {
        if (m_objPopUp != null)
        {
            m_objPopUp.Hide();
            m_objPopUp = null;
        }

        if (m_objMain != null)
        {
            m_objMain.Hide();
            m_objMain = null;
        }

        // This is checked before any caller updates m_eUIState, so leaving the battle scene
        // removes the game scene.
        if (m_eUIState == GameUIState.InGameScene)
        {
            GameManagerBase.s_instance.RemoveGameScene();
        }
    }

    // 是否正在初始化加载
    private bool m_bInit = false;

    /// <summary>
    /// 进入登陆界面
    /// </summary>
    public void InstanceLoginScene()
    {
        // Pages are cleared while the state still holds the old scene; then the login view is
        // shown and the menu bars are hidden.
        ClearPages();
        FirstUIViewManager.instance.ShowUp();
        m_eUIState = GameUIState.LoginScene;

        SoundManager.instance.PlayBGMusic(200001);

        MenuSceneUpperUIViewManager.instance.Hide();
        MenuSceneButtomUIViewManager.instance.Hide();
    }

    /// <summary>
    /// 进入大厅主界面
    /// </summary>
    public void InstanceMenuScene()
    {
        ClearPages();
        MenuSceneUpperUIViewManager.instance.ShowUp();
        MenuSceneButtomUIViewManager.instance.ShowUp();
        MainPageUIViewManager.instance.ShowUp();
        m_eUIState = GameUIState.MenuScene;

        SoundManager.instance.PlayBGMusic(200002);

        // While the loading page is up, m_bInit is true and the guide check is deferred to the
        // handler registered there.
        if (!m_bInit)
        {
            GuideManager.instance.CheckGuideStart();
        }

        ScrollPromptUIManager.instance.Hide();
    }

    /// <summary>
    /// 进入游戏战斗界面
    /// </summary>
    public void InstanceInGameScene()
    {
        ClearPages();

        MenuSceneUpperUIViewManager.instance.Hide();
        MenuSceneButtomUIViewManager.instance.Hide();
        m_eUIState = GameUIState.InGameScene;
    }

    public void InstanceLoadingPage()
    {
        // Set before InstanceMenuScene runs so that it skips the guide check.
        m_bInit = true;

        CoreStaticDataManager.instance.InitVIPPrizes();
        CoreStaticDataManager.instance.InitShouChongPrize();

        ClearPages();
        LoadMaskUIViewManager.instance.ShowUp();
        InstanceMenuScene();

        // Each handler is keyed by SocketMessageConverter.MakeWord of two numbers. This one hides
        // the load mask, clears m_bInit and runs the deferred guide check.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(86, 1)] = delegate(object sender, System.EventArgs e)
        {
            LoadMaskUIViewManager.instance.Hide();
            m_bInit = false;
            GuideManager.instance.CheckGuideStart();
        };

        // Each of the remaining handlers starts one follow-up query or data load when its message
        // arrives.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(84, 1)] = delegate(object sender, System.EventArgs e)
        {
            MailManager.instance.MailTitleListQuery();
        };

        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(91, 1)] = delegate(object sender, System.EventArgs e)
        {

            TaskManager.instance.TaskInitTaskInfo();

        };

        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(89, 6)] = delegate(object sender, System.EventArgs e)
        {

            AchievementManager.instance.InitAchievementData();

        };

        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(82, 11)] = delegate(object sender, System.EventArgs e)
        {
            GuoGuanZhanJiangManager.instance.RankingList();

        };

        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(82, 13)] = delegate(object sender, System.EventArgs e)
        {

            FriendsManager.instance.FriendList();

        };

        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(87, 3)] = delegate(object sender, System.EventArgs e)
        {
            //好友申请
            FriendsManager.instance.ApplyFriendList();

        };


        ActivityManager.instance.InitActivity();
    }
}
