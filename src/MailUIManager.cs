/*
 * Lists the player's mails in an infinity scroll view backed by a fixed pool of six row objects.
 * UIInstance creates the rows once. OnScrollViewChange rebinds a row to a mail index whenever the
 * scroll view reports a cell change, and it records that index in m_arrIndexRef. A click looks up
 * the recorded index and asks MailManager for that mail. The server's reply reaches OpenOneMail,
 * which hands it to MailDetailUIManager.
 */
using UnityEngine;

public class MailUIManager : MainTypeUIViewBase
{
    public const uint MAX_MAIL_ONEPAGE = 6;
    UIItemManager m_uiManager;
    InfinityScroolView m_infinityScrollView;
    UIGrid m_grid;
    GameObject[] m_arrObjMails;
    UIItemManager[] m_arrMailUIs;
    /// <summary>
    /// Maps each pooled row slot to the mail index it currently shows, so a recycled row opens the
    /// right mail when clicked.
    /// </summary>
    int[] m_arrIndexRef;

    public MailUIManager()
    {
        UIInstance();
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(ePackType.PACK_MAIL,(byte)eMailSTC.eMailSTC_GetOneMailRes)] = OpenOneMail;
    }

    private static MailUIManager m_instance = null;
    public static MailUIManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new MailUIManager();
            }
            return m_instance;
        }
    }

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Task/MailPanel"));
        NGUITools.AdjustDepth(m_objSelf, 100);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        m_uiManager["btn_Back"] = new EventDelegate(Back);

        GameObject obj_sv = m_uiManager["obj_ScrollView"] as GameObject;
        m_infinityScrollView = obj_sv.GetComponent<InfinityScroolView>();
        m_grid = obj_sv.GetComponentInChildren<UIGrid>();

        GameObject parentObj = m_grid.gameObject;
        GameObject prefabObj = Resources.Load<GameObject>("Task/Mail");
        m_arrObjMails = new GameObject[MAX_MAIL_ONEPAGE];
        m_arrMailUIs = new UIItemManager[MAX_MAIL_ONEPAGE];
        m_arrIndexRef = new int[MAX_MAIL_ONEPAGE];

        for (int i = 0; i < MAX_MAIL_ONEPAGE; ++i)
        {
            m_arrObjMails[i] = NGUITools.AddChild(parentObj, prefabObj);
            m_arrMailUIs[i] = m_arrObjMails[i].GetComponent<UIItemManager>();
            // Keeps child order equal to array order, so the grid lays rows out in slot order.
            m_arrObjMails[i].transform.SetSiblingIndex(i);
            // Copied per iteration because the for loop's i is one shared variable; capturing i
            // directly would make every closure see its final value.
            int currentIndex = i;           
            m_arrObjMails[i].GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(delegate()
            {
                // The index is read at click time rather than bound here, e.g. if slot 2 now shows
                // mail 8, clicking it opens mail 8.
                OnItemClick(m_arrIndexRef[currentIndex]);
            }));
        }
        m_grid.Reposition();
        m_infinityScrollView.OnCellChange = OnScrollViewChange;
    }
    public override void ShowUp()
    {
        base.ShowUp();
        Init();
    }
    public void Init()
    {
        m_infinityScrollView.Init(CoreDataManager.instance.Mails.Count);
    }

    void OnItemClick(int realIndex)
    {
        if (MessageManager.s_instance.m_bWaiting)
        {
            return;
        }
        MailManager.instance.MailOneMail(CoreDataManager.instance.Mails[realIndex].m_dwMailID);
    }
    void OnScrollViewChange(int arrIndex, int realIndex)
    {
        m_arrIndexRef[arrIndex] = realIndex;
        // Slots past the end of the list are hidden, which covers lists shorter than six.
        if (realIndex >= CoreDataManager.instance.Mails.Count)
        {
            m_arrObjMails[arrIndex].SetActive(false);
        }
        else
        {
            m_arrObjMails[arrIndex].SetActive(true);
            (m_arrMailUIs[arrIndex]["obj_IsNew"] as GameObject).SetActive(!CoreDataManager.instance.Mails[realIndex].m_bReadFlag);
            m_arrMailUIs[arrIndex]["label_MailConten"] = CoreDataManager.instance.Mails[realIndex].m_szMailTitle;
        }
    }
    public void OpenOneMail(object sender, System.EventArgs e)
    {
        MailDetailUIManager.instance.ShowUp(e as MailDetalCallBack);
    }
    public void Back()
    {
        MainPageUIViewManager.instance.ShowUp();
    }
    public override void Hide()
    {
        base.Hide();
    }
}
