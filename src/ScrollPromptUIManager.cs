/*
 * Shows system notices one at a time as a line of text scrolling across the top of the menu
 * screen. The timer callback asks for a new notice only in the menu scene and only while none is
 * scrolling. A notice fills the label and starts a position tween. The tween's finish hook clears
 * the flag, hides the panel and reports the notice's ID as shown.
 */
using System;
using UnityEngine;

public class ScrollPromptUIManager : UIViewBase
{
    #region 属性
    public UIItemManager m_uiManager;
    #endregion
    #region 私有变量
    private GameObject m_objLabel;
    private UILabel m_label;
    private bool m_bIsShow;
    private MyMultiTimeTimer m_timer;
    private UInt16 m_wNowID;
    #endregion
    #region 事件
    #endregion
    #region ScrollPromptUIManager实例
    private static ScrollPromptUIManager m_instance = null;
    public static ScrollPromptUIManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ScrollPromptUIManager();
            }
            return m_instance;
        }
    }
    #endregion
    #region 构造函数
    public ScrollPromptUIManager()
        : base()
    {
        UIInstance();
    }
    #endregion
    #region 方法
    protected override void UIInstance()
    {
        m_objSelf = UIManager.instance.InstanceUI(Resources.Load<GameObject>("Other/ScrollPromptUI"));
        NGUITools.AdjustDepth(m_objSelf, 200);
        m_objSelf.transform.localPosition = new Vector3(0, 677);
        m_uiManager = m_objSelf.GetComponent<UIItemManager>();
        m_objLabel = (GameObject)m_uiManager["obj_label"];
        m_label = m_objLabel.GetComponent<UILabel>();
        m_timer = new MyMultiTimeTimer(1.0f, 0, Ontimer);
    }

    public override void ShowUp()
    {
        m_objSelf.SetActive(true);
    }

    public override void Hide()
    {
        m_objSelf.SetActive(false);
    }

    private void Ontimer()
    {
        // The flag keeps a new notice from replacing one still moving.
        if (!m_bIsShow)
        {
            ShowNewNotify();
        }
    }

    private void ShowNewNotify()
    {
        if (UIManager.instance.m_eUIState != GameUIState.MenuScene)
        {
            return;
        }

        SSysNotify notify = CoreDataManager.instance.GetSingleNotify();
        if (notify != null)
        {
            ShowUp();
            m_bIsShow = true;
            m_wNowID = notify.m_wNotifyID;
            m_label.text = notify.m_szContent;
            int width = m_label.width;
            // The label scrolls at 50 units per second across the 1080-unit span plus its own width.
            float time = (1080 + width) / 50.0f;
            m_objLabel.transform.localPosition = new Vector3(540, 0);
            TweenPosition alphaDir = TweenPosition.Begin(m_objLabel, time, new Vector3(-540.0f - width, 0));
            alphaDir.SetOnFinished(OnTweenOver);
        }
    }

    private void OnTweenOver()
    {
        m_bIsShow = false;
        Hide();
        // Called only when the tween ends, so a notice counts as shown only after it has fully
        // scrolled.
        CoreDataManager.instance.ChangeNotifyShowCount(m_wNowID);
    }
    #endregion
}
