/*
 * Shows a scrollable list of game servers using six pooled rows that an InfinityScroolView
 * recycles. ShowUp(serverList) stores the list, then the parameterless ShowUp sizes the scroll
 * view to it; each cell change maps a row slot to a server index, hides rows past the end and
 * writes the server name. Clicking a row looks up its server through that map and hands the ID and
 * name to LoginManager before calling SeleteServer.
 */
using UnityEngine;

public class ServerListViewManager : PopUpTypeUIViewBase
{
    private const int MAX_SERVER_UI_NUM = 6;
    UIItemManager m_uiManager = null;
    

    GameServerInfo[] m_arrServers;

    protected InfinityScroolView m_scrollView;

    GameObject[] m_arrChildObjs;
    UILabel[] m_arrChildlabel;

    /// <summary>
    /// Slot-to-server map written on each cell change and read when a row is clicked.
    /// </summary>
    protected int[] m_arrRealIndexRef;

    public ServerListViewManager()
        : base()
    {
        UIInstance();
    }

    static ServerListViewManager m_instance = null;
    public static ServerListViewManager instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new ServerListViewManager();
            return m_instance;
        }
    }

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI((GameObject)Resources.Load("ServerList/ServerListPanel"));
        NGUITools.AdjustDepth(m_objSelf, 250);

        m_uiManager = m_objSelf.GetComponent<UIItemManager>();


        m_arrChildObjs = new GameObject[MAX_SERVER_UI_NUM];
        m_arrChildlabel = new UILabel[MAX_SERVER_UI_NUM];
        m_arrRealIndexRef = new int[MAX_SERVER_UI_NUM];

        GameObject _grid = (GameObject)m_uiManager["obj_Grid"];
        m_scrollView = _grid.transform.parent.GetComponent<InfinityScroolView>();

        for (int arrIndex = 0; arrIndex < MAX_SERVER_UI_NUM; arrIndex++)
        {
            m_arrChildObjs[arrIndex] = NGUITools.AddChild(_grid, Resources.Load("ServerList/SingleServer") as GameObject);
            m_arrChildlabel[arrIndex] = m_arrChildObjs[arrIndex].GetComponentInChildren<UILabel>();

            // Per-iteration copy so each click handler keeps its own slot.
            int index = arrIndex;
            m_arrChildObjs[arrIndex].GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(() =>
            {
                OnSelectServer( m_arrRealIndexRef[index] );
            }));
        }

        _grid.GetComponent<UIGrid>().Reposition();

        m_scrollView.OnCellChange = OnScrollViewChange;
    }

    public override void ShowUp()
    {
        base.ShowUp();
        // Needs m_arrServers set first, which ShowUp(serverList) does before calling here.
        m_scrollView.Init( m_arrServers.Length );
    }

    public void ShowUp(GameServerInfo[] serverList)
    {
        m_arrServers = serverList;
        ShowUp();
    }

    protected void OnScrollViewChange(int arrIndex, int realIndex)
    {
        m_arrRealIndexRef[arrIndex] = realIndex;

        if (realIndex >= m_arrServers.Length)
        {
            // 数据范围越界
            m_arrChildObjs[arrIndex].SetActive(false);
            return;
        }
        else
        {
            m_arrChildObjs[arrIndex].SetActive(true);
            m_arrChildlabel[arrIndex].text = m_arrServers[realIndex].m_szServerName;
        }
    }

    void OnSelectServer(int index)
    {
        // Clicks are ignored while MessageManager is waiting on a reply.
        if (MessageManager.s_instance.m_bWaiting) return;

        // The ID and name are stored on LoginManager before SeleteServer is called with that same
        // ID.
        LoginManager.inatance.server_ID = this.m_arrServers[index].m_wGameServerID;
        LoginManager.inatance.server_Name = this.m_arrServers[index].m_szServerName;
        LoginManager.inatance.SeleteServer(LoginManager.inatance.server_ID);
    }
}
