/*
 * Result popup for a recruit that reveals up to ten rewards one at a time, cards before items, in
 * a grid of icons built once. ShowUp(response) stores the CardRecruitResponse and opens the panel.
 * Init, called when the recruit animation ends, hides all icons and the close button and starts
 * ShowIcon. Each card reveal hands ShowIcon to RecruitResultCardUIView as its finish callback, and
 * each item reveal calls ShowIcon again after 0.2 seconds. The chain runs until every reward is
 * shown and the close button appears.
 */
using UnityEngine;

public class RecruitResultUIViewManager : PopUpTypeUIViewBase
{
    private const int MAX_ICON_NUM = 10;
    UIItemManager m_uiManager = null;
    UIGrid m_grid;
    GameObject m_objCloseBtn = null;
    GameObject[] m_arrIconObjs;
    UIItemManager[] m_arrParentItemUIs;
    UIItemManager[] m_arrIconUIs;

    CardRecruitResponse m_cResponse;

    int m_iShowIndex;

    public RecruitResultUIViewManager()
    {
        UIInstance();
    }

    static RecruitResultUIViewManager m_instance = null;

    public static RecruitResultUIViewManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new RecruitResultUIViewManager();
            }
            return m_instance;
        }
    }

    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Other/RecruitResultPanel"));
        NGUITools.AdjustDepth(m_objSelf, 250);

        m_uiManager = m_objSelf.GetComponent<UIItemManager>();

        GameObject _objGrid = (GameObject)m_uiManager["obj_CardGrid"];

        m_grid = _objGrid.GetComponent<UIGrid>();


        m_arrIconObjs = new GameObject[MAX_ICON_NUM];
        m_arrIconUIs = new UIItemManager[MAX_ICON_NUM];
        m_arrParentItemUIs = new UIItemManager[MAX_ICON_NUM];

        for (int i = 0; i < MAX_ICON_NUM; i++)
        {
            m_arrIconObjs[i] = NGUITools.AddChild(_objGrid, Resources.Load<GameObject>("Item/LevelUpItemIcon"));
            GameObject _objTmp = NGUITools.AddChild(m_arrIconObjs[i], Resources.Load<GameObject>("Other/GameIcon"));
            m_arrParentItemUIs[i] = m_arrIconObjs[i].GetComponent<UIItemManager>();
            m_arrIconUIs[i] = _objTmp.GetComponent<UIItemManager>();
        }

        m_objCloseBtn = (GameObject)m_uiManager["obj_CloseBtn"];
        m_objCloseBtn.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(OnCloseBtn));
    }

    public override void ShowUp()
    {
        base.ShowUp();
    }

    public void ShowUp(CardRecruitResponse _res)
    {
        m_cResponse = _res;
        ShowUp();
    }

    public void Init()
    {
        m_iShowIndex = 0;
        for (int i = 0; i < MAX_ICON_NUM; ++i)
        {
            m_arrIconObjs[i].SetActive(false);
        }
        m_objCloseBtn.SetActive(false);

        ShowIcon();
    }
    void ShowIcon()
    {
        // Stops once every card and item has been shown; in guide mode the guide then advances one
        // step.
        if (m_iShowIndex >= m_cResponse.cards.Length + m_cResponse.items.Length)
        {
            m_objCloseBtn.SetActive(true);
            if (GuideManager.instance.m_bInGuideMode)
            {
                GuideManager.instance.GuideNextMove();
            }
            return;
        }

        // The combined number of cards and items must stay within MAX_ICON_NUM, the number of
        // icons built in UIInstance.
        m_arrIconObjs[m_iShowIndex].SetActive(true);
        m_grid.Reposition();


        // Indices past the cards point at items. With 2 cards and 3 items, indices 2 to 4 show
        // items 0 to 2, and index 5 ends the chain.
        if (m_iShowIndex >= m_cResponse.cards.Length)
        {
            int _iTmpIndex = m_iShowIndex - m_cResponse.cards.Length;
            m_cResponse.items[_iTmpIndex].SetIcon(m_arrIconUIs[m_iShowIndex]);

            m_arrParentItemUIs[m_iShowIndex]["label_description"] = (Localization.Get( m_cResponse.items[_iTmpIndex].m_itemName));

            MyOneShotTimer _timer = new MyOneShotTimer(0.2f, ShowIcon);
        }
        else
        {
            m_cResponse.cards[m_iShowIndex].SetIcon(m_arrIconUIs[m_iShowIndex]);

            m_arrParentItemUIs[m_iShowIndex]["label_description"] = (Localization.Get( m_cResponse.cards[m_iShowIndex].m_szCardName));

            RecruitResultCardUIView.instance.ShowUp(m_cResponse.cards[m_iShowIndex], ShowIcon);
        }

        // The index is raised after the next step is scheduled. That step runs later through the
        // timer or the card callback, so it reads the new index.
        m_iShowIndex++;
    }

    private void OnCloseBtn()
    {
        Hide();
    }
}
