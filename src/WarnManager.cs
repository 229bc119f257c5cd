/*
 * Singleton warning popup with a message and up to two buttons, built once from the
 * "Other/WarnPanel" prefab at warning depth. Each public ShowUp overload packs its labels and
 * callbacks into Warn entries. The private overload then shows the popup, fills the buttons in
 * order, deactivates the unused one and lays out the grid again.
 */
using UnityEngine;

public class WarnManager : PopUpTypeUIViewBase
{
    private class Warn
    {
        public string btnLabel;
        public System.Action btnEvent;

        public Warn(string _label, System.Action _event)
        {
            this.btnLabel = _label;
            this.btnEvent = _event;
        }
    }


    private static WarnManager m_instance;

    //错误警告按钮数量
    private const int MAX_BUTTON_NUM = 2;

    //错误警告UI
    private UIItemManager m_uiManager;
    private UIGrid m_gridBtn;
    private GameObject[] m_arrBtnObjs = new GameObject[MAX_BUTTON_NUM];
    private UILabel[] m_arrBtnLabels = new UILabel[MAX_BUTTON_NUM];
    private System.Action[] m_arrBtnDelegates = new System.Action[MAX_BUTTON_NUM];


    public WarnManager()
    {
        // Runs after the field initializers, so the button arrays exist before UIInstance fills
        // them.
        this.UIInstance();
    }

    public static WarnManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new WarnManager();
            }

            return m_instance;
        }
    }


    protected override void UIInstance()
    {
        this.m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Other/WarnPanel"));
        this.m_objSelf.name = "WarnPage";

        NGUITools.AdjustDepth(this.m_objSelf, UIManager.c_iWarnDepth);

        this.m_uiManager = this.m_objSelf.GetComponent<UIItemManager>();

        Transform trans = ((GameObject)this.m_uiManager["BtnGridObj"]).transform;

        this.m_gridBtn = trans.GetComponent<UIGrid>();

        for (int i = 0; i < MAX_BUTTON_NUM; ++i)
        {
            this.m_arrBtnObjs[i] = trans.GetChild(i).gameObject;
            // A per-iteration copy: without it, all the closures would share i and see 2 once the
            // loop ends.
            int indexEvent = i;

            this.m_arrBtnObjs[i].GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(delegate()
            {
                // Hiding before the callback lets the callback open a new warning without that
                // warning being closed again.
                this.Hide();

                // A null callback, as the label-only overloads pass, makes the button only close
                // the popup.
                if (this.m_arrBtnDelegates[indexEvent] != null)
                {
                    this.m_arrBtnDelegates[indexEvent]();
                }

            }));


            // Takes the first UILabel under the button, inactive ones included.
            this.m_arrBtnLabels[i] = this.m_arrBtnObjs[i].GetComponentsInChildren<UILabel>(true)[0];
        }
    }

    public override void ShowUp()
    {
        base.ShowUp();
    }

    /// <summary>
    ///  1 个按钮
    /// </summary>
    public void ShowUp(string content, string btnLabel_1, System.Action event_1)
    {
        this.ShowUp(content, new Warn(btnLabel_1, event_1));
    }

    /// <summary>
    /// 1 个按钮，点击只关闭
    /// </summary>
    public void ShowUp(string content, string btnLabel_1)
    {
        this.ShowUp(content, btnLabel_1, null);
    }

    /// <summary>
    /// 2 个按钮，第二个点击只关闭
    /// </summary>
    public void ShowUp(string content, string btnLabel_1, System.Action event_1, string btnLabel_2)
    {
        this.ShowUp(content, btnLabel_1, event_1, btnLabel_2, null);
    }

    /// <summary>
    /// 2 个按钮
    /// </summary>
    public void ShowUp(string content, string btnLabel_1, System.Action event_1, string btnLabel_2, System.Action event_2)
    {
        this.ShowUp(content, new Warn(btnLabel_1, event_1), new Warn(btnLabel_2, event_2));
    }


    /// <summary>
    /// paramsWarns must hold at most MAX_BUTTON_NUM entries; the public overloads pass one or two.
    /// For example, a call with a single label fills button 0 and deactivates button 1.
    /// </summary>
    private void ShowUp(string content, params Warn[] paramsWarns)
    {
        this.ShowUp();

        m_uiManager["label_Content"] = content;

        for (int i = 0; i < paramsWarns.Length; ++i)
        {
            this.m_arrBtnObjs[i].SetActive(true);

            this.m_arrBtnDelegates[i] = paramsWarns[i].btnEvent;
            this.m_arrBtnLabels[i].text = paramsWarns[i].btnLabel;
        }

        for (int i = paramsWarns.Length; i < MAX_BUTTON_NUM; i++)
        {
            this.m_arrBtnObjs[i].SetActive(false);
        }

        // Lays the grid out again after the number of active buttons has changed.
        this.m_gridBtn.Reposition();
    }


    public override void Hide()
    {
        base.Hide();
    }
}
